/*
 * Sets up a one-slice dodecahedron puzzle: an InitializationSet with a single Kind and Value pair,
 * a Geo3DDodecahedron carrying two groups of thirteen materials, and then the inherited
 * MagicPuzzle Init steps. The geometry goes only to InitVariables. The later steps read the set or
 * take no arguments, so they rely on state the base object stores from the earlier calls. Unlike
 * the two-slice variant, no mouse interface or plane-side precision is set here.
 */
using Microsoft.Xna.Framework;
namespace MyGame {
    class Dodeca_1_2_3 : MagicPuzzle {
        public Dodeca_1_2_3() {
            int MaxSliceIndex;
            // The set is built with 15, though only index 0 of Kind and Value is filled, because
            // SliceCount is 1.
            InitializationSet initset = new InitializationSet(15);
            initset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;
            initset.SliceCount = 1;
            initset.Kind[0] = 1;
            // The single slice is of kind 1 with value 83.
            initset.Value[0] = 83;
            initset.RimWidth = 0.03;
            initset.StickerHeight = 0.01;
            initset.EraseDiameter = 0.15;
            initset.StickerSizeThreshold = 0.01;
            // No mouseinterface or isentirelyonsideofplaneprecision assignment follows, so those
            // fields keep the values the InitializationSet holds after construction.
            initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            Geometry3D geometry = new Geo3DDodecahedron(2, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
            // Group 0 uses Misc.color entries 0 to 12; only entry 0 gets White as its third color,
            // and the others get Black.
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));
            // Only entry 0 of group 1 differs from group 0, taking Misc.highcolor[0].
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));
            // Meshing happens once all materials are added and before InitVariables takes the
            // geometry.
            geometry.SetMesh();

            InitVariables(geometry);
            // The out value MaxSliceIndex is not read again here.
            InitLayers(initset, out MaxSliceIndex);
            // Receives the erase diameter 0.15 and sticker threshold 0.01 from the set.
            InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);
            InitCompartmentsAndLayers(initset);
            InitCreateMagicCubies();
            InitStickers(initset);
        }

    }
}
