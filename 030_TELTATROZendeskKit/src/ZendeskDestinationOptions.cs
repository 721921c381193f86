/*
 * A WinForms options panel for a Zendesk destination that ties each control named with a "sync_"
 * prefix to a dialog property and fills its combo boxes with Help Center data once credentials are
 * present. Setting HasCredentials starts EnableUIAsync, which loads permission groups, user
 * segments, categories and sections, fills the lists and then calls SelectSavedValues to restore
 * saved choices or apply defaults under one undoable operation. A shared generation counter makes
 * any load superseded by newer credentials, or by disposal, stop without touching the UI. Category
 * and URL edits go through the nested Change classes so that undo restores the property values,
 * the section list and the reload flag.
 */
namespace TELTATRO.ZendeskKit;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using TELTATRO.AppKit.Extensions;

public partial class ZendeskDestinationOptions : TELTATRO.AppKit.DialogPanel, TELTATRO.CommonInterfacesKit.IDestinationOptionsControl
{
    /// <summary>
    /// Paths are built in the constructor by stripping the 5-character "sync_" prefix from the
    /// control names, so "sync_attribute_ZendeskUrl" becomes "attribute_ZendeskUrl"; renaming a
    /// control changes its property path.
    /// </summary>
    private readonly TELTATRO.CoreKit.PropertyPath _zendeskUrlPropertyPath;
    private readonly TELTATRO.CoreKit.PropertyPath _categoryPropertyPath;
    private readonly TELTATRO.CoreKit.PropertyPath _sectionPropertyPath;

    /// <summary>
    /// Starts true so the first HasCredentials assignment always runs, even when it passes false
    /// and matches the default of _hasCredentials; the CredentialsChanged handler and
    /// UrlPropertyChange set it back to true.
    /// </summary>
    private bool _forceCredentialsReevaluation = true;
    private bool _hasCredentials;

    /// <summary>The generation counter identifies stale asynchronous requests.
    /// </summary>
    /// <remarks>
    /// Each request that is completed with an awaited callback captures the value
    /// that was current when it was started. After awaiting data or additional
    /// credentials, the callback checks whether the active credentials or dialog
    /// lifetime changed before applying selected values or reporting an error.
    /// Stale requests are ignored.
    /// </remarks>
    private uint _credentialsGeneration;

    /// <summary>
    /// OnValidateInput requires category, section and permission group only while this is true; it
    /// is true only after EnableUIAsync has filled the lists without error or early return.
    /// </summary>
    private bool _serverDataLoaded;
    /// <summary>
    /// Maps a category id string to its (section id, section name) pairs; it stays null until the
    /// first complete load and is handed to CategoryPropertyChange to refill the section list.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, List<(string, string)>>? _allSections;

    /// <summary>Gets or sets whether we have credentials.
    /// </summary>
    public bool HasCredentials
    {
        // Only a forced or changed value gets past the first check, and each such set bumps the
        // generation so a load still in flight sees a mismatch and quits after its next await.
        set
        {
            if (value == _hasCredentials && !_forceCredentialsReevaluation)
            {
                return;
            }

            _hasCredentials = value;
            _forceCredentialsReevaluation = false;
            var generation = ++_credentialsGeneration;

            if (_hasCredentials)
            {
                // The task is not awaited: the setter returns at once while loading goes on, and
                // EnableUIAsync reports its own failures in its catch block.
                _ = EnableUIAsync(generation);
                return;
            }

            // Clearing the flag before disabling the panel means validation only checks the URL
            // while there are no credentials.
            _serverDataLoaded = false;
            Enabled = false;
            HideLoadingIndicators();
        }
    }

    /// <summary>The dialog for the destination.
    /// </summary>
    protected TELTATRO.CommonInterfacesKit.IDestinationDialog? DestinationDialog => Dialog as TELTATRO.CommonInterfacesKit.IDestinationDialog;

