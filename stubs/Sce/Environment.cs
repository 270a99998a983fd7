// Plain stand-in for the console SDK's system services (Sce.PlayStation.Core.Environment): the
// browser action prints the address for the user to open, and the on-screen keyboard dialog
// reads one line from standard input.
using System;
using System.Threading;

namespace Sce.PlayStation.Core.Environment
{
    public static class SystemEvents
    {
        public static void CheckEvents() { }
    }

    public static class Shell
    {
        public struct Action
        {
            public string Uri;
            public static Action BrowserAction(string uri) { return new Action { Uri = uri }; }
        }

        public static void Execute(ref Action action)
        {
            Console.WriteLine("Open this address in a browser: " + action.Uri);
        }
    }

    public enum CommonDialogState { None, Running, Finished }
    public enum CommonDialogResult { OK, Canceled }

    /// <summary>The console's on-screen keyboard, as a prompt on the terminal.</summary>
    public class TextInputDialog : IDisposable
    {
        public string Text { get; set; } = "";
        public CommonDialogState State { get; private set; }
        public CommonDialogResult Result { get; private set; }

        public void Open()
        {
            State = CommonDialogState.Running;
            Console.Write("Enter text [" + Text + "]: ");
            new Thread(() =>
            {
                string line = Console.ReadLine();
                if (line != null) Text = line;
                Result = line != null ? CommonDialogResult.OK : CommonDialogResult.Canceled;
                State = CommonDialogState.Finished;
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { }
    }
}
