/*
 * One-way WPF converter that turns a TableStyleOption, or any value whose text parses as one, into
 * a wizard label. UseDefault and UseCustom map to two WizardStrings texts; null, unparsable input
 * and any other member give an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
    public class TableStyleOptionToUIStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnValue = string.Empty;

            if (Enum.TryParse(value?.ToString(), out TableStyleOption tableStyleOption))
            {
                switch (tableStyleOption)
                {
                    case TableStyleOption.UseDefault:
                    {
                        returnValue = WizardStrings.LeaveTableStylesAsIs;
                        break;
                    }
                    case TableStyleOption.UseCustom:
                    {
                        returnValue = WizardStrings.ApplySelectedTableStylesheet;
                        break;
                    }
                }
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels cannot be mapped back, so any binding that writes back through this converter
            // throws.
            throw new NotSupportedException();
        }
    }
}
