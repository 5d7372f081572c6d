using AceLoader;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;
using Autodesk.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;


namespace AceLoader
{
    /// <summary>
    /// Host entry point. Initialize loads the Express modules first and then the load file. The
    /// title bar, icon and help button are changed only when the load file was processed. The
    /// Express step's result is ignored.
    /// </summary>
    public class AceLoader : IExtensionApplication
    {
        //
        // Initialize() will be called when NETLOAD completes. The application should set up its environment and
        // perform its initialization here.
        //
        // NOTE: This method is called from a non-managed context and therefore must be careful about its interactions
        // with AutoCAD.
        //
        public void Initialize()
        {
            // Load the ACE ARX modules
            Loadmods.LoadAcetARXModules();

            // Load the modules listed in the load file
            if (Loadmods.LoadWDARXModules())
            {
                // Loading ARX modules was succesfully performed

                // Now ensure that the title bar and icon images window are updated
                // with the appropriate ACE related information.
                UIUtils.UpdateTitleBarAndIcons();
            }

            // Enable the InfoCenter to search other related sites

            Autodesk.Windows.ComponentManager.InfoCenterPaletteManager.ICQuery +=
                new EventHandler<Autodesk.Internal.InfoCenter.InfoToolbarItemClickedEventArgs>(InfoCenterPaletteManager_ICQuery);

            // Enable Check for Updates button if Connect is enabled.
            if (Application.IsConnectEnabled())
            {
                // The button is picked by its position, so this depends on Check for Updates
                // staying at index 8 of the toolbar items.
                Autodesk.Windows.ComponentManager.InfoCenterToolBar.Source.Items[8].IsEnabled = true;
            }
        }

        // To search on external sites use this method
        static void InfoCenterPaletteManager_ICQuery(object sender, Autodesk.Internal.InfoCenter.InfoToolbarItemClickedEventArgs e)
        {
            // Only queries from the first palette are redirected. bAcade has already been set by
            // LoadWDARXModules, which runs before this handler is attached.
            if (e.PaletteIndex == 0)
                AceMgdUtils.InfoCenterUtil.InfoCenterSearch(e.QueryText, Loadmods.bAcade);
        }

        //
        // Terminate() will be called just before your plug-in is unloaded.  Use this function to perform any necessary
        // cleanup.
        //
        // NOTE: This method is called from a non-managed context and therefore must be careful about its interactions
        // with AutoCAD.
        //
        public void Terminate()
        {
        }
    }
}
