namespace MyGame
{
    /// <summary>
    /// Tetrahedron puzzle whose two slices are both kind 2, with values 72 and 144.
    /// </summary>
    class Tetra_5_2_6 : MagicPuzzle
    {
        public Tetra_5_2_6()
            : base()
        {
            int i;
            // Only the first two entries of the arrays are used.
            InitializationSet x = new InitializationSet(15);
            x.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;
            x.SliceCount = 2;
            x.Kind[0] = 2; x.Value[0] = 72;
            x.Kind[1] = 2; x.Value[1] = 144; x.RimWidth = 0.03;
            x.StickerHeight = 0.01;
            x.EraseDiameter = 0.15;
            x.StickerSizeThreshold = 0.01;
            x.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            // The four numbers after the size are the face materials 1 to 4.
            Geometry3D newgeo = new Geo3DTetrahedron(1, 1, 2, 3, 4);
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));

            // Set 1 uses highcolor for index 0.
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            newgeo.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            newgeo.SetMesh();

            // The order of these steps is required.
            InitVariables(newgeo);
            InitLayers(x, out i);
            InitRemoveCubies(x.EraseDiameter, x.StickerSizeThreshold);
            InitCompartmentsAndLayers(x);
            InitCreateMagicCubies();
            InitStickers(x);
        }
    }
}
