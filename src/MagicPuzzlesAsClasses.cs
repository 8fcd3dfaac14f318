/*
 * Defines four puzzle types and a high-score store. Each puzzle constructor fills an
 * InitializationSet with symmetry, slice, sticker and solve settings. It then builds a Geometry3D
 * with two material sets and runs the inherited MagicPuzzle setup calls in the same order, from
 * InitVariables to InitStickers. Cube3x5x5 also calls BandageMagicCubies on index pairs between
 * InitCreateMagicCubies and InitStickers. HighScoreList loads two ranked tables of ten name/value
 * entries from a binary file, finds where a new time or move count ranks, inserts it, and writes
 * the first ten of each table back to the same file.
 */
namespace MyGame {
    /// <summary>
    /// Octahedral puzzle with one slice setting, turned by clicking a layer.
    /// </summary>
    class Octa_4_1_4 : MagicPuzzle {
        public Octa_4_1_4() {
            InitializationSet paraset = new InitializationSet(15);

            // Kind and Value are filled one entry per slice, from 0 to SliceCount-1, so with
            // SliceCount 1 only entry 0 is set.
            paraset.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
            paraset.SliceCount = 1;

            paraset.Kind[0] = 0; // special layer
            paraset.Value[0] = 145;

            paraset.RimWidth = 0.03;
            paraset.StickerHeight = 0.01;
            paraset.EraseDiameter = 0.15;
            paraset.StickerSizeThreshold = 0.01;
            paraset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            paraset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;


            // Each of states 0 and 1 gets nine materials: index 0 plus one for each of the numbers
            // 1 to 8 passed here. Entry i pairs GetAmbientColor(i) with color[i].
            Geometry3D geo3d = new Geo3DOctahedron(1.0, 1, 2, 3, 4, 5, 6, 7, 8);
            // highest state material
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));

