/*
 * Code-behind for the General (login) page. When a view model arrives, it copies the stored
 * password into the PasswordBox and binds an attached validation property so password errors show
 * on the box. On the first arrival it also starts loading spaces. Password edits go back to the
 * import document, picking a shared username fills in its saved password, and Delete removes a
 * highlighted shared credential. The submit command reconnects with the entered values; on success
 * it saves the credential and moves to the WorkspaceSelection page, in either a properties dialog
 * or the wizard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using TELTATRO.WpfKit.Extensions;
using Url = TELTATRO.CoreKit.Url;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class GeneralImportSettingsPage : UserControl, IResponder, IResponderAsync
    {
        #region Bindings

        /// <summary>
        /// Attached property used only as a binding target: its binding to the view model's
        /// PasswordValidation path with ValidatesOnDataErrors lets password validation errors show
        /// on the PasswordBox.
        /// </summary>
        public static readonly DependencyProperty PasswordValidationProperty = DependencyProperty.RegisterAttached("PasswordValidation", typeof(object), typeof(GeneralImportSettingsPage));

        #endregion

        private GeneralImportSettingsPageViewModel ViewModel => this.DataContext as GeneralImportSettingsPageViewModel;
        private ConfluenceImporterViewModel Importer => this.ViewModel?.Importer;
        private PropertiesDialog PropertiesDialog { get; set; }

        public GeneralImportSettingsPage()
        {
            this.InitializeComponent();
            // Async lambda, so the DataContext change does not wait for spaces to load.
            this.DataContextChanged += async (sender, e) =>
            {
                await this.GeneralImportSettingsPage_DataContextChanged(sender, e);
            };
        }

        private async Task GeneralImportSettingsPage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // PasswordBox.Password is not a dependency property and cannot be bound, so it is
                // copied in code. This raises PasswordChanged, which writes the same value back.
                this.PasswordBox.Password = this.Importer.ImportDocument.Password;
                var binding = new Binding(GeneralImportSettingsPage.PasswordValidationProperty.Name);
                binding.Source = this.ViewModel;
                binding.ValidatesOnDataErrors = true;
                this.PasswordBox.SetBinding(GeneralImportSettingsPage.PasswordValidationProperty, binding);

                // The flag is set before awaiting, so a later DataContext change does not start a
                // second initial load.
                if (!this.Importer.SpacesLoaded)
                {
                    this.Importer.SpacesLoaded = true;
                    await this.Importer.TryLoadSpacesAsync();
                }
            }
        }

        public GeneralImportSettingsPage(GeneralImportSettingsPageViewModel viewModel, PropertiesDialog dialog = null)
            : this()
        {
            this.DataContext = viewModel;
            this.PropertiesDialog = dialog;
        }
        
        #region Responder

        public IResponder GetNextResponder() => CommandRouter.FindNextResponder(this);

        public IResponder GetFirstResponder() => this;

        public void UpdateUI()
        {
        }

        public bool OnCommand(CommandContext cc)
        {
            return false;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.Importer != null)
            {
                this.Importer.ImportDocument.Password = this.PasswordBox.Password;
            }
        }

        private void Username_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Username.SelectedItem != null)
            {
                // Replaces the password box contents with the password saved for the chosen shared
                // username.
                this.PasswordBox.Password = this.Importer.ImportDocument.LookupSharedPassword(((UsernameViewModel)this.Username.SelectedItem).Value.ToString());
            }
        }

        private void Username_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                UsernameViewModel username = null;
                // Finds the first dropdown entry marked as highlighted; Delete does nothing
                // without one.
                foreach (UsernameViewModel username2 in this.Username.Items)
                {
                    if (username2.IsHighlighted)
                    {
                        username = username2;
                        break;
                    }
                }
                
                if (username != null)
                {
                    // The typed text is saved before the shared credential is removed and written
                    // back afterwards, because removing it refreshes the bound username list.
                    var text = this.Username.Text;
                    this.Importer.RemoveSharedCredential(username.Value);
                    this.Username.Text = text;
                    // Marks the key as handled so Delete does not also edit the combo box text.
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region Commands handling

        public bool OnUpdateCommand(CommandContext cc)
        {
            return cc.Command switch
            {
                SubmitLoginInfoCommand _ => OnUpdateSubmitLoginInfoCommand(cc),
                _ => false
            };

        }

        public async Task<bool> OnCommandAsync(CommandContext cc)
        {
            return cc.Command switch
            {
                SubmitLoginInfoCommand _ => await OnSubmitLoginInfoCommandAsync(cc),
                _ => false
            };
        }

        private bool OnUpdateSubmitLoginInfoCommand(CommandContext cc)
        {
            // Returns false without an importer, which leaves the command unhandled.
            if (this.Importer == null)
            {
                return false;
            }

            cc.Enabled = this.Importer.SubmitButtonEnabled && this.Importer.ImportDocument.HasCredential;
            return true;
        }

        private async Task<bool> OnSubmitLoginInfoCommandAsync(CommandContext cc)
        {
            // Drops the old client so the next connection uses the new values. The bindings are
            // then flushed so the server and username text reach the document before connecting.
            this.Importer.DisposeClient();
            this.Server.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            this.Username.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
            this.ViewModel.ValidatePassword();

            var success = await this.Importer.TryLoadSpacesAsync();
            if(success)
            {
                this.Importer.ImportDocument.SaveSharedCredential();

                if(this.PropertiesDialog != null)
                {
                    this.PropertiesDialog.SelectPage("WorkspaceSelection");
                }
                else
                {
                    // Without a properties dialog, the wizard's page is picked by its name; no
                    // navigation happens if that name is missing.
                    this.Importer.Wizard.Wizard.SelectedPage = this.Importer.Wizard.Pages.FirstOrDefault(x => x.Name == "WorkspaceSelection");
                }
            }
            else
            {
                // After a failed load, the same sources are pushed and validation runs again, so
                // the errors show on the fields.
                this.Server.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                this.Username.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
                this.ViewModel.ValidatePassword();
            }

            return true;
        }

        #endregion

        public void ProcessChanges()
        {
            // Focus is moved only while the page is visible.
            if (this.IsVisible)
            {
                this.SubmitButton.Focus();
            }
        }
    }
}
