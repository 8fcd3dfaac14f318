#!/usr/bin/env python3
"""Turns a GLSL vertex + fragment shader pair into a MonoGame 3.8 DesktopGL Effect .xnb (MGFX version 10) without
mgfxc, which needs Wine on Linux.  Usage: python3 make_mgfx.py X.vert X.frag out/X.xnb [TechniqueName]
- Each `uniform float|vec2|vec3|vec4|mat4 Name [= default];` line is an effect parameter.  All of them share one
  constant buffer `uniform vec4 mg_u[N]` in both stages; each declaration line becomes `#define Name mg_u[k]...`.
  A matrix is uploaded column by column, so GLSL `v * M` is HLSL `mul(v, M)`.  `posFixup` stays a plain uniform
  (the device sets it; the vertex shader applies it).  Matrices default to identity, the rest to 0.
- `uniform sampler2D Name;` is a Texture2D parameter on texture slot 0, 1, ...
- Attributes are named after XNA semantics: POSITION0, NORMAL0, COLOR0, TEXCOORD0, ...
- One technique, one pass, no render states; GLSL 1.10 (no #version)."""
import re, struct, sys, zlib

# type: (vec4 slots, parameter class Scalar 0/Vector 1/Matrix 2/Object 3, parameter type Single 3/Texture2D 7, rows, cols)
TYPES = {'float': (1, 0, 3, 1, 1), 'vec2': (1, 1, 3, 1, 2), 'vec3': (1, 1, 3, 1, 3), 'vec4': (1, 1, 3, 1, 4),
         'mat4': (4, 2, 3, 4, 4), 'sampler2D': (0, 3, 7, 0, 0)}
USAGES = {'POSITION': 0, 'COLOR': 1, 'TEXCOORD': 2, 'NORMAL': 3, 'BINORMAL': 4, 'TANGENT': 5, 'BLENDINDICES': 6,
          'BLENDWEIGHT': 7, 'DEPTH': 8, 'FOG': 9, 'PSIZE': 10}
UNIFORM = re.compile(r'^[ \t]*uniform\s+(%s)\s+(\w+)\s*(?:=\s*([^;]*))?;' % '|'.join(TYPES), re.M)

def s(text):  # .NET BinaryWriter string: 7-bit encoded byte length, then UTF-8
    b = text.encode(); n = len(b); out = b''
    while n >= 0x80:
        out += bytes([n & 0x7f | 0x80]); n >>= 7
    return out + bytes([n]) + b

i32 = lambda *v: struct.pack('<%di' % len(v), *v)
vert, frag = open(sys.argv[1]).read(), open(sys.argv[2]).read()
params, slot, nvec = [], {}, 0  # params: (name, type, default floats); slot: name -> first vec4 of mg_u
for typ, name, init in UNIFORM.findall(vert + '\n' + frag):
    if name == 'posFixup' or any(p[0] == name for p in params):
        continue
    size = {'mat4': 16, 'sampler2D': 0}.get(typ, TYPES[typ][4])
    vals = [float(v) for v in re.findall(r'[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?', init.split('(')[-1])]
    vals = vals * size if len(vals) == 1 else vals or [float(typ == 'mat4' and i % 5 == 0) for i in range(size)]
    slot[name], nvec = nvec, nvec + TYPES[typ][0]
    params.append((name, typ, vals))
samplers = [p[0] for p in params if p[1] == 'sampler2D']

def define(m):
    typ, name, k = m.group(1), m.group(2), slot.get(m.group(2))
    if typ == 'sampler2D' or name == 'posFixup':
        return m.group(0)
    if typ == 'mat4':
        return '#define %s mat4(mg_u[%d], mg_u[%d], mg_u[%d], mg_u[%d])' % (name, k, k + 1, k + 2, k + 3)
    return '#define %s mg_u[%d]%s' % (name, k, {'float': '.x', 'vec2': '.xy', 'vec3': '.xyz', 'vec4': ''}[typ])

def shader(is_vertex, src):
    code = ('uniform vec4 mg_u[%d];\n' % nvec + UNIFORM.sub(define, src)).encode()
    out = struct.pack('<?i', is_vertex, len(code)) + code
    used = [n for n in samplers if re.search(r'uniform\s+sampler2D\s+%s\b' % n, src)]
    out += bytes([len(used)])
    for n in used:  # Sampler2D, texture slot, sampler slot, no sampler state, GLSL name, parameter index
        k = samplers.index(n)
        out += bytes([0, k, k, 0]) + s(n) + bytes([[p[0] for p in params].index(n)])
    out += bytes([1, 0])  # uses constant buffer 0
    attrs = re.findall(r'^[ \t]*attribute\s+\w+\s+(\w+)\s*;', src, re.M) if is_vertex else []
    out += bytes([len(attrs)])
    for i, a in enumerate(attrs):
        m = re.fullmatch(r'([A-Z]+)(\d+)', a)
        if not m or m.group(1) not in USAGES:
            sys.exit('attribute %s is not named after an XNA semantic such as POSITION0' % a)
        out += s(a) + bytes([USAGES[m.group(1)], int(m.group(2))]) + struct.pack('<h', i)
    return out

values = [(i, p[0]) for i, p in enumerate(params) if p[1] != 'sampler2D']
fx = b'MGFX' + bytes([10, 0]) + struct.pack('<I', zlib.crc32((vert + frag).encode()))  # version 10, OpenGL, key
fx += i32(1) + s('mg_u') + struct.pack('<hi', nvec * 16, len(values))
fx += b''.join(struct.pack('<iH', i, slot[n] * 16) for i, n in values)
fx += i32(2) + shader(True, vert) + shader(False, frag) + i32(len(params))
for name, typ, vals in params:  # class, type, name, semantic, annotations, rows, cols, elements, members, defaults
    _, cls, ptype, rows, cols = TYPES[typ]
    fx += bytes([cls, ptype]) + s(name) + s('') + i32(0) + bytes([rows, cols]) + i32(0, 0)
    fx += struct.pack('<%df' % len(vals), *vals)
tech = sys.argv[4] if len(sys.argv) > 4 else 'Default'
fx += i32(1) + s(tech) + i32(0, 1) + s('Pass1') + i32(0, 0, 1) + bytes([0, 0, 0]) + b'MGFX'  # vs 0, ps 1, no states
body = bytes([1]) + s('Microsoft.Xna.Framework.Content.EffectReader') + i32(0) + bytes([0, 1]) + i32(len(fx)) + fx
open(sys.argv[3], 'wb').write(b'XNBd' + bytes([5, 0]) + i32(10 + len(body)) + body)
