using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// A text that can be a file name: not empty, without characters a file name cannot hold.
    /// </summary>
    public class FileNameRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;
            if (string.IsNullOrWhiteSpace(text))
                return new ValidationResult(false, "Enter a name.");
            if (text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || text.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                return new ValidationResult(false, "The name holds characters a file name cannot.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// A text that can be a folder path: not empty, rooted, without characters a path cannot hold.
    /// </summary>
    public class FolderPathRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;
            if (string.IsNullOrWhiteSpace(text))
                return new ValidationResult(false, "Enter a folder.");
            if (text.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(text))
                return new ValidationResult(false, "This is not a folder path.");
            return ValidationResult.ValidResult;
        }
    }
}
