// Stand-in for the CAD host's application, document, command line and window API.
using System;
using System.Drawing;
using Autodesk.AutoCAD.EditorInput;
using HostApi;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static Autodesk.AutoCAD.Windows.Window MainWindow
        {
            get { return Host.MainWindow; }
        }

        public static bool IsConnectEnabled()
        {
            return Host.ConnectEnabled;
        }

        /// <summary>Writes the help file and topic that the host would show.</summary>
        public static void InvokeHelp(string helpFile, string topic)
        {
            Console.WriteLine("Help: " + helpFile + (string.IsNullOrEmpty(topic) ? "" : ", topic: " + topic));
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        public Editor Editor { get; } = new Editor();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        /// <summary>Writes to the command line, here the console.</summary>
        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public static class TaskDialog
    {
        public static Icon DefaultWindowIcon { get; set; }
    }

    public class Window
    {
        public string Text { get; set; }
    }
}
