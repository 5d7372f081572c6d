// The host's part of a start, through the stand-in host in stubs/HostApi: NETLOADs AceLoader.dll,
// then types queries into the InfoCenter and clicks the help button, as a user does.
using System;
using System.Drawing;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;
using HostApi;

namespace HostStart
{
    public static class Program
    {
        // Arguments: the support folders, joined by the system's path separator, then the queries.
        public static void Main(string[] args)
        {
            if (args.Length > 0)
                Host.SupportFolders = args[0].Split(Path.PathSeparator);
            Host.ConnectEnabled = true;

            ExtensionLoader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AceLoader.dll"));

            Icon icon = TaskDialog.DefaultWindowIcon;
            ToolBarItem updates = ComponentManager.InfoCenterToolBar.Source.Items[8];
            Console.WriteLine("Title: " + Application.MainWindow.Text);
            Console.WriteLine("Task dialog icon: " + (icon == null ? "none" : icon.Width + "x" + icon.Height));
            Console.WriteLine(updates.Text + ": " + (updates.IsEnabled ? "enabled" : "disabled"));

            for (int i = 1; i < args.Length; i++)
                ComponentManager.InfoCenterPaletteManager.Query(0, args[i]);

            if (ComponentManager.HelpButton.CommandHandler != null)
                ComponentManager.HelpButton.CommandHandler.Execute(null);
            else
                Console.WriteLine("Help: the host's own");
        }
    }
}
