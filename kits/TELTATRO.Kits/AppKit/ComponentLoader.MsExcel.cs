using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.AppKit
{
    public static partial class ComponentLoader
    {
        /// <summary>
        /// The Excel wrapper: the one on the Aspose.Cells library (TELTATRO.MsExcelKit) when the
        /// program is not to use Excel ("Office/DontUseExcel"), else the one that drives Excel
        /// (TELTATRO.MsExcelInteropKit); null when that component is not there.
        /// </summary>
        public static IMsExcelWrapper TryLoadMsExcelWrapper(bool dontUseExcel)
        {
            return dontUseExcel
                ? TryLoad<IMsExcelWrapper>("TELTATRO.MsExcelKit", "TELTATRO.MsExcelKit.MsExcelAsposeWrapper")
                : TryLoad<IMsExcelWrapper>("TELTATRO.MsExcelInteropKit", "TELTATRO.MsExcelInteropKit.MsExcelInteropWrapper");
        }
    }
}
