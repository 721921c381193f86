/*
 * Lets XAML validation rules reach the importer view model. Each ConfluenceValidationRule reads
 * the importer through Params. Params is a DependencyObject whose Importer property is a
 * dependency property, because a plain ValidationRule cannot hold bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public abstract class ConfluenceValidationRule : ValidationRule
    {
        public ConfluenceValidationParams Params { get; set; }
    }

    public class ConfluenceValidationParams : DependencyObject
    {
        public ConfluenceImporterViewModel Importer
        {
            get { return (ConfluenceImporterViewModel)GetValue(ImporterProperty); }
            set { SetValue(ImporterProperty, value); }
        }
        /// <summary>
        /// Registered with a null default, so a rule evaluated before Importer is set reads null.
        /// </summary>
        public static readonly DependencyProperty ImporterProperty =
            DependencyProperty.Register("Importer", typeof(ConfluenceImporterViewModel), typeof(ConfluenceValidationParams), new FrameworkPropertyMetadata(null));
    }
}
