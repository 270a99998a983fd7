/*
 * Shows a GameEngine2D splash scene and then hands control to the XNA-style game. The scene holds
 * a full-screen background, a title, a blinking start prompt and a loading image, all placed from
 * the viewport size. The Director is driven by hand for two frames so the splash is on screen
 * before the game is built, and the game's constructor and Run then block Main. The background
 * worker reads the shared static fields to see when the game has loaded.
 */
#region Using Statements
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.JsonHelper;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Microsoft.Xna.Framework.Graphics;
using Sce.PlayStation.Core.Graphics;
using GameStateManagement;
#endregion
using System.Threading;
using System.Diagnostics;

namespace Blobs
{
  static class Program
  {
    private static event NotifyParent Stop;
    private static event NotifyParent Draw;


    public static void KillDirector()  {
      Director.Terminate();
      Console.WriteLine("Director Killed!");
    }

    public static void DirectorDraw()  {
      Console.WriteLine("Draw");
    }

    static void Main()
    {
      Stop += KillDirector;
      Draw += DirectorDraw;
      GraphicsContext gc = PSSHelper.GetContext();
            uint virtualWidth = 500;  // change this to what you want
            uint virtualHeight = 400;
            // The Director must be initialized with the graphics context before Director.Instance
            // is used anywhere below.
            Director.Initialize(virtualWidth, virtualHeight, gc);
            Director.Instance.GL.Context.SetClearColor(Colors.Grey20);
      Director.Instance.DebugFlags |= DebugFlags.Navigate;
      
      var scene = new Scene();

      // Matches the camera to the viewport, so CalcBounds below gives screen-sized bounds and the
      // background can be centered on them.
      scene.Camera.SetViewFromViewport();

      TextureInfo textureInfo = new TextureInfo(new Sce.PlayStation.Core.Graphics.Texture2D("/Application/Content/background.png", false));
      TextureInfo loading = new TextureInfo(new Sce.PlayStation.Core.Graphics.Texture2D("/Application/Content/Loading.png", false));
      TextureInfo pressStart = new TextureInfo(new Sce.PlayStation.Core.Graphics.Texture2D("/Application/Content/StartScreen/Start_Blinkin_Title.png", false));
      TextureInfo startTitle = new TextureInfo(new Sce.PlayStation.Core.Graphics.Texture2D("/Application/Content/StartScreen/Start_Title.png", false));

      SpriteUV BG = new SpriteUV() { TextureInfo = textureInfo };
      SpriteUV meter = new SpriteUV() { TextureInfo = loading};

      SpriteUV guiPress = new SpriteUV() { TextureInfo = pressStart };
      SpriteUV guiTitle = new SpriteUV() { TextureInfo = startTitle };

      // Stretches the background to the whole viewport and centers its quad, so setting Position
      // to the bounds center fills the screen.
      BG.Quad.S = new Vector2( gc.GetViewport().Width, gc.GetViewport().Height);
      BG.CenterSprite();
      BG.Position = scene.Camera.CalcBounds().Center;
      scene.AddChild(BG);
      float textPos = gc.GetViewport().Height/2;
      guiPress.Quad.S = pressStart.TextureSizef;
      guiTitle.Quad.S = startTitle.TextureSizef;

      //have to do this once base position is set
      guiPress.Position = new Vector2((gc.GetViewport().Width-pressStart.TextureSizef.X)/2,gc.GetViewport().Height-pressStart.TextureSizef.Y-15);
      // The prompt's height is used twice here: with a 544-high viewport and a 50-high prompt, the
      // title's Y is 544 - 100 = 444.
      guiTitle.Position = new Vector2((gc.GetViewport().Width-startTitle.TextureSizef.X)/2,gc.GetViewport().Height-pressStart.TextureSizef.Y*2 );
      
      scene.AddChild(guiPress);
      scene.AddChild(guiTitle);


      meter.Quad.S = loading.TextureSizef;
      // Centers the loading image halfway between Y 0 and the title's Y: with title Y 444 and a
      // 40-high image, Y is 222 - 20 = 202.
      float rectVertical = guiTitle.Position.Y/2 - loading.TextureSizef.Y/2;      
      meter.Position = new Vector2((gc.GetViewport().Width-loading.TextureSizef.X)/2,rectVertical);
      scene.AddChild(meter);
      
      // Passing true makes the Director use a manual loop, so it draws nothing until the Update,
      // Render and swap calls below.
      Director.Instance.RunWithScene(scene, true);
      
      // Two frames are pumped by hand, with system events checked between them, so the splash
      // stays visible while the game is built.
      Director.Instance.Update();
      Director.Instance.Render();
      Director.Instance.GL.Context.SwapBuffers();
      Director.Instance.PostSwap();
      SystemEvents.CheckEvents();
      Director.Instance.Update();
      Director.Instance.Render();
      Director.Instance.GL.Context.SwapBuffers();
      Director.Instance.PostSwap();
      
      // Assigns the shared static field so the worker can read HasLoaded, and the using block
      // disposes the game once Run returns.
      using (game = new GameStateManagementGame()) {
        game.Run();
      }//start away
    }//end main

    /// <summary>
    /// Ticks roughly every 33 ms while the exit handle is unsignalled; WaitOne returns false on
    /// timeout, which keeps the loop going.
    /// </summary>
    private static void BackgroundWorkerThread()    {
      long stamp = Stopwatch.GetTimestamp();
        while (!backgroundThreadExit.WaitOne(33))        {
          tick++;
          Console.WriteLine("Tick " + tick);
          //Calls to the graphics device remain in the main thread



          if(game != null && game.HasLoaded)          {
            Console.WriteLine("Thread Killed!");          
            backgroundThreadExit.Set();
            backgroundThread.Join();            
          }
          else          {
          }
        }//endwhile loading
    }

    private static GameStateManagementGame game = null;
    private static EventWaitHandle backgroundThreadExit;
    private static Thread backgroundThread;
    private static int tick = 0; 
  }//end class
}//end ns
