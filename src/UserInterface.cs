using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// The screens of the game as levels of interface elements. Only the current level is drawn
    /// and receives the mouse.
    /// </summary>
    class UserInterface
    {
        #region Variables
        /// <summary>
        /// One list of elements per level, grown by AddUIElement as levels are used.
        /// </summary>
        private MyList<MyList<UIElement>> levels;

        public int Level
        {
            get;
            set;
        }
        #endregion

        #region Constructors
        public UserInterface()
        {
            levels = new MyList<MyList<UIElement>>();
            Level = 0;
        }
        #endregion

        #region Methods
        public void AddUIElement(UIElement element, int level)
        {
            while (levels.Count <= level) levels.Add(new MyList<UIElement>());
            levels[level].Add(element);
        }

        /// <summary>
        /// Searches every level, not just the current one, and returns the first element with
        /// that name, or null.
        /// </summary>
        public UIElement GetUIElementWithName(string name)
        {
            for (int i = 0; i < levels.Count; i++)
                for (int k = 0; k < levels[i].Count; k++)
                    if (levels[i][k].name == name) return levels[i][k];
            return null;
        }

        /// <summary>
        /// Passes the mouse to the drawn elements of the level that is current on entry. The list
        /// is taken before any click handler runs, so a handler that changes Level does not pass the
        /// same press on to the new level's elements (the "Play Puzzle" buttons sit where
        /// "New Puzzle" sits on level 0).
        /// </summary>
        public void HandleMouse(UIElement.MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
            if (Level >= levels.Count) return;
            UIElement[] elements = levels[Level].ToArray();
            for (int i = 0; i < elements.Length; i++)
                if (elements[i].isdrawn) elements[i].HandleMouseState(mousestate, mousex, mousey, screenwidth, screenheight);
        }

        /// <summary>
        /// Draws the drawn elements of the current level. Begin and End of the sprite batch are the
        /// caller's; time is not needed, the timer element holds its own.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int time, int screenwidth, int screenheight)
        {
            if (Level >= levels.Count) return;
            for (int i = 0; i < levels[Level].Count; i++)
                if (levels[Level][i].isdrawn) levels[Level][i].Draw(spriteBatch, screenwidth, screenheight);
        }
        #endregion
    }
}
