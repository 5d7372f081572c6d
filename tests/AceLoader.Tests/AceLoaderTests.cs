using System.Linq;
using System.Reflection;
using System.Windows.Input;
using AceLoader;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;
using HostApi;
using Xunit;

namespace AceLoaderTests
{
    public class AceLoaderTests : HostTest
    {
        /// <summary>
        /// Loads the assembly holding AceLoader.AceLoader as HostStart does; ExtensionLoader.Load
        /// creates and initializes each non-abstract IExtensionApplication class in it.
        /// </summary>
        static void Netload()
        {
            ExtensionLoader.Load(typeof(global::AceLoader.AceLoader).Assembly.Location);
        }

        /// <summary>
        /// Keeps only the lines Application.InvokeHelp writes, one per help call.
        /// </summary>
        string[] HelpShown
        {
            get { return Lines.Where(l => l.StartsWith("Help: ")).ToArray(); }
        }

        /// <summary>
        /// Three of the four combinations: the load file alone decides title, icon and help
        /// handler, and Connect alone decides the ninth toolbar item, which Host.Reset creates
        /// disabled. For (false, true) the title stays "Host", the icon width counts as 0, the
        /// handler is null and the item is enabled.
        /// </summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void Netload_RebrandsWithLoadFile_EnablesUpdatesWithConnect(bool loadFile, bool connect)
        {
            if (loadFile)
                Write("; nothing to load\n", "Support/acade.rx");
            Host.ConnectEnabled = connect;

            Netload();

            Assert.Equal(loadFile ? AceLoaderRes.IDS_APPL_AE : "Host", Application.MainWindow.Text);
            Assert.Equal(loadFile ? 16 : 0, TaskDialog.DefaultWindowIcon == null ? 0 : TaskDialog.DefaultWindowIcon.Width);
            Assert.Equal(loadFile, ComponentManager.HelpButton.CommandHandler != null);
            Assert.Equal(connect, ComponentManager.InfoCenterToolBar.Source.Items[8].IsEnabled);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InfoCenterQuery_InPaletteZero_SearchesHelpWhenLoadFileFound(bool loadFile)
        {
            if (loadFile)
                Write("; nothing to load\n", "Support/acade.rx");
            Netload();

            // The palette-1 query should show nothing; only the palette-0 query, with a found load
            // file, gives one help line with the query as its topic.
            ComponentManager.InfoCenterPaletteManager.Query(1, "other");
            ComponentManager.InfoCenterPaletteManager.Query(0, "wire");

            Assert.Equal(loadFile ? new[] { "Help: acade.chm, topic: wire" } : new string[0], HelpShown);
        }

        /// <summary>
        /// Calls UIUtils directly, without NETLOAD or a load file, and still expects the full
        /// rebranding.
        /// </summary>
        [Fact]
        public void UpdateTitleBarAndIcons_Rebrands()
        {
            UIUtils.UpdateTitleBarAndIcons();

            Assert.Equal(16, TaskDialog.DefaultWindowIcon.Width);
            Assert.Equal(16, TaskDialog.DefaultWindowIcon.Height);
            Assert.Equal(AceLoaderRes.IDS_APPL_AE, Application.MainWindow.Text);
            Assert.NotNull(ComponentManager.HelpButton.CommandHandler);
        }

        [Fact]
        public void HelpButton_Click_ShowsThisHelpFile()
        {
            UIUtils.UpdateTitleBarAndIcons();
            ICommand handler = ComponentManager.HelpButton.CommandHandler;
            bool raised = false;
            // Subscribed before CanExecute and Execute, so one of those calls must raise
            // CanExecuteChanged; the expected line has no topic, as InvokeHelp drops it for a null
            // or empty topic.
            handler.CanExecuteChanged += (s, e) => raised = true;

            Assert.True(handler.CanExecute(null));
            handler.Execute(null);

            Assert.Equal(new[] { "Help: acade.chm" }, HelpShown);
            Assert.True(raised);
        }

        [Fact]
        public void Resources_AreEmbedded()
        {
            // GetValue(null) reads each string property as static, and each must be non-empty; the
            // pack scheme checked below is the one Host's static constructor registers.
            foreach (PropertyInfo text in typeof(AceLoaderRes).GetProperties().Where(p => p.PropertyType == typeof(string)))
                Assert.False(string.IsNullOrEmpty((string)text.GetValue(null)), text.Name);
            Assert.NotNull(UIUtils.EscaladeIcon);
            Assert.Equal("pack", UIUtils.ApplicationIconUri.Scheme);
            Assert.Equal("acade.chm", UIUtils.GetHelpFile());
        }
    }
}
