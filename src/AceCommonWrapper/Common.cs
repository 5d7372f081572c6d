namespace AceCommonWrapper
{
    /// <summary>
    /// Names shared by this application's modules.
    /// </summary>
    public class Common
    {
        // The help file of this application, named after the load file acade.rx
        public const string ACE_HELPFILENAME = "acade.chm";
    }
}
