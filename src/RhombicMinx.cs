/*
 * Builds a dodecahedron-symmetric puzzle on a rhombic dodecahedron with one parallel slice, in the
 * same sequence as the cube variant. It fills an InitializationSet, adds two material sets and the
 * mesh to the geometry, then runs the MagicPuzzle init steps in order on that geometry and
 * initset.
 */
using Microsoft.Xna.Framework;

namespace MyGame
{
    class RhombicMinx : MagicPuzzle
    {
        public RhombicMinx()
        {
            int MaxSliceIndex;

            InitializationSet initset = new InitializationSet(15);

            // Geometric constructions.
            initset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;
            initset.SliceCount = 1;
            initset.Kind[0] = InitializationSet.SliceKind.Parallel;
            initset.Value[0] = 60;
            initset.RimWidth = 0.03;
            initset.StickerHeight = 0.01;
            initset.EraseDiameter = 0.15;
            initset.StickerSizeThreshold = 0.01;
            initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            initset.IsShapeShiftingPuzzle = true;

            Geometry3D geometry = new Geo3DRhombicDodecahedron(1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);

            // Entry 0 takes White as its third color and the colored entries take Black. Set 1
            // swaps entry 0's color for highcolor[0].
            geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));

            // j runs from 1 to 12, so twelve colored entries follow entry 0.
            for (int j = 1; j < 13; ++j)
                geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(j), Misc.color[j], Color.Black));

            geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));

            for (int j = 1; j < 13; ++j)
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