    /// <summary>
    /// The setter does not write the label text directly; it records an undoable URL change in an
    /// operation, and that change also forces credentials to be checked again.
    /// </summary>
    public string? ClickUrl
    {
        get => sync_attribute_ZendeskUrl?.Text;
        set
        {
            var operation = ((TELTATRO.AppKit.Dialog)this.Dialog.PropertiesDialog).OperationOriginator.StartOperation("Set Zendesk Url");
            operation.AddChange(new UrlPropertyChange(this, _zendeskUrlPropertyPath, value));
            operation.Run();
        }
    }

    /// <summary>
    /// InitializeComponent must run first, because both the caption code and the property paths
    /// read the controls it creates.
    /// </summary>
    public ZendeskDestinationOptions()
        : base()
    {
        InitializeComponent();
        InitLocalizedStrings();

        // Evaluates to 5, the length of the prefix removed from each control name below.
        int e = "sync_".Length;
        _zendeskUrlPropertyPath = new TELTATRO.AppKit.DialogPropertyPath(sync_attribute_ZendeskUrl.Name.Substring(e));
        _categoryPropertyPath = new TELTATRO.AppKit.DialogPropertyPath(sync_attribute_DefaultCategory.Name.Substring(e));
        _sectionPropertyPath = new TELTATRO.AppKit.DialogPropertyPath(sync_attribute_DefaultSection.Name.Substring(e));
    }

    /// <summary>
    /// Called from the constructor right after InitializeComponent, so these captions replace those
    /// set in the designer code.
    /// </summary>
    public void InitLocalizedStrings()
    {
        sync_attribute_PublishAfterUpload.Text = S.Get(20, "Publish articles");
        label2.Text = S.Get(19, "URL:");

        /* label features options */
        radioButton1.Text = S.Get(18, "Sections");
        radioButton2.Text = S.Get(17, "Categories and Sections");
        label1.Text = S.Get(16, "Default category:");
        sync_attribute_TocDefinesCatsAndSecs.Text = S.Get(15, "Use TOC to define:");
        mDefaultSectionLabel.Text = S.Get(14, "Default section:");
        mExclusionsLabel.Text = S.Get(13, "Exclusions:");
        label4.Text = S.Get(12, "Structural options:");
        sync_attribute_PreserveUnsafeHtml.Text = S.Get(11, "Preserve unsafe HTML");

        /* label meta data options */
        sync_attribute_ConceptsForLabels.Text = S.Get(10, "Use concepts for labels");
        sync_attribute_KeywordsForLabels.Text = S.Get(9, "Use keywords for labels");
        mDefaultLabelsLbl.Text = S.Get(8, "Default labels:");
        label5.Text = S.Get(7, "Content options:");

        /* other things */
        sync_attribute_ZendeskUrl.Text = S.Get(6, "linkLabel1");
        ZendeskOptionsGroup.Text = S.Get(5, "TorbeTra Connect for Zendesk");
        label6.Text = S.Get(48, "Management permissions:");
        label3.Text = S.Get(49, "User visibility:");
        sync_attribute_PruneLabels.Text = S.Get(50, "Delete stale labels");

        sync_attribute_CreateSubSections.Text = S.Get(70, "Create sub-sections");
    }

