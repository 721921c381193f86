/*
 * Code-behind for the style-mapping page of an import wizard; it reads its view model from
 * DataContext and the importer from that view model. Routed commands reach OnCommand, which
 * dispatches by command type. Each handler only reports its state during the update pass;
 * otherwise it rewrites the target style of every mapped style. Selecting a row in the grid sets
 * the importer's ActiveStyle, and the mouse wheel scrolls the style list unless that style's
 * dropdown is open. An attached property hooks SizeChanged to cap the list's height.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TELTATRO.AppKit;


namespace TELTATRO.CatapultImportWpfKit
{
    public partial class StylesImportSettingsPage : IResponder, IResponderController
    {
        /// <summary>
        /// Setting this attached property on the page to true runs the callback below, which
        /// subscribes the height-capping handler. Leaving it at the default false never invokes the
        /// callback.
        /// </summary>
        public static readonly DependencyProperty ResizeStylesScrollViewerProperty = DependencyProperty.RegisterAttached("ResizeStylesScrollViewer", typeof(Boolean), typeof(StylesImportSettingsPage), new PropertyMetadata(false, StylesImportSettingsPage_SizeChanged));
        /// <summary>
        /// Set while StartNewTopics or StartNewTopic is calling into the view model, so a nested
        /// event raised during that call is ignored.
        /// </summary>
        private Boolean _inOperation = false;

        /// <summary>
        /// Null whenever DataContext is not this view model type, which is why every caller checks
        /// it.
        /// </summary>
        private StylesImportSettingsPageViewModel ViewModel
        {
            get { return DataContext as StylesImportSettingsPageViewModel; }
        }

        private ImporterViewModel Importer
        {
            get { return ViewModel?.Importer; }
        }

        public StylesImportSettingsPage()
        {
            this.InitializeComponent();
            // Removing the handler before adding it keeps Loaded attached at most once.
            this.Loaded -= This_Loaded;
            this.Loaded += This_Loaded;
        }

        void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Each load asks the view model to clear validation errors, passing the text
            // "ClearErrors" as sender and no event args.
            ViewModel?.OnValidationChanged("ClearErrors", null);
        }

// TELTATRO.AppKit.IResponder implementation.

        public IResponder GetNextResponder()
        {
            return CommandRouter.FindNextResponder(this);
        }
        public IResponder GetFirstResponder()
        {
            return this;
        }
        public void UpdateUI()
        {
        }
        
        /// <summary>
        /// Dispatches on the runtime type of the command. Any other command returns false to report
        /// that this page did not handle it.
        /// </summary>
        public bool OnCommand(CommandContext cc)
        {
            if (cc.Command is SelectStylesheetCommand)
                return OnSelectStylesheetCommand(cc);

            if (cc.Command is RestoreDefaultsCommand)
                return OnRestoreDefaultsCommand(cc);

            if (cc.Command is DiscardImportStylesCommand)
                return OnDiscardImportStylesCommand(cc);

            return false;
        }
        
        public bool OnSelectStylesheetCommand(CommandContext cc)
        {
            // During the update pass the command is only reported as enabled, and no dialog opens.
            if (cc.InUpdate)
            {
                cc.Enabled = true;
                return true;
            }

            if (Importer != null)
            {
                var prevStylesheet = Importer.ImportFile.Stylesheet;
                if (FileDialogHelper.SelectStyleSheet(out var stylesheet))
                {
                    // The stylesheet is replaced and the preview cleared only when the dialog
                    // returns a selection that differs from the current one. A cancelled dialog
                    // changes nothing, yet the command still returns true.
                    if (!Object.Equals(stylesheet, prevStylesheet))
                    {
                        Importer.ImportFile.Stylesheet = new TELTATRO.CoreKit.Url(stylesheet);
                        ResetPreviewControls();
                    }
                }
            }
            return true;
        }

        bool OnRestoreDefaultsCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                cc.Enabled = true;
                return true;
            }

            if (Importer != null)
            {
                // The loop over every mapped style in every group sits between StartOperation and
                // EndOperation, so the resets form one named operation when a manager exists.
                Importer.OperationManager?.StartOperation(S.Get(58, "Restore default styles"));
                foreach (var sg in Importer.StyleGroups)
                    foreach (var s in sg.MappedStyles)
                        s.TargetStyle = s.DefaultTargetStyle;
                Importer.OperationManager?.EndOperation();
            }
            return true;
        }

        private bool OnDiscardImportStylesCommand(CommandContext cc)
        {
            // Falls back to S.Get id 59 for any type other than Markdown or Word, or when no
            // importer or type is set. For Word the fallback texts give "Discard MS Word styles".
            var docType = S.Get(59, "import");

            if (Importer?.DocumentType is DocumentType fmt)
            {
                switch (fmt)
                {
                    case DocumentType.Markdown: docType = S.Get(61, "Markdown"); break;
                    case DocumentType.Word: docType = S.Get(60, "MS Word"); break;
                    default: break;
                }
            }
            var caption = string.Format(string.Format(S.Get(57, "Discard {0} styles"), docType));

            if (cc.InUpdate)
            {
                cc.Enabled = true;
                cc.MenuCaption = caption;
                // The item stays enabled but is hidden for Markdown imports.
                cc.Visible = Importer?.DocumentType != DocumentType.Markdown;
                return true;
            }

            if (Importer != null)
            {
                Importer.OperationManager?.StartOperation(caption);
                foreach (var sg in Importer.StyleGroups)
                    foreach (var s in sg.MappedStyles)
                        s.TargetStyle = s.DefaultFlareStyle;
                Importer.OperationManager?.EndOperation();
            }
            return true;
        }

        private void StyleMappingListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            HighlightSelectedStyleMapping(sender);
        }

        public void ResetPreviewControls()
        {
            if (Importer != null)
            {
                Importer.ActiveStyle = null; 
            }
        }

        private void HighlightSelectedStyleMapping(object sender)
        {
            // Clearing first means a selection that is not a MappedStyle, such as an empty
            // selection, leaves no active style.
            ResetPreviewControls();

            var styleMap = (sender as System.Windows.Controls.DataGrid)?.SelectedItem as MappedStyle;
            if (Importer != null && styleMap != null)
            {
                Importer.ActiveStyle = styleMap;
            }
        }

        private void StartNewTopics(object sender, RoutedEventArgs e)
        {
            // the DataBinding doesn't update the model before we get here,
            // so force it by hand before we send the update.
            if(ViewModel != null && Importer != null && !_inOperation)
            {
                _inOperation = true;
                // The flag is read from the importer's NewTopicStyles through the provider
                // interface rather than from the binding, then handed to the view model.
                ViewModel.StartNewTopics((Importer as IStylesImporterProvider).StylesImporter.NewTopicStyles.StartNewTopics);
                _inOperation = false;
            }
        }

        private void StartNewTopic(object sender, RoutedEventArgs e)
        {
            // the DataBinding doesn't update the model before we get here,
            // so force it by hand before we send the update.
            if(ViewModel != null && !_inOperation)
            {
                _inOperation = true;
                ViewModel.StartNewTopic();
                _inOperation = false;
            }
        }

        private void Save_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            ViewModel?.OnValidationChanged(sender, e);
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = sender as System.Windows.Controls.ScrollViewer;
            if (Importer != null && scrollViewer != null && e != null)
            {
                var scrollScrollViewer = true;
                // An open style dropdown keeps the wheel event, so the list does not scroll
                // underneath it.
                if (Importer.ActiveStyle != null && Importer.ActiveStyle.IsStyleDropDownOpen)
                {
                    scrollScrollViewer = false;
                }
                if (scrollScrollViewer)
                {
                    // Half the wheel delta is subtracted from the offset, so one notch with Delta
                    // 120 moves the view up 60 units. Marking the event handled stops further
                    // handling.
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta * 0.5);
                    e.Handled = true;
                }
            }
        }

        public static bool GetResizeStylesScrollViewer(DependencyObject obj)
        {
            return (bool)obj.GetValue(ResizeStylesScrollViewerProperty);
        }

        public static void SetResizeStylesScrollViewer(DependencyObject obj, bool value)
        {
            obj.SetValue(ResizeStylesScrollViewerProperty, value);
        }

        /// <summary>
        /// Runs when the attached property changes, not on each resize, and subscribes a
        /// SizeChanged handler on the page.
        /// </summary>
        private static void StylesImportSettingsPage_SizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is StylesImportSettingsPage)
            {
                StylesImportSettingsPage stylesPage = (StylesImportSettingsPage)d;
                stylesPage.SizeChanged += (s, arg) =>
                {
                    double styleMappingScrollerMinHeight = 200;
                    double otherUiElementsHeight = 233;
                    // The scroller gets the page height minus 233, floored at 200. A 600-high page
                    // allows 367; a 350-high page would give 117, so it gets 200.
                    double styleMappingScrollerAllottedHeight = Math.Max(stylesPage.ActualHeight - otherUiElementsHeight, styleMappingScrollerMinHeight);
                    stylesPage.StylesScrollViewer.MaxHeight = styleMappingScrollerAllottedHeight;
                };
            }
        }
    }
}
