/*
 * Holds WPF binding helpers for the Confluence login step. A multi-value converter copies a
 * highlight flag onto a UsernameViewModel as it converts. Two validation rules read the importer's
 * client through their Params: one fails on rejected credentials and the other on every other
 * failed connection. Between them, a failed connection is reported as exactly one of the two
 * errors.
 */
using TELTATRO.CatapultConfluenceImportKit;
using System.Globalization;
using System.Net;
using System.Windows.Controls;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class IsHighlightedConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both slots must hold the expected types; otherwise UnsetValue tells WPF that no
            // value was produced.
            if (values != null && values[0] is bool && values[1] is UsernameViewModel)
            {
                ((UsernameViewModel)values[1]).IsHighlighted = (bool)values[0];
                return (bool)values[0];
            }

            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    public class ConfluenceCredentialRule : ConfluenceValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var importer = Params.Importer;

            // With a null client this compares null to false, which is false, so the rule passes
            // while no client exists.
            if (importer.Client?.HasConnection == false)
            {
                var re = importer.Client.LastException as ConfluenceClientResponseException;

                if (re?.Response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // A null error content leaves the message to another source, such as the
                    // page's IDataErrorInfo.
                    return new ValidationResult(false, null);
                }
            }

            return ValidationResult.ValidResult;
        }
    }

    public class ConfluenceServerRule : ConfluenceValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var importer = Params.Importer;

            if (importer.Client?.HasConnection == false)
            {
                var re = importer.Client.LastException as ConfluenceClientResponseException;

                // A non-response exception makes re null, and null != Unauthorized is true, so the
                // "unreachable" error also covers failures with no HTTP response.
                if (re?.Response.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return new ValidationResult(false, S.Get(1, "Unable to reach server."));
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
