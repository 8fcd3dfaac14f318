/*
 * Builds a cube-symmetric puzzle with a single parallel slice. The constructor fills an
 * InitializationSet, makes a box geometry with two material sets, then passes both through the
 * MagicPuzzle init steps. The geometry gets its materials and mesh before InitVariables receives
 * it, and the later Init calls all read the same initset.
 */
using System;
using Microsoft.Xna.Framework;

namespace MyGame
{
    class CubeMorph2x2 : MagicPuzzle
    {
        public CubeMorph2x2()
        {
            int MaxSliceIndex;

            InitializationSet initset = new InitializationSet(15);

            // This puzzle is technically shape-shifting, but its implementation is exactly the same (since there's only one layer).
            initset.symmetrySet = InitializationSet.SymmetrySet.Cube;
            initset.SliceCount = 1;
            initset.Kind[0] = InitializationSet.SliceKind.Parallel;
            initset.Value[0] = 180;
            // Turns the slicing frame by a quarter of pi radians, 45 degrees, about the y axis.
            initset.transform = Matrix4D.GetRotation(new Vector3D(0, 1, 0), Math.PI / 4);
            initset.RimWidth = 0.03;
            initset.StickerHeight = 0.01;
            initset.EraseDiameter = 0.15;
            initset.StickerSizeThreshold = 0.01;
            initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            initset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;
            initset.IsShapeShiftingPuzzle = true;

            Geometry3D geometry = new Geo3DBox(1, 1, 1, 1, 2, 3, 4, 5, 6);

            // Sets 0 and 1 differ only in entry 0: set 1 uses highcolor[0] instead of color[0].
            // Entry 0 alone takes White as its third color.
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));

            // j runs from 1 to 6, giving six colored entries after entry 0, each with Black as its
            // third color.
            for(int j = 1; j < 7; ++j)
                geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(j), Misc.color[j], Color.Black));

            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));

            for (int j = 1; j < 7; ++j)
                geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(j), Misc.color[j], Color.Black));

            geometry.SetMesh();

            // Magic puzzle init.
            InitVariables(geometry);
            InitLayers(initset, out MaxSliceIndex);
            InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);
            InitCompartmentsAndLayers(initset);
            InitCreateMagicCubies();
            InitStickers(initset);
        }
    }
}
