// Stand-in for the XNA Framework 4.0 (not the real XNA): loads textures from .png files and fonts from
// .spritefont descriptions, instead of built .xnb files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }

        public ContentLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ContentManager
    {
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        private string rootDirectory;

        /// <summary>
        /// The service provider is ignored, so even a null one is accepted, while XNA's
        /// ContentManager throws ArgumentNullException for null.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = string.Empty;
        }

        // Relative to the folder of the program.
        public string RootDirectory
        {
            get { return rootDirectory; }
            set { rootDirectory = value ?? string.Empty; }
        }

        public T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                throw new ArgumentNullException("assetName");
            }

            string extension;
            if (typeof(T) == typeof(Texture2D))
            {
                extension = ".png";
            }
            else if (typeof(T) == typeof(SpriteFont))
            {
                extension = ".spritefont";
            }
            else
            {
                // Only Texture2D and SpriteFont load in this stub, where XNA loads any type that
                // has a content reader.
                throw new ContentLoadException("Cannot load \"" + assetName + "\": "
                    + typeof(T).Name + " is not supported.");
            }

            char separator = Path.DirectorySeparatorChar;
            string name = assetName.Replace('\\', separator).Replace('/', separator) + extension;
            string path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, rootDirectory, name));
            object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                if (!File.Exists(path))
                {
                    throw new ContentLoadException("Error loading \"" + assetName + "\". File not found: " + path);
                }
                try
                {
                    asset = extension == ".png" ? (object)Texture2D.FromFile(path) : ReadFont(path);
                }
                catch (Exception e)
                {
                    throw new ContentLoadException("Error loading \"" + assetName + "\" from " + path + ": "
                        + e.Message, e);
                }
                loaded.Add(path, asset);
            }
            return (T)asset;
        }

        public void Unload()
        {
            // Only fonts are disposed here; textures are just dropped from the cache, while XNA's
            // Unload disposes every disposable asset it loaded.
            foreach (object asset in loaded.Values)
            {
                SpriteFont font = asset as SpriteFont;
                if (font != null)
                {
                    font.Dispose();
                }
            }
            loaded.Clear();
        }

        // An XNA font description: <XnaContent><Asset><FontName/><Size/><Spacing/><Style/>...</Asset></XnaContent>.
        private static SpriteFont ReadFont(string path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            string fontName = Element(document, "FontName", null);
            float size = float.Parse(Element(document, "Size", null), CultureInfo.InvariantCulture);
            float spacing = float.Parse(Element(document, "Spacing", "0"), CultureInfo.InvariantCulture);
            FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), Element(document, "Style", "Regular"), true);
            return new SpriteFont(new Font(fontName, size, style, GraphicsUnit.Point), spacing);
        }

        private static string Element(XmlDocument document, string name, string fallback)
        {
            XmlNodeList nodes = document.GetElementsByTagName(name);
            if (nodes.Count == 0)
            {
                if (fallback == null)
                {
                    throw new FormatException("The font description has no <" + name + ">.");
                }
                return fallback;
            }
            return nodes[0].InnerText.Trim();
        }
    }
}
