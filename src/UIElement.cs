/*
 * Defines the screen user interface elements. The abstract UIElement holds a name, a pixel offset,
 * an anchor, and the draw, focus, hover and click flags. It resolves the anchor and offset to a
 * screen position in GetCoordinates, and raises its click event through OnMouseClicked.
 * UIListBoxElement is one line of clickable text. Its HandleMouseState sets the hover and click
 * flags that its Draw then reads to pick a colour, so calling HandleMouseState before Draw makes
 * each frame reflect the latest mouse state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyGame
{
    abstract class UIElement : CopyPrintInterface
    {
        /// <summary>
        /// The anchor picks a reference point on the screen, and GetCoordinates adds xoffset and
        /// yoffset to it. The nine values run in reading order from TopLeft to BottomRight.
        /// </summary>
        public enum Anchor
            {
                TopLeft = 0, TopMiddle, TopRight,
                Left, Center, Right,
                BottomLeft, BottomMiddle, BottomRight
            }

        public bool isdrawn;
        public bool hasfocus;

        public string name;

        public int xoffset;
        public int yoffset;

        public Anchor anchor;

        /// <summary>
        /// The caller supplies this value. UIListBoxElement acts only on LeftButtonPressed.
        /// </summary>
        public enum MouseState
        {
            NoButtonsPressed = 0, LeftButtonPressed, LeftButtonReleased, RightButtonPressed, RightButtonReleased, MouseMoved, MouseDragged
        }


        /// <summary>
        /// These flags are rewritten by each HandleMouseState call and are false after every
        /// constructor.
        /// </summary>
        public bool mousehoversoverthiselement;
        public delegate void MouseClicksOnElement(object sender, EventArgs e);
        public event MouseClicksOnElement mouseclicksonelement;
        public bool mouseclickedonthiselement;


        public UIElement()
        {
            isdrawn = true;
            hasfocus = false;

            name = "";

            xoffset = 0;
            yoffset = 0;

            anchor = Anchor.TopLeft;

            mousehoversoverthiselement = false;
            mouseclickedonthiselement = false;

        }
        public UIElement( string s_name, int s_xoffset, int s_yoffset, Anchor s_anchor)
        {
            isdrawn = true;
            hasfocus = false;

            name = s_name;

            xoffset = s_xoffset;
            yoffset = s_yoffset;

            anchor = s_anchor;

            mousehoversoverthiselement = false;
            mouseclickedonthiselement = false;
        }
        /// <summary>
        /// Copies only the name, the offsets and the anchor. The draw, focus and mouse flags start
        /// fresh, and subscribers to mouseclicksonelement are not carried over.
        /// </summary>
        public UIElement( UIElement s_element )
        {
            isdrawn = true;
            hasfocus = false;

            name = s_element.name;

            xoffset = s_element.xoffset;
            yoffset = s_element.yoffset;

            anchor = s_element.anchor;

            mousehoversoverthiselement = false;
            mouseclickedonthiselement = false;
        }

        /// <summary>
        /// Both Copy overloads give null here. Subclasses override them to return a real copy.
        /// </summary>
        public virtual void Copy(out object copy)
        {
            copy = null;
        }
        
        public virtual void Copy( out UIElement copy)
        {
            copy = null;
        }
        
        public virtual void HandleMouseState( MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
        }
        /// <summary>
        /// Right and bottom anchors add the full screen size, so a negative offset is needed to
        /// stay on screen. For example, on an 800 by 600 screen, Center with offsets (-50, 10)
        /// gives (350, 310). Division is integer, so a width of 801 still gives a middle of 400. An
        /// anchor value outside the enum leaves the Vector2D from its parameterless constructor.
        /// </summary>
        public virtual Vector2D GetCoordinates( int screenwidth, int screenheight)
        {
            Vector2D coordinates = new Vector2D();
            if( anchor == Anchor.TopLeft) coordinates = new Vector2D( xoffset, yoffset);
            else if( anchor == Anchor.TopMiddle) coordinates = new Vector2D( screenwidth / 2 + xoffset, yoffset);
            else if( anchor == Anchor.TopRight) coordinates = new Vector2D( screenwidth + xoffset, yoffset);
            else if (anchor == Anchor.Left) coordinates = new Vector2D( xoffset, screenheight / 2 + yoffset);
            else if( anchor == Anchor.Center) coordinates = new Vector2D( screenwidth / 2 + xoffset, screenheight / 2 + yoffset);
            else if( anchor == Anchor.Right) coordinates = new Vector2D( screenwidth + xoffset, screenheight / 2 + yoffset);
            else if (anchor == Anchor.BottomLeft) coordinates = new Vector2D( xoffset, screenheight + yoffset);
            else if (anchor == Anchor.BottomMiddle) coordinates = new Vector2D( screenwidth / 2 + xoffset, screenheight + yoffset);
            else if (anchor == Anchor.BottomRight) coordinates = new Vector2D( screenwidth + xoffset, screenheight + yoffset);

            return coordinates;
        }
       
        /// <summary>
        /// The null check makes a click with no subscribers a no-op.
        /// </summary>
        protected virtual void OnMouseClicked(EventArgs e)
        {
            if (mouseclicksonelement != null)
            {
                mouseclicksonelement( this, e);
            }
        }
     
        public virtual void Draw( SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
        }
        
        public virtual void Print()
        {
            Misc.LogOutput( String.Format( "name = {0}, xoffset = {1}; yoffset = {2}\r\n", name, xoffset, yoffset));
            if (anchor == Anchor.TopLeft) Misc.LogOutput( String.Format( "TopLeft\r\n"));
            if (anchor == Anchor.TopMiddle) Misc.LogOutput( String.Format( "TopMiddle\r\n"));
            if (anchor == Anchor.TopRight) Misc.LogOutput( String.Format( "TopRight\r\n"));
            if (anchor == Anchor.Left) Misc.LogOutput( String.Format( "Left\r\n"));
            if (anchor == Anchor.Center) Misc.LogOutput( String.Format( "Center\r\n"));
            if (anchor == Anchor.Right) Misc.LogOutput( String.Format( "Right\r\n"));
            if (anchor == Anchor.BottomLeft) Misc.LogOutput( String.Format( "BottomLeft\r\n"));
            if (anchor == Anchor.BottomMiddle) Misc.LogOutput( String.Format( "BottomMiddle\r\n"));
            if (anchor == Anchor.BottomRight) Misc.LogOutput( String.Format( "BottomRight\r\n"));
        }
    }

    class UIListBoxElement : UIElement
    {
        public string text;
        public SpriteFont font;

        public UIListBoxElement() : base()
        {
            text = "";
            font = null;
        }
        public UIListBoxElement( string s_name, string s_text, SpriteFont s_font)
            : base( s_name, 0, 0, UIElement.Anchor.TopLeft)
        {
            this.text = s_text;
            this.font = s_font;
        }
        public UIListBoxElement( UIListBoxElement newelement) : base( newelement)
        {
            text = newelement.text;
            font = newelement.font;
        }

        public override void Copy(out object copy)
        {
            copy = new UIListBoxElement( this);
        }
        public override void Copy(out UIElement copy)
        {
            copy = new UIListBoxElement( this);
        }
        public virtual void Copy(out UIListBoxElement copy)
        {
            copy = new UIListBoxElement(this);
        }


        /// <summary>
        /// The hit box is the measured size of the text at the raw offsets, and the anchor is not
        /// applied. The font must be non-null. Both margins are zero, and the bounds are inclusive.
        /// For example, offsets (10, 20) with text measuring 40 by 16 accept x from 10 to 50 and y
        /// from 20 to 36. The click event fires on every call that passes LeftButtonPressed inside
        /// the box.
        /// </summary>
        public override void HandleMouseState( MouseState mousestate, int mousex, int mousey, int screenwidth, int screenheight)
        {
            int left, right, top, bottom;
            int horizontalmargin = 0;
            int verticalmargin = 0;

            left = xoffset;
            top = yoffset;
            // The cast truncates a fractional width or height toward zero.
            right = left + horizontalmargin + (int)font.MeasureString(text).X ;
            bottom = top + verticalmargin + (int)font.MeasureString(text).Y;

            if (mousex >= left && mousex <= right && mousey >= top && mousey <= bottom)
            {
                mousehoversoverthiselement = true;
                if (mousestate == MouseState.LeftButtonPressed)
                {
                    // The click flag stays true only for the call that saw the press. Any other
                    // state inside the box, or any position outside it, clears the flag.
                    mouseclickedonthiselement = true;
                    OnMouseClicked( EventArgs.Empty);
                }
                else mouseclickedonthiselement = false;
            }
            else
            {
                mouseclickedonthiselement = false;
                mousehoversoverthiselement = false;
            }
        }
        protected override void OnMouseClicked(EventArgs e)
        {
            base.OnMouseClicked(e);
        }

     
        /// <summary>
        /// Draws at the same raw offsets the hit box uses. The text is gold normally and white
        /// while the last HandleMouseState found the mouse over it.
        /// </summary>
        public override void Draw( SpriteBatch spriteBatch, int screenwidth, int screenheight)
        {
            Vector2 coordinates = new Vector2( xoffset, yoffset);
            if( !mousehoversoverthiselement) spriteBatch.DrawString( font, text, coordinates, Color.Gold);
            else spriteBatch.DrawString( font, text, coordinates, Color.White);
        }
        /// <summary>
        /// Logs only the base fields, not the text or the font.
        /// </summary>
        public override void Print()
        {
            base.Print();
        }

    }
}
