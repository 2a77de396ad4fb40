/*
 * Draws text with SpriteFonts that are loaded through the game's content manager and kept in a
 * list indexed by font number. Each WriteText overload joins its string, int, float or double
 * arguments into the shared outputString field and stores the point in FontPos. It then calls a
 * private Draw, which reads both fields, so each text is drawn before the next call overwrites
 * them. Draw centers the text on the given point, while plainDraw puts the text's top-left corner
 * there. Every drawing call opens and closes its own SpriteBatch batch, with alpha blending and
 * the shared color.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace GalteNix
{
    class ALTANIA_XNA_TTF
    {
        /// <summary>
        /// Point the text is centered on; WriteText and the three-int plainDraw overwrite it on
        /// every call.
        /// </summary>
        Vector2 FontPos = Vector2.Zero;
        /// <summary>
        /// Loaded fonts, indexed by fontNr in the order addFont was called. A fontNr outside the
        /// list makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        List<SpriteFont> fontList;
        Game myGame;
        /// <summary>
        /// Text built by the last WriteText call; the private Draw overloads read it instead of
        /// taking it as a parameter.
        /// </summary>
        string outputString;
        /// <summary>
        /// Color used by every drawing call until setColor changes it.
        /// </summary>
        Color color;

        /// <summary>
        /// Font numbers: Middle is the first font added, Right the second.
        /// </summary>
        public static class Values
        {
            public const int Middle = 0;
            public const int Right = 1;
        }

        /// <summary>
        /// Only stores the game: the font list is not created, so addFont and the drawing methods
        /// need the two-argument Initialize first.
        /// </summary>
        public void Initialize(Game g)
        {
            myGame = g;
        }

        /// <summary>
        /// Creates the font list, so fontName becomes font number 0. It also sets the default
        /// color.
        /// </summary>
        public void Initialize(Game g, string fontName)
        {
            myGame = g;
            fontList = new List<SpriteFont>();
            addFont(fontName);
            color = Color.LightGreen;
        }
        /// <summary>
        /// Loads through the game's ContentManager, so fontName is an asset name in the content
        /// project.
        /// </summary>
        public void addFont(string fontName)
        {
            fontList.Add(myGame.Content.Load<SpriteFont>(fontName));
        }
        public void setColor(Color c)
        {
            color = c;
        }
        /// <summary>
        /// Rounds to two decimals, with halves away from zero, by adding 0.005 in the sign's
        /// direction and then truncating. Example: 1.234 becomes 1.239, then 123.9, then 123, then
        /// 1.23. Example: -1.236 becomes -1.241, then -124.1, then -124, then -1.24. The result is
        /// a float, so it may only approximate the two-decimal value.
        /// </summary>
        public float floatBegrenzen(float f)
        {
            f += f < 0 ? -0.005f : 0.005f;
            // The cast to int cuts off toward zero. That is why the sign-matched 0.005 is added
            // first.
            f = (int)(f * 100);
            f = f / 100;
            return f;
        }
        /// <summary>
        /// The overloads without a size draw at scale 1; those with a size pass it as the
        /// DrawString scale. In all of them the text is centered on (x, y).
        /// </summary>
        public void WriteText(int x, int y, string output, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output;
            Draw(spriteBatch,fontNr);
        }
        /// <summary>
        /// Convert.ToString and the float and double concatenations below format with the current
        /// culture, so the decimal separator can be a comma or a point.
        /// </summary>
        public void WriteText(int x, int y, int output, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = Convert.ToString(output);
            Draw(spriteBatch,fontNr);

        }
        public void WriteText(int x, int y, string output1, int output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, string output1, int output2, string output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y,string output1, int output2, string output3, int output4, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3 + output4;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, string output1, float output2, string output3, int output4, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3 + output4;
            Draw(spriteBatch,fontNr);
        }
        /// <summary>
        /// Evaluated left to right: int plus string already gives a string, so output3 is appended
        /// as text and not added arithmetically.
        /// </summary>
        public void WriteText(int x, int y, int output1, string output2, int output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, int output1, string output2, int output3, string output4, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3 + output4;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, string output1, string output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, string output1, string output2, string output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3;
            Draw(spriteBatch,fontNr);
        }
        public void WriteText(int x, int y, string output1, string output2, string output3, string output4, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3 + output4;
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, string output1, string output2, string output3,string output4, string output5, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3 + output4 + output5;
            Draw(spriteBatch, fontNr);
        }

        public void WriteText(int x, int y, string output1, string output2, int output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2 + output3;
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, float output, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = System.Convert.ToString(output);
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, string output, float output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2;
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, string output, float output2, string output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2 + output3;
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, string output, float output2, string output3, int output4, string output5, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2 + output3 + output4 + output5;
            Draw(spriteBatch, fontNr);

        }
        /// <summary>
        /// size only scales the drawing; it is not part of the text. All the sized overloads below
        /// do the same.
        /// </summary>
        public void WriteText(int x, int y, float size, string output, float output2, string output3, int output4, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2 + output3 + output4;
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y,float size, string output, int output2, string output3, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2 + output3;
            Draw(spriteBatch, fontNr, size);
        }

        public void WriteText(int x, int y, float size, string output, float output2, string output3, int output4, string output5, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2 + output3 + output4 + output5;
            Draw(spriteBatch, fontNr, size);
        }
        /// <summary>
        /// fontNr defaults to font 0, the first one added.
        /// </summary>
        public void WriteText(int x, int y, float size, string output, SpriteBatch spriteBatch, int fontNr = 0)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output;
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y, float size, string output, string output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2;
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y, float size, string output, float output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output + output2;
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y, float size, int output, SpriteBatch spriteBatch, int fontNr = 0)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = System.Convert.ToString(output);
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y, double output, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = System.Convert.ToString(output);
            Draw(spriteBatch, fontNr);
        }
        public void WriteText(int x, int y, float size, double output, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = System.Convert.ToString(output);
            Draw(spriteBatch, fontNr, size);
        }
        public void WriteText(int x, int y, string output1, double output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2;
            Draw(spriteBatch, fontNr);

        }
        public void WriteText(int x, int y, float size, string output1, double output2, SpriteBatch spriteBatch, int fontNr)
        {
            FontPos.X = x;
            FontPos.Y = y;
            outputString = output1 + output2;
            Draw(spriteBatch, fontNr, size);
        }
        /// <summary>
        /// Gibt die halbe länge des Textes zurück um diesen zentrieren zu können
        /// </summary>
        /// <param name="fontNr"></param>
        /// <param name="input">Output String</param>
        /// <returns></returns>
        public Vector2 getFontOrigin(int fontNr, string input)
        {
            // Half the unscaled measured width and height. Used as a DrawString origin, it puts
            // the text's center on the position.
            return fontList[fontNr].MeasureString(input) / 2;
        }
        /// <summary>
        /// Gestzt die Länge der Zeichenkette an um eine untersuchung auf länge durch zu führen
        /// </summary>
        /// <param name="fontNr"></param>
        /// <param name="input">Output String</param>
        /// <returns></returns>
        public Vector2 getTextLength(int fontNr, string input)
        {
            // Full unscaled size of the text in pixels, as MeasureString gives it.
            return fontList[fontNr].MeasureString(input);
        }
        /// <summary>
        /// Gibt einen String mit verschiedensten Länder und Größen aus
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="fontNr"></param>
        /// <param name="size"></param>
        void Draw(SpriteBatch spriteBatch, int fontNr, float size)
        {
            // The origin is in unscaled text space, and DrawString scales around it. So with size
            // 2, a 40×10 text is still centered on FontPos, covering 80×20.
            Vector2 FontOrigin = fontList[fontNr].MeasureString(outputString) / 2;
            // Throws if spriteBatch is already between Begin and End, so callers must not wrap
            // these calls in their own batch.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // Each batch holds this one string, so the 0.5 layer depth orders nothing between
            // calls; a later call draws over an earlier one.
            spriteBatch.DrawString(fontList[fontNr], outputString, FontPos, color,
                0, FontOrigin, size, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
        /// <summary>
        /// Zeichnet einen String mit der im Buch entwickelten methode
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="fontNr"></param>
        void Draw(SpriteBatch spriteBatch, int fontNr)
        {
            // Same centering as the sized Draw, with a fixed scale of 1.
            Vector2 FontOrigin = fontList[fontNr].MeasureString(outputString) / 2;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(fontList[fontNr], outputString, FontPos, color,
                0, FontOrigin, 1, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
        /// <summary>
        /// Zeichnet einen String mit angegebener Größe(einmalig)
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="fontNr">Font Nummer</param>
        /// <param name="size">Größe</param>
        /// <param name="absPos">Position angepasst auf die Landmarke verschiebbar</param>
        /// <param name="text">Zeichenkette</param>
        public void plainDraw(SpriteBatch spriteBatch, int fontNr, float size,Vector2 absPos, string text)
        {
            // A zero origin puts the text's top-left corner at absPos. It uses the text argument
            // and leaves outputString and FontPos unchanged.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(fontList[fontNr], text, absPos, color,
                0, Vector2.Zero, size, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
        /// <summary>
        /// Zeichnet einen String mit angegebener Größe(einmalig)
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="fontNr">Font Nummer</param>
        /// <param name="size">Größe</param>
        /// <param name="posX">x Kord. oben links</param>
        /// <param name="posY">y Kord. oben links</param>
        /// <param name="text">Zeichenkette</param>
        public void plainDraw(SpriteBatch spriteBatch, int fontNr, float size, int posX, int posY, string text)
        {
            // Same as the Vector2 overload, with the position built from two ints.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(fontList[fontNr], text, new Vector2(posX,posY), color,
                0, Vector2.Zero, size, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
        /// <summary>
        /// Zeichnet einen String mit angegebener Größe(einmalig)
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="fontNr">Font Nummer</param>
        /// <param name="x">x Kord. oben links</param>
        /// <param name="y">y Kord. oben links</param>
        /// <param name="size">Größe</param>
        /// <param name="text">Zeichenkette</param>
        public void plainDraw(int x, int y, float size, string text, SpriteBatch spriteBatch, int fontNr = 0)
        {
            // Unlike the other plainDraw overloads, this one overwrites FontPos. A later Draw only
            // reads FontPos after a WriteText has set it again.
            FontPos.X = x;
            FontPos.Y = y;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(fontList[fontNr], text, FontPos, color,
                0, Vector2.Zero, size, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
    }
}
