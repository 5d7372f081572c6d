// Stand-in for the CAD host's runtime API (module loading, NETLOAD and its errors).
using System.IO;
using System.Reflection;
using HostApi;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Implemented by a plug-in; the host calls Initialize once NETLOAD has loaded it.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum ErrorStatus
    {
        FileNotFound
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString())
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; private set; }
    }

    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }

    public class DynamicLinker
    {
        /// <summary>Registers the module under its file name; throws when the file does not exist.</summary>
        public void LoadModule(string fileName, bool printModuleName, bool asCommand)
        {
            if (!File.Exists(fileName))
                throw new Exception(ErrorStatus.FileNotFound);
            Host.Modules.Add(Path.GetFileName(fileName));
        }

        public bool IsModuleLoaded(string name)
        {
            return Host.Modules.Contains(name);
        }
    }

    public static class ExtensionLoader
    {
        /// <summary>What NETLOAD does: loads the assembly and initializes each extension application in it.</summary>
        public static void Load(string fileName)
        {
            Assembly assembly = Assembly.LoadFrom(fileName);
            Host.Extensions.Add(Path.GetFileName(fileName));
            foreach (System.Type type in assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && typeof(IExtensionApplication).IsAssignableFrom(type))
                    ((IExtensionApplication)System.Activator.CreateInstance(type)).Initialize();
            }
        }

        public static bool IsLoaded(string name)
        {
            return Host.Extensions.Contains(name);
        }
    }
}
