// Stand-in for the CAD host's InfoCenter and toolbar API.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autodesk.Internal.InfoCenter;
using HostApi;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static InfoCenterPaletteManager InfoCenterPaletteManager
        {
            get { return Host.Palettes; }
        }

        public static InfoCenterToolBar InfoCenterToolBar
        {
            get { return Host.ToolBar; }
        }

        public static ToolBarItem HelpButton
        {
            get { return Host.HelpButton; }
        }
    }

    public class InfoCenterPaletteManager
    {
        public event EventHandler<InfoToolbarItemClickedEventArgs> ICQuery;

        /// <summary>Types a query into a palette's search box, as a user does.</summary>
        public void Query(int paletteIndex, string queryText)
        {
            if (ICQuery != null)
                ICQuery(this, new InfoToolbarItemClickedEventArgs(paletteIndex, queryText));
        }
    }

    public class InfoCenterToolBar
    {
        public ToolBarSource Source { get; } = new ToolBarSource();
    }

    public class ToolBarSource
    {
        public List<ToolBarItem> Items { get; } = new List<ToolBarItem>();
    }

    public class ToolBarItem
    {
        public string Text { get; set; }
        public bool IsEnabled { get; set; }
        public ICommand CommandHandler { get; set; }
    }
}

namespace Autodesk.Internal.InfoCenter
{
    public class InfoToolbarItemClickedEventArgs : EventArgs
    {
        public InfoToolbarItemClickedEventArgs(int paletteIndex, string queryText)
        {
            PaletteIndex = paletteIndex;
            QueryText = queryText;
        }

        public int PaletteIndex { get; private set; }
        public string QueryText { get; private set; }
    }
}