    /// <summary>
    /// Event wiring and default values are set here and not in the constructor; every handler below
    /// reads Dialog or DestinationDialog.
    /// </summary>
    protected override void OnDialogInit(EventArgs e)
    {
        base.OnDialogInit(e);

        if (DestinationDialog is not null)
        {
            // The handler only sets the flag; the reload happens on the next HasCredentials
            // assignment, even if that assignment passes the same value.
            DestinationDialog.CredentialsChanged += (object o, EventArgs _) =>
            {
                // Force us to re-check whether the credentials have changed that is:
                // is the url different?
                _forceCredentialsReevaluation = true;
            };
        }

        // Metadata options
        this.SetDefaultValue(sync_attribute_ConceptsForLabels, false);
        this.SetDefaultValue(sync_attribute_KeywordsForLabels, true);
        this.SetDefaultValue(sync_attribute_DefaultLabels, string.Empty);

        // Features options
        this.SetDefaultValue(sync_attribute_PreserveUnsafeHtml, false);
        this.SetDefaultValue(sync_attribute_TocDefinesCatsAndSecs, true);
        // "both" matches the Tag of the "Categories and Sections" radio button; the other button's
        // Tag is "sections".
        this.SetDefaultValue(sync_attribute_TocDefinitionType, "both");
        this.SetDefaultValue(sync_attribute_PublishAfterUpload, false);

        // Destination Options
        this.SetDefaultValue(sync_attribute_Exclusions, "Default.htm,Default_CSH.htm,Search.htm");

        sync_attribute_ZendeskUrl.LinkClicked += (object o, LinkLabelLinkClickedEventArgs _) =>
        {
            // Text that is not an HTTP URL does nothing when clicked.
            if (o is LinkLabel linkLabel && new TELTATRO.CoreKit.Url(linkLabel.Text).IsHttp)
            {
                System.Diagnostics.Process.Start(linkLabel.Text);
            }
        };

        // Initial state
        UpdateTocDefinitionTypeEnabledState();

        // Follow changes of the check box
        sync_attribute_TocDefinesCatsAndSecs.CheckedChanged += (object sender, EventArgs _) =>
        {
            UpdateTocDefinitionTypeEnabledState();
        };

        // Quick help

        var quickHelp = this.CreateQuickHelpButton(sync_attribute_PreserveUnsafeHtml, AnchorStyles.Right, null);
        quickHelp.HelpText = S.Get(1, "Check this option to upload all HTML tags, even certain HTML tags and attributes in articles that Zendesk marks as unsafe.");
    }

    /// <summary>
    /// A hidden panel is not checked at all. The URL is always required, but category, section and
    /// permission group are required only after server data has loaded, so a panel without
    /// credentials or with a failed load still passes once it has a URL. Each failure sets Cancel
    /// and returns before the base check runs.
    /// </summary>
    protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
    {
        if (this.Visible == false)
        {
            return;
        }

        if (this.ValidateNonEmpty(this.sync_attribute_ZendeskUrl, S.Get(2, "Domain")) == false)
        {
            e.Cancel = true;
            return;
        }

        if (_serverDataLoaded)
        {
            if (this.ValidateNonEmpty(this.sync_attribute_DefaultCategory, S.Get(3, "Default Category")) == false)
            {
                e.Cancel = true;
                return;
            }
            if (this.ValidateNonEmpty(this.sync_attribute_DefaultSection, S.Get(4, "Default Section")) == false)
            {
                e.Cancel = true;
                return;
            }

            // "is not object" is true only when the stored permission group is null.
            if (this.Dialog.GetControl(this.sync_attribute_PermissionGroup) is not object)
            {
                this.Dialog.UA.ReportException(S.Get(69, "Management permissions cannot be empty in a destination file."));
                e.Cancel = true;
                return;
            }
        }

        base.OnValidateInput(e);
    }

    /// <summary>
    /// A request is stale when its generation is no longer current or the control can no longer be
    /// updated; for example, a load started at generation 3 finds 4 after the user changes
    /// credentials, and it returns without touching the UI.
    /// </summary>
    private bool IsRequestObsolete(uint requestGeneration)
        => requestGeneration != _credentialsGeneration
            || IsDisposed
            || Disposing
            || !IsHandleCreated;