            // lowest state material
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));

            // All materials are added before SetMesh, and the finished geometry is then passed to
            // InitVariables. The Init calls below follow the same sequence in every puzzle class
            // in this file.
            geo3d.SetMesh();
            InitVariables(geo3d);
            // The MaxSliceIndex result is not used here.
            InitLayers(paraset, out var MaxSliceIndex);
            InitRemoveCubies(paraset.EraseDiameter, paraset.StickerSizeThreshold);
            InitCompartmentsAndLayers(paraset);
            InitCreateMagicCubies();
            InitStickers(paraset);
        }
    }
    /// <summary>
    /// Cube with two slice settings that becomes shape-shifting through the bandaging done after
    /// the cubies are created.
    /// </summary>
    class Cube3x5x5 : MagicPuzzle {
        public Cube3x5x5() {
            InitializationSet paraset = new InitializationSet(15);

            paraset.symmetrySet = InitializationSet.SymmetrySet.Cube;
            paraset.SliceCount = 2;

            paraset.Kind[0] = 0; // special layer
            paraset.Value[0] = 72;

            paraset.Kind[1] = 0; // special layer
            paraset.Value[1] = 144;

            paraset.RimWidth = 0.03;
            paraset.StickerHeight = 0.01;
            paraset.EraseDiameter = 0.15;
            paraset.StickerSizeThreshold = 0.01;
            // Of the four puzzles here, only this one sets IsShapeShiftingPuzzle, matching the
            // BandageMagicCubies calls further down.
            paraset.IsShapeShiftingPuzzle = true;
            paraset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            // Layers are turned by swiping here, while the octahedral puzzle uses ClickLayer.
            paraset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;


            // The six numbers passed to the box give seven materials per state: index 0 plus 1 to
            // 6.
            Geometry3D geo3d = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);
            // highest state material
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));


            // lowest state material
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // Bandaging below depends on the cubies already built by InitCreateMagicCubies, and it
            // runs before InitStickers.
            geo3d.SetMesh();
            InitVariables(geo3d);
            InitLayers(paraset, out var MaxSliceIndex);
            InitRemoveCubies(paraset.EraseDiameter, paraset.StickerSizeThreshold);
            InitCompartmentsAndLayers(paraset);
            InitCreateMagicCubies();
            // produce shape shifting effect
            MyArray<int> indices = new MyArray<int>(2);
            // There are 32 pairs. In each pair the first index is lower than the second, and none
            // of the 64 numbers appears twice. The first indices lie in 0–5, 9–10, 14–15, 19–24
            // and 57–72, and the second indices lie in 25–40 and 73–97.
            indices[0] = 24;
            indices[1] = 40;
            BandageMagicCubies(indices);
            indices[0] = 19;
            indices[1] = 35;
            BandageMagicCubies(indices);
            indices[0] = 14;
            indices[1] = 33;
            BandageMagicCubies(indices);
            indices[0] = 9;
            indices[1] = 31;
            BandageMagicCubies(indices);
            indices[0] = 4;
            indices[1] = 29;
            BandageMagicCubies(indices);
            indices[0] = 72;
            indices[1] = 97;
            BandageMagicCubies(indices);
            indices[0] = 67;
            indices[1] = 92;
            BandageMagicCubies(indices);
            indices[0] = 65;
            indices[1] = 87;
            BandageMagicCubies(indices);
            indices[0] = 63;
            indices[1] = 82;
            BandageMagicCubies(indices);
            indices[0] = 61;
            indices[1] = 77;
            BandageMagicCubies(indices);
            indices[0] = 3;
            indices[1] = 28;
            BandageMagicCubies(indices);
            indices[0] = 2;
            indices[1] = 27;
            BandageMagicCubies(indices);
            indices[0] = 1;
            indices[1] = 26;
            BandageMagicCubies(indices);
            indices[0] = 0;
            indices[1] = 25;
            BandageMagicCubies(indices);
            indices[0] = 60;
            indices[1] = 76;
            BandageMagicCubies(indices);
            indices[0] = 59;
            indices[1] = 75;
            BandageMagicCubies(indices);
            indices[0] = 58;
            indices[1] = 74;
            BandageMagicCubies(indices);
            indices[0] = 57;
            indices[1] = 73;
            BandageMagicCubies(indices);
            indices[0] = 5;
            indices[1] = 30;
            BandageMagicCubies(indices);
            indices[0] = 10;
            indices[1] = 32;
            BandageMagicCubies(indices);
            indices[0] = 15;
            indices[1] = 34;
            BandageMagicCubies(indices);
            indices[0] = 20;
            indices[1] = 36;
            BandageMagicCubies(indices);
            indices[0] = 62;
            indices[1] = 78;
            BandageMagicCubies(indices);
            indices[0] = 64;
            indices[1] = 83;
            BandageMagicCubies(indices);
            indices[0] = 66;
            indices[1] = 88;
            BandageMagicCubies(indices);
            indices[0] = 68;
            indices[1] = 93;
            BandageMagicCubies(indices);
            indices[0] = 21;
            indices[1] = 37;
            BandageMagicCubies(indices);
            indices[0] = 22;
            indices[1] = 38;
            BandageMagicCubies(indices);
            indices[0] = 23;
            indices[1] = 39;
            BandageMagicCubies(indices);
            indices[0] = 69;
            indices[1] = 94;
            BandageMagicCubies(indices);
            indices[0] = 70;
            indices[1] = 95;
            BandageMagicCubies(indices);
            indices[0] = 71;
            indices[1] = 96;
            BandageMagicCubies(indices);
            // Stickers are created only after all 32 pairs are bandaged.
            InitStickers(paraset);
        }
    }
    /// <summary>
    /// Cube with a single slice setting, using Kind 2 where the other puzzles use Kind 0.
    /// </summary>
    class Cube_3_3_2 : MagicPuzzle {
        public Cube_3_3_2() {
            InitializationSet paraset = new InitializationSet(15);

            paraset.symmetrySet = InitializationSet.SymmetrySet.Cube;
            paraset.SliceCount = 1;

            paraset.Kind[0] = 2; // shortcut Slice1(1)
            paraset.Value[0] = 110;

            paraset.RimWidth = 0.03;
            paraset.StickerHeight = 0.01;
            paraset.EraseDiameter = 0.15;
            paraset.StickerSizeThreshold = 0.01;
            paraset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;


            // The state 0 and state 1 material sets have the same structure as in Cube3x5x5, with
            // seven entries each.
            Geometry3D geo3d = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);
            // highest state material
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // lowest state material
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            geo3d.SetMesh();
            InitVariables(geo3d);
            InitLayers(paraset, out var MaxSliceIndex);
            InitRemoveCubies(paraset.EraseDiameter, paraset.StickerSizeThreshold);
            InitCompartmentsAndLayers(paraset);
            InitCreateMagicCubies();
            InitStickers(paraset);
        }
    }

    /// <summary>
    /// Tetrahedral puzzle with two special-layer slice settings.
    /// </summary>
    class Pyraminx : MagicPuzzle {
        public Pyraminx() {
            InitializationSet paraset = new InitializationSet(15);

            paraset.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;
            paraset.SliceCount = 2;

            paraset.Kind[0] = 0; // special layer
            paraset.Value[0] = 200;

            paraset.Kind[1] = 0; // special layer
            paraset.Value[1] = 280;

            paraset.RimWidth = 0.03;
            paraset.StickerHeight = 0.01;
            paraset.EraseDiameter = 0.15;
            paraset.StickerSizeThreshold = 0.01;

            paraset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;


            // Four numbers go to the tetrahedron, so each state holds five materials, indices 0 to
            // 4.
            Geometry3D geo3d = new Geo3DTetrahedron(1.0, 1, 2, 3, 4);
            // highest state material
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));

            // lowest state material
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            geo3d.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));

            geo3d.SetMesh();
            InitVariables(geo3d);
            InitLayers(paraset, out var MaxSliceIndex);
            InitRemoveCubies(paraset.EraseDiameter, paraset.StickerSizeThreshold);
            InitCompartmentsAndLayers(paraset);
            InitCreateMagicCubies();
            InitStickers(paraset);
        }
    }

    /// <summary>
    /// Two ranked tables, one by time and one by move count, each stored as a name list and a value
    /// list aligned by index.
    /// </summary>
    class HighScoreList {
        /// <summary>
        /// Path read by the constructor and reused by Save to overwrite the same file.
        /// </summary>
        public string file;
        /// <summary>
        /// timename[i] belongs to time[i], and movesname[i] to moves[i]. Inserting into one list
        /// without its partner would misalign the names.
        /// </summary>
        public MyList<string> timename;
        public MyList<string> movesname;
        public MyList<int> time;
        public MyList<int> moves;

        /// <summary>
        /// Opens with FileMode.Open, so a missing file throws and no table is loaded. A successful
        /// load leaves exactly ten entries in each of the four lists.
        /// </summary>
        public HighScoreList(string hisfile) {
            timename = new MyList<string>();
            movesname = new MyList<string>();
            time = new MyList<int>();
            moves = new MyList<int>();
            file = hisfile;

            int i, k, cnt;
            using (var stream = new System.IO.FileStream(hisfile, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                using (var reader = new System.IO.BinaryReader(stream)) {
                    // Each record is an Int32 character count, that many chars read with the
                    // reader's default UTF-8 decoding, then an Int32 value. For example, "Ann"
                    // with 95 is stored as 3, 'A', 'n', 'n', 95.
                    for (i = 0; i < 10; i++) {
                        cnt = reader.ReadInt32();
                        timename.Add("");
                        for (k = 0; k < cnt; k++) timename[i] += reader.ReadChar();
                        time.Add(reader.ReadInt32());
                    }
                    // The ten move records follow directly after the ten time records, in the same
                    // layout.
                    for (i = 0; i < 10; i++) {
                        cnt = reader.ReadInt32();
                        movesname.Add("");
                        for (k = 0; k < cnt; k++) movesname[i] += reader.ReadChar();
                        moves.Add(reader.ReadInt32());
                    }
                    reader.Close();
                }
                stream.Close();
            }
        }

        /// <summary>
        /// Returns the first slot that is empty (-1) or holds a larger time, so a tie goes after
        /// the existing equal entries. For example, with times 30, 45, 60, -1, …, a new time of 45
        /// returns 2. A result of 10 means the time does not rank.
        /// </summary>
        public int GetNewEntryTimePosition(int newtime) {
            int k;
            int ret = 10;
            for (k = 0; k < 10; k++) {
                // A value of -1 marks an unused slot, and the empty check comes before the
                // comparison so that -1 is never treated as a better time.
                if (time[k] == -1) {
                    ret = k;
                    break;
                }
                if (newtime < time[k]) {
                    ret = k;
                    break;
                }
            }
            // Only the first ten entries are examined, even after AddEntry has grown the lists
            // past ten.
            return ret;
        }

        /// <summary>
        /// Same ranking rule as GetNewEntryTimePosition, applied to the move list: strict
        /// less-than, -1 as empty, and 10 when the count does not rank.
        /// </summary>
        public int GetNewEntryMovesPosition(int newmoves) {
            int k;
            int ret = 10;
            for (k = 0; k < 10; k++) {
                if (moves[k] == -1) {
                    ret = k;
                    break;
                }
                if (newmoves < moves[k]) {
                    ret = k;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Ranks the same name independently in both tables, repeating the two position searches
        /// above. An entry can rank by time but not by moves, or the other way round.
        /// </summary>
        public void AddEntry(string newname, int newtime, int newmoves) {
            int k;
            int pos = 10;
            for (k = 0; k < 10; k++) {
                if (time[k] == -1) {
                    pos = k;
                    break;
                }
                if (newtime < time[k]) {
                    pos = k;
                    break;
                }
            }
            // Insert shifts later entries down and leaves the list one longer. Whatever is pushed
            // to index 10 is no longer examined by the searches and is not written by Save.
            if (pos < 10) {
                timename.Insert(pos, newname);
                time.Insert(pos, newtime);
            }

            // pos is reset to 10 so that a miss in the moves table does not reuse the position
            // found for time.
            pos = 10;
            for (k = 0; k < 10; k++) {
                if (moves[k] == -1) {
                    pos = k;
                    break;
                }
                if (newmoves < moves[k]) {
                    pos = k;
                    break;
                }
            }
            if (pos < 10) {
                movesname.Insert(pos, newname);
                moves.Insert(pos, newmoves);
            }
        }

        /// <summary>
        /// Writes the same layout the constructor reads, using only the first ten entries of each
        /// list. FileMode.Create replaces any existing file contents.
        /// </summary>
        public void Save() {
            int i, k;
            using (var stream = new System.IO.FileStream(file, System.IO.FileMode.Create)) {
                using (var writer = new System.IO.BinaryWriter(stream)) {
                    for (i = 0; i < 10; i++) {
                        // The count written is the number of chars, and each char is written
                        // through BinaryWriter's UTF-8 encoding, so the constructor's ReadChar
                        // loop reads back the same number of characters.
                        writer.Write(timename[i].Length);
                        for (k = 0; k < timename[i].Length; k++) writer.Write(timename[i][k]);
                        writer.Write(time[i]);
                    }
                    // The move table is written after the whole time table, matching the read
                    // order in the constructor.
                    for (i = 0; i < 10; i++) {
                        writer.Write(movesname[i].Length);
                        for (k = 0; k < movesname[i].Length; k++) writer.Write(movesname[i][k]);
                        writer.Write(moves[i]);
                    }
                    writer.Close();
                }
                stream.Close();
            }
        }
    }
}
