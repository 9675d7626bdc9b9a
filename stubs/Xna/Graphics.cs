// Stand-in for the XNA Framework 4.0 (not the real XNA): graphics types. Drawing calls are accepted and draw nothing;
// textures keep their pixels and fonts measure text with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum PrimitiveType
    {
        TriangleList,
        TriangleStrip,
        LineList,
        LineStrip
    }

    [Flags]
    public enum SpriteEffects
    {
        None = 0,
        FlipHorizontally = 1,
        FlipVertically = 2
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
        }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }
    }

    public class GraphicsDevice
    {
        private readonly Form form;

        internal GraphicsDevice(Form form)
        {
            this.form = form;
        }

        public Viewport Viewport
        {
            get
            {
                Viewport viewport = new Viewport();
                viewport.Width = form.ClientSize.Width;
                viewport.Height = form.ClientSize.Height;
                return viewport;
            }
        }

        public void Clear(Color color)
        {
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset,
            int primitiveCount) where T : struct
        {
        }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset,
            int numVertices, short[] indexData, int indexOffset, int primitiveCount) where T : struct
        {
        }
    }

    public class Texture2D
    {
        private readonly Color[] pixels;

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
            : this(width, height)
        {
        }

        private Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentOutOfRangeException("width", "A texture needs a positive width and height.");
            }
            Width = width;
            Height = height;
            pixels = new Color[width * height];
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public void GetData<T>(T[] data) where T : struct
        {
            Array.Copy(pixels, Check(data), data.Length);
        }

        public void SetData<T>(T[] data) where T : struct
        {
            Array.Copy(Check(data), pixels, data.Length);
        }

        public void SaveAsPng(Stream stream, int width, int height)
        {
            using (Bitmap bitmap = ToBitmap())
            using (Bitmap scaled = new Bitmap(bitmap, width, height))
            {
                scaled.Save(stream, ImageFormat.Png);
            }
        }

        // the pixels are managed memory, so there is no device resource to release
        public void Dispose()
        {
        }

        internal static Texture2D FromFile(string path)
        {
            using (Bitmap image = new Bitmap(path))
            {
                Texture2D texture = new Texture2D(image.Width, image.Height);
                int[] argbPixels = new int[texture.pixels.Length];
                BitmapData bits = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int y = 0; y < texture.Height; y++)
                    {
                        Marshal.Copy(bits.Scan0 + y * bits.Stride, argbPixels, y * texture.Width, texture.Width);
                    }
                }
                finally
                {
                    image.UnlockBits(bits);
                }

                for (int i = 0; i < argbPixels.Length; i++)
                {
                    int v = argbPixels[i];
                    texture.pixels[i] = new Color((v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF, (v >> 24) & 0xFF);
                }
                return texture;
            }
        }

        private Bitmap ToBitmap()
        {
            int[] argbPixels = new int[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[i];
                argbPixels[i] = (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
            }

            Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height),
                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < Height; y++)
                {
                    Marshal.Copy(argbPixels, y * Width, bits.Scan0 + y * bits.Stride, Width);
                }
            }
            finally
            {
                bitmap.UnlockBits(bits);
            }
            return bitmap;
        }

        /// <summary>
        /// Only Color[] is accepted here, while XNA takes other struct types whose size fits the
        /// texture's format.
        /// </summary>
        private Color[] Check<T>(T[] data)
        {
            Color[] colors = data as Color[];
            if (colors == null)
            {
                throw new NotSupportedException("Texture data is only available as Color[].");
            }
            if (colors.Length > pixels.Length)
            {
                throw new ArgumentException("The array is larger than the texture.", "data");
            }
            return colors;
        }
    }

    public class SpriteFont
    {
        private static readonly System.Drawing.Graphics measurer = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));

        private readonly Font font;
        private readonly float spacing;
        private readonly StringFormat format;

        internal SpriteFont(Font font, float spacing)
        {
            this.font = font;
            this.spacing = spacing;
            format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }

        // Width of the widest line, height of one line times the number of lines.
        public Vector2 MeasureString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                return Vector2.Zero;
            }

            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            lock (measurer)
            {
                float width = 0f;
                foreach (string line in lines)
                {
                    if (line.Length > 0)
                    {
                        float lineWidth = measurer.MeasureString(line, font, PointF.Empty, format).Width;
                        width = Math.Max(width, lineWidth + spacing * (line.Length - 1));
                    }
                }
                return new Vector2(width, lines.Length * font.GetHeight(measurer));
            }
        }

        internal void Dispose()
        {
            font.Dispose();
        }
    }

    public class SpriteBatch
    {
        private bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }
        }

        public void Begin()
        {
            if (begun)
            {
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            }
            begun = true;
        }

        public void End()
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before End.");
            }
            begun = false;
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Accept(texture, "texture");
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Accept(texture, "texture");
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Accept(texture, "texture");
        }

        /// <summary>
        /// A null text is not checked here, while XNA throws ArgumentNullException for it.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            Accept(spriteFont, "spriteFont");
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Accept(spriteFont, "spriteFont");
        }

        private void Accept(object item, string name)
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before drawing.");
            }
            if (item == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }

    public class EffectPass
    {
        internal EffectPass()
        {
        }

        /// <summary>
        /// Sets no device state, while XNA applies the pass's shaders and parameters here.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class EffectPassCollection
    {
        private readonly EffectPass[] passes = { new EffectPass() };

        internal EffectPassCollection()
        {
        }

        public EffectPass this[int index]
        {
            get { return passes[index]; }
        }
    }

    public class EffectTechnique
    {
        internal EffectTechnique()
        {
            Passes = new EffectPassCollection();
        }

        public EffectPassCollection Passes { get; private set; }
    }

    public class BasicEffect
    {
        public BasicEffect(GraphicsDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            World = Matrix.Identity;
            View = Matrix.Identity;
            Projection = Matrix.Identity;
            CurrentTechnique = new EffectTechnique();
        }

        public bool TextureEnabled { get; set; }

        public bool VertexColorEnabled { get; set; }

        public bool LightingEnabled { get; set; }

        public Texture2D Texture { get; set; }

        public Matrix World { get; set; }

        public Matrix View { get; set; }

        public Matrix Projection { get; set; }

        public EffectTechnique CurrentTechnique { get; private set; }
    }
}
