// Stand-in for the CAD host's file search.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using HostApi;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
    }

    public enum FindFileHint
    {
        Default,
        ARXApplication
    }

    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>
        /// Looks the name up as a rooted path, else under each support folder in order, and returns
        /// the full path. Backslashes are folder separators.
        /// </summary>
        public string FindFile(string fileName, Database database, FindFileHint hint)
        {
            string name = fileName.Replace('\\', Path.DirectorySeparatorChar);
            IEnumerable<string> paths = Path.IsPathRooted(name) ? new[] { name } : Host.SupportFolders.Select(folder => Path.Combine(folder, name));
            foreach (string path in paths)
            {
                if (File.Exists(path))
                    return Path.GetFullPath(path);
            }
            throw new Exception(ErrorStatus.FileNotFound);
        }
    }
}
