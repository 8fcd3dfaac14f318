using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// A line of text aligned to its anchor like a box of the text's measured size: Middle and
    /// Center anchors centre it, Right and Bottom anchors put its far edge on the anchor point. The
    /// mouse is ignored.
    /// </summary>
    class UILabel : UIElement
    {
        #region Variables
        public string text;
        private SpriteFont font;
        #endregion

        #region Constructors
        public UILabel(string s_name, string s_text, int s_xoffset, int s_yoffset, UIElement.Anchor s_anchor, SpriteFont s_font)
            : base(s_name, s_xoffset, s_yoffset, s_anchor)
        {
            text = s_text;
            font = s_font;
        }
        public UILabel(UILabel s_label)
            : base(s_label)
        {
            text = s_label.text;
            font = s_label.font;
        }
        #endregion

        #region Methods
        public override void Copy(out object copy)
        {
            copy = new UILabel(this);
        }
        public override void Copy(out UIElement copy)
        {
            copy = new UILabel(this);
        }
        public virtual void Copy(out UILabel copy)
        {
            copy = new UILabel(this);
        }

        /// <summary>
        /// The anchor's column (anchor % 3) moves the text left by 0, half or all of its width, its
        /// row (anchor / 3) up by 0, half or all of its height.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
            Vector2D coordinates = GetCoordinates(screenwidth, screenheight);
            Vector2 size = font.MeasureString(text);
            Vector2 position = new Vector2((int)coordinates.x - ((int)anchor % 3) * (int)size.X / 2, (int)coordinates.y - ((int)anchor / 3) * (int)size.Y / 2);
            spriteBatch.DrawString(font, text, position, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public override void Print()
        {
            base.Print();
            Misc.LogOutput(String.Format("text = {0}\r\n", text));
        }
        #endregion
    }
}
