using System;
using System.IO;
using System.Linq;
using HostApi;
using Xunit;

// The host's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AceLoaderTests
{
    /// <summary>
    /// Starts each test on the host as it is at start, its support folder in a new temp dir, and
    /// captures the command line.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        protected HostTest()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Support"));
            Host.Reset();
            Host.SupportFolders = new[] { Path.Combine(Root, "Support") };
            Console.SetOut(output);
        }

        /// <summary>The lines written to the command line so far.</summary>
        protected string[] Lines
        {
            get { return output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        /// <summary>Writes files under the temp dir, each given as "folder/name".</summary>
        protected void Write(string text, params string[] paths)
        {
            foreach (string path in paths.Select(p => Path.Combine(Root, p)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, text);
            }
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Directory.Delete(Root, true);
        }
    }
}
