/*
 * Converts the caption position and caption repeat enums to localized display strings and back,
 * for WPF bindings. Each converter maps a non-enum input or an unlisted value to its "(default)"
 * label, and maps any string it does not recognize back to the Default member. Matching back
 * relies on exact equality with the same localized strings used for display.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.CatapultCodeSnippetEditorKit {

    public class CodeCaptionPositionConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Anything that is not a CodeCaptionPosition, such as null, falls through to the
            // default label.
            if (value is CodeCaptionPosition codeCapPosition) {
                switch (codeCapPosition) {
                    case CodeCaptionPosition.Default:
                        return defaultString;
                    case CodeCaptionPosition.Above:
                        return above;
                    case CodeCaptionPosition.Below:
                        return below;
                }
            }

            return defaultString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // The comparison is exact and ordinal, so the selected string must be the very label
            // produced by Convert. Null, a non-string, or the default label all yield Default.
            if (value as string == below) {
                return CodeCaptionPosition.Below;
            }
            if (value as string == above) {
                return CodeCaptionPosition.Above;
            }

            return CodeCaptionPosition.Default;
        }

        private static readonly string below = StringLookup.Get(1, "Below Code");
        private static readonly string above = StringLookup.Get(2, "Above Code");
        /// <summary>
        /// Uses the same fallback text as the repeat converter's default label but a separate id,
        /// id 3.
        /// </summary>
        private static readonly string defaultString = StringLookup.Get(3, "(default)");
    }

    public class CodeCaptionRepeatConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Mirrors the position converter: a non-enum input or an unlisted value gives the
            // default label.
            if(value is CodeCaptionRepeat codeCapRep) {
                switch (codeCapRep) {
                    case CodeCaptionRepeat.Default:
                        return defaultString;
                    case CodeCaptionRepeat.Repeat:
                        return repeat;
                    case CodeCaptionRepeat.DontRepeat:
                        return dontRepeat;
                }
            }

            return defaultString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Any string that is neither the "Don't Repeat" nor the "Repeat" label, including
            // null, maps back to Default.
            if (value as string == dontRepeat) {
                return CodeCaptionRepeat.DontRepeat;
            }
            if (value as string == repeat) {
                return CodeCaptionRepeat.Repeat;
            }

            return CodeCaptionRepeat.Default;
        }

        private static readonly string dontRepeat = StringLookup.Get(4, "Don't Repeat");
        private static readonly string repeat = StringLookup.Get(5, "Repeat");
        private static readonly string defaultString = StringLookup.Get(6, "(default)");
    }
}
