// Stand-in for the CAD host: the settings and state that the host program keeps for itself.
// It is not the host; it holds only what AceLoader's calls need to run.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;

namespace HostApi
{
    public static class Host
    {
        static Host()
        {
            // The host's WPF runtime registers the "pack" scheme before any plug-in code runs.
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            Reset();
        }

        /// <summary>Support folders that FindFile searches, in order.</summary>
        public static string[] SupportFolders;

        /// <summary>What Application.IsConnectEnabled() answers.</summary>
        public static bool ConnectEnabled;

        internal static HashSet<string> Modules;
        internal static HashSet<string> Extensions;
        internal static Window MainWindow;
        internal static InfoCenterPaletteManager Palettes;
        internal static InfoCenterToolBar ToolBar;
        internal static ToolBarItem HelpButton;

        /// <summary>Puts the host back as it is at start: nothing loaded, nothing rebranded.</summary>
        public static void Reset()
        {
            SupportFolders = new string[0];
            ConnectEnabled = false;
            Modules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            MainWindow = new Window { Text = "Host" };
            TaskDialog.DefaultWindowIcon = null;
            Palettes = new InfoCenterPaletteManager();
            ToolBar = new InfoCenterToolBar();
            for (int i = 0; i < 9; i++)
                ToolBar.Source.Items.Add(i == 8 ? new ToolBarItem { Text = "Check for Updates" } : new ToolBarItem { Text = "Item " + i, IsEnabled = true });
            // A null CommandHandler leaves the host's own help behaviour in place.
            HelpButton = new ToolBarItem { Text = "Help", IsEnabled = true };
        }
    }
}
