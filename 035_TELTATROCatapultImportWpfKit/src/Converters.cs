/*
 * Turns wizard values into localized display text for XAML bindings: output categories, output
 * type names and page types each map to a string from WizardStrings. Any value that is not matched
 * gives null. These converters work one way only, since ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace TELTATRO.CatapultImportWpfKit
{
	public class OutputCategoryTypeToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string ocType = null;

			// A null value or one of another type skips the switch and returns null.
			if (value is OutputCategoryType type)
			{
				switch (type)
				{
					case OutputCategoryType.Online:
						ocType = WizardStrings.Online;
						break;
					case OutputCategoryType.Print:
						ocType = WizardStrings.Print;
						break;
					case OutputCategoryType.Other:
						ocType = WizardStrings.Other;
						break;
					case OutputCategoryType.Legacy:
						ocType = WizardStrings.Legacy;
						break;
				}
			}

			return ocType;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Display text cannot be mapped back to a category, so only one-way bindings may use
			// this converter.
			throw new NotSupportedException();
		}
	}

	public class OutputTypeToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string outputType = null;

			if (value is string type)
			{
				// The string switch matches exactly and is case-sensitive: "pdf" or "Html5" gives
				// null, not a label.
				switch (type)
				{
					case "HTML5":
						outputType = WizardStrings.HTML5;
						break;
					case "PDF":
						outputType = WizardStrings.PDF;
						break;
					case "MsWord":
						outputType = WizardStrings.Word;
						break;
					case "MsPowerPoint":
						outputType = WizardStrings.PowerPoint;
						break;
					case "CleanXHTML":
						outputType = WizardStrings.CleanXHTML;
						break;
					case "HtmlHelp":
						outputType = WizardStrings.HTMLHelp;
						break;
					case "EclipseHelp":
						outputType = WizardStrings.EclipseHelp;
						break;
					case "EPUB":
						outputType = WizardStrings.EPUB;
						break;
				}
			}

			return outputType;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class PageTypeToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object pageType = null;
			PageType val;
			// Parsing value.ToString() accepts either a PageType value or its name as a string. A
			// null value fails the parse and returns null, as does any parsed value other than
			// Required or Optional.
			if (Enum.TryParse((value != null) ? value.ToString() : null, out val))
			{
				switch (val)
				{
					case (PageType.Required):
						pageType = WizardStrings.Required;
						break;
					case (PageType.Optional):
						pageType = WizardStrings.Optional;
						break;
				}
			}
			
			return pageType;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
