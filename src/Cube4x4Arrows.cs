/*
 * Builds a puzzle from a unit box with cube symmetry and two slices, then gives each cubie face
 * its own texture from the six constructor arguments. The InitializationSet and the box's
 * materials feed a fixed chain of Init calls. After that chain, a pass over every cubie's
 * triangles groups them into patches. Each patch whose normal lies on a coordinate axis gets flat
 * texture coordinates and the texture index chosen for that axis.
 */
using Microsoft.Xna.Framework;

namespace MyGame
{
    /// <summary>
    /// Definition of  1 effective 4x4x4 arrow cube
    /// </summary>
    class Cube4x4Arrows : MagicPuzzle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Cube4x4Arrows"/> class.
        /// </summary>
        public Cube4x4Arrows
        (
            int textureindex1,
            int textureindex2,
            int textureindex3,
            int textureindex4,
            int textureindex5,
            int textureindex6
        )
        {
            // k first receives InitLayers' out value, but the patch loop below reuses it as a
            // counter, so that value is never read.
            int k;
            int j;
            int i;
            // Rebuilt for each cubie, because triangle indices count only within one cubie's
            // geometry.
            MyArray<bool> bAlreadyChanged;
            MyList<int> myTriangleIndexList;

            // The InitializationSet is filled in here and then passed to InitLayers,
            // InitCompartmentsAndLayers and InitStickers.
            InitializationSet iset = new InitializationSet(15);
            //set symmetryset for default turnaxis initialization
            iset.symmetrySet = InitializationSet.SymmetrySet.Cube;
            //set layer params
            iset.SliceCount = 2;
            // Kind and Value are indexed by slice, so slots 0 and 1 cover the two slices set by
            // SliceCount.
            iset.Kind[0] = 0;
            iset.Value[0] = 90.0;
            iset.Kind[1] = 0;
            iset.Value[1] = 180.0;
            //set initiaization sizes
            iset.RimWidth = 0.03;
            iset.StickerHeight = 0.01;
            iset.EraseDiameter = 0.15;
            iset.StickerSizeThreshold = 0.01;
            // The solve criterion names textures, which fits the texture indices given to the
            // cubie faces below.
            iset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            iset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;

            Geometry3D g3dm = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);
            // Only the first material of mesh 0 uses Misc colour slot 0 with a white third colour;
            // the six that follow are identical all-black materials.
            g3dm.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(0, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            //	The 2nd index describes sticker mesh (0: sticker_inner; 1: rim); the 1st index describes cubie. 
            g3dm.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            // Mesh 1 repeats that layout: one entry from Misc.highcolor[0], then six all-black
            // materials.
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            g3dm.AddMaterial(1, new Material(new Microsoft.Xna.Framework.Color(0, 0, 0), new Microsoft.Xna.Framework.Color(0, 0, 0), Microsoft.Xna.Framework.Color.Black));
            // Called after all fourteen AddMaterial calls, so the materials are in place before
            // InitVariables receives the geometry.
            g3dm.SetMesh();
            // The Init calls run in this order; the texture pass below reads mcuby, so it must
            // come after them.
            InitVariables(g3dm);
            InitLayers(iset, out k);
            InitRemoveCubies(iset.EraseDiameter, iset.StickerSizeThreshold);
            InitCompartmentsAndLayers(iset);
            InitCreateMagicCubies();
            InitStickers(iset);

            // For each cubie, every triangle with a non-zero attribute index is visited once as a
            // possible patch start.
            for (i = 0; i < mcuby.Length; i++)
            {
                // Every flag starts false, so each triangle can begin a patch until some patch
                // list has included it.
                bAlreadyChanged = new MyArray<bool>(mcuby[i].Geometry.TriangleCount);
                for (j = 0; j < mcuby[i].Geometry.TriangleCount; j++)
                    bAlreadyChanged[j] = false;
                for (j = 0; j < mcuby[i].Geometry.TriangleCount; j++)
                {
                    // Triangles with attribute index 0 are never textured and never start a patch.
                    if (mcuby[i].Geometry.TriangleAttributeIndex(j) == 0)
                        continue;
                    // A triangle already listed by an earlier patch is skipped. For example, if a
                    // patch returned [4, 5, 9], iterations j = 5 and j = 9 do nothing.
                    if (bAlreadyChanged[j])
                        continue;
                    // The returned list holds the patch's triangles; its first entry stands for
                    // the whole patch in the normal tests below.
                    mcuby[i].Geometry.GetTrianglePatchFromBaseTriangle(j, out myTriangleIndexList,0.1);
                    for (k = 0; k < myTriangleIndexList.Count; k++)
                        bAlreadyChanged[myTriangleIndexList[k]] = true;	// mark all its neighbours as already changed
                    // The six axis tests are separate ifs, not else-ifs, but a normal within 0.01
                    // of one axis cannot also be that close to another. At most one branch runs
                    // per patch. A normal of exactly (1, 0, 0) matches here, and a patch whose
                    // normal matches no axis keeps its coordinates and textures.
                    if (MyMath.DistanceVV(new Vector3D(1, 0, 0), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01) // Right
                    {
                        // Texture coordinates for the +X patch come from the two direction vectors
                        // (0, -1, 0) and (0, 0, -1).
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                            myTriangleIndexList, 
                            new Vector3D(0, -1, 0), 
                            new Vector3D(0, 0, -1)
                            );
                        // The same texture index is written to the material of mesh 0 and of mesh
                        // 1 for the patch's first triangle, so both carry the face's texture.
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0, 
                            myTriangleIndexList[0]
                            ).textureindex = textureindex1;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex1;
                        // Each matched patch is followed by SetMesh on its cubie's geometry, as
                        // the box was after its materials were added.
                        mcuby[i].Geometry.SetMesh();
                    }
                    // The -X patch keeps the (0, -1, 0) direction, with its second vector flipped
                    // to (0, 0, 1) relative to +X.
                    if (MyMath.DistanceVV(new Vector3D(-1, 0, 0), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01) // Left
                    {
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                            myTriangleIndexList,
                            new Vector3D(0, -1, 0),
                            new Vector3D(0, 0, 1)
                            );
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex2;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex2;
                        mcuby[i].Geometry.SetMesh();
                    }
                    // The +Z patch uses (0, -1, 0) and (1, 0, 0).
                    if (MyMath.DistanceVV(new Vector3D(0, 0, 1), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01)  // Back
                    {
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                            myTriangleIndexList,
                            new Vector3D(0, -1, 0),
                    new Vector3D(1, 0, 0));
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex3;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex3;
                        mcuby[i].Geometry.SetMesh();
                    }
                    // The -Z patch uses (0, -1, 0) and (-1, 0, 0), the opposite second vector to
                    // +Z.
                    if (MyMath.DistanceVV(new Vector3D(0, 0, -1), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01) // Front
                    {
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                            myTriangleIndexList,
                            new Vector3D(0, -1, 0),
                            new Vector3D(-1, 0, 0)
                            );
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex4;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex4;
                        mcuby[i].Geometry.SetMesh();
                    }
                    // The +Y patch is the first to drop (0, -1, 0) as its first vector; it uses
                    // (0, 0, 1) and (1, 0, 0).
                    if (MyMath.DistanceVV(new Vector3D(0, 1, 0), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01)  // Top
                    {
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                        myTriangleIndexList,
                            new Vector3D(0, 0, 1),
                            new Vector3D(1, 0, 0));
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex5;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex5;
                        mcuby[i].Geometry.SetMesh();
                    }
                    // The -Y patch shares (0, 0, 1) with +Y but uses (-1, 0, 0) as its second
                    // vector, and it receives the sixth texture index.
                    if (MyMath.DistanceVV(new Vector3D(0, -1, 0), mcuby[i].Geometry.Triangle(myTriangleIndexList[0]).Normal) < 0.01) // Bottom
                    {
                        mcuby[i].Geometry.SetFlatTextureCoordinatesForTriangleSet(
                            myTriangleIndexList,
                            new Vector3D(0, 0, 1),
                            new Vector3D(-1, 0, 0)
                            );
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            0,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex6;
                        mcuby[i].Geometry.GetMaterialOfTriangle(
                            1,
                            myTriangleIndexList[0]
                            ).textureindex = textureindex6;
                        mcuby[i].Geometry.SetMesh();
                    }

                }
            }
        }
    }
}
