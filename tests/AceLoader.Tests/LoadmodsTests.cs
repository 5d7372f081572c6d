using System.IO;
using System.Linq;
using AceLoader;
using Autodesk.AutoCAD.Runtime;
using HostApi;
using Xunit;

namespace AceLoaderTests
{
    public class LoadmodsTests : HostTest
    {
        static readonly string[] Express = { "ctextapp.arx", "dimsio.arx", "leaderex.arx", "mocoro.arx", "sysvdlg.arx" };

        static bool IsModuleLoaded(string name)
        {
            return SystemObjects.DynamicLinker.IsModuleLoaded(name);
        }

        [Fact]
        public void NativeModules_AllFoundAndNoneLoaded_AreAllLoaded()
        {
            Write("", Express.Select(m => "Express/" + m).ToArray());

            Assert.True(Loadmods.LoadAcetARXModules());
            Assert.All(Express, m => Assert.True(IsModuleLoaded(m)));
        }

        /// <summary>
        /// All or nothing: with the first module missing, or present but already registered through
        /// LoadModule, the call returns false and none of the other four is loaded.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NativeModules_OneMissingOrAlreadyLoaded_NoneIsLoaded(bool alreadyLoaded)
        {
            Write("", Express.Skip(1).Select(m => "Express/" + m).ToArray());
            if (alreadyLoaded)
            {
                Write("", "Express/" + Express[0]);
                SystemObjects.DynamicLinker.LoadModule(Path.Combine(Root, "Express", Express[0]), false, false);
            }

            Assert.False(Loadmods.LoadAcetARXModules());
            Assert.All(Express.Skip(1), m => Assert.False(IsModuleLoaded(m)));
        }

        [Fact]
        public void LoadFile_LoadsModulesAndReportsFailedRequiredOnes()
        {
            // Traced: lines starting with ';', '//' or NUL and blank or whitespace-only lines give
            // no load and no message; req.arx, ?opt.arx and UPPER.ARX load; the optional missing
            // one is not reported; the required missing.arx is named between IDS_ARXLOAD_ULM and
            // IDS_ARXLOAD_LAC.
            Write("; comment.lsp\n// comment.lsp\n\0comment.lsp\n\n \t\nreq.arx\n?opt.arx\n? optmissing.arx\nmissing.arx\nUPPER.ARX\n", "Support/acade.rx");
            Write("", "Support/req.arx", "Support/opt.arx", "Support/UPPER.ARX");

            Assert.True(Loadmods.LoadWDARXModules());
            Assert.True(Loadmods.bAcade);
            Assert.True(IsModuleLoaded("req.arx") && IsModuleLoaded("opt.arx") && IsModuleLoaded("UPPER.ARX"));
            Assert.Equal(new[] { AceLoaderRes.IDS_ARXLOAD_LAPP, AceLoaderRes.IDS_ARXLOAD_ULM, "missing.arx", AceLoaderRes.IDS_ARXLOAD_LAC }, Lines);
        }

        [Fact]
        public void LoadFile_DllsGoThroughExtensionLoader_OtherExtensionsAreReported()
        {
            string dll = typeof(Host).Assembly.Location;
            // The first line is the rooted path of the stub assembly, loaded through
            // ExtensionLoader and registered by file name; bad.dll is found but reported by full
            // path, notes.txt is reported by name, and the optional ?other.txt is not reported.
            Write(dll + "\nbad.dll\nnotes.txt\n?other.txt\n", "Support/acade.rx");
            Write("", "Support/bad.dll", "Support/notes.txt", "Support/other.txt");

            Assert.True(Loadmods.LoadWDARXModules());
            Assert.True(ExtensionLoader.IsLoaded(Path.GetFileName(dll)));
            Assert.Equal(new[] { AceLoaderRes.IDS_ARXLOAD_LAPP, AceLoaderRes.IDS_ARXLOAD_ULM, Path.Combine(Root, "Support", "bad.dll"), "notes.txt", AceLoaderRes.IDS_ARXLOAD_LAC }, Lines);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LoadFile_AddinLoadsOnlyWithItsDependencies(bool dependenciesFound)
        {
            Write("aceaddin.arx\n", "Support/acade.rx");
            Write("", "Support/aceaddin.arx");
            // aceaddin.arx loads only when the four VaAc modules are also in Support; without them
            // the run still succeeds and nothing is listed as failed.
            if (dependenciesFound)
                Write("", "Support/vaac_addin.arx", "Support/vaac_service.arx", "Support/VaAc_startupUI.arx", "Support/VaAc_Verticals.arx");

            Assert.True(Loadmods.LoadWDARXModules());
            Assert.Equal(dependenciesFound, IsModuleLoaded("aceaddin.arx"));
            Assert.DoesNotContain(AceLoaderRes.IDS_ARXLOAD_ULM, Lines);
        }

        [Fact]
        public void LoadFile_FoundUnderAcadeFolder_IsRead()
        {
            // acade.rx sits in Root/Acade, outside the support folder, yet is read and sets
            // bAcade; req.arx is still found in Support.
            Write("req.arx\n", "Acade/acade.rx");
            Write("", "Support/req.arx");

            Assert.True(Loadmods.LoadWDARXModules());
            Assert.True(Loadmods.bAcade && IsModuleLoaded("req.arx"));
        }

        [Fact]
        public void LoadFile_NotFound_ReportsItAndFails()
        {
            // Set beforehand to show that a missing load file clears it; only IDS_MODFILE_ERR is
            // printed.
            Loadmods.bAcade = true;

            Assert.False(Loadmods.LoadWDARXModules());
            Assert.False(Loadmods.bAcade);
            Assert.Equal(new[] { AceLoaderRes.IDS_MODFILE_ERR }, Lines);
        }

        [Fact]
        public void LoadFile_FaultWhileReading_ReportsFailureAndFails()
        {
            // A NUL inside a name, unlike one at a line's start, stops the run: req.arx after it
            // is never loaded and the messages switch to IDS_ARXLOAD_UOA and
            // IDS_ARXLOAD_AENTLOADED.
            Write("bad\0name.arx\nreq.arx\n", "Support/acade.rx");
            Write("", "Support/req.arx");

            Assert.False(Loadmods.LoadWDARXModules());
            Assert.False(IsModuleLoaded("req.arx"));
            Assert.Equal(new[] { AceLoaderRes.IDS_ARXLOAD_LAPP, AceLoaderRes.IDS_ARXLOAD_UOA, AceLoaderRes.IDS_ARXLOAD_AENTLOADED }, Lines);
        }
    }
}
