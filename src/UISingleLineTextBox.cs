/*
 * Implements a one-line editable text field whose visible part is a window of the text, from
 * startdrawingpos up to enddrawingpos, kept narrow enough that its measured width in the font fits
 * the background texture's width. The editing and cursor methods change the text or cursor and
 * then call the window helpers to restore that fit, trimming on the right or the left depending on
 * which way things moved. HandleMouseState and Draw place the box from the anchor, offsets and
 * screen size with the same formulas, so the click area matches the drawn background. A left click
 * inside the box gives it focus and moves the cursor to the nearest character boundary, and Draw
 * blinks the cursor while the box has focus.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class UISingleLineTextBox : UIElement
    {
        /// <summary>
        /// cursorpos is an index between 0 and text.Length, and the shown substring runs from
        /// startdrawingpos up to, but not including, enddrawingpos.
        /// </summary>
        private int cursorpos, startdrawingpos, enddrawingpos;

        public string text;

        private Texture2D background;
        private Texture2D cursor;
        private SpriteFont font;

        public UISingleLineTextBox()
            : base()
        {
            startdrawingpos = 0;
            enddrawingpos = 0;
            cursorpos = 0;
            this.text = "";
        }

        public UISingleLineTextBox(string s_name, int s_xoffset, int s_yoffset, UIElement.Anchor s_anchor, Texture2D s_cursor, Texture2D s_background, SpriteFont s_font)
            : base(s_name, s_xoffset, s_yoffset, s_anchor)
        {
            startdrawingpos = 0;
            enddrawingpos = 0;
            cursorpos = 0;
            // Both textures are duplicated through TextureFunctions.CopyTexture, while the font is
            // shared by reference.
            TextureFunctions.CopyTexture(s_cursor, out this.cursor);
            TextureFunctions.CopyTexture(s_background, out this.background);
            this.text = "";
            this.font = s_font;
        }

        public UISingleLineTextBox(UISingleLineTextBox s_UITextbox)
            : base(s_UITextbox)
        {
            // A copy takes the text but starts with the cursor at 0 and an empty window, so none
            // of the copied text is shown until a cursor move or edit widens the window.
            startdrawingpos = 0;
            enddrawingpos = 0;
            cursorpos = 0;
            TextureFunctions.CopyTexture(s_UITextbox.cursor, out this.cursor);
            TextureFunctions.CopyTexture(s_UITextbox.background, out this.background);
            this.text = s_UITextbox.text;
            this.font = s_UITextbox.font;
        }

        public override void Copy(out object copy)
        {
            copy = new UISingleLineTextBox(this);
        }

        public override void Copy(out UIElement copy)
        {
            copy = new UISingleLineTextBox(this);
        }

        public virtual void Copy(out UISingleLineTextBox copy)
        {
            copy = new UISingleLineTextBox(this);
        }

        /// <summary>
        /// Inserts at the cursor, moves the cursor and the window's right edge one place right,
        /// then drops characters from the left of the window until it fits. For example, text "ab"
        /// with cursor 1 and window 0..2 becomes "axb" with cursor 2 and window 0..3 after adding
        /// 'x'.
        /// </summary>
        public void AddCharacter( char character )
        {
            if (cursorpos == text.Length)
            {
                text += character;
                cursorpos++;
                enddrawingpos++;
                IncreaseStartDrawingPosIfNeeded();
            }
            else
            {
                text = text.Substring(0, cursorpos) + character + text.Substring(cursorpos, text.Length - cursorpos);
                cursorpos++;
                enddrawingpos++;
                IncreaseStartDrawingPosIfNeeded();
            }
        }

        /// <summary>
        /// Removes the character before the cursor. For example, text "abc" with cursor 3 and
        /// window 0..3 becomes "ab" with cursor 2 and window 0..2.
        /// </summary>
        public void BackSpacePressed()
        {
            if (cursorpos > 0)
            {
                // A right edge at the end of the text is pulled in first, since after the removal
                // it would point past the shorter string.
                if (enddrawingpos == text.Length)
                    enddrawingpos--;

                if (cursorpos == text.Length)
                {
                    text = text.Substring(0, cursorpos - 1);
                }
                else
                {
                    text = text.Substring(0, cursorpos - 1) + text.Substring(cursorpos, text.Length - cursorpos);
                }

                cursorpos--;

                // Keeps the window from starting to the right of the cursor once the cursor steps
                // back into text hidden on the left.
                if (startdrawingpos > cursorpos)
                    startdrawingpos = cursorpos;

                // After the right side is trimmed to fit, the window is widened to the left as far
                // as it still fits, so the freed room shows earlier text.
                DecreaseEndDrawingPosIfNeeded();
                DecreaseStartDrawingPosIfPossible();
            }
        }

        /// <summary>
        /// Removes the character at the cursor and leaves the cursor in place; as with backspace, a
        /// window ending at the text's end is shortened first so the substring stays in range.
        /// </summary>
        public void DeletePressed()
        {
            if (cursorpos < text.Length)
            {
                if (enddrawingpos == text.Length)
                    enddrawingpos--;

                text = text.Substring(0, cursorpos) + text.Substring(cursorpos+1, text.Length - (cursorpos+1));
                // A wider character shifted in from the right is trimmed on the right, as after a
                // backspace, so the start never passes the cursor.
                DecreaseEndDrawingPosIfNeeded();
                DecreaseStartDrawingPosIfPossible();
                IncreaseStartDrawingPosIfNeeded();
            }
        }

        /// <summary>
        /// Moves the cursor one place left; at the window's left edge the window scrolls left by
        /// one and is trimmed on the right to fit.
        /// </summary>
        public void DecreaseCursorPos()
        {
            if (cursorpos > 0)
            {
                if (startdrawingpos == cursorpos)
                {
                    startdrawingpos--;
                    DecreaseEndDrawingPosIfNeeded();
                }
                cursorpos--;
            }
        }

        /// <summary>
        /// Moves the cursor one place right; at the window's right edge the window grows by one on
        /// the right and drops characters on the left to fit.
        /// </summary>
        public void IncreaseCursorPos()
        {
            if (cursorpos < text.Length)
            {
                if (enddrawingpos == cursorpos)
                {
                    enddrawingpos++;
                    IncreaseStartDrawingPosIfNeeded();
                }
                cursorpos++;
            }
        }

        /// <summary>
        /// Advances the left edge until the shown text's width is at most the background width; an
        /// empty substring measures zero, so at the latest the loop ends when start equals end.
        /// </summary>
        private void IncreaseStartDrawingPosIfNeeded()
        {
            string outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
            while (font.MeasureString(outputtext).X > background.Width)
            {
                startdrawingpos++;
                outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
            }
        }

        /// <summary>
        /// Pulls the right edge in until the shown text fits; used after the left edge moved left
        /// or the text changed.
        /// </summary>
        private void DecreaseEndDrawingPosIfNeeded()
        {
            string outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
            while (font.MeasureString(outputtext).X > background.Width)
            {
                enddrawingpos--;
                outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
            }
        }

        /// <summary>
        /// Extends the window left one character at a time while it is narrower than the
        /// background, stopping at index 0. The loop can end on a step that made it too wide, so
        /// the final check undoes that step. For example, if start is 5 and the range from 3 to the
        /// end fits but the range from 2 does not, start ends at 3.
        /// </summary>
        public void DecreaseStartDrawingPosIfPossible()
        {
            if (startdrawingpos > 0)
            {
                startdrawingpos--;
                string outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);

                while (font.MeasureString(outputtext).X < background.Width)
                {
                    if (startdrawingpos == 0)
                        break;
                    startdrawingpos--;
                    outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
                }
                if( font.MeasureString(outputtext).X > background.Width )
                    startdrawingpos++;
            }
        }

        public override void HandleMouseState(MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
            // A hidden box neither tracks hover nor takes clicks.
            if (!isdrawn)
                return;

            int topoffset = 0;
            int botoffset = 0;
            int leftoffset = 0;
            int rightoffset = 0;

            // Each anchor gives the box's left and top edge. For example, TopMiddle with screen
            // width 800, background width 200 and xoffset 10 gives left 310 and right 510 through
            // integer division.
            if (anchor == Anchor.TopLeft)
            {
                leftoffset = xoffset;
                topoffset = yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.TopMiddle)
            {
                leftoffset = screenwidth / 2 - (background.Width / 2 ) + xoffset;
                topoffset = yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.TopRight)
            {
                leftoffset = (screenwidth - background.Width) + xoffset;
                topoffset = yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.Left)
            {
                leftoffset = xoffset;
                topoffset = screenheight / 2 - background.Height / 2 + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.Center)
            {
                leftoffset = screenwidth / 2 - (background.Width / 2 ) + xoffset;
                topoffset = screenheight / 2 - background.Height / 2 + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.Right)
            {
                leftoffset = (screenwidth - background.Width) + xoffset;
                topoffset = screenheight / 2 - background.Height / 2 + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.BottomLeft)
            {
                leftoffset = xoffset;
                topoffset = screenheight - background.Height + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.BottomMiddle)
            {
                leftoffset = screenwidth / 2 - (background.Width / 2 ) + xoffset;
                topoffset = screenheight - background.Height + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }
            else if (anchor == Anchor.BottomRight)
            {
                leftoffset = (screenwidth - background.Width) + xoffset;
                topoffset = screenheight - background.Height + yoffset;
                rightoffset = leftoffset + background.Width;
                botoffset = topoffset + background.Height;
            }

            // Both edges count as inside the box.
            if (mousex >= leftoffset && mousex <= rightoffset && mousey >= topoffset && mousey <= botoffset)
            {
                mousehoversoverthiselement = true;
                if (mousestate == MouseState.LeftButtonPressed)
                {
                    mouseclickedonthiselement = true;

                    hasfocus = true;

                    OnMouseClicked(EventArgs.Empty);

                    // The cursor goes to the visible character boundary whose prefix width is
                    // closest to the pointer's x distance from the left edge. i runs up to
                    // outputtext.Length, so the place after the last shown character counts too.
                    // On a tie the leftmost boundary wins, because only a strictly smaller
                    // difference replaces the best found so far.
                    string outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
                    int minmouseqdiff = 100000, curmouseqdiff;
                    for (int i = 0; i <= outputtext.Length; i++ )
                    {
                        curmouseqdiff = (int)MyMath.AbsoluteValue(mousex - leftoffset - (int)font.MeasureString(outputtext.Substring(0, i)).X);
                        if (curmouseqdiff < minmouseqdiff)
                        {
                            minmouseqdiff = curmouseqdiff;
                            cursorpos = startdrawingpos + i;
                        }
                    }
                }
                else
                    mouseclickedonthiselement = false;
            }
            else
            {
                // Leaving the box clears the hover and click flags but not hasfocus.
                mouseclickedonthiselement = false;
                mousehoversoverthiselement = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
            if (!isdrawn)
                return;

            Vector2 toptextpos = new Vector2();

            // Uses the same anchor formulas as HandleMouseState, so the drawn box and the
            // clickable area line up.
            if (anchor == Anchor.TopLeft)
                toptextpos = new Vector2(xoffset, yoffset);
            else if (anchor == Anchor.TopMiddle)
                toptextpos = new Vector2(screenwidth / 2 - background.Width / 2 + xoffset, yoffset);
            else if (anchor == Anchor.TopRight)
                toptextpos = new Vector2(screenwidth - background.Width + xoffset, yoffset);
            else if (anchor == Anchor.Left)
                toptextpos = new Vector2(xoffset, screenheight / 2 - background.Height / 2 + yoffset);
            else if (anchor == Anchor.Center)
                toptextpos = new Vector2(screenwidth / 2 - background.Width / 2 + xoffset, screenheight / 2 - background.Height / 2 + yoffset);
            else if (anchor == Anchor.Right)
                toptextpos = new Vector2(screenwidth - background.Width + xoffset, screenheight / 2 - background.Height / 2 + yoffset);
            else if (anchor == Anchor.BottomLeft)
                toptextpos = new Vector2(xoffset, screenheight - background.Height + yoffset);
            else if (anchor == Anchor.BottomMiddle)
                toptextpos = new Vector2(screenwidth / 2 - background.Width / 2 + xoffset, screenheight - background.Height + yoffset);
            else if (anchor == Anchor.BottomRight)
                toptextpos = new Vector2(screenwidth - background.Width + xoffset, screenheight - background.Height + yoffset);

            // The background has layer depth 0.1 and the text and cursor 0, which puts them over
            // the background when the batch sorts back to front.
            spriteBatch.Draw(background, toptextpos, null, Color.White, 0f, new Vector2(0, 0), new Vector2(1f, 1f), SpriteEffects.None, 0.1f);

            string outputtext = text.Substring(startdrawingpos, enddrawingpos - startdrawingpos);
            // Text starts at the box's top-left corner with no padding.
            spriteBatch.DrawString(font, outputtext, toptextpos, Color.Black, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);

            if (hasfocus)
            {
                // The cursor blinks: it is shown while Misc.ElapsedGameTime divided by 500 is
                // even, so it toggles every 500 units of that counter.
                if ((Misc.ElapsedGameTime / 500) % 2 == 0)
                {
                    // The cursor's x position is the measured width of the visible text before it.
                    Vector2 outputstringlength = font.MeasureString(text.Substring(startdrawingpos, cursorpos - startdrawingpos));
                    spriteBatch.Draw( cursor, new Vector2(toptextpos.X + outputstringlength.X, toptextpos.Y), null, Color.White, 0f, new Vector2(0, 0), new Vector2(1f, 1f), SpriteEffects.None, 0f);
                }
            }
        }

        /// <summary>
        /// Logs only the base element's data; the text and the cursor state are not printed.
        /// </summary>
        public override void Print()
        {
            base.Print();
        }
    }
}
