namespace MyGame
{
    /// <summary>
    /// Cube puzzle whose two slices use kinds 0 and 2.
    /// </summary>
    class Cube_FaceEdge1 : MagicPuzzle
    {
        public Cube_FaceEdge1()
            : base()
        {
            int i;
            // Only the first SliceCount entries of Kind and Value are used.
            InitializationSet x = new InitializationSet(15);
            x.symmetrySet = InitializationSet.SymmetrySet.Cube;
            x.SliceCount = 2;
            x.Kind[0] = 0;
            x.Value[0] = 180;
            x.Kind[1] = 2;
            x.Value[1] = 90;
            x.RimWidth = 0.03;
            x.StickerHeight = 0.01;
            x.EraseDiameter = 0.15;
            x.StickerSizeThreshold = 0.01;
            x.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            // Faces are given material indices 1 to 6, matching the materials added below.
            Geometry3D newgeo = new Geo3DBox(1, 1, 1, 1, 2, 3, 4, 5, 6);
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // This is the second material set; it differs from set 0 only in the highcolor at
            // index 0.
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
            newgeo.SetMesh();

            // The steps must keep this order.
            InitVariables(newgeo);
            InitLayers(x, out i);
            InitRemoveCubies(x.EraseDiameter, x.StickerSizeThreshold);
            InitCompartmentsAndLayers(x);
            InitCreateMagicCubies();
            InitStickers(x);
        }
    }
}