    /// <summary>
    /// Runs the Help Center calls in a fixed order and checks for staleness after each await. The
    /// lists are filled only after every call succeeds and at least one category exists; any
    /// failure disables the panel and shows a prompt instead.
    /// </summary>
    private async Task EnableUIAsync(uint generation)
    {
        // Keeps validation from demanding list values while they are still loading.
        _serverDataLoaded = false;

        var uri = new TELTATRO.CoreKit.Url(this.ClickUrl!);
        var host = uri.Host;
        this.DestinationDialog.GetCredentials(host, out string user, out string pass);
        // Saves changed credentials back under the same host; it is passed only on the path where
        // user and pass differ.
        var credentialsChanged = new Action<string, string>((string x, string y) => DestinationDialog.SaveCredentials(host, x, y));

        // Show the combo-boxes as loading
        ShowLoadingIndicators();

        // message and accessDeniedLabel are replaced before each step, so the catch block names
        // the step that failed.
        var message = string.Empty;
        var context = "This may be because the signed-in account does not have access to Help Center.";
        var accessDeniedLabel = string.Empty;

        List<PermissionGroup>? permissionGroups = null;
        List<UserSegment>? userSegments = null;
        List<Category>? categories = null;
        List<Section>? sections = null;

        try
        {
            message = "Could not initialize Zendesk session";
            accessDeniedLabel = $"Zendesk denied access while initializing the session. {context}";

            var zdClient = new ZendeskClient();
            zdClient.Root = uri;
            zdClient.ExecContext = this.Dialog.ExecContext;

            ZendeskClient? client = zdClient;

            // When the stored user and pass are equal, only that single value is passed; otherwise
            // the user name and the save callback are passed.
            if (user == pass)
            {
                await client.InitializeAsync(pass);
            }
            else
            {
                await client.InitializeAsync(user!, credentialsChanged);
            }

            if (IsRequestObsolete(generation))
            {
                return;
            }

            // All good, treat this as sufficient login. Enable controls.
            client.Locale = client.TicketingCurrentLocale.LocaleObj;
            // The panel is enabled as soon as the session starts, before any list has loaded.
            this.Enabled = true;

            message = "Unable to load permission groups";
            accessDeniedLabel = "Zendesk denied access while retrieving permission groups. This may be because the signed-in account is not a Help Center manager.";
            permissionGroups = await client.GetPermssionGroupsAsync();

            if (IsRequestObsolete(generation))
            {
                return;
            }

            message = "Unable to load user segments";
            accessDeniedLabel = $"Zendesk denied access while retrieving user segments. {context}";
            userSegments = await client.GetUserSegmentsAsync();

            if (IsRequestObsolete(generation))
            {
                return;
            }

            message = "Unable to load categories";
            accessDeniedLabel = $"Zendesk denied access while retrieving categories. {context}";
            categories = await client.GetCategoriesForAllLocalesAsync();

            if (IsRequestObsolete(generation))
            {
                return;
            }
            
            // With no categories there is nothing to pick, so the panel stays disabled and
            // _serverDataLoaded stays false; the finally block still hides the loading indicators.
            if (categories is null || categories.Count == 0)
            {
                this.Enabled = false;
                this.Dialog.UA.Prompt(
                    "No categories were found. The Help Center may have no categories, or the signed-in account may not have permission to view them.",
                    S.Get(5, "TorbeTra Connect for Zendesk"),
                    (string?)null,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    true,
                    null);
                return;
            }

            message = "Unable to load sections";
            accessDeniedLabel = $"Zendesk denied access while retrieving sections. {context}";
            sections = await client.GetSectionsAsync();

            if (IsRequestObsolete(generation))
            {
                return;
            }

            // Everything worked out, cast off this client.
            client = null;
        }
        catch (Exception ex)
        {
            // A stale request fails silently so it cannot disable a panel that a newer request now
            // owns.
            if (IsRequestObsolete(generation))
            {
                return;
            }

            this.Enabled = false;

            // A 403 shows the access-denied text for the current step; other codes use the step
            // message, so a 404 with an empty reason phrase during the section step reads "Unable
            // to load sections. Zendesk returned 404 NotFound."
            if (ex is TELTATRO.CoreKit.HttpWebException webException && webException.ResponseMessage is not null)
            {
                var statusCode = webException.ResponseMessage.StatusCode;
                var statusText = !string.IsNullOrEmpty(webException.ResponseMessage.ReasonPhrase)
                    ? webException.ResponseMessage.ReasonPhrase!
                    : statusCode.ToString();
                var detail = statusCode == System.Net.HttpStatusCode.Forbidden
                    ? accessDeniedLabel
                    : $"{message}. Zendesk returned {(int)statusCode} {statusText}.";

                this.Dialog.UA.Prompt(
                    detail,
                    S.Get(5, "TorbeTra Connect for Zendesk"),
                    (string?)null,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    true,
                    null);
            }
            else
            {
                // Errors without an HTTP response show the step message followed by the exception
                // text.
                this.Dialog.UA.Prompt(
                    $"{message}. {ex.Message}",
                    S.Get(5, "TorbeTra Connect for Zendesk"),
                    (string?)null,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    true,
                    null);
            }

            return;
        }
        finally
        {
            // This runs on every exit, early returns included, but only the current request hides
            // the indicators, so a stale one cannot clear those of a newer load.
            if (!IsRequestObsolete(generation))
            {
                HideLoadingIndicators();
            }
        }

        _serverDataLoaded = true;

        try
        {
            // Raising InSetControl makes sync_attribute_DefaultCategory_SelectedValueChanged
            // ignore the selection changes caused by clearing; the finally block keeps the counter
            // balanced.
            this.Dialog.InSetControl++;
            // The permission group list is not cleared here, so the loop further down skips groups
            // whose id is already listed.
            this.Dialog.ClearList(this.sync_attribute_DefaultCategory);
            this.Dialog.ClearList(this.sync_attribute_UserVisibility);
            this.Dialog.ClearList(this.sync_attribute_DefaultSection);
        }
        finally
        {
            this.Dialog.InSetControl--;
        }

        // Not null here, since a null or empty category list returns earlier.
        foreach(var category in categories!)
        {
            this.Dialog.AddList(this.sync_attribute_DefaultCategory, category.Id.ToString(), category.Name);
        }

        // Groups sections by category id; sections 10 and 11 in category 1 and section 20 in
        // category 2 give {"1": [10, 11], "2": [20]}, keyed and valued as strings.
        _allSections = new System.Collections.Generic.Dictionary<string, List<(string, string)>>();

        if (sections is not null)
        {
            foreach (var section in sections)
            {
                var categoryKey = section.CategoryId.ToString();
                var sectionAndName = (section.Id.ToString(), section.Name);

                if (!_allSections.TryGetValue(categoryKey, out var sectionList))
                {
                    _allSections[categoryKey] = sectionList = new List<(string, string)>();
                }

                sectionList.Add(sectionAndName);
            }
        }

        // The empty value for "Everyone" matches the empty default segment passed to
        // SelectSavedValues below.
        this.Dialog.AddList(this.sync_attribute_UserVisibility, string.Empty, S.Get(47, "Everyone"));
        if (userSegments is not null)
        {
            foreach (var segment in userSegments)
            {
                this.Dialog.AddList(this.sync_attribute_UserVisibility, segment.Id.ToString(), segment.Name);
            }
        }

        if (permissionGroups is not null)
        {
            foreach (var group in permissionGroups)
            {
                if (this.Dialog.FindItem(this.sync_attribute_PermissionGroup, group.Id.ToString()) is object)
                {
                    continue;
                }

                this.Dialog.AddList(this.sync_attribute_PermissionGroup, group.Id.ToString(), group.Name);
            }
        }

        // Falls back to the first category and first permission group, and passes null for the
        // group when none loaded, so no group default is applied.
        SelectSavedValues(categories[0].Id.ToString(), string.Empty, permissionGroups?.Count > 0 ? permissionGroups[0].Id.ToString() : null);
    }

