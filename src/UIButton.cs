using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// A texture with a caption that raises the click event on a left press inside it. The texture
    /// box is aligned to the anchor the way UISingleLineTextBox aligns its box: Middle and Center
    /// anchors centre it, Right and Bottom anchors put its far edge on the anchor point.
    /// </summary>
    class UIButton : UIElement
    {
        #region Variables
        public Texture2D texture;
        private SpriteFont font;
        private string text;
        /// <summary>
        /// Position of the caption relative to the texture's top-left corner.
        /// </summary>
        private Vector2D textoffset;
        /// <summary>
        /// SpriteBatch depth of the texture; the caption is drawn at 0, in front of it under
        /// BackToFront sorting.
        /// </summary>
        private float layerdepth;
        #endregion

        #region Constructors
        public UIButton(int s_xoffset, int s_yoffset, float s_layerdepth, UIElement.Anchor s_anchor, Texture2D s_texture, SpriteFont s_font, string s_text, Vector2D s_textoffset)
            : base("", s_xoffset, s_yoffset, s_anchor)
        {
            layerdepth = s_layerdepth;
            texture = s_texture;
            font = s_font;
            text = s_text;
            textoffset = new Vector2D(s_textoffset);
        }
        public UIButton(UIButton s_button)
            : base(s_button)
        {
            layerdepth = s_button.layerdepth;
            texture = s_button.texture;
            font = s_button.font;
            text = s_button.text;
            textoffset = new Vector2D(s_button.textoffset);
        }
        #endregion

        #region Methods
        public override void Copy(out object copy)
        {
            copy = new UIButton(this);
        }
        public override void Copy(out UIElement copy)
        {
            copy = new UIButton(this);
        }
        public virtual void Copy(out UIButton copy)
        {
            copy = new UIButton(this);
        }

        /// <summary>
        /// Top-left corner of the texture box. The anchor's column (anchor % 3: left, middle, right)
        /// moves it left by 0, half or all of the width, its row (anchor / 3) up by 0, half or all
        /// of the height.
        /// </summary>
        private Vector2 GetTopLeft(int screenwidth, int screenheight)
        {
            Vector2D coordinates = GetCoordinates(screenwidth, screenheight);
            return new Vector2((int)coordinates.x - ((int)anchor % 3) * texture.Width / 2, (int)coordinates.y - ((int)anchor / 3) * texture.Height / 2);
        }

        /// <summary>
        /// Hover follows the pointer; the click event fires on a left press inside the box, never
        /// on the release. All four edges count as inside.
        /// </summary>
        public override void HandleMouseState(MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
            Vector2 topleft = GetTopLeft(screenwidth, screenheight);
            if (mousex >= topleft.X && mousex <= topleft.X + texture.Width && mousey >= topleft.Y && mousey <= topleft.Y + texture.Height)
            {
                mousehoversoverthiselement = true;
                mouseclickedonthiselement = (mousestate == MouseState.LeftButtonPressed);
                if (mouseclickedonthiselement) OnMouseClicked(EventArgs.Empty);
            }
            else
            {
                mouseclickedonthiselement = false;
                mousehoversoverthiselement = false;
            }
        }

        /// <summary>
        /// The caption is gold, and white while hovered, like the list box entries.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
            Vector2 topleft = GetTopLeft(screenwidth, screenheight);
            spriteBatch.Draw(texture, topleft, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, layerdepth);
            spriteBatch.DrawString(font, text, topleft + textoffset.ToVector2(), mousehoversoverthiselement ? Color.White : Color.Gold, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public override void Print()
        {
            base.Print();
            Misc.LogOutput(String.Format("text = {0}\r\n", text));
        }
        #endregion
    }
}
