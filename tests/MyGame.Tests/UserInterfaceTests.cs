using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The interface rules the level layout needs, the picking line, and the high-score ranking
    /// the congratulations screen rests on.
    /// </summary>
    [Collection("Game")]
    public class UserInterfaceTests
    {
        static Game game;

        /// <summary>
        /// A real device from a hidden MonoGame Game (run under xvfb-run), and a one-glyph font:
        /// every character is 8 px wide, every line 20 px high.
        /// </summary>
        static GraphicsDevice Device()
        {
            if (game == null)
            {
                game = new Game();
                ((IGraphicsDeviceManager)new GraphicsDeviceManager(game)).CreateDevice();
            }
            return game.GraphicsDevice;
        }
        static SpriteFont Font()
        {
            return new SpriteFont(new Texture2D(Device(), 1, 1), new List<Rectangle> { new Rectangle(0, 0, 1, 1) }, new List<Rectangle> { new Rectangle(0, 0, 1, 1) },
                new List<char> { ' ' }, 20, 0, new List<Vector3> { new Vector3(0, 8, 0) }, ' ');
        }

        [Fact]
        public void PressOnPlayPuzzleOfLevel1GoesToLevel0AndStays()
        {
            // As in MyGame.LoadContent: "New Puzzle" (level 0) and "Play Puzzle" (level 1) both at (20, 20).
            UserInterface ui = new UserInterface();
            Texture2D texture = new Texture2D(Device(), 200, 50);
            UIButton newpuzzle = new UIButton(20, 20, 0.2f, UIElement.Anchor.TopLeft, texture, Font(), "New Puzzle", new Vector2D(32, 8));
            newpuzzle.mouseclicksonelement += (s, e) => ui.Level = 1;
            ui.AddUIElement(newpuzzle, 0);
            UIButton playpuzzle = new UIButton(20, 20, 0.2f, UIElement.Anchor.TopLeft, texture, Font(), "Play Puzzle", new Vector2D(32, 8));
            playpuzzle.mouseclicksonelement += (s, e) => ui.Level = 0;
            ui.AddUIElement(playpuzzle, 1);
            ui.Level = 1;

            ui.HandleMouse(UIElement.MouseState.LeftButtonPressed, 30, 30, 1024, 768);
            ui.HandleMouse(UIElement.MouseState.LeftButtonReleased, 30, 30, 1024, 768);

            Assert.Equal(0, ui.Level);
        }

        [Fact]
        public void ListBoxRefilledByItsOwnElementShowsTheNewEntries()
        {
            SpriteFont font = Font();
            UserInterface ui = new UserInterface();
            UIListBox listbox = new UIListBox("listbox1", 20, 80, UIElement.Anchor.TopLeft, new Texture2D(Device(), 300, 420));
            UIElement.MouseClicksOnElement refill = null;
            Action<string[]> fill = texts =>
            {
                listbox.RemoveAllListBoxElements();
                foreach (string text in texts)
                {
                    UIListBoxElement element = new UIListBoxElement(text, text, font);
                    element.mouseclicksonelement += refill;
                    listbox.AddListBoxElement(element);
                }
            };
            // Like OnMouseClickedOnListBoxItemFolder: a click on a folder empties the box and fills it again.
            refill = (s, e) => fill(new[] { "(Go Back)", "Faces" });
            fill(new[] { "Cube", "Octa" });
            Texture2D arrow = new Texture2D(Device(), 200, 50);
            listbox.SetUpAndDownButtons(new UIButton(0, 0, 0.2f, UIElement.Anchor.TopLeft, arrow, font, "", new Vector2D(0, 0)),
                                        new UIButton(0, 0, 0.2f, UIElement.Anchor.TopLeft, arrow, font, "", new Vector2D(0, 0)));
            ui.AddUIElement(listbox, 1);
            ui.Level = 1;

            ui.HandleMouse(UIElement.MouseState.LeftButtonPressed, 30, 85, 1024, 768);
            ui.HandleMouse(UIElement.MouseState.MouseMoved, 30, 105, 1024, 768);

            Assert.Equal("Faces", listbox.listboxelements[1].text);
            Assert.True(listbox.listboxelements[1].mousehoversoverthiselement);
        }

        [Fact]
        public void DeleteAtTheStartOfTheVisibleTextKeepsTheCursorVisible()
        {
            // 'a' is 8 px wide and 'W' 24 px; the box shows 40 px.
            SpriteFont font = new SpriteFont(new Texture2D(Device(), 1, 1), new List<Rectangle> { new Rectangle(0, 0, 1, 1), new Rectangle(0, 0, 1, 1) },
                new List<Rectangle> { new Rectangle(0, 0, 1, 1), new Rectangle(0, 0, 1, 1) }, new List<char> { 'W', 'a' }, 20, 0,
                new List<Vector3> { new Vector3(0, 24, 0), new Vector3(0, 8, 0) }, 'a');
            Misc.graphicsdevice = Device();
            UISingleLineTextBox textbox = new UISingleLineTextBox("textbox1", 20, 140, UIElement.Anchor.TopLeft, new Texture2D(Device(), 2, 20), new Texture2D(Device(), 40, 20), font);
            foreach (char c in "aaaaaW") textbox.AddCharacter(c);
            // back to the first visible 'a', with the 'W' scrolled out on the right
            for (int k = 0; k < 5; k++) textbox.DecreaseCursorPos();

            // the 'W' comes into view in place of an 'a'
            textbox.DeletePressed();

            textbox.hasfocus = true;
            Misc.ElapsedGameTime = 0;
            SpriteBatch spritebatch = new SpriteBatch(Device());
            spritebatch.Begin();
            textbox.Draw(spritebatch, 1024, 768);
            spritebatch.End();
            Assert.Equal("aaaaW", textbox.text);
        }

        [Fact]
        public void PickingLineThroughScreenCentreHitsTheKernel()
        {
            MyMath.MMP = new MyMathPrecision();
            Camera camera = new Camera();
            camera.SetCurrentMouseCoorindates(100, 100);
            camera.ChangeCamera(140, 170);

            Line3D line = camera.GetPickingLine(camera.ScreenWidth / 2, camera.ScreenHeight / 2);

            Vector3D closest;
            double relative;
            Assert.True(MyMath.DistanceLV(line, new Vector3D(0, 0, 0), out closest, out relative) < 1e-3);
            Assert.True(MyMath.DistanceVV(line.p1, camera.vEye) < MyMath.DistanceVV(line.p2, camera.vEye));
        }

        /// <summary>
        /// The real game loads its fonts, shader and textures, builds its eight levels and draws the
        /// start cube: the screen centre is not the clear colour, a corner is.
        /// </summary>
        [Fact]
        public void GameStartsAndDrawsAFrameWithItsContentLoaded()
        {
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Solves"));
            using (MyGame mygame = new MyGame())
            {
                mygame.RunOneFrame();
                // The presented frame cannot be read back; the same Draw goes to a target that can.
                RenderTarget2D target = new RenderTarget2D(mygame.GraphicsDevice, 1024, 768, false, SurfaceFormat.Color, DepthFormat.Depth24);
                mygame.GraphicsDevice.SetRenderTarget(target);
                typeof(MyGame).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mygame, new object[] { new GameTime() });
                mygame.GraphicsDevice.SetRenderTarget(null);
                Color[] pixel = new Color[1024 * 768];
                target.GetData(pixel);
                Assert.NotEqual(Color.CornflowerBlue, pixel[384 * 1024 + 512]);
                Assert.Equal(Color.CornflowerBlue, pixel[400 * 1024 + 1000]);
            }
        }

        /// <summary>
        /// An empty .his file written by MyGame.CreateHighScoreFile; its constructor is skipped, the
        /// method uses no state.
        /// </summary>
        static string EmptyHighScoreFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".his");
            MyGame mygame = (MyGame)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(MyGame));
            GC.SuppressFinalize(mygame);
            mygame.CreateHighScoreFile(file);
            return file;
        }

        [Fact]
        public void EmptyHighScoreTableTakesAnyEntryFirst()
        {
            HighScoreList list = new HighScoreList(EmptyHighScoreFile());
            Assert.Equal(0, list.GetNewEntryTimePosition(5000));
            Assert.Equal(0, list.GetNewEntryMovesPosition(40));

            list.AddEntry("ann", 5000, 40);
            list.Save();

            HighScoreList saved = new HighScoreList(list.file);
            Assert.Equal(new[] { "ann", "" }, new[] { saved.timename[0], saved.timename[1] });
            Assert.Equal(new[] { 5000, -1 }, new[] { saved.time[0], saved.time[1] });
            Assert.Equal(new[] { 40, -1 }, new[] { saved.moves[0], saved.moves[1] });
        }

        [Fact]
        public void FullHighScoreTableRanksDropsAndRejects()
        {
            HighScoreList list = new HighScoreList(EmptyHighScoreFile());
            for (int k = 1; k <= 10; k++) list.AddEntry("p" + k, 1000 * k, 10 * k);
            list.Save();
            list = new HighScoreList(list.file);

            // Worse than all ten in both tables: MyGame shows no name box and stores nothing.
            Assert.Equal(10, list.GetNewEntryTimePosition(20000));
            Assert.Equal(10, list.GetNewEntryMovesPosition(200));
            // A tie ranks after the existing entry, so equalling the tenth does not place.
            Assert.Equal(4, list.GetNewEntryTimePosition(4500));
            Assert.Equal(10, list.GetNewEntryMovesPosition(100));

            list.AddEntry("new", 4500, 100);
            list.Save();

            HighScoreList saved = new HighScoreList(list.file);
            Assert.Equal(new[] { 4000, 4500, 5000, 9000 }, new[] { saved.time[3], saved.time[4], saved.time[5], saved.time[9] });
            Assert.Equal("new", saved.timename[4]);
            Assert.Equal(new[] { "p10", "p1" }, new[] { saved.movesname[9], saved.movesname[0] });
            Assert.Equal(100, saved.moves[9]);
        }
    }
}
