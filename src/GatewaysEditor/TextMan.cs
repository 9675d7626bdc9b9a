/*
 * Draws text in ContentStore.gamefont and reshapes strings to fit a width, so that font must be
 * loaded before any method here runs. DrawText is the common drawing path: it aligns text by its
 * measured size and can add a black drop shadow. DrawTime builds an mm:ss clock from three pieces
 * drawn through DrawTimeBit. LineBreak wraps each paragraph either greedily through UnevenBreak or
 * into balanced lines through LineSplit. The other helpers convert between newline text and line
 * arrays, and check text against an allowed character set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

// Handles text

namespace GatewaysEditor
{
    static class TextMan
    {
        [Flags]
        public enum DrawFlags
        {
            None = 0,
            HorCentre = 1,
            HorRight = 2,
            VerCentre = 4,
            VerBottom = 8,
            Centred = HorCentre | VerCentre,
        }

        public enum ButtonAlign
        {
            None,
            Left,
            Centre,
            Right
        }

        /// <summary>
        /// Alignment shifts pos by the scaled measured size; for example, HorRight with a 120-wide
        /// string at scale 0.5 moves pos.X back by 60. The shadow is drawn in black at the same
        /// alpha and at depth plus 0.01. The text is then moved 2*scale pixels right and down, so
        /// the shadow shows above and to the left.
        /// </summary>
        public static void DrawText(SpriteBatch batch, Vector2 pos, string text, Color color, float scale, float depth,
            DrawFlags flags, bool drop)
        {
            if (flags != DrawFlags.None)
            {
                Vector2 size = scale * ContentStore.gamefont.MeasureString(text);
                if ((flags & DrawFlags.HorCentre) != 0) pos.X -= size.X / 2;
                if ((flags & DrawFlags.HorRight) != 0) pos.X -= size.X;
                if ((flags & DrawFlags.VerCentre) != 0) pos.Y -= size.Y / 2;
                if ((flags & DrawFlags.VerBottom) != 0) pos.Y -= size.Y;
            }
            if (drop)
            {
                Color backcolor = new Color(0, 0, 0, color.A);
                batch.DrawString(ContentStore.gamefont, text, pos, backcolor, 0, Vector2.Zero, scale,
                    SpriteEffects.None, depth + 0.01f);
                pos += scale * new Vector2(2);
            }
            batch.DrawString(ContentStore.gamefont, text, pos, color, 0, Vector2.Zero, scale,
                SpriteEffects.None, depth);
        }

        /// <summary>
        /// Pieces are placed a fixed 32 pixels apart and each is centred on its x. With pos.X at
        /// 100 and HorCentre set, the minutes sit at 36, the colon at 68 and the seconds at 100.
        /// TimeSpan.Minutes is a component, so 1:05:03 shows 05:03, and a null time shows --:--.
        /// </summary>
        public static void DrawTime(SpriteBatch batch, Vector2 pos, TimeSpan? time, Color color,
            DrawFlags flags)
        {
            string mintext;
            string sectext;


            float halffont = 16;
            if (time.HasValue)
            {
                mintext = time.Value.Minutes.ToString("00");
                sectext = time.Value.Seconds.ToString("00");
            }
            else
            {
                mintext = "--";
                sectext = "--";
            }

            if ((flags & DrawFlags.HorCentre) != 0) pos.X -= halffont * 4;

            DrawTimeBit(batch, pos, mintext, color);
            pos.X += halffont * 2;
            DrawTimeBit(batch, pos, ":", color);
            pos.X += halffont * 2;
            DrawTimeBit(batch, pos, sectext, color);
        }

        /// <summary>
        /// Black text is centred by hand and drawn without a shadow or depth. Any other colour goes
        /// through DrawText, centred with a shadow at depth 0.5.
        /// </summary>
        static void DrawTimeBit(SpriteBatch batch, Vector2 pos, string str, Color color)
        {
            if (color == Color.Black)
            {
                Vector2 size = ContentStore.gamefont.MeasureString(str);
                pos.X -= size.X / 2;
                batch.DrawString(ContentStore.gamefont, str, pos, color);
            }
            else
                DrawText(batch, pos, str, color, 1, 0.5f, DrawFlags.HorCentre, true);
        }

        /// <summary>
        /// Paragraphs already split by '\n' are wrapped one by one and then rejoined, so existing
        /// breaks are kept; an empty string gives an empty string.
        /// </summary>
        public static string LineBreak(string text, float maxwidth, bool even)
        {
            string returntext = "";
            // for every carriage return, do the line break
            string[] spliteachreturn = text.Split('\n');
            for (int i = 0; i < spliteachreturn.Length; i++)
            {
                // Tries 1, 2, 3 and more lines until the text fits, since measuring multi-line
                // text gives the width of its widest line. The count stops at the paragraph's word
                // count even if the text is still too wide.
                if (even)
                {
                    int splitcount = 0;
                    string newstr;
                    Vector2 size;
                    do
                    {
                        splitcount++;
                        newstr = LineSplit(spliteachreturn[i], splitcount);
                        size = ContentStore.gamefont.MeasureString(newstr);
                    }
                    while (size.X > maxwidth && splitcount < spliteachreturn[i].Split(' ').Length);
                    spliteachreturn[i] = newstr;
                }
                else
                    spliteachreturn[i] = UnevenBreak(spliteachreturn[i], maxwidth);
            }

            foreach (string s in spliteachreturn)
            {
                returntext += s + '\n';
            }
            // remove last return to stop spacing problems
            returntext = returntext.Remove(returntext.Length - 1, 1);

            return returntext;
        }

        /// <summary>
        /// There is one more line than there are '\n' characters, so "a\nb\n" becomes ["a", "b",
        /// ""]. Each pass cuts the text at its first '\n', and the text left over fills the last
        /// slot.
        /// </summary>
        public static string[] NewLinesToArray(string text)
        {
            long linecount = 1;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n') linecount++;
            }
            string[] items = new string[linecount];
            int line = 0;
            int findreturn;
            do
            {
                findreturn = text.IndexOf('\n');
                if (findreturn != -1)
                {
                    items[line] = text.Substring(0, findreturn);
                    text = text.Substring(findreturn + 1, text.Length - (findreturn + 1));
                    line++;
                }
            }
            while (findreturn != -1);
            items[line] = text;

            return items;
        }

        /// <summary>
        /// Puts '\n' only between items, which reverses NewLinesToArray; an empty array gives "".
        /// </summary>
        public static string ArrayToNewLines(string[] lines)
        {
            string text = "";
            for (int i = 0; i < lines.Length; i++)
                text += (i > 0 ? "\n" : "") + lines[i];
            return text;
        }

        /// <summary>
        /// Greedy wrap that moves from space to space and keeps in oldlbreak the last space whose
        /// prefix still fits. It breaks the line there and wraps the rest recursively. Reaching
        /// line.Length always ends the loop, because the whole line is already known not to fit.
        /// </summary>
        static string UnevenBreak(string line, float maxwidth)
        {
            Vector2 size;
            int linebreak = -1;

            size = ContentStore.gamefont.MeasureString(line);
            // Only a width strictly below maxwidth counts as fitting, both here and in the loop
            // below.
            if (size.X < maxwidth)
                return line;

            int oldlbreak;
            string newstring;
            do
            {
                oldlbreak = linebreak;
                // find next space
                do linebreak++;
                while (linebreak < line.Length && line[linebreak] != ' ');

                // get into temp string
                newstring = line.Substring(0, linebreak);
                size = ContentStore.gamefont.MeasureString(newstring);
            }
            while (size.X < maxwidth); // if all is fine keep doing it

            // A value of -1 means even the first word was too wide, so the line is returned whole
            // instead of being split inside a word.
            if (oldlbreak != -1)
            {
                newstring = line.Substring(0, oldlbreak);
                string remaining = line.Substring(oldlbreak + 1);
                remaining = UnevenBreak(remaining, maxwidth);
                return newstring + '\n' + remaining;
            }
            return line;
        }

        /// <summary>
        /// Splits line into count lines of similar width. The search starts at the even position
        /// (length 20 with count 2 gives index 10) and moves to the nearest space. At that space it
        /// recursively splits the rest into count-1 lines and compares the first line with the
        /// widest line of the rest. A wider first line records a contract candidate and searches
        /// left; otherwise an expand candidate is recorded and the search goes right. The candidate
        /// whose widths differ least is then used.
        /// </summary>
        static string LineSplit(string line, int count)
        {
            if (count == 1)
                return line;

            string newstr;
            string remaining;

            int expandbreak = -1;
            float expandX = 0;
            float expandrem = 1000;
            int contractbreak = -1;
            float contractX = 0;
            float contractrem = 1000;

            // work out where to split theoretically
            int linebreak = line.Length / count;
            bool expanding = true;

            // start searching then
            while (linebreak >= 0 && linebreak < line.Length && (contractbreak == -1 || expandbreak == -1))
            {
                // Steps in the current direction until it reaches a space or leaves the string.
                while (linebreak >= 0 && linebreak < line.Length && line[linebreak] != ' ')
                {
                    if (expanding)
                        linebreak++;
                    else
                        linebreak--;
                }

                if (linebreak >= 0 && linebreak < line.Length)
                {
                    // split the string at the point
                    newstr = line.Substring(0, linebreak);
                    remaining = line.Substring(linebreak + 1);

                    // recurse
                    remaining = LineSplit(remaining, count - 1);

                    // get rid of silly spaces at ends
                    newstr = newstr.Trim();
                    remaining = remaining.Trim();

                    Vector2 newstrsize = ContentStore.gamefont.MeasureString(newstr);
                    Vector2 remsize = ContentStore.gamefont.MeasureString(remaining);

                    if (newstrsize.X > remsize.X)
                    {
                        contractbreak = linebreak;
                        contractX = newstrsize.X;
                        contractrem = remsize.X;
                        expanding = false;
                        // continue down
                        linebreak--;
                    }
                    else
                    {
                        expandbreak = linebreak;
                        expandX = newstrsize.X;
                        expandrem = remsize.X;
                        expanding = true;
                        linebreak++;
                    }
                }
            }

            // no space to split at
            if (contractbreak == -1 && expandbreak == -1)
                return line;

            // pick best spot
            if (Math.Abs(contractX - contractrem) < Math.Abs(expandX - expandrem))
            {
                newstr = line.Substring(0, contractbreak);
                remaining = line.Substring(contractbreak + 1);
            }
            else
            {
                newstr = line.Substring(0, expandbreak);
                remaining = line.Substring(expandbreak + 1);
            }

            // The chosen split is computed again here, because the recursive results from the
            // search were not kept.
            remaining = LineSplit(remaining, count - 1);


            // get rid of silly spaces at ends
            newstr = newstr.Trim();
            remaining = remaining.Trim();

            return newstr + '\n' + remaining;
        }

        /// <summary>
        /// Message text for CheckValid's allowed set; CheckValid also accepts spaces.
        /// </summary>
        public static string StringCanContain { get { return "can only contain letters, digits and the characters ! ? ( ) ' \" , . /"; } }

        /// <summary>
        /// Returns false at the first character outside the set. char.IsLetterOrDigit accepts any
        /// Unicode letter or digit, and an empty string counts as valid.
        /// </summary>
        public static bool CheckValid(string text)
        {
            for (int i = 0; i < text.Length; i++)
                if (!char.IsLetterOrDigit(text, i) && text[i] != ' ' &&
                    text[i] != '!' && text[i] != '(' && text[i] != ')' &&
                    text[i] != '\'' && text[i] != '\"' && text[i] != ',' && text[i] != '.' &&
                    text[i] != '/' && text[i] != '?')
                    return false;
            return true;
        }
    }
}
