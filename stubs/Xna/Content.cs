// Stand-in for XNA Framework 3.1: the content manager. The game's art is not here: textures,
// models, effects, fonts and videos are blank placeholders made on request. Any other type is read
// from <RootDirectory>/<name>.xml in XNA's content XML form, setting the type's public fields by
// name. Names are normalised (`.\` and `\` become `/`) and each name loads once (same instance).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }

        public ContentLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "")
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; private set; }
        public string RootDirectory { get; set; }

        public virtual T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            while (name.StartsWith("./")) name = name.Substring(2);

            object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                asset = Make(typeof(T), name);
                loaded.Add(name, asset);
            }
            return (T)asset;
        }

        object Make(Type type, string name)
        {
            if (type == typeof(Texture2D)) return new Texture2D();
            if (type == typeof(SpriteFont)) return new SpriteFont();
            if (type == typeof(Video)) return new Video();
            if (type == typeof(Effect)) return new Effect(Device());
            if (type == typeof(Model)) return new Model(Device());
            return ReadXml(type, name);
        }

        GraphicsDevice Device()
        {
            IGraphicsDeviceService service = ServiceProvider == null ? null
                : (IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return service == null ? null : service.GraphicsDevice;
        }

        /// <summary>
        /// Reads `&lt;XnaContent&gt;&lt;Asset Type="..."&gt;&lt;Field&gt;value&lt;/Field&gt;...` into a new
        /// instance of the type, one public field per element.
        /// </summary>
        object ReadXml(Type type, string name)
        {
            // Unlike XNA's ContentManager, which reads a compiled .xnb file, this finds the asset
            // as an .xml file under the program's base directory joined with RootDirectory.
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory ?? "", name + ".xml");
            if (!File.Exists(path))
                throw new ContentLoadException("Error loading \"" + name + "\". File not found: " + path);

            try
            {
                XElement asset = XDocument.Load(path).Root.Element("Asset");
                if (asset == null) throw new ContentLoadException("Error loading \"" + name + "\": no Asset element.");
                object result = Activator.CreateInstance(type);
                foreach (XElement element in asset.Elements())
                {
                    FieldInfo field = type.GetField(element.Name.LocalName, BindingFlags.Public | BindingFlags.Instance);
                    if (field == null)
                        throw new ContentLoadException("Error loading \"" + name + "\": " + type.FullName + " has no field " + element.Name.LocalName + ".");
                    field.SetValue(result, Parse(field.FieldType, element.Value.Trim()));
                }
                return result;
            }
            catch (ContentLoadException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ContentLoadException("Error loading \"" + name + "\": " + e.Message, e);
            }
        }

        static object Parse(Type type, string text)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(string)) return text;
            if (type == typeof(int)) return int.Parse(text, invariant);
            if (type == typeof(float)) return float.Parse(text, invariant);
            if (type == typeof(double)) return double.Parse(text, invariant);
            if (type == typeof(bool)) return XmlConvert.ToBoolean(text);
            if (type == typeof(TimeSpan)) return XmlConvert.ToTimeSpan(text);
            if (type == typeof(Color))
            {
                uint packed = uint.Parse(text, NumberStyles.HexNumber, invariant);
                return new Color((byte)(packed >> 16), (byte)(packed >> 8), (byte)packed, (byte)(packed >> 24));
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4))
            {
                string[] parts = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                float[] v = new float[4];
                for (int i = 0; i < parts.Length && i < 4; i++) v[i] = float.Parse(parts[i], invariant);
                if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
                if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
                return new Vector4(v[0], v[1], v[2], v[3]);
            }
            throw new ContentLoadException("Cannot read a value of type " + type.FullName + " from content XML.");
        }
    }
}
