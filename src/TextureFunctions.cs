/*
 * Pixel-level helpers for XNA Texture2D objects. Each method that edits pixels follows the same
 * pattern: it pulls the pixels into a Color array with GetData, changes the array in row-major
 * order (pixel (x, y) sits at index y * Width + x), and writes the array back with SetData. The
 * methods with an out parameter build a new texture on Misc.graphicsdevice and leave their inputs'
 * pixels as they were. DrawPolygon hands each point to the private DrawPoint, which stamps into
 * the same array, so the texture is uploaded only once per polygon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    /// <summary>
    /// All members are static and no fields are kept, so calls can run in any order; each one works
    /// on the texture's pixels as they are at the moment of the call.
    /// </summary>
    class TextureFunctions
    {
        /// <summary>
        /// Creates a texture the same size as source and copies every pixel into it channel by
        /// channel, so the result matches source exactly.
        /// </summary>
        public static void CopyTexture(Texture2D source, out Texture2D destination)
        {
            destination = new Texture2D(Misc.graphicsdevice, source.Width, source.Height);
            Color[] data = new Color[source.Width * source.Height];
            Color[] data2 = new Color[destination.Width * destination.Height];
            source.GetData(data);
            destination.GetData(data2);
            for (int x = 0; x < source.Width; x++)
            {
                for (int y = 0; y < source.Height; y++)
                {
                    // Assigning through an array element changes the stored Color in place,
                    // because an array element is a variable and not a copy. Setting all four
                    // channels is therefore the same as copying the whole Color.
                    data2[y * destination.Width + x].R = data[y * source.Width + x].R;
                    data2[y * destination.Width + x].G = data[y * source.Width + x].G;
                    data2[y * destination.Width + x].B = data[y * source.Width + x].B;
                    data2[y * destination.Width + x].A = data[y * source.Width + x].A;
                }
            }
            source.SetData(data);
            destination.SetData(data2);
        }

        /// <summary>
        /// Builds a new texture the size of source1 that starts as a copy of source1, then pastes
        /// source2 over it with its top-left corner at (xoffset, yoffset).
        /// </summary>
        public static void DrawTextureOnTexture(Texture2D source1, Texture2D source2, int xoffset, int yoffset, out Texture2D destination)
        {
            destination = new Texture2D(Misc.graphicsdevice, source1.Width, source1.Height);
            Color[] data = new Color[source1.Width * source1.Height];
            Color[] data1 = new Color[source2.Width * source2.Height];
            Color[] data2 = new Color[destination.Width * destination.Height];
            source1.GetData(data);
            source2.GetData(data1);
            destination.GetData(data2);
            for (int x = 0; x < source1.Width; x++)
            {
                for (int y = 0; y < source1.Height; y++)
                {
                    // The first pass fills the whole destination with source1, which becomes the
                    // background for the overlay.
                    data2[y * destination.Width + x].R = data[y * source1.Width + x].R;
                    data2[y * destination.Width + x].G = data[y * source1.Width + x].G;
                    data2[y * destination.Width + x].B = data[y * source1.Width + x].B;
                    data2[y * destination.Width + x].A = data[y * source1.Width + x].A;
                }
            }
            for (int x = 0; x < source2.Width; x++)
            {
                for (int y = 0; y < source2.Height; y++)
                {
                    // Pure black RGB counts as transparent whatever its alpha is. A pixel
                    // (0,0,0,255) is skipped, while (1,0,0,0) is copied and overwrites the
                    // background with alpha 0.
                    if (!(data1[y * source2.Width + x].R == 0 && data1[y * source2.Width + x].G == 0 && data1[y * source2.Width + x].B == 0))
                    {
                        // Offsets shift the target index. With xoffset 3, yoffset 2 and a
                        // destination 10 wide, source2 pixel (1,1) goes to index (1+2)*10 + 1+3 =
                        // 34, which is pixel (4,3).
                        data2[(y + yoffset) * destination.Width + x + xoffset].R = data1[y * source2.Width + x].R;
                        data2[(y + yoffset) * destination.Width + x + xoffset].G = data1[y * source2.Width + x].G;
                        data2[(y + yoffset) * destination.Width + x + xoffset].B = data1[y * source2.Width + x].B;
                        data2[(y + yoffset) * destination.Width + x + xoffset].A = data1[y * source2.Width + x].A;
                    }
                }
            }
            destination.SetData(data2);
        }

        /// <summary>
        /// Reads every pixel of the texture to return one of them, so each call costs the full
        /// texture size. The coordinates index the row-major array directly.
        /// </summary>
        public static Color GetColorAtCoordinate(Texture2D texture, int x, int y)
        {
            Color color = new Color();
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            color.R = data[y * texture.Width + x].R;
            color.G = data[y * texture.Width + x].G;
            color.B = data[y * texture.Width + x].B;
            color.A = data[y * texture.Width + x].A;
            return color;
        }

        /// <summary>
        /// For each channel, the sign flag picks whether diff is added (true) or subtracted
        /// (false), and the result is clamped to 0..255. Every pixel is changed, transparent ones
        /// included.
        /// </summary>
        public static void AddColorToTexture(Texture2D texture, bool signR, byte diffR, bool signG, byte diffG, bool signB, byte diffB, bool signA, byte diffA)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    if (signR)
                    {
                        // Byte operands are promoted to int, so the sum can exceed 255 and the
                        // check catches it before the cast. For example, R 250 plus 10 gives 260,
                        // so R becomes 255 rather than wrapping to 4.
                        if (data[y * texture.Width + x].R + diffR <= 255)
                            data[y * texture.Width + x].R = (byte)(data[y * texture.Width + x].R + diffR);
                        else data[y * texture.Width + x].R = 255;
                    }
                    else
                    {
                        // The difference is also computed as an int. For example, R 5 minus 10
                        // gives -5, which fails the test, so R is set to 0.
                        if (data[y * texture.Width + x].R - diffR >= 0)
                            data[y * texture.Width + x].R = (byte)(data[y * texture.Width + x].R - diffR);
                        else data[y * texture.Width + x].R = 0;
                    }
                    if (signG)
                    {
                        if (data[y * texture.Width + x].G + diffG <= 255)
                            data[y * texture.Width + x].G = (byte)(data[y * texture.Width + x].G + diffG);
                        else data[y * texture.Width + x].G = 255;
                    }
                    else
                    {
                        if (data[y * texture.Width + x].G - diffG >= 0)
                            data[y * texture.Width + x].G = (byte)(data[y * texture.Width + x].G - diffG);
                        else data[y * texture.Width + x].G = 0;
                    }
                    if (signB)
                    {
                        if (data[y * texture.Width + x].B + diffB <= 255)
                            data[y * texture.Width + x].B = (byte)(data[y * texture.Width + x].B + diffB);
                        else data[y * texture.Width + x].B = 255;
                    }
                    else
                    {
                        if (data[y * texture.Width + x].B - diffB >= 0)
                            data[y * texture.Width + x].B = (byte)(data[y * texture.Width + x].B - diffB);
                        else data[y * texture.Width + x].B = 0;
                    }
                    if (signA)
                    {
                        if (data[y * texture.Width + x].A + diffA <= 255)
                            data[y * texture.Width + x].A = (byte)(data[y * texture.Width + x].A + diffA);
                        else data[y * texture.Width + x].A = 255;
                    }
                    else
                    {
                        if (data[y * texture.Width + x].A - diffA >= 0)
                            data[y * texture.Width + x].A = (byte)(data[y * texture.Width + x].A - diffA);
                        else data[y * texture.Width + x].A = 0;
                    }
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Same clamped add or subtract as AddColorToTexture, but pixels with alpha 0 are left
        /// untouched. This keeps fully transparent areas transparent when the texture is tinted.
        /// </summary>
        public static void AddColorToTextureExceptPixelsWithAlphaZero(Texture2D texture, bool signR, byte diffR, bool signG, byte diffG, bool signB, byte diffB, bool signA, byte diffA)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    // The alpha test uses the value read before any changes. Alpha is the last
                    // channel adjusted, so subtracting diffA can reach 0 only after R, G and B
                    // have already been changed.
                    if (data[y * texture.Width + x].A > 0)
                    {
                        if (signR)
                        {
                            // The compound += on a byte narrows implicitly. The <= 255 guard
                            // ensures the stored value never wraps.
                            if (data[y * texture.Width + x].R + diffR <= 255)
                                data[y * texture.Width + x].R += diffR;
                            else data[y * texture.Width + x].R = 255;
                        }
                        else
                        {
                            if (data[y * texture.Width + x].R - diffR >= 0)
                                data[y * texture.Width + x].R -= diffR;
                            else data[y * texture.Width + x].R = 0;
                        }
                        if (signG)
                        {
                            if (data[y * texture.Width + x].G + diffG <= 255)
                                data[y * texture.Width + x].G += diffG;
                            else data[y * texture.Width + x].G = 255;
                        }
                        else
                        {
                            if (data[y * texture.Width + x].G - diffG >= 0)
                                data[y * texture.Width + x].G -= diffG;
                            else data[y * texture.Width + x].G = 0;
                        }
                        if (signB)
                        {
                            if (data[y * texture.Width + x].B + diffB <= 255)
                                data[y * texture.Width + x].B += diffB;
                            else data[y * texture.Width + x].B = 255;
                        }
                        else
                        {
                            if (data[y * texture.Width + x].B - diffB >= 0)
                                data[y * texture.Width + x].B -= diffB;
                            else data[y * texture.Width + x].B = 0;
                        }
                        if (signA)
                        {
                            if (data[y * texture.Width + x].A + diffA <= 255)
                                data[y * texture.Width + x].A += diffA;
                            else data[y * texture.Width + x].A = 255;
                        }
                        else
                        {
                            if (data[y * texture.Width + x].A - diffA >= 0)
                                data[y * texture.Width + x].A -= diffA;
                            else data[y * texture.Width + x].A = 0;
                        }
                    }
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Replaces R, G and B with their integer mean and keeps alpha. For example, (10, 20, 31)
        /// sums to 61, and 61 / 3 truncates to 20.
        /// </summary>
        public static void MakeTextureBlackAndWhite(Texture2D texture)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            int sum;
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    // The sum is taken as an int, so it can reach 765. Dividing by 3 gives at most
                    // 255, which fits the byte cast.
                    sum = data[y * texture.Width + x].R + data[y * texture.Width + x].G + data[y * texture.Width + x].B;
                    data[y * texture.Width + x].R = (byte)(sum / 3);
                    data[y * texture.Width + x].G = (byte)(sum / 3);
                    data[y * texture.Width + x].B = (byte)(sum / 3);
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Chooses the axis ColorFade blends along. Horizontal varies the colour with y, giving
        /// horizontal bands; Vertical varies it with x.
        /// </summary>
        public enum colorfadedirection { Horizontal, Vertical }
        /// <summary>
        /// Sets every pixel, alpha included, to the given colour. Any earlier contents of the
        /// texture are overwritten.
        /// </summary>
        public static void DrawFill(Texture2D texture, Color color)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    data[y * texture.Width + x].R = color.R;
                    data[y * texture.Width + x].G = color.G;
                    data[y * texture.Width + x].B = color.B;
                    data[y * texture.Width + x].A = color.A;
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Fills the texture with a linear blend from startcolor to endcolor. Each channel step is
        /// computed as a double and cast to int (it is negative where the channel falls) before
        /// adding it to the start value. Existing
        /// pixels are replaced.
        /// </summary>
        public static void ColorFade(Texture2D texture, Color startcolor, Color endcolor, colorfadedirection direction)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);

            // The differences are ints and are negative for a channel that falls from start to
            // end.
            int rdiff, gdiff, bdiff, adiff;
            rdiff = endcolor.R - startcolor.R;
            gdiff = endcolor.G - startcolor.G;
            bdiff = endcolor.B - startcolor.B;
            adiff = endcolor.A - startcolor.A;

            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    // A direction value outside the two named members matches neither branch, and
                    // those pixels keep the values read by GetData.
                    if (direction == colorfadedirection.Horizontal)
                    {
                        // The step is diff / Height * y. Since y stops at Height - 1, the last row
                        // falls one step short of endcolor. For example, with Height 4, R from 0
                        // to 200 gives rows of 0, 50, 100 and 150. Because the fraction stays
                        // below 1, the result always lies between start and end and fits the byte.
                        data[y * texture.Width + x].R = (byte)(startcolor.R + (int)((double)rdiff / texture.Height * y));
                        data[y * texture.Width + x].G = (byte)(startcolor.G + (int)((double)gdiff / texture.Height * y));
                        data[y * texture.Width + x].B = (byte)(startcolor.B + (int)((double)bdiff / texture.Height * y));
                        data[y * texture.Width + x].A = (byte)(startcolor.A + (int)((double)adiff / texture.Height * y));
                    }
                    else if (direction == colorfadedirection.Vertical)
                    {
                        // This is the same blend taken across columns. The (int) cast truncates
                        // toward zero, so with a falling R of diff -100, Width 3 and x = 1, the
                        // step -33.33 becomes -33.
                        data[y * texture.Width + x].R = (byte)(startcolor.R + (int)((double)rdiff / texture.Width * x));
                        data[y * texture.Width + x].G = (byte)(startcolor.G + (int)((double)gdiff / texture.Width * x));
                        data[y * texture.Width + x].B = (byte)(startcolor.B + (int)((double)bdiff / texture.Width * x));
                        data[y * texture.Width + x].A = (byte)(startcolor.A + (int)((double)adiff / texture.Width * x));
                    }
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Matches pixels on R, G and B only; color.A is ignored. The matching pixels get the given
        /// alpha, and their RGB values are kept.
        /// </summary>
        public static void SetColorTransparancy(Texture2D texture, Color color, byte transparancy)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    if (data[y * texture.Width + x].R == color.R && data[y * texture.Width + x].G == color.G && data[y * texture.Width + x].B == color.B)
                        data[y * texture.Width + x].A = transparancy;
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Sets every texture pixel whose distance from (xcenter, ycenter), as returned by
        /// MyMath.DistanceVV, is at most radius to (0,0,0,0). The loop covers only texture pixels,
        /// so the centre may lie outside the texture.
        /// </summary>
        public static void SetBlackRadius(Texture2D texture, int xcenter, int ycenter, int radius)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    if (MyMath.DistanceVV(new Vector2D(x, y), new Vector2D(xcenter, ycenter)) <= radius)
                    {
                        data[y * texture.Width + x].R = 0;
                        data[y * texture.Width + x].G = 0;
                        data[y * texture.Width + x].B = 0;
                        data[y * texture.Width + x].A = 0;
                    }
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Gives every pixel that is not fully transparent the same alpha. Pixels with alpha 0 stay
        /// at 0, so transparent areas keep their shape.
        /// </summary>
        public static void SetAlphaOfNonZeroAlphaPixels(Texture2D texture, byte newalpha)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            for (int x = 0; x < texture.Width; x++)
            {
                for (int y = 0; y < texture.Height; y++)
                {
                    if (data[y * texture.Width + x].A > 0)
                    {
                        data[y * texture.Width + x].A = newalpha;
                    }
                }
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Brush sizes for DrawPoint. Point1 covers 1 pixel. Point3 covers a plus shape of 5
        /// pixels, 3 across. Point5 covers a 3x3 block plus one pixel two steps out on each axis,
        /// 13 pixels in all, 5 across.
        /// </summary>
        public enum PaintPoint { Point1, Point3, Point5 }
        /// <summary>
        /// Samples the polygon outline as a list of points from
        /// poly.DividePolygonIntoRegularIntervals(1). Each point is stamped with the chosen brush
        /// into one shared pixel array, and the texture is written back once at the end.
        /// </summary>
        public static void DrawPolygon(Texture2D texture, Polygon2D poly, Color color, PaintPoint paintpoint)
        {
            Color[] data = new Color[texture.Width * texture.Height];
            texture.GetData(data);
            Vector2D v;
            MyList<Vector2D> vectors = poly.DividePolygonIntoRegularIntervals(1);
            for (int i = 0; i < vectors.Count; i++)
            {
                v = vectors[i];
                // Adding 0.5 before the int cast rounds non-negative coordinates to the nearest
                // pixel. For example, 3.5 becomes 4 and 3.49 becomes 3.
                v.x = (int)(v.x + 0.5);
                v.y = (int)(v.y + 0.5);
                DrawPoint(texture.Width, texture.Height, data, v, color, paintpoint);
            }
            texture.SetData(data);
        }

        /// <summary>
        /// Stretches source to the width of destination while keeping both ends undistorted. The
        /// left half goes to the left edge, the right half goes flush against the right edge, and
        /// the gap between them repeats source's middle column. Only the first source.Height rows
        /// of destination are written; the others keep their earlier pixels.
        /// </summary>
        public static void ElongateButtonHorizontally(Texture2D source, Texture2D destination)
        {
            Color[] data = new Color[source.Width * source.Height];
            Color[] data2 = new Color[destination.Width * destination.Height];
            source.GetData(data);
            // Destination's current pixels are read first so that rows below source.Height survive
            // the SetData that follows.
            destination.GetData(data2);
            for (int x = 0; x < source.Width / 2; x++)
            {
                for (int y = 0; y < source.Height; y++)
                {
                    data2[y * destination.Width + x].R = data[y * source.Width + x].R;
                    data2[y * destination.Width + x].G = data[y * source.Width + x].G;
                    data2[y * destination.Width + x].B = data[y * source.Width + x].B;
                    data2[y * destination.Width + x].A = data[y * source.Width + x].A;
                }
            }
            // Column x of the right half is placed source.Width - x columns from the right edge.
            // For example, with source 10 wide and destination 30 wide, source column 5 lands at
            // column 25 and column 9 at column 29.
            for (int x = source.Width / 2; x < source.Width; x++)
            {
                for (int y = 0; y < source.Height; y++)
                {
                    data2[y * destination.Width + (destination.Width - (source.Width - x))].R = data[y * source.Width + x].R;
                    data2[y * destination.Width + (destination.Width - (source.Width - x))].G = data[y * source.Width + x].G;
                    data2[y * destination.Width + (destination.Width - (source.Width - x))].B = data[y * source.Width + x].B;
                    data2[y * destination.Width + (destination.Width - (source.Width - x))].A = data[y * source.Width + x].A;
                }
            }
            // The middle loop runs last and fills columns source.Width/2 up to destination.Width -
            // source.Width/2 - 1 with source column source.Width/2. In the 10-to-30 example, it
            // fills columns 5 through 24. For an odd width such as 11, it also rewrites the first
            // right-half column with that same source column, so the result is unchanged.
            for (int x = source.Width / 2; x < destination.Width - source.Width / 2; x++)
            {
                for (int y = 0; y < source.Height; y++)
                {
                    data2[y * destination.Width + x].R = data[y * source.Width + source.Width / 2].R;
                    data2[y * destination.Width + x].G = data[y * source.Width + source.Width / 2].G;
                    data2[y * destination.Width + x].B = data[y * source.Width + source.Width / 2].B;
                    data2[y * destination.Width + x].A = data[y * source.Width + source.Width / 2].A;
                }
            }

            source.SetData(data);
            destination.SetData(data2);
        }

        /// <summary>
        /// This is the vertical counterpart of ElongateButtonHorizontally. The top half of source
        /// goes to the top, the bottom half goes flush against the bottom, and the rows between
        /// repeat source's middle row. Only the first source.Width columns of destination are
        /// written.
        /// </summary>
        public static void ElongateButtonVertically(Texture2D source, Texture2D destination)
        {
            Color[] data = new Color[source.Width * source.Height];
            Color[] data2 = new Color[destination.Width * destination.Height];
            source.GetData(data);
            destination.GetData(data2);
            for (int x = 0; x < source.Width; x++)
            {
                for (int y = 0; y < source.Height / 2; y++)
                {
                    data2[y * destination.Width + x].R = data[y * source.Width + x].R;
                    data2[y * destination.Width + x].G = data[y * source.Width + x].G;
                    data2[y * destination.Width + x].B = data[y * source.Width + x].B;
                    data2[y * destination.Width + x].A = data[y * source.Width + x].A;
                }
            }
            for (int x = 0; x < source.Width; x++)
            {
                // Row y of the bottom half lands at destination.Height - (source.Height - y). For
                // example, with source 8 high and destination 20 high, rows 4 to 7 go to rows 16
                // to 19.
                for (int y = source.Height / 2; y < source.Height; y++)
                {
                    data2[(destination.Height - (source.Height - y)) * destination.Width + x].R = data[y * source.Width + x].R;
                    data2[(destination.Height - (source.Height - y)) * destination.Width + x].G = data[y * source.Width + x].G;
                    data2[(destination.Height - (source.Height - y)) * destination.Width + x].B = data[y * source.Width + x].B;
                    data2[(destination.Height - (source.Height - y)) * destination.Width + x].A = data[y * source.Width + x].A;
                }
            }
            for (int x = 0; x < source.Width; x++)
            {
                // Rows from source.Height/2 up to destination.Height - source.Height/2 - 1 copy
                // source row source.Height/2. In the 8-to-20 example, this fills rows 4 through
                // 15.
                for (int y = source.Height / 2; y < destination.Height - source.Height / 2; y++)
                {
                    data2[y * destination.Width + x].R = data[source.Height / 2 * source.Width + x].R;
                    data2[y * destination.Width + x].G = data[source.Height / 2 * source.Width + x].G;
                    data2[y * destination.Width + x].B = data[source.Height / 2 * source.Width + x].B;
                    data2[y * destination.Width + x].A = data[source.Height / 2 * source.Width + x].A;
                }
            }
            source.SetData(data);
            destination.SetData(data2);
        }

        /// <summary>
        /// Stamps a brush into a raw pixel array instead of a texture, so many points can be drawn
        /// before one SetData call. Width and height give the row stride and the bounds used to
        /// clip neighbour pixels at the edges.
        /// </summary>
        private static void DrawPoint(int width, int height, Color[] data, Vector2D v, Color color, PaintPoint paintpoint)
        {
            if (paintpoint == PaintPoint.Point1)
            {
                data[(int)v.y * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                return;
            }
            else if (paintpoint == PaintPoint.Point3)
            {
                data[(int)v.y * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                // Each neighbour is written only when it lies inside the texture, so a point on an
                // edge draws a clipped brush. These edge tests do not cover the centre pixel
                // itself.
                if (v.y > 0) data[(int)(v.y - 1) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x > 0) data[(int)v.y * width + (int)(v.x - 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.y < height - 1) data[(int)(v.y + 1) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x < width - 1) data[(int)v.y * width + (int)(v.x + 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                return;
            }
            else if (paintpoint == PaintPoint.Point5)
            {
                data[(int)v.y * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.y > 0) data[(int)(v.y - 1) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x > 0) data[(int)v.y * width + (int)(v.x - 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.y < height - 1) data[(int)(v.y + 1) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x < width - 1) data[(int)v.y * width + (int)(v.x + 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                // The four diagonal neighbours need both coordinates checked, because they step
                // off two edges at once.
                if (v.x > 0 && v.y > 0) data[(int)(v.y - 1) * width + (int)(v.x - 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x < width - 1 && v.y > 0) data[(int)(v.y - 1) * width + (int)(v.x + 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x > 0 && v.y < height - 1) data[(int)(v.y + 1) * width + (int)(v.x - 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x < width - 1 && v.y < height - 1) data[(int)(v.y + 1) * width + (int)(v.x + 1)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                // The outer arm pixels step two away, so they need their own checks against 1 and
                // against width - 2 or height - 2.
                if (v.y > 1) data[(int)(v.y - 2) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x > 1) data[(int)v.y * width + (int)(v.x - 2)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.y < height - 2) data[(int)(v.y + 2) * width + (int)v.x] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
                if (v.x < width - 2) data[(int)v.y * width + (int)(v.x + 2)] = new Color((int)color.R, (int)color.G, (int)color.B, (int)color.A);
            }
        }
    }
}