    /// <summary>
    /// Flags each list combo as loading with sync turned off before showing its indicator;
    /// HideLoadingIndicators undoes these steps in reverse order.
    /// </summary>
    private void ShowLoadingIndicators()
    {
        foreach (var comboBox in new[] { 
                                sync_attribute_DefaultCategory, 
                                sync_attribute_DefaultSection,
                                sync_attribute_UserVisibility,
                                sync_attribute_PermissionGroup})
        {
            var dialog = Dialog;
            dialog.SetControlProperty(comboBox, TELTATRO.AppKit.ControlProperties.loading, true);
            dialog.SetControlProperty(comboBox, TELTATRO.AppKit.ControlProperties.disableSync, true);
            
            comboBox.ShowLoadingIndicator();
        }
    }

    private void HideLoadingIndicators()
    {
        foreach (var comboBox in new[] { 
                                sync_attribute_DefaultCategory, 
                                sync_attribute_DefaultSection,
                                sync_attribute_UserVisibility,
                                sync_attribute_PermissionGroup})
        {
            comboBox.HideLoadingIndicator();
            var dialog = Dialog;
            dialog.SetControlProperty(comboBox, TELTATRO.AppKit.ControlProperties.loading, false);
            dialog.SetControlProperty(comboBox, TELTATRO.AppKit.ControlProperties.disableSync, false);
        }
    }

