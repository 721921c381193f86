using System.IO;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    public static partial class ResourceLoader
    {
        /// <summary>
        /// The licence the program applies to the Aspose libraries. The program carries none here:
        /// null, and the libraries run unlicensed.
        /// </summary>
        public static Stream GetAsposeLicenseStream()
        {
            return null;
        }
    }
}
