using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// A scrollable column of UIListBoxElement entries on a background texture, with an up and a
    /// down button beside it that scroll by one row. Only the rows that fit in the background are
    /// drawn and receive the mouse.
    /// </summary>
    class UIListBox : UIElement
    {
        #region Variables
        public MyList<UIListBoxElement> listboxelements;
        private Texture2D background;
        private UIButton buttonup;
        private UIButton buttondown;
        /// <summary>
        /// Index of the first visible row.
        /// </summary>
        private int firstvisible;
        /// <summary>
        /// SpriteBatch depth of the background, behind the buttons (0.2) and the rows (0).
        /// </summary>
        private const float layerdepth = 0.5f;
        #endregion

        #region Constructors
        public UIListBox(string s_name, int s_xoffset, int s_yoffset, UIElement.Anchor s_anchor, Texture2D s_background)
            : base(s_name, s_xoffset, s_yoffset, s_anchor)
        {
            background = s_background;
            listboxelements = new MyList<UIListBoxElement>();
            firstvisible = 0;
        }
        public UIListBox(UIListBox s_listbox)
            : base(s_listbox)
        {
            background = s_listbox.background;
            listboxelements = new MyList<UIListBoxElement>(s_listbox.listboxelements);
            firstvisible = s_listbox.firstvisible;
            SetUpAndDownButtons(new UIButton(s_listbox.buttonup), new UIButton(s_listbox.buttondown));
        }
        #endregion

        #region Methods
        public override void Copy(out object copy)
        {
            copy = new UIListBox(this);
        }
        public override void Copy(out UIElement copy)
        {
            copy = new UIListBox(this);
        }

        public void AddListBoxElement(UIListBoxElement element)
        {
            listboxelements.Add(element);
        }
        public void RemoveAllListBoxElements()
        {
            listboxelements.Clear();
            firstvisible = 0;
        }

        /// <summary>
        /// The buttons sit to the right of the background, the up button at its top and the down
        /// button at its bottom (placed with the rows), and scroll the list by one row per click.
        /// </summary>
        public void SetUpAndDownButtons(UIButton up, UIButton down)
        {
            buttonup = up;
            buttondown = down;
            buttonup.mouseclicksonelement += new UIElement.MouseClicksOnElement(ScrollUp);
            buttondown.mouseclicksonelement += new UIElement.MouseClicksOnElement(ScrollDown);
        }
        private void ScrollUp(object sender, EventArgs e)
        {
            if (firstvisible > 0) firstvisible--;
        }
        private void ScrollDown(object sender, EventArgs e)
        {
            if (firstvisible + GetVisibleCount() < listboxelements.Count) firstvisible++;
        }

        /// <summary>
        /// How many rows fit in the background, from the first visible one on.
        /// </summary>
        private int GetVisibleCount()
        {
            int count = 0, height = 0;
            for (int i = firstvisible; i < listboxelements.Count; i++)
            {
                height += listboxelements[i].font.LineSpacing;
                if (height > background.Height) break;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Writes the screen positions of the visible rows and of the buttons into their offsets
        /// (the background's top-left corner is at the anchor point; entries and buttons are given
        /// TopLeft screen positions) and returns the visible rows.
        /// </summary>
        private UIListBoxElement[] PlaceVisibleElements(int screenwidth, int screenheight)
        {
            Vector2D coordinates = GetCoordinates(screenwidth, screenheight);
            buttonup.xoffset = buttondown.xoffset = (int)coordinates.x + background.Width + 10;
            buttonup.yoffset = (int)coordinates.y;
            buttondown.yoffset = (int)coordinates.y + background.Height - buttondown.texture.Height;
            UIListBoxElement[] visible = listboxelements.GetRange(firstvisible, GetVisibleCount()).ToArray();
            int y = (int)coordinates.y;
            for (int i = 0; i < visible.Length; i++)
            {
                visible[i].xoffset = (int)coordinates.x;
                visible[i].yoffset = y;
                y += visible[i].font.LineSpacing;
            }
            return visible;
        }

        /// <summary>
        /// Works on a copy of the visible rows, since a row's click handler may empty and refill
        /// this list box.
        /// </summary>
        public override void HandleMouseState(MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
            UIListBoxElement[] visible = PlaceVisibleElements(screenwidth, screenheight);
            for (int i = 0; i < visible.Length; i++)
                visible[i].HandleMouseState(mousestate, mousex, mousey, screenwidth, screenheight);
            buttonup.HandleMouseState(mousestate, mousex, mousey, screenwidth, screenheight);
            buttondown.HandleMouseState(mousestate, mousex, mousey, screenwidth, screenheight);
        }

        public override void Draw(SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
            spriteBatch.Draw(background, GetCoordinates(screenwidth, screenheight).ToVector2(), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, layerdepth);
            UIListBoxElement[] visible = PlaceVisibleElements(screenwidth, screenheight);
            for (int i = 0; i < visible.Length; i++)
                visible[i].Draw(spriteBatch, screenwidth, screenheight);
            buttonup.Draw(spriteBatch, screenwidth, screenheight);
            buttondown.Draw(spriteBatch, screenwidth, screenheight);
        }

        public override void Print()
        {
            base.Print();
            Misc.LogOutput(String.Format("elements = {0}, first visible = {1}\r\n", listboxelements.Count, firstvisible));
        }
        #endregion
    }
}
