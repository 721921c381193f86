namespace TELTATRO.MsExcelKit
{
    public partial class MsExcelAsposeWrapper
    {
        /// <summary>
        /// Gives the open workbook the default language (its culture for numbers and dates).
        /// </summary>
        private void SetLanguage()
        {
            mWorkBook.Settings.CultureInfo = mDefaultLanguage;
        }
    }
}
