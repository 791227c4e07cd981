// Stand-in for XNA Framework 3.1: graphics. Nothing is rendered: the device, render states, effects,
// models, buffers and sprite batches keep the values set on them and draw nothing. One thing is
// kept so that a person can read the screen: strings drawn with SpriteBatch.DrawString into a render
// target stay with that target's texture; a frame that draws such a texture (ModelMesh.Draw with it
// in an effect, or SpriteBatch.Draw to the screen) shows its text, and after each Draw whose shown
// text changed the game loop writes `screen: <text> | <text> | ...`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    // ---------------------------------------------------------------- Color

    /// <summary>A 4-byte colour (B, G, R, A in memory, i.e. the packed value AARRGGBB).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct Color
    {
        byte b, g, r, a;

        public Color(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(r / 255f, g / 255f, b / 255f);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color TransparentWhite { get { return new Color(255, 255, 255, 0); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color LightSeaGreen { get { return new Color(32, 178, 170, 255); } }
        public static Color Lime { get { return new Color(0, 255, 0, 255); } }
        public static Color Cyan { get { return new Color(0, 255, 255, 255); } }
        public static Color Magenta { get { return new Color(255, 0, 255, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color Brown { get { return new Color(165, 42, 42, 255); } }
        public static Color Pink { get { return new Color(255, 192, 203, 255); } }
        public static Color Orange { get { return new Color(255, 165, 0, 255); } }
        public static Color Purple { get { return new Color(128, 0, 128, 255); } }
        public static Color Salmon { get { return new Color(250, 128, 114, 255); } }
        public static Color Teal { get { return new Color(0, 128, 128, 255); } }
        public static Color Silver { get { return new Color(192, 192, 192, 255); } }

        public override string ToString()
        {
            return "{R:" + r + " G:" + g + " B:" + b + " A:" + a + "}";
        }
    }

    // ---------------------------------------------------------------- enums

    public enum DeviceType { Hardware }

    public enum SurfaceFormat { Color }

    public enum DepthFormat { Unknown, Depth15Stencil1, Depth24Stencil8, Depth24Stencil8Single, Depth24Stencil4 }

    public enum MultiSampleType { None }

    /// <summary>All the blend factors: particle settings name them in their content files.</summary>
    public enum Blend
    {
        Zero, One, SourceColor, InverseSourceColor, SourceAlpha, InverseSourceAlpha,
        DestinationAlpha, InverseDestinationAlpha, DestinationColor, InverseDestinationColor,
        SourceAlphaSaturation, BothSourceAlpha, BothInverseSourceAlpha, BlendFactor, InverseBlendFactor,
    }

    public enum BlendFunction { Add }

    public enum CompareFunction { Greater }

    public enum PrimitiveType { PointList }

    public enum SetDataOptions { NoOverwrite }

    [Flags]
    public enum BufferUsage { None = 0, WriteOnly = 1, Points = 2 }

    public enum SpriteBlendMode { AlphaBlend }

    public enum SpriteSortMode { Deferred }

    public enum SaveStateMode { SaveState }

    public enum SpriteEffects { None }

    public enum VertexElementFormat { Single, Vector3, Color }

    public enum VertexElementMethod { Default }

    public enum VertexElementUsage { Position, Normal, Color, TextureCoordinate }

    // ---------------------------------------------------------------- device

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class DisplayMode
    {
        internal DisplayMode(int width, int height, SurfaceFormat format)
        {
            Width = width;
            Height = height;
            Format = format;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public SurfaceFormat Format { get; private set; }
    }

    public sealed class GraphicsAdapter
    {
        static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();

        GraphicsAdapter()
        {
        }

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }

        /// <summary>
        /// The display mode is always 1280x720 with Color format here, unlike XNA, where it reports
        /// the adapter's current desktop mode.
        /// </summary>
        public DisplayMode CurrentDisplayMode { get { return new DisplayMode(1280, 720, SurfaceFormat.Color); } }

        public bool CheckDepthStencilMatch(DeviceType deviceType, SurfaceFormat adapterFormat, SurfaceFormat renderTargetFormat, DepthFormat depthStencilFormat)
        {
            // Every depth format is accepted here, whereas XNA asks the adapter and can answer
            // false.
            return true;
        }
    }

    public struct Viewport
    {
        int width, height;

        internal Viewport(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int Height { get { return height; } }
        public float AspectRatio { get { return height == 0 ? 0f : (float)width / height; } }
    }

    public class PresentationParameters
    {
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public BlendFunction AlphaBlendOperation { get; set; }
        public bool AlphaTestEnable { get; set; }
        public CompareFunction AlphaFunction { get; set; }
        public int ReferenceAlpha { get; set; }
        public bool DepthBufferEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; }
        public bool PointSpriteEnable { get; set; }
        public float PointSizeMax { get; set; }
    }

    public class DepthStencilBuffer
    {
    }

    public class GraphicsDevice
    {
        RenderTarget2D renderTarget;
        readonly List<string> frameTexts = new List<string>();
        HashSet<string> lastScreen = new HashSet<string>();

        internal GraphicsDevice()
        {
            DisplayMode = new DisplayMode(1280, 720, SurfaceFormat.Color);
            Viewport = new Viewport(1280, 720);
            RenderState = new RenderState { DepthBufferEnable = true, DepthBufferWriteEnable = true, SourceBlend = Blend.One, DestinationBlend = Blend.Zero };
            PresentationParameters = new PresentationParameters();
            DepthStencilBuffer = new DepthStencilBuffer();
            Vertices = new VertexStreamCollection();
        }

        public DisplayMode DisplayMode { get; private set; }
        public Viewport Viewport { get; set; }
        public RenderState RenderState { get; private set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        public VertexStreamCollection Vertices { get; private set; }
        public VertexDeclaration VertexDeclaration { get; set; }

        public void Clear(Color color)
        {
            // No pixels are cleared; only the texts drawn into the render target that is set are
            // dropped, and with the back buffer set the call does nothing.
            if (renderTarget != null) renderTarget.Texture.Texts.Clear();
        }

        public RenderTarget GetRenderTarget(int renderTargetIndex)
        {
            // The index is ignored and the one target that is set is returned, which is null while
            // the back buffer is set.
            return renderTarget;
        }

        /// <summary>Setting a target starts its contents afresh; null sets the back buffer.</summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            this.renderTarget = renderTarget;
            if (renderTarget != null) renderTarget.Texture.Texts.Clear();
        }

        /// <summary>
        /// Nothing is drawn here, unlike XNA, which renders the primitives from the vertex streams
        /// that are set.
        /// </summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
        }

        /// <summary>A string drawn now: into the render target set, or onto the screen.</summary>
        internal void DrawText(string text)
        {
            if (renderTarget != null) renderTarget.Texture.Texts.Add(text);
            else ShowText(text);
        }

        /// <summary>A texture drawn now: onto the screen when no render target is set.</summary>
        internal void DrawTexture(Texture2D texture)
        {
            if (texture == null || renderTarget != null) return;
            foreach (string text in texture.Texts) ShowText(text);
        }

        void ShowText(string text)
        {
            text = text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            // A blank text, or one already shown this frame, is dropped, so a string drawn twice
            // in one frame appears once on the screen line.
            if (text.Trim().Length == 0 || frameTexts.Contains(text)) return;
            frameTexts.Add(text);
        }

        internal void BeginFrame()
        {
            frameTexts.Clear();
        }

        /// <summary>
        /// The `screen:` line when the frame shows other texts than the frame before, else null.
        /// Texts are compared as a set, so a text that only moves in the drawing order (a flashing
        /// number drawn in two places) does not write a new line every flash.
        /// </summary>
        internal string EndFrame()
        {
            if (lastScreen.SetEquals(frameTexts)) return null;
            lastScreen = new HashSet<string>(frameTexts);
            // For example, a frame showing "Ready" and then "3", after a frame that showed only
            // "Ready", writes "screen: Ready | 3"; a later frame that shows nothing writes
            // "screen:".
            return frameTexts.Count == 0 ? "screen:" : "screen: " + string.Join(" | ", frameTexts);
        }
    }

    // ---------------------------------------------------------------- textures and render targets

    public abstract class Texture
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>The strings drawn into this texture (empty for loaded art).</summary>
        internal readonly List<string> Texts = new List<string>();

        internal Texture2D()
        {
        }
    }

    public abstract class RenderTarget
    {
    }

    public class RenderTarget2D : RenderTarget
    {
        internal readonly Texture2D Texture = new Texture2D();

        /// <summary>
        /// Every argument is ignored here; the target holds no pixels, only the Texts of its one
        /// Texture2D.
        /// </summary>
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
        }

        public Texture2D GetTexture()
        {
            return Texture;
        }
    }

    // ---------------------------------------------------------------- sprites and fonts

    public class SpriteFont
    {
        internal const float CharWidth = 20f, LineHeight = 40f;

        internal SpriteFont()
        {
        }

        /// <summary>Each character is a fixed 20x40 box.</summary>
        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int widest = 0;
            foreach (string line in lines) widest = Math.Max(widest, line.Length);
            // Unlike XNA, which measures each glyph of the font, "ab\ncde" measures 60 by 80 here:
            // the widest line has three characters at 20 each, and there are two lines at 40 each.
            return new Vector2(widest * CharWidth, lines.Length * LineHeight);
        }
    }

    public class SpriteBatch : IDisposable
    {
        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>
        /// Begin and End record nothing and check no pairing, while XNA throws when Draw or
        /// DrawString is called outside a Begin/End pair.
        /// </summary>
        public void Begin()
        {
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            // Position, source rectangle and colour are ignored; only the texture's texts reach
            // the screen, and only when no render target is set.
            GraphicsDevice.DrawTexture(texture);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // No glyphs are drawn, unlike XNA; the font, position, colour, rotation, origin,
            // scale, effects and depth are ignored, and only the string itself is kept.
            GraphicsDevice.DrawText(text);
        }

        public void End()
        {
        }

        /// <summary>The batch holds no device resources here.</summary>
        public void Dispose()
        {
        }
    }

    // ---------------------------------------------------------------- effects

    public class EffectParameter
    {
        internal EffectParameter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The last value set (boxed), or null.</summary>
        internal object Value;

        public void SetValue(bool value) { Value = value; }
        public void SetValue(int value) { Value = value; }
        public void SetValue(float value) { Value = value; }
        public void SetValue(Vector2 value) { Value = value; }
        public void SetValue(Vector3 value) { Value = value; }
        public void SetValue(Vector4 value) { Value = value; }
        public void SetValue(Matrix value) { Value = value; }
        public void SetValue(Texture value) { Value = value; }
    }

    /// <summary>Parameters by name, made on first use, kept in the order they were made.</summary>
    public class EffectParameterCollection : IEnumerable<EffectParameter>
    {
        readonly List<EffectParameter> parameters = new List<EffectParameter>();

        internal EffectParameterCollection()
        {
        }

        public EffectParameter this[string name]
        {
            get
            {
                foreach (EffectParameter p in parameters)
                    if (p.Name == name) return p;
                // An unknown name makes a new parameter here, where XNA gives null for a name the
                // effect lacks.
                EffectParameter made = new EffectParameter(name);
                parameters.Add(made);
                return made;
            }
        }

        public IEnumerator<EffectParameter> GetEnumerator() { return parameters.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class EffectPass
    {
        internal EffectPass()
        {
        }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectPassCollection : IEnumerable<EffectPass>
    {
        readonly List<EffectPass> passes = new List<EffectPass> { new EffectPass() };

        internal EffectPassCollection()
        {
        }

        public IEnumerator<EffectPass> GetEnumerator() { return passes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name)
        {
            Name = name;
            Passes = new EffectPassCollection();
        }

        public string Name { get; private set; }
        public EffectPassCollection Passes { get; private set; }
    }

    /// <summary>Techniques by name, made on first use, one pass each.</summary>
    public class EffectTechniqueCollection
    {
        readonly Dictionary<string, EffectTechnique> techniques = new Dictionary<string, EffectTechnique>();

        internal EffectTechniqueCollection()
        {
        }

        public EffectTechnique this[string name]
        {
            get
            {
                EffectTechnique technique;
                if (!techniques.TryGetValue(name, out technique))
                {
                    // Any name makes a technique here, with the single empty pass of
                    // EffectPassCollection, where XNA gives null for a technique the effect lacks.
                    technique = new EffectTechnique(name);
                    techniques.Add(name, technique);
                }
                return technique;
            }
        }
    }

    public class Effect
    {
        internal Effect(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection();
            CurrentTechnique = Techniques["Default"];
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechniqueCollection Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        /// <summary>A copy with its own parameters holding the same values.</summary>
        public Effect Clone(GraphicsDevice device)
        {
            Effect copy = new Effect(device);
            foreach (EffectParameter p in Parameters) copy.Parameters[p.Name].Value = p.Value;
            return copy;
        }

        public void Begin()
        {
        }

        public void End()
        {
        }

        public void CommitChanges()
        {
        }

        /// <summary>
        /// The texture this effect shows when drawn: the first texture parameter that holds one
        /// (the menu shader's BasicTexture1, the option shown when no slide is under way).
        /// </summary>
        internal virtual Texture2D ShownTexture
        {
            get
            {
                foreach (EffectParameter p in Parameters)
                {
                    Texture2D texture = p.Value as Texture2D;
                    if (texture != null) return texture;
                }
                return null;
            }
        }
    }

    public class BasicEffect : Effect
    {
        internal BasicEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
            Alpha = 1f;
            DiffuseColor = Vector3.One;
            World = Matrix.Identity;
            View = Matrix.Identity;
            Projection = Matrix.Identity;
        }

        public bool LightingEnabled { get; set; }
        public bool TextureEnabled { get; set; }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public float Alpha { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Texture2D Texture { get; set; }

        /// <summary>
        /// TextureEnabled is not consulted, so the texture set here shows its texts even with
        /// texturing off.
        /// </summary>
        internal override Texture2D ShownTexture { get { return Texture; } }
    }

    // ---------------------------------------------------------------- models

    public class ModelBone
    {
        internal ModelBone(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    public class ModelBoneCollection : IEnumerable<ModelBone>
    {
        readonly List<ModelBone> bones;

        internal ModelBoneCollection(List<ModelBone> bones)
        {
            this.bones = bones;
        }

        public int Count { get { return bones.Count; } }

        public IEnumerator<ModelBone> GetEnumerator() { return bones.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ModelMeshPart
    {
        internal ModelMeshPart(Effect effect)
        {
            Effect = effect;
        }

        /// <summary>The part's effect; setting it changes what the mesh's Effects hold.</summary>
        public Effect Effect { get; set; }
    }

    public class ModelMeshPartCollection : IEnumerable<ModelMeshPart>
    {
        readonly List<ModelMeshPart> parts;

        internal ModelMeshPartCollection(List<ModelMeshPart> parts)
        {
            this.parts = parts;
        }

        public IEnumerator<ModelMeshPart> GetEnumerator() { return parts.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The distinct effects of a mesh's parts, read at the moment of enumeration.</summary>
    public class ModelEffectCollection : IEnumerable<Effect>
    {
        readonly ModelMeshPartCollection parts;

        internal ModelEffectCollection(ModelMeshPartCollection parts)
        {
            this.parts = parts;
        }

        public IEnumerator<Effect> GetEnumerator()
        {
            List<Effect> effects = new List<Effect>();
            foreach (ModelMeshPart part in parts)
                if (part.Effect != null && !effects.Contains(part.Effect)) effects.Add(part.Effect);
            return effects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ModelMesh
    {
        internal ModelMesh(ModelBone parentBone, List<ModelMeshPart> parts)
        {
            ParentBone = parentBone;
            MeshParts = new ModelMeshPartCollection(parts);
            Effects = new ModelEffectCollection(MeshParts);
        }

        public ModelBone ParentBone { get; private set; }
        public ModelMeshPartCollection MeshParts { get; private set; }
        public ModelEffectCollection Effects { get; private set; }

        /// <summary>Draws nothing, but shows the text of the textures its effects hold.</summary>
        public void Draw()
        {
            // No geometry is drawn, unlike XNA; each distinct effect of the mesh only hands its
            // shown texture to its device, which adds that texture's texts to the screen when no
            // render target is set.
            foreach (Effect effect in Effects)
            {
                if (effect.GraphicsDevice != null) effect.GraphicsDevice.DrawTexture(effect.ShownTexture);
            }
        }
    }

    public class ModelMeshCollection : IEnumerable<ModelMesh>
    {
        readonly List<ModelMesh> meshes;

        internal ModelMeshCollection(List<ModelMesh> meshes)
        {
            this.meshes = meshes;
        }

        public IEnumerator<ModelMesh> GetEnumerator() { return meshes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The placeholder model: one bone, one mesh, one part with a BasicEffect.</summary>
    public class Model
    {
        /// <summary>
        /// Every model has this same shape, whatever asset it was loaded for.
        /// </summary>
        internal Model(GraphicsDevice graphicsDevice)
        {
            ModelBone bone = new ModelBone(0);
            Bones = new ModelBoneCollection(new List<ModelBone> { bone });
            ModelMeshPart part = new ModelMeshPart(new BasicEffect(graphicsDevice));
            Meshes = new ModelMeshCollection(new List<ModelMesh> { new ModelMesh(bone, new List<ModelMeshPart> { part }) });
        }

        public ModelBoneCollection Bones { get; private set; }
        public ModelMeshCollection Meshes { get; private set; }

        /// <summary>The one bone sits at the origin.</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            // Every slot up to Bones.Count gets the identity, where XNA composes each bone's
            // transform with those of its parents; an array shorter than Bones.Count throws
            // IndexOutOfRangeException.
            for (int i = 0; i < Bones.Count; i++) destinationBoneTransforms[i] = Matrix.Identity;
        }
    }

    // ---------------------------------------------------------------- vertices

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
        }
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }
    }

    /// <summary>A vertex buffer: takes its data and keeps none of it (nothing is drawn).</summary>
    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
        {
        }

        public void SetData<T>(T[] data) where T : struct
        {
        }

        public void SetData<T>(int offsetInBytes, T[] data, int startIndex, int elementCount, int vertexStride, SetDataOptions options) where T : struct
        {
        }
    }

    public class DynamicVertexBuffer : VertexBuffer
    {
        public DynamicVertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
            : base(graphicsDevice, sizeInBytes, usage)
        {
        }

        /// <summary>Nothing is ever lost here.</summary>
        public bool IsContentLost { get { return false; } }
    }

    /// <summary>An index buffer: takes its data and keeps none of it (nothing is drawn).</summary>
    public class IndexBuffer
    {
        public IndexBuffer(GraphicsDevice graphicsDevice, Type indexType, int elementCount, BufferUsage usage)
        {
        }

        public void SetData<T>(T[] data) where T : struct
        {
        }
    }

    public class VertexStream
    {
        internal VertexStream()
        {
        }

        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
        {
        }
    }

    public class VertexStreamCollection
    {
        readonly VertexStream[] streams = { new VertexStream(), new VertexStream(), new VertexStream(), new VertexStream() };

        internal VertexStreamCollection()
        {
        }

        public VertexStream this[int index] { get { return streams[index]; } }
    }
}