    /// <summary>
    /// Loads the saved values for user visibility, permission group and category, and sets a
    /// default only where nothing was saved. The operation is created lazily with ??= so that every
    /// default applied shares one "Select Default Values" operation, and it runs only if something
    /// was set.
    /// </summary>
    private void SelectSavedValues(string? firstCategory, string defaultSegment, string? defaultGroup)
    {
        TELTATRO.CoreKit.Operation? operation = null;

        foreach (var (comboBox, defaultValue) in new (System.Windows.Forms.ComboBox, string?)[] {
                                (sync_attribute_UserVisibility, defaultSegment),
                                (sync_attribute_PermissionGroup, defaultGroup)})
        {
            this.Dialog.LoadControlValue(comboBox);
            // A null default skips the fallback, leaving the control empty when nothing was saved.
            if (defaultValue is not null && this.Dialog.GetControl(comboBox) is null)
            {
                operation ??= ((TELTATRO.AppKit.Dialog)this.Dialog.PropertiesDialog).OperationOriginator.StartOperation(SelectDefaultsOperationName);
                this.Dialog.SetControl(comboBox, defaultValue);
                this.RunOperation(comboBox);
            }
        }

        // With no fallback category, only the defaults set so far are run.
        if (firstCategory is null)
        {
            operation?.Run();
            return;
        }

        this.Dialog.LoadControlValue(sync_attribute_DefaultCategory);
        var savedCategory = this.Dialog.GetControlString(sync_attribute_DefaultCategory);

        if (savedCategory is not null)
        {
            // If the saved category has no sections listed, the section combo stays empty, since
            // EnableUIAsync cleared it.
            if (_allSections!.TryGetValue(savedCategory, out var sectionList) && sectionList.Count > 0)
            {
                foreach (var (value, text) in sectionList)
                {
                    this.Dialog.AddList(sync_attribute_DefaultSection, value, text);
                }

                this.Dialog.LoadControlValue(sync_attribute_DefaultSection);
                if (this.Dialog.GetControl(sync_attribute_DefaultSection) is null)
                {
                    operation ??= ((TELTATRO.AppKit.Dialog)this.Dialog.PropertiesDialog).OperationOriginator.StartOperation(SelectDefaultsOperationName);
                    // Picks the category's first section when no section was saved.
                    this.Dialog.SetControl(sync_attribute_DefaultSection, sectionList[0].Item1);
                    this.RunOperation(sync_attribute_DefaultSection);
                }
            }
        }
        else
        {
            // No category was saved, so the fallback is selected and CategoryPropertyChange, when
            // run, stores it, fills the sections and selects the first one.
            operation ??= ((TELTATRO.AppKit.Dialog)this.Dialog.PropertiesDialog).OperationOriginator.StartOperation(SelectDefaultsOperationName);
            this.Dialog.SetControl(sync_attribute_DefaultCategory, firstCategory);
            operation.AddChange(new CategoryPropertyChange(this.Dialog, sync_attribute_DefaultCategory, _categoryPropertyPath, sync_attribute_DefaultSection, _sectionPropertyPath, _allSections));
        }

        operation?.Run();
    }

