// Part of the plain stand-in for the CAD host; this is not a CAD kernel. InventorHost.exe opens the model named on the
// command line as the active document, loads the add-in ShellPart.dll from its own folder, activates it, and shows one
// main window with the add-in's ribbon buttons, a status line and, while a pick runs, the entities to choose from.
// Closing the window deactivates the add-in. The document files (.ipt, .iam) are the stand-in's own plain text format
// described at the top of ModelFile.cs.
using System;
using System.IO;

namespace InventorHost
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Aufruf: mono InventorHost.exe <Modell.ipt|Modell.iam>");
                Environment.ExitCode = 1;
                return;
            }
            var app = Start(args[0]);
            System.Windows.Forms.Application.Run(app.MainWindow);
        }

        // Everything but the message loop, so tests can drive the host in-process.
        public static HostApplication Start(string modelPath)
        {
            var app = new HostApplication();
            app.MainWindow = new MainWindow(app);
            var handle = app.MainWindow.Handle;  // MainFrameHWND must exist before the add-in starts
            app.Status("Geöffnet: " + app.Documents.Open(Path.GetFullPath(modelPath), true));
            var server = (Inventor.ApplicationAddInServer)Activator.CreateInstance(Type.GetType(HostApplication.AddInTypeName, true));
            app.AddIn = server;
            server.Activate(new HostApplicationAddInSite(app), true);
            return app;
        }
    }
}
