using AceCommonWrapper;
using Autodesk.AutoCAD.ApplicationServices;

namespace AceMgdUtils
{
    /// <summary>
    /// Searches this application's help from the InfoCenter.
    /// </summary>
    public class InfoCenterUtil
    {
        /// <summary>
        /// Searches this application's help for the query when the load file was found (bAcade).
        /// Otherwise the host's own search stays the only one.
        /// </summary>
        public static void InfoCenterSearch(string queryText, bool bAcade)
        {
            if (bAcade)
                Application.InvokeHelp(Common.ACE_HELPFILENAME, queryText);
        }
    }
}