    /// <summary>
    /// The TOC type radio buttons and the sub-section check box can only be used while "Use TOC to
    /// define" is checked.
    /// </summary>
    protected void UpdateTocDefinitionTypeEnabledState()
    {
        sync_attribute_TocDefinitionType.Enabled = sync_attribute_TocDefinesCatsAndSecs.Checked;
    }

    private void sync_attribute_DefaultCategory_SelectedValueChanged(object sender, EventArgs e)
    {
        // Skips changes made by code (InSetControl nonzero here or on the root dialog) and changes
        // while the combo is disabled.
        if (this.Dialog.InSetControl != 0 || this.Dialog.RootDialog.InSetControl != 0 || !sync_attribute_DefaultCategory.Enabled)
        {
            return;
        }

        var propertiesDialog = (TELTATRO.AppKit.Dialog)this.Dialog.PropertiesDialog;
        var savedCategory = propertiesDialog.PropertyBag[_categoryPropertyPath] as string;
        var selectedCategory = this.Dialog.GetControlString(sync_attribute_DefaultCategory);
        // Choosing the category that is already stored records nothing, so no empty undo step is
        // added.
        if (savedCategory == selectedCategory)
        {
            return;
        }

        var operation = propertiesDialog.OperationOriginator.StartOperation("Set Default Category");
        operation.AddChange(new CategoryPropertyChange(this.Dialog, sync_attribute_DefaultCategory, _categoryPropertyPath, sync_attribute_DefaultSection, _sectionPropertyPath, _allSections));
        operation.Run();
    }

    /// <summary>
    /// Shared by every default set in SelectSavedValues, so they undo as one step.
    /// </summary>
    private static readonly string SelectDefaultsOperationName = "Select Default Values";

    /// <summary>
    /// Captures the stored category and section, the selected category, and both section lists when
    /// built, so it must be built after the combo shows the new category but before the property is
    /// written. Do stores the new category, refills the sections and selects the first one; Undo
    /// restores all three.
    /// </summary>
    private class CategoryPropertyChange : TELTATRO.CoreKit.Change
    {
        private readonly TELTATRO.CoreKit.IPropertyHolder _propertyHolder;
        private readonly TELTATRO.AppKit.Dialog _dialog;
        
        private readonly TELTATRO.CoreKit.PropertyPath _categoryPath;
        private readonly string? _categoryBefore;
        private readonly string? _categoryAfter;
        private readonly List<(string, string)>? _sectionsBefore;
        private readonly List<(string, string)>? _sectionsAfter;

        private readonly System.Windows.Forms.ComboBox _sectionComboBox;

        private readonly TELTATRO.CoreKit.PropertyPath _sectionPath;
        private readonly string? _sectionBefore;

