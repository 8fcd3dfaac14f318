/*
 * Builds a dodecahedron puzzle by filling an InitializationSet, creating a Geo3DDodecahedron with
 * two groups of thirteen materials, meshing it, and then running the inherited MagicPuzzle Init
 * steps. Only InitVariables receives the geometry. The later Init calls get the set, values from
 * it, or no arguments at all, so they work on state the base object keeps from the earlier calls.
 * This variant defines two slices and also sets a click-layer mouse interface and a plane-side
 * precision, which the one-slice variant leaves unset.
 */
using Microsoft.Xna.Framework;
namespace MyGame {
    class Dodeca_1_2_18 : MagicPuzzle {
        public Dodeca_1_2_18() {
            int MaxSliceIndex;
            // The set is constructed with 15, but only indices 0 and 1 of Kind and Value are
            // filled here.
            InitializationSet initset = new InitializationSet(15);
            initset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;
            // SliceCount of 2 matches the two Kind and Value pairs set next, both of kind 1, with
            // values 46 and 120.
            initset.SliceCount = 2;
            initset.Kind[0] = 1;
            initset.Value[0] = 46;
            initset.Kind[1] = 1;
            initset.Value[1] = 120;
            initset.RimWidth = 0.03;
            initset.StickerHeight = 0.01;
            // EraseDiameter and StickerSizeThreshold are passed on to InitRemoveCubies further
            // down.
            initset.EraseDiameter = 0.15;
            initset.StickerSizeThreshold = 0.01;
            initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            initset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
            // The tolerance 0.0001 is set only in this variant; the one-slice puzzle leaves this
            // field at whatever value the set already holds.
            initset.isentirelyonsideofplaneprecision = 0.0001;

            Geometry3D geometry = new Geo3DDodecahedron(2, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
            // Material group 0 takes entries 0 to 12 of Misc.color with their ambient colors;
            // entry 0 has White as its third color and the rest have Black.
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
            // Group 1 repeats group 0 except at entry 0, which takes Misc.highcolor[0] instead of
            // Misc.color[0].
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
            // The mesh is built after all 26 materials are added and before the geometry reaches
            // InitVariables.
            geometry.SetMesh();

            InitVariables(geometry);
            InitLayers(initset, out MaxSliceIndex);
            InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);
            InitCompartmentsAndLayers(initset);
            InitCreateMagicCubies();
            InitStickers(initset);
        }
    }
}
