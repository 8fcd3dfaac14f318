using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class Cube_3_3_7 : MagicPuzzle
    {
        public Cube_3_3_7()
        {
            int MaxSliceIndex;
            // The set is created with a size of 15, while only index 0 of Kind and Value is
            // filled, since SliceCount is 1.
            InitializationSet initializationSet = new InitializationSet(15);
            initializationSet.symmetrySet = InitializationSet.SymmetrySet.Cube;

            initializationSet.SliceCount = 1;
            initializationSet.Kind[0] = 2;
            initializationSet.Value[0] = 180;

            initializationSet.RimWidth = 0.03;                //The width of the rim, as a fraction of the total size of the cubie
            initializationSet.StickerHeight = 0.01;           //The height of the stickers, as a fraction of the total size of the cubie
            initializationSet.EraseDiameter = 0.15;           //The diameter of the erase, as a fraction of the total size of the cubie
            initializationSet.StickerSizeThreshold = 0.01;    //When a visible sticker has smaller area than this, it is not created
            initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            #region set materials
            Geometry3D g = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);

            // Set 0 holds seven materials, indexes 0 through 6, matching the six face ids 1 to 6
            // passed to Geo3DBox plus entry 0, the only one with a white third colour.
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            g.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));

            // Set 1 repeats set 0 except entry 0, which takes Misc.highcolor[0] instead of
            // Misc.color[0]; the other six entries stay identical to set 0.
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
            g.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
            #endregion
            // The mesh is built only after both material sets are added.
            g.SetMesh();

            // The Init calls run in a fixed sequence, each after the geometry, mesh and settings
            // it is handed are in place.
            InitVariables(g);
            InitLayers(initializationSet, out MaxSliceIndex);
            // Erase diameter and sticker threshold are passed as fractions of the cubie size.
            InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initializationSet);
            InitCreateMagicCubies();
            InitStickers(initializationSet);
        }
    }
}
