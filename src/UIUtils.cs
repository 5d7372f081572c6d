using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Windows;
using System;
using AceLoader;
using System.Drawing;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace AceLoader
{
    /// <summary>
    /// Changes the host UI. It is called only after LoadWDARXModules returns true.
    /// </summary>
    public class UIUtils
    {
        // Resource URIs for the icons provided by Properties Resources file
        private static Uri m_iconUri = new Uri("pack://application:,,,/AceLoader;component/Resources/Escalade_Launch.ico",
            UriKind.Absolute);

        // This method sets up the Title bar text, the icon images and 
        // hooks ups the Ribbon based Help button
        public static void UpdateTitleBarAndIcons()
        {
            // Get TaskDialog componnet manager and update the default window's icon
            Size smallSize = new Size(16, 16);
            // Takes the 16x16 image from the icon resource, which holds the dialog icon.
            Icon appicon = new Icon(AceLoaderRes.Escalade_Launch, smallSize);
            // Becomes the default icon for task dialogs shown from now on.
            TaskDialog.DefaultWindowIcon = appicon;

            // Also update the title bar text to be a different product name
            Autodesk.AutoCAD.Windows.Window acWindow = Application.MainWindow;
            // Replaces the main window caption with the localized product name from resources.
            acWindow.Text = AceLoaderRes.IDS_APPL_AE;

            UpdateHelpButton();
        }

        /// <summary>
        /// Get the help button from InfoCenter Toolbar and set
        /// our custom command handler to it.
        /// </summary>
        private static void UpdateHelpButton()
        {
            // When the host has no help button, its default help behaviour stays in place.
            if (Autodesk.Windows.ComponentManager.HelpButton != null)
            {
                Autodesk.Windows.ComponentManager.HelpButton.CommandHandler = new AceHelpButtonCommandHandler();
            }
        }


       
        /// <summary>
        /// This property retrieves the Launch icon which will be used for displaying in task dialog
        /// and for updating the AutoCAD title bar
        /// </summary>
        public static Icon EscaladeIcon
        {
            get
            {
                return AceLoaderRes.Escalade_Launch;
            }
        }


        // Returns the name of our company specific help file
        public static string GetHelpFile()
        {
            return AceCommonWrapper.Common.ACE_HELPFILENAME;
        }
        
        /// <summary>
        /// This method retrives the resource URI of the application icon
        /// </summary>
        public static Uri ApplicationIconUri
        {
            // The pack URI names the assembly AceLoader and the resource path inside it. Renaming
            // either breaks the lookup.
            get { return m_iconUri; }
        }
    }
}
