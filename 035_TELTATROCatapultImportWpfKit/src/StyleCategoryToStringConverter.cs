/*
 * Converts a style category name into the matching WizardStrings text for one-way binding;
 * converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TELTATRO.CatapultImportWpfKit
{
    public class StyleCategoryToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unmatched or non-string input yields the literal text "value" rather than echoing
            // the input. For example, both null and "Table" display "value".
            var converted = "value";
            var styleCategory = value as String;
            if (styleCategory != null)
            {
                switch (styleCategory)
                {
                    case "Paragraph":
                        converted = WizardStrings.Paragraph;
                        break;
                    case "Character":
                        converted = WizardStrings.Character;
                        break;
                    case "Inline":
                        converted = WizardStrings.Inline;
                        break;
                    case "Block":
                        converted = WizardStrings.Block;
                        break;
                    case "List":
                        converted = WizardStrings.List;
                        break;
                    // The key includes its space, so "DefinitionList" without the space falls
                    // through to the default.
                    case "Definition List":
                        converted = WizardStrings.DefinitionListHeader;
                        break;
                }
            }

            return converted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
