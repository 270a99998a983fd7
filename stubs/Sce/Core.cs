// Plain stand-in for the console SDK's core types (Sce.PlayStation.Core, .Imaging, .Graphics):
// only the members the game calls. There is no console screen here; the sizes are the console's.
namespace Sce.PlayStation.Core
{
    public struct Vector2
    {
        public float X;
        public float Y;
        public Vector2(float x, float y) { X = x; Y = y; }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }
}

namespace Sce.PlayStation.Core.Imaging
{
    public struct ImageSize
    {
        public int Width;
        public int Height;
        public ImageSize(int width, int height) { Width = width; Height = height; }
    }

    public struct ImageRect
    {
        public int X, Y, Width, Height;
        public ImageRect(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
    }
}

namespace Sce.PlayStation.Core.Graphics
{
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Imaging;

    /// <summary>The console's screen: one 960x544 display. Clearing and swapping draw nothing.</summary>
    public class GraphicsContext
    {
        public static ImageSize[] ScreenSizes { get; } = { new ImageSize(960, 544) };
        public Vector4 ClearColor { get; private set; }
        public ImageRect GetViewport() { return new ImageRect(0, 0, ScreenSizes[0].Width, ScreenSizes[0].Height); }
        public void SetClearColor(Vector4 color) { ClearColor = color; }
        public void SwapBuffers() { }
    }

    /// <summary>A texture file of the console's renderer; here only its path is kept.</summary>
    public class Texture2D
    {
        public string FileName { get; }
        public Texture2D(string fileName, bool mipmap) { FileName = fileName; }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>Stand-in for the XNA port's glue: hands out the console's graphics context.</summary>
    public static class PSSHelper
    {
        static readonly Sce.PlayStation.Core.Graphics.GraphicsContext context = new Sce.PlayStation.Core.Graphics.GraphicsContext();
        public static Sce.PlayStation.Core.Graphics.GraphicsContext GetContext() { return context; }
    }
}

namespace Sce.PlayStation.HighLevel.JsonHelper
{
    /// <summary>Only the type of a field in the game; nothing fills it.</summary>
    public class NetworkResponseData { }
}
