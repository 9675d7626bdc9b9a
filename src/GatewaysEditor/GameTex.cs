/*
 * Wraps textures so callers can draw, measure and read back either a whole image or one
 * rectangular part of it without caring which. GameTex is a small value that pairs a texture with
 * an optional source rectangle; when the rectangle is absent, every size, coordinate and draw call
 * uses the full texture. GameTexStrip stores one or more textures, and its indexer turns a frame
 * number into a GameTex. It first checks for grid cells, then for rectangles from a supplied list,
 * and otherwise picks a whole image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GatewaysEditor
{
    struct GameTex
    {
        private Texture2D tex;
        /// <summary>
        /// Null means the whole texture; otherwise the rectangle is in pixels within tex.
        /// </summary>
        private Rectangle? srcrect;

        public Texture2D Tex { get { return this.tex; } }
        public Rectangle? Rect { get { return this.srcrect; } }

        /// <summary>
        /// Normalised texture coordinate of the top-left corner. For example, a rectangle at (32,
        /// 0) in a 64 by 32 texture gives (0.5, 0); with no rectangle the result is (0, 0).
        /// </summary>
        public Vector2 TexCoordTL
        {
            get
            {
                if (this.srcrect.HasValue)
                {
                    float x, y;
                    x = (float)this.srcrect.Value.Left / this.tex.Width;
                    y = (float)this.srcrect.Value.Top / this.tex.Height;
                    return new Vector2(x, y);
                }
                return Vector2.Zero;
            }
        }
        /// <summary>
        /// Matching bottom-right corner, using the exclusive Right and Bottom edges. A 32 by 32
        /// rectangle at (32, 0) in that texture gives (1, 1), and so does no rectangle.
        /// </summary>
        public Vector2 TexCoordBR
        {
            get
            {
                if (this.srcrect.HasValue)
                {
                    float x, y;
                    x = (float)this.srcrect.Value.Right / this.tex.Width;
                    y = (float)this.srcrect.Value.Bottom / this.tex.Height;
                    return new Vector2(x, y);
                }
                return Vector2.One;
            }
        }

        public GameTex(Texture2D texture)
        {
            this.tex = texture;
            this.srcrect = null;
        }

        public GameTex(Texture2D texture, Rectangle srcrect)
        {
            this.tex = texture;
            this.srcrect = srcrect;
        }

        /// <summary>
        /// Copies pixels into data, which the caller must size to at least Width times Height. With
        /// a rectangle, the whole texture is read first and then the region's rows are copied out,
        /// so data holds the region packed row by row with no gaps.
        /// </summary>
        public void GetData(ref Color[] data)
        {
            if (!srcrect.HasValue)
            {
                tex.GetData<Color>(data);
                return;
            }
            Color[] texdata = new Color[tex.Width * tex.Height];
            tex.GetData<Color>(texdata);
            int x, y;
            Rectangle r = srcrect.Value;
            for (y = 0; y < r.Height; y++)
                for (x = 0; x < r.Width; x++)
                {
                    data[y * r.Width + x] = texdata[(r.Top + y) * tex.Width + (r.Left + x)];
                }
        }

        public int Width
        {
            get
            {
                if (this.srcrect.HasValue)
                    return this.srcrect.Value.Width;
                return this.tex.Width;
            }
        }
        public int Height
        {
            get
            {
                if (this.srcrect.HasValue)
                    return this.srcrect.Value.Height;
                return this.tex.Height;
            }
        }
        public Vector2 Size { get { return new Vector2(this.Width, this.Height); } }
        /// <summary>
        /// Uses integer division, so odd sizes round down: 33 by 17 gives (16, 8).
        /// </summary>
        public Vector2 Centre { get { return new Vector2(this.Width / 2, this.Height / 2); } }

        public void Draw(SpriteBatch batch, Vector2 pos, Color color)
        {
            batch.Draw(this.tex, pos, this.srcrect, color);
        }

        public void Draw(SpriteBatch batch, Vector2 pos, Color color, float angle, Vector2 origin, float scale, SpriteEffects effect, float depth)
        {
            batch.Draw(this.tex, pos, this.srcrect, color, angle, origin, scale, effect, depth);
        }

        public void Draw(SpriteBatch batch, Vector2 pos, Color color, float angle, Vector2 origin, Vector2 scale, SpriteEffects effect, float depth)
        {
            batch.Draw(this.tex, pos, this.srcrect, color, angle, origin, scale, effect, depth);
        }


        /// <summary>
        /// Draws only part of the frame, with tl and br given as fractions of its width and height.
        /// For a frame at (10, 20) sized 40 by 40, tl (0.25, 0) and br (0.75, 1) give a source
        /// rectangle at (20, 20) sized 20 by 40. The int casts truncate each value toward zero.
        /// </summary>
        public void Draw(SpriteBatch batch, Vector2 pos, Vector2 tl, Vector2 br, Color color)
        {
            Rectangle r;
            if (this.srcrect.HasValue)
                r = this.srcrect.Value;
            else
                r = new Rectangle(0, 0, this.tex.Width, this.tex.Height);
            
            Rectangle s = new Rectangle((int)(r.X + r.Width * tl.X), (int)(r.Y + r.Height * tl.Y),
                (int)(r.Width * (br.X - tl.X)), (int)(r.Height * (br.Y - tl.Y)));
            batch.Draw(this.tex, pos, s, color);
        }

    }

    class GameTexStrip
    {
        Texture2D[] imgs;
        Rectangle[] rects;
        int framewidth, frameheight;
        /// <summary>
        /// When set, each grid cell has a one-pixel border that the indexer trims off.
        /// </summary>
        bool gappy;

        public Texture2D Tex { get { return imgs[0]; } }

        /// <summary>
        /// A value of -1 marks a strip with no grid. The indexer tests this before it looks at
        /// rects or at several images.
        /// </summary>
        int gridx = -1;
        int gridy = -1;
        public GameTexStrip(Texture2D tex)
        {
            this.imgs = new Texture2D[1];
            this.imgs[0] = tex;
        }

        public GameTexStrip(ContentManager content, string file)
        {
            this.imgs = new Texture2D[1];
            this.imgs[0] = content.Load<Texture2D>(file);
        }
        /// <summary>
        /// A positive gridx gives plain cells. Any other gridx is negated together with gridy, and
        /// the cells are then treated as bordered. Frame size is the image size divided by the grid
        /// counts and rounded down, so pixels left over at the right or bottom edge are never used.
        /// </summary>
        public GameTexStrip(ContentManager content, string file, int gridx, int gridy)
        {
            this.imgs = new Texture2D[1];
            this.imgs[0] = content.Load<Texture2D>(file);
            if (gridx > 0)
            {
                this.gridx = gridx;
                this.gridy = gridy;
                this.gappy = false;
            }
            else
            {
                this.gridx = -gridx;
                this.gridy = -gridy;
                this.gappy = true;
            }
            this.framewidth = this.imgs[0].Width / this.gridx;
            this.frameheight = this.imgs[0].Height / this.gridy;
        }

        public GameTexStrip(ContentManager content, string file, Rectangle[] rects)
        {
            this.imgs = new Texture2D[1];
            this.imgs[0] = content.Load<Texture2D>(file);
            this.rects = rects;
        }

        /// <summary>
        /// Null names leave their slots null, so the indexer returns a GameTex with no texture for
        /// those frames.
        /// </summary>
        public GameTexStrip(ContentManager content, string[] files)
        {
            int len = files.Length;
            this.imgs = new Texture2D[len];
            for (int i = 0; i < len; i++)
            {
                if (files[i] != null)
                    this.imgs[i] = content.Load<Texture2D>(files[i]);
            }
        }


        /// <summary>
        /// Grid frames run left to right, then down: with 4 columns, frame 6 is column 2 of row 1.
        /// Frame numbers are not range-checked here. A grid frame past the last row yields a
        /// rectangle outside the image, and a list or image index past the end throws.
        /// </summary>
        public GameTex this[int frame]
        {
            get
            {
                if (this.gridx != -1)
                {
                    int sx = frame % this.gridx;
                    int sy = frame / this.gridx;
                    Rectangle r = new Rectangle(sx * this.framewidth, sy * this.frameheight, this.framewidth, this.frameheight);
                    // Trims one pixel from each side, so a 34 by 34 cell at (0, 0) becomes 32 by
                    // 32 at (1, 1).
                    if (this.gappy)
                    {
                        r.X += 1;
                        r.Y += 1;
                        r.Width -= 2;
                        r.Height -= 2;
                    } 
                    return new GameTex(this.imgs[0], r);
                }
                if (this.rects != null)
                    return new GameTex(this.imgs[0], this.rects[frame]);
                return new GameTex(this.imgs[frame]);
            }
        }
    }
}
