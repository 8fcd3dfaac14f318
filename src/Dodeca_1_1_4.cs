/*
 * Builds a one-slice puzzle on a dodecahedron. The constructor fills an InitializationSet with
 * slice, sizing, solve and mouse settings. It then builds a dodecahedron geometry with two sets of
 * thirteen materials and meshes it. Finally it passes the geometry and settings to the inherited
 * MagicPuzzle initialization calls in a fixed sequence.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace MyGame
{
    class Dodeca_1_1_4 : MagicPuzzle
    {
        /// <summary>
        /// The class adds no members beyond this constructor, so its behaviour comes from the
        /// MagicPuzzle methods called here.
        /// </summary>
        public Dodeca_1_1_4()
            : base()
        {
            int MaxSliceIndex;
            InitializationSet iset = new InitializationSet(15);
            iset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;

            // Only index 0 of Kind and Value is filled, which matches a SliceCount of 1.
            iset.SliceCount = 1;
            iset.Kind[0] = 0;
            iset.Value[0] = 120;
            // These values are read later: EraseDiameter and StickerSizeThreshold go to
            // InitRemoveCubies, and the whole set goes to InitLayers, InitCompartmentsAndLayers
            // and InitStickers.
            iset.RimWidth = 0.03;
            iset.StickerHeight = 0.01;
            iset.EraseDiameter = 0.15;
            iset.StickerSizeThreshold = 0.01;
            iset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            iset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;

            Geometry3D theGeometry = new Geo3DDodecahedron(2.0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);

            // Set 0 gets thirteen materials, indices 0 to 12, each built from Misc's ambient color
            // and base color at the same index. Only entry 0 takes White as its third color; the
            // rest take Black.
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
            theGeometry.AddMaterial(0, new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));

            // Set 1 repeats set 0 except for entry 0, which uses Misc.highcolor[0] in place of
            // Misc.color[0].
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
            theGeometry.AddMaterial(1, new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));

            // The mesh is built after both material sets are added and before the geometry reaches
            // InitVariables.
            theGeometry.SetMesh();

            // The calls from here on run in this order: variables from the geometry, layers, cubie
            // removal, compartments and layers, magic cubies, then stickers.
            InitVariables(theGeometry);
            // MaxSliceIndex comes back through an out parameter and is not read again in this
            // constructor.
            InitLayers(iset, out MaxSliceIndex);
            // Only the two size values are passed here, not the whole settings set.
            InitRemoveCubies(iset.EraseDiameter, iset.StickerSizeThreshold);
            InitCompartmentsAndLayers(iset);
            InitCreateMagicCubies();
            InitStickers(iset);
        }
    }
}