        public CategoryPropertyChange(TELTATRO.AppKit.Dialog dialog,
                            System.Windows.Forms.ComboBox categoryComboBox,
                             TELTATRO.CoreKit.PropertyPath categoryPropertyPath,
                             System.Windows.Forms.ComboBox sectionComboBox,
                             TELTATRO.CoreKit.PropertyPath sectionsPropertyPath,
                             System.Collections.Generic.Dictionary<string, List<(string, string)>>? allSections)
        {
            _dialog = dialog;
            // Reads and writes go through the root dialog's selection, not through the combo
            // boxes.
            _propertyHolder = _dialog.RootDialog.OperationOriginator.SelectionAsPropertyHolder!;
            _categoryPath = categoryPropertyPath;
            _categoryBefore = _propertyHolder.TryGetProperty(_categoryPath) as string;

            if (_categoryBefore is not null && allSections is not null)
            {
                // TryGetValue leaves the list null when the category has no sections, so Undo then
                // leaves the section combo empty.
                allSections.TryGetValue(_categoryBefore, out _sectionsBefore);
            }

            _categoryAfter = _dialog.GetControlString(categoryComboBox);

            if (_categoryAfter is not null && allSections is not null)
            {
                allSections.TryGetValue(_categoryAfter, out _sectionsAfter);
            }
            
            _sectionComboBox = sectionComboBox;
            _sectionPath = sectionsPropertyPath;
            _sectionBefore = _propertyHolder.TryGetProperty(_sectionPath) as string;
        }

        public override void Do()
        {
            try
            {
                // Raised so the list changes below do not fire the category handler again.
                _dialog.InSetControl++;

                _propertyHolder.SetProperty(_categoryPath, _categoryAfter);
                _dialog.ClearList(_sectionComboBox);
                if (_sectionsAfter is not null)
                {
                    foreach(var item in _sectionsAfter)
                    {
                        var (value, text) = item;
                        _dialog.AddList(_sectionComboBox, value, text);
                    }
                }

                // With no sections for the new category, the stored section keeps its previous
                // value.
                if (_sectionsAfter is not null && _sectionsAfter.Count > 0)
                {
                    var firstValue = _sectionsAfter[0].Item1;
                    _propertyHolder.SetProperty(_sectionPath, firstValue);
                }

            }
            finally
            {
                _dialog.InSetControl--;
            }
        }

        public override void Undo()
        {
            try
            {
                _dialog.InSetControl++;

                _propertyHolder.SetProperty(_categoryPath, _categoryBefore);
                _dialog.ClearList(_sectionComboBox);
                if (_sectionsBefore is not null)
                {
                    foreach(var item in _sectionsBefore)
                    {
                        var (value, text) = item;
                        _dialog.AddList(_sectionComboBox, value, text);
                    }
                }
                // The saved section is restored even when it was null.
                _propertyHolder.SetProperty(_sectionPath, _sectionBefore);
            }
            finally
            {
                _dialog.InSetControl--;
            }
        }
    }
    
    /// <summary>
    /// Records the URL's stored value when ClickUrl is set; both directions raise the reevaluation
    /// flag so the next HasCredentials assignment reloads server data even if its value has not
    /// changed.
    /// </summary>
    private class UrlPropertyChange : TELTATRO.CoreKit.Change
    {
        // Forcing a credentials re-evaluation is a side effect that impacts whether
        // asynchronous data loading will occur. To keep it together with the undo
        // history it belongs here and gets run on Do()/Undo().
        private readonly ZendeskDestinationOptions _options;
        private readonly TELTATRO.CoreKit.IPropertyHolder _propertyHolder;
        private readonly TELTATRO.CoreKit.PropertyPath _propertyPath;

        private readonly string? _currentValue;
        private readonly string? _nextValue;

        public UrlPropertyChange(ZendeskDestinationOptions options, TELTATRO.CoreKit.PropertyPath propertyPath, string? nextValue)
        {
            _options = options;
            _propertyHolder = options.Dialog.RootDialog.OperationOriginator.SelectionAsPropertyHolder!;
            _propertyPath = propertyPath;
            _currentValue = _propertyHolder.TryGetProperty(_propertyPath) as string;
            _nextValue = nextValue;
        }

        public override void Do()
        {
            _options._forceCredentialsReevaluation = true;
            _propertyHolder.SetProperty(_propertyPath, _nextValue);
        }

        public override void Undo()
        {
            _options._forceCredentialsReevaluation = true;
            _propertyHolder.SetProperty(_propertyPath, _currentValue);
        }
    }

}
