// Plain stand-in for the console SDK's 2D scene renderer (Sce.PlayStation.HighLevel.GameEngine2D):
// it keeps what it is given and draws nothing.
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System.Collections.Generic;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
    public static class Colors
    {
        public static readonly Vector4 Grey20 = new Vector4(0.2f, 0.2f, 0.2f, 1f);
    }

    public struct Bounds2
    {
        public Vector2 Min;
        public Vector2 Max;
        public Bounds2(Vector2 min, Vector2 max) { Min = min; Max = max; }
        public Vector2 Center { get { return new Vector2((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2); } }
    }

    public struct TRS
    {
        public Vector2 T;
        public Vector2 S;
    }
}

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
    [System.Flags]
    public enum DebugFlags { None = 0, Navigate = 1 }

    public class GraphicsContextAlpha
    {
        public GraphicsContext Context { get; }
        public GraphicsContextAlpha(GraphicsContext context) { Context = context; }
    }

    public class Director
    {
        public static Director Instance { get; private set; }
        public GraphicsContextAlpha GL { get; }
        public DebugFlags DebugFlags { get; set; }
        public Scene CurrentScene { get; private set; }
        public Vector2 VirtualSize { get; }

        Director(uint width, uint height, GraphicsContext context)
        {
            VirtualSize = new Vector2(width, height);
            GL = new GraphicsContextAlpha(context);
        }

        public static void Initialize(uint width, uint height, GraphicsContext context) { Instance = new Director(width, height, context); }
        public static void Terminate() { Instance = null; }
        public void RunWithScene(Scene scene, bool manualLoop) { CurrentScene = scene; }
        /// <summary>
        /// Update advances nothing in this stub, unlike the SDK's Director, which runs its
        /// scheduler and actions each frame, so nodes that rely on scheduled updates or actions
        /// never move here.
        /// </summary>
        public void Update() { }
        public void Render() { }
        public void PostSwap() { }
    }

    public class Camera2D
    {
        public Bounds2 Bounds { get; private set; }

        public void SetViewFromViewport()
        {
            var viewport = Director.Instance.GL.Context.GetViewport();
            Bounds = new Bounds2(new Vector2(0, 0), new Vector2(viewport.Width, viewport.Height));
        }

        public Bounds2 CalcBounds() { return Bounds; }
    }

    public class Node
    {
        public Vector2 Position { get; set; }
        public List<Node> Children { get; } = new List<Node>();
        public void AddChild(Node child) { Children.Add(child); }
    }

    public class Scene : Node
    {
        public Camera2D Camera { get; } = new Camera2D();
    }

    public class TextureInfo
    {
        public Texture2D Texture { get; }
        /// <summary>No image is read here, so every texture counts as one pixel.</summary>
        public Vector2 TextureSizef { get { return new Vector2(1, 1); } }
        public TextureInfo(Texture2D texture) { Texture = texture; }
    }

    public class SpriteUV : Node
    {
        public TextureInfo TextureInfo { get; set; }
        public TRS Quad;
        public void CenterSprite() { Quad.T = new Vector2(-Quad.S.X / 2, -Quad.S.Y / 2); }
    }
}
