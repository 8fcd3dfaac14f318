/*
 * Sets up a one-layer dodecahedral puzzle entirely in its constructor. It fills an
 * InitializationSet with symmetry, layer, rim, sticker, eraser, solve and mouse settings. It then
 * builds a dodecahedron geometry and gives it two groups of thirteen materials. Both objects are
 * then passed through a fixed chain of Init calls. SetMesh applies the materials before the
 * geometry reaches InitVariables, while the settings object feeds InitLayers,
 * InitCompartmentsAndLayers and InitStickers, and every setting is assigned before the first of
 * those calls reads it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace MyGame
{
    /// <summary>
    /// Declares no fields or methods of its own beyond the constructor. Because the class is not
    /// partial, InitVariables, InitLayers, InitRemoveCubies, InitCompartmentsAndLayers,
    /// InitCreateMagicCubies and InitStickers, along with Misc and the material and geometry types,
    /// are defined outside this class, with the Init calls coming from MagicPuzzle or its
    /// ancestors.
    /// </summary>
    class Dodeca_1_1_6 : MagicPuzzle
    {
        #region ---Константы и переменные---
        #endregion

        #region ---Инициализация---
        #region ---Конструктор---
        /// <summary>
        /// Material slots run 0 to 12 in both group 0 and group 1, and each slot takes the ambient
        /// color and palette entry of its own index; for example, slot 5 gets GetAmbientColor(5)
        /// and color[5]. Slot 0 is the exception in two ways: its third color is White where slots
        /// 1 to 12 pass Black, and in group 1 its palette entry is highcolor[0] instead of
        /// color[0]. The geometry is created with 2.0 followed by the integers 1 through 12 in
        /// order. After that the Init steps run as layers, cubie removal, compartments, cubies,
        /// then stickers.
        /// </summary>
        public Dodeca_1_1_6()
        {
            // Receives its value only through the out argument of InitLayers, which C# requires to
            // assign it before returning. Any read of it has to come after that call.
            int MaxSliceIndex;

            //=======================
            //Создаём InitializationSet
            InitializationSet initializationsetPuzzle =
                new InitializationSet(15);

            // Only index 0 of Kind and Value is written, which agrees with SliceCount being 1, so
            // the single rotating layer gets Value 160. The other entries keep whatever
            // InitializationSet gave them. EraseDiameter and StickerSizeThreshold are later read
            // back out of this object and passed to InitRemoveCubies as separate arguments. The
            // solve criterion and mouse interface stay inside the set that InitLayers,
            // InitCompartmentsAndLayers and InitStickers receive.
            initializationsetPuzzle.symmetrySet =
                InitializationSet.SymmetrySet.Dodecahedron;

            //Количество слоёв
            initializationsetPuzzle.SliceCount =
                1;

            //0 - вращение слоя
            initializationsetPuzzle.Kind[0] = 0; initializationsetPuzzle.Value[0] = 160; //Основной слой

            //Толщина рёбер
            initializationsetPuzzle.RimWidth = 0.03;

            //Размер стикеров
            initializationsetPuzzle.StickerHeight = 0.01;

            //Ластик
            initializationsetPuzzle.EraseDiameter = 0.15;

            //Сжатие стикера после стирания
            initializationsetPuzzle.StickerSizeThreshold = 0.01;

            //Критерий решения
            initializationsetPuzzle.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            //Мышь
            initializationsetPuzzle.mouseinterface = InitializationSet.MouseInterface.ClickLayer;

            //=======================
            //Создаём Geometry3D
            Geometry3D geo3DSource = new Geo3DDodecahedron(2.0,
                                                   1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);


            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(0),
                                                    Misc.color[0],
                                                    Color.White));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(1),
                                                    Misc.color[1],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(2),
                                                    Misc.color[2],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(3),
                                                    Misc.color[3],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(4),
                                                    Misc.color[4],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(5),
                                                    Misc.color[5],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(6),
                                                    Misc.color[6],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(7),
                                                    Misc.color[7],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(8),
                                                    Misc.color[8],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(9),
                                                    Misc.color[9],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(10),
                                                    Misc.color[10],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(11),
                                                    Misc.color[11],
                                                    Color.Black));

            //Материал корпуса
            geo3DSource.AddMaterial(0, new Material(Misc.GetAmbientColor(12),
                                                    Misc.color[12],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(0),
                                                    Misc.highcolor[0],
                                                    Color.White));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(1),
                                                    Misc.color[1],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(2),
                                                    Misc.color[2],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(3),
                                                    Misc.color[3],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(4),
                                                    Misc.color[4],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(5),
                                                    Misc.color[5],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(6),
                                                    Misc.color[6],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(7),
                                                    Misc.color[7],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(8),
                                                    Misc.color[8],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(9),
                                                    Misc.color[9],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(10),
                                                    Misc.color[10],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(11),
                                                    Misc.color[11],
                                                    Color.Black));

            //Материал прозрачного пластика
            geo3DSource.AddMaterial(1, new Material(Misc.GetAmbientColor(12),
                                                    Misc.color[12],
                                                    Color.Black));


            //Применение материалов к корпусам кубиков
            geo3DSource.SetMesh();

            //=======================================
            //Инициализация всех переменных
            InitVariables(geo3DSource);

            //=======================================
            //Задание количества отрезков каждой оси плоскости состояния головоломки
            InitLayers(initializationsetPuzzle, out MaxSliceIndex);

            //=======================================
            //Обрезание исходной геометрии (если задано в настройках)
            InitRemoveCubies(initializationsetPuzzle.EraseDiameter,
                             initializationsetPuzzle.StickerSizeThreshold);

            //=======================================
            //Заполнение конфигураций
            //Заполнение playerconfiguration неподвижных кубиков
            InitCompartmentsAndLayers(initializationsetPuzzle);

            //=======================================
            //Заполнение Cubies
            InitCreateMagicCubies();

            //=======================================
            //Создание и заполнение стикеров
            InitStickers(initializationsetPuzzle);
        }
        #endregion
        #endregion
    }
}
