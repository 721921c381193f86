/*
 * Options panel for a Salesforce publishing destination. It fills drop-downs with article types,
 * rich text fields, record types and asset libraries fetched through a SalesforceFileTransporter,
 * and it opens dialogs to edit exclusions, channels and default categories. OnDialogInit sets
 * defaults, builds the fixed lists and wires change handlers. Data loads when the dialog is shown
 * or the credentials change: a logged-in transporter is created first, then articles and libraries
 * are loaded. Each server call in this class goes through TryTransporterMethodAsync, which shows
 * an error prompt and returns a default value instead of throwing. UpdateEnabled, run whenever
 * HasCredentials or Transporter is set, enables the panel only when both are present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using AppControlProperties = TELTATRO.AppKit.ControlProperties;
using System.Web.Services.Protocols;

namespace TELTATRO.SalesforceKit.Controls
{
  public partial class SalesforceDestinationOptions : DialogPanel, IDestinationOptionsControl
  {
    bool _hasCredentials;
    /// <summary>
    /// Logged-in client shared by all the load methods. It stays null until
    /// InitializeTransporterAsync succeeds and is set back to null when the dialog cache is
    /// cleared, so the next load logs in again.
    /// </summary>
    SalesforceFileTransporter _transporter;
    /// <summary>
    /// Started in OnControlSelectedIndexChangingAsync and run, then cleared, in
    /// OnControlSelectedIndexChangedAsync, so one operation spans each article type change.
    /// </summary>
    Operation _articleTypeOperation;

    public bool HasCredentials
    {
      get { return _hasCredentials; }
      // Any change of credentials state re-evaluates whether the panel is enabled.
      set
      {
        _hasCredentials = value;
        UpdateEnabled();
      }
    }

    /// <summary>
    /// The as-cast yields null when the hosting dialog does not implement IDestinationDialog;
    /// OnDialogInit checks for that before subscribing to its events.
    /// </summary>
    IDestinationDialog DestinationDialog
    {
      get { return Dialog as IDestinationDialog; }
    }

    SalesforceFileTransporter Transporter
    {
      get { return _transporter; }
      // Setting null, as DestinationDialog_CacheCleared does, disables the panel through
      // UpdateEnabled.
      set
      {
        _transporter = value;
        UpdateEnabled();
      }
    }

    /// <summary>
    /// Looked up fresh on every access; null when the current project is not an IFlareProject.
    /// </summary>
    public IFlareProject CurrentProject
    {
      get { return TELTATRO.AppKit.Application.Shared.PrimaryEditor.GetCurrentProject() as IFlareProject; }
    }

    /// <summary>
    /// Overwrites the captions set in InitializeComponent, so it must run after the controls exist.
    /// </summary>
    public void InitLocalizedStrings()
    {
      mIncludeImagesCheckBox.Text = S.Get(15, "Include images");
      mPublishOptionsLabel.Text = S.Get(14, "Publish Options:");
      mExclusionsLabel.Text = S.Get(13, "Exclusions:");
      mArticleSummaryLabel.Text = S.Get(12, "Article Summary:");
      mChannelsEdit.Text = S.Get(11, "Internal App:App");
      mChannelsLabel.Text = S.Get(10, "Channels:");
      label17.Text = S.Get(8, "Article Type:");
      mPublishAfterUploadCheckBox.Text = S.Get(7, "Publish articles");
      mOptimizeUploadCheckBox.Text = S.Get(6, "Use compression and bulk upload");
      SalesforceGroup.Text = S.Get(45, "TorbeTra Connect for Salesforce®");
      mGenerateLightningLinks.Text = S.Get(63, "Create lightning style links");
      label2.Text = S.Get(62, "Record Type:");
      mAssetLibraryLabel.Text = S.Get(97, "Shared Asset Library:");
      mCharactersLabel.Text = S.Get(98, "Suffix:");
      mUrlNamingLabel.Text = S.Get(99, "URL Naming:");
      mPruneCategoriesMappingCheckBox.Text = S.Get(100, "Remove stale mappings");
      mCategoryMappingTypeLabel.Text = S.Get(101, "Category Mapping:");
      mPreviewUrlLabel.Text = S.Get(102, "URL Preview:");
      label3.Text = S.Get(103, "Rich Text Field:");
      label18.Text = S.Get(104, "Default Categories:");
    }

    public SalesforceDestinationOptions()
    {
      InitializeComponent();
      InitLocalizedStrings();
    }

    /// <summary>
    /// Runs once per dialog: event subscriptions, default values, list contents, quick help
    /// buttons, then change handlers with an initial call to each so the UI matches the current
    /// values.
    /// </summary>
    protected override void OnDialogInit(EventArgs e)
    {
      base.OnDialogInit(e);

      if (DestinationDialog != null)
      {
        DestinationDialog.CacheCleared += DestinationDialog_CacheCleared;
        DestinationDialog.CredentialsChanged += DestinationDialog_CredentialsChanged;
      }

      SetDefaultValue(mChannelsEdit, "Internal App:App");
      SetDefaultValue(mExclusionsEdit, "Default.htm,Default_CSH.htm,Search.htm");
      SetDefaultValue(mIncludeImagesCheckBox, true);
      SetDefaultValue(mOptimizeUploadCheckBox, true);
      SetDefaultValue(mGenerateLightningLinks, false);
      SetDefaultValue(mPruneCategoriesMappingCheckBox, false);

      SetDefaultValue(mCategoryMappingTypeDropDown, CategoryMappingType.Default.ToString());

      // Keys end in "+prefix" or "+suffix" where an affix applies; UpdateDialog and the preview
      // both read the key, not the display text.
      Dialog.ClearList(mUrlNamingDropDown);
      Dialog.AddList(mUrlNamingDropDown, "simple", S.Get(73, "Generate a unique URL"));
      Dialog.AddList(mUrlNamingDropDown, "cshid", S.Get(74, "Use CSH identifiers"));
      Dialog.AddList(mUrlNamingDropDown, "title+suffix", S.Get(75, "Topic title with suffix"));
      Dialog.AddList(mUrlNamingDropDown, "title+prefix", S.Get(76, "Topic title with prefix"));
      Dialog.AddList(mUrlNamingDropDown, "path+suffix", S.Get(77, "Topic path with suffix"));
      Dialog.AddList(mUrlNamingDropDown, "path+prefix", S.Get(78, "Topic path with prefix"));
      Dialog.SetDefaultValue(mUrlNamingDropDown, "simple");

      // The current selection is saved before the list is cleared and rebuilt, then restored, so
      // repopulating does not lose the stored mapping type.
      var oldData = Dialog.GetControl(mCategoryMappingTypeDropDown);

      ClearList(mCategoryMappingTypeDropDown);
      Dialog.AddList(mCategoryMappingTypeDropDown, CategoryMappingType.Default.ToString(), S.Get(116, "Use default categories for all articles"));
      Dialog.AddList(mCategoryMappingTypeDropDown, CategoryMappingType.Name.ToString(), S.Get(80, "Use TOC to map to matching category names"));
      Dialog.AddList(mCategoryMappingTypeDropDown, CategoryMappingType.UniqueName.ToString(), S.Get(81, "Use TOC to map to matching category unique names"));

      Dialog.SetControl(mCategoryMappingTypeDropDown, oldData);

      Dialog.SetControlProperty(mArticleType, AppControlProperties.disableSync, true);
      Dialog.SetControlProperty(mRichTextFields, AppControlProperties.disableSync, true);
      Dialog.SetControlProperty(mRecordTypes, AppControlProperties.disableSync, true);
      Dialog.SetControlProperty(mAssetLibraries, AppControlProperties.disableSync, true);

      var sa = CreateQuickHelpButton(mArticleSummaryLabel, AnchorStyles.Right);
      sa.HelpText = S.Get(1, "This lets you provide a short description to be used for all published topics. However, if you have entered a description for a specific topic in the Properties dialog, that text will be used as the summary instead.");

      var mPublishAfterUploadCheckBoxQuickHelpButton = CreateQuickHelpButton(mPublishAfterUploadCheckBox, AnchorStyles.Right);
      mPublishAfterUploadCheckBoxQuickHelpButton.HelpText = S.Get(82, "Articles will be uploaded and then published. When disabled, articles will be uploaded as drafts.");

      var mGenerateLightningLinksQuickHelpButton = CreateQuickHelpButton(mGenerateLightningLinks, AnchorStyles.Right);
      mGenerateLightningLinksQuickHelpButton.HelpText = S.Get(83, "This allows all links to open in Lightning mode. For example, clicking a hyperlink while viewing a topic in Classic mode will open the linked topic in Lightning mode.");

      var mCategoryMappingTypeDropDownHelpButton = CreateQuickHelpButton(mCategoryMappingTypeDropDown, AnchorStyles.Right);
      mCategoryMappingTypeDropDownHelpButton.HelpText = S.Get(84, "TOC will be used to identify categories that topics belong to.");

      var mAssetLibrariesHelpButton = CreateQuickHelpButton(mAssetLibraries, AnchorStyles.Right);
      mAssetLibrariesHelpButton.HelpText = S.Get(85, "Asset library that will be used to store the publish log file.");

      var uniqueUrlQuickHelp = CreateQuickHelpButton(mUrlNamingLabel, AnchorStyles.Right);
      uniqueUrlQuickHelp.HelpText = S.Get(86, "The unique URL is defined by the topic title and a suffix hash. The suffix hash is generated by combining the relative topic URL with either the destination ID or the destination title when the ID is unavailable.");

      // Two SelectedIndexChanged handlers are attached to this drop-down; delegates run in
      // subscription order, so the affix panel and label update before the preview is rebuilt.
      mUrlNamingDropDown.SelectedIndexChanged += (sender, _) =>
      {
        UpdateDialog();
      };

      UpdateDialog();

      // Caps the typed affix at the transporter's limit, so the preview never shows an affix
      // longer than that limit.
      mUrlNameAffixEdit.MaxLength = SalesforceFileTransporter.MaxUrlAffixSize;

      mUrlNameAffixEdit.TextChanged += (sender, _) =>
      {

        UpdatePreviewBox();
      };

      mUrlNamingDropDown.SelectedIndexChanged += (sender, _) =>
      {
        UpdatePreviewBox();
      };

      UpdatePreviewBox();

      mCategoryMappingTypeDropDown.SelectedValueChanged += (s, _) =>
      {
        UpdatePruneCategoriesCheckBoxVisibility();
      };

      UpdatePruneCategoriesCheckBoxVisibility();

      // Example: "path+prefix" shows the affix panel with the label "Prefix:"; "cshid" hides the
      // panel and empties the label; only "simple" shows the unique URL quick help.
      void UpdateDialog()
      {
        var urlGenerator = Dialog.GetControlValue(mUrlNamingDropDown)?.ToString();
        var isPrefix = urlGenerator.EndsWith("+prefix");
        var isSuffix = urlGenerator.EndsWith("+suffix");
        var hasAffix = isPrefix | isSuffix;

        uniqueUrlQuickHelp.Visible = urlGenerator == "simple";
        mAffixPanel.Visible = hasAffix;
        mCharactersLabel.Text = isPrefix ? S.Get(87, "Prefix:") : isSuffix ? S.Get(88, "Suffix:") : string.Empty;
      }

      // Builds the preview from a fixed sample URL, title and CSH id plus the current generator
      // key and affix, passing null and an empty array for the last two arguments of GetUrlName.
      void UpdatePreviewBox()
      {
        IUrl sampleUrl = new Url("Content\\Topic.htm", UrlParseOptions.None, UriKind.RelativeOrAbsolute);
        var sampleTitle = "Topic Title";
        var urlGenerator = GetControlString(mUrlNamingDropDown);
        var affix = mUrlNameAffixEdit.Text;
        var sampleCshId = "CSH_Identifier";
        mPreviewBox.Text = SalesforceFileTransporter.GetUrlName(sampleUrl, sampleTitle, urlGenerator, affix, sampleCshId, null, Array.Empty<string>());
      }

      // Pruning only applies to TOC-based mappings, so the checkbox is hidden while the Default
      // mapping type is selected.
      void UpdatePruneCategoriesCheckBoxVisibility()
      {
        var mappingType = Dialog.GetControlString(mCategoryMappingTypeDropDown);
        mPruneCategoriesMappingCheckBox.Visible = mappingType != CategoryMappingType.Default.ToString();
      }
    }

    /// <summary>
    /// Loads server data only after the base show logic has run.
    /// </summary>
    protected override async Task OnDialogShownAsync(EventArgs e)
    {
      await base.OnDialogShownAsync(e);

      await LoadDataAsync();
    }

    protected override async Task OnControlClickedAsync(Control c)
    {
      if (c == mExclusionsButton)
      {
        using (var d = new ExclusionsDialog())
        {
          // Comma-separated text becomes the dialog's list and is joined back with commas on OK;
          // an empty box gives one empty entry from Split.
          d.Exclusions.AddRange(mExclusionsEdit.Text.Split(','));
          if (d.Run(this) == DialogResult.OK)
          {
            mExclusionsEdit.Text = string.Join(",", d.Exclusions);
            // The text is assigned directly here, so RunOperation is called explicitly for the
            // control, whereas channels are written through SetControl.
            RunOperation(mExclusionsEdit);
          }
        }
      }
      if (c == mSelectChannelsButton)
      {
        using (var sc = new ChannelsDialog())
        {
          sc.SelectedChannels = mChannelsEdit.Text;
          // Focus moves to the channels box while the dialog runs and to the button afterwards,
          // whether or not the dialog was accepted.
          mChannelsEdit.Focus();
          if (sc.Run(this) == DialogResult.OK)
          {
            SetControl(mChannelsEdit, sc.SelectedChannels);
          }
          mSelectChannelsButton.Focus();
        }
      }
      if (c == mCategorySelectionButton)
      {
        // Category groups are fetched from the server on every click; a null result, whether from
        // a failure or from a missing transporter, skips the dialog.
        var groups = await LoadCategoryGroupsAsync();

        if (groups != null)
        {
          using (var c2 = new CategoriesDialog())
          {
            c2.Groups = groups;
            c2.Selections = mCategoriesEdit.Text;
            if (c2.Run(this) == DialogResult.OK)
            {
              mCategoriesEdit.Text = c2.Selections;
              RunOperation(mCategoriesEdit);
            }
          }
        }
      }
    }

    /// <summary>
    /// Runs before the selection changes, so the operation is open while the new article type's
    /// data loads.
    /// </summary>
    protected override Task OnControlSelectedIndexChangingAsync(Control c)
    {
      if (c == mArticleType)
      {
        _articleTypeOperation = Dialog.PropertiesDialog.OperationOriginator.StartOperation(S.Get(89, "Set Article Type"));
      }

      return Task.CompletedTask;
    }

    protected override async Task OnControlSelectedIndexChangedAsync(Control c)
    {
      if (c == mArticleType)
      {
        try
        {
          await LoadArticleTypeDataAsync();
        }
        finally
        {
          if (_articleTypeOperation != null)
          {
            _articleTypeOperation.Run();
            _articleTypeOperation = null;
          }
        }
      }
    }
    /// <summary>
    /// Only checked for Salesforce destinations and only while the panel is enabled; an empty
    /// article type cancels validation.
    /// </summary>
    protected override void OnValidateInput(CancelEventArgs e)
    {
      var d = DestinationDialog;
      if (d is object && d.DestinationType == SalesforceDestinationProvider.TypeString)
      {
        if (Enabled && !ValidateNonEmpty(mArticleType, S.Get(2, "Article Type")))
        {
          e.Cancel = true;
          return;
        }
      }
    }

    /// <summary>
    /// An async void event handler: the reload runs without the caller awaiting it.
    /// </summary>
    async void DestinationDialog_CredentialsChanged(object sender, EventArgs e)
    {
      await LoadDataAsync();
    }

    void DestinationDialog_CacheCleared(object sender, EventArgs e)
    {
      Transporter = null;
    }

    void UpdateEnabled()
    {
      Enabled = HasCredentials && Transporter != null;
    }

    /// <summary>
    /// With a null transporter it returns default(T) without any prompt. On an exception it
    /// optionally swaps the exception through wrapException, shows errorMessage followed by a blank
    /// line and the exception message, then returns default(T). Example: a bad password giving a
    /// 400 response appears as "Login failed." followed by "Invalid username or password."
    /// </summary>
    async Task<T> TryTransporterMethodAsync<T>(SalesforceFileTransporter transporter, Func<SalesforceFileTransporter, Task<T>> methodAsync, string errorMessage, Func<Exception, Exception> wrapException = null)
    {
      try
      {
        if (transporter != null)
        {
          return await methodAsync(transporter);
        }
      }
      catch (Exception e)
      {
        if (wrapException != null)
        {
          e = wrapException(e);
        }

        Dialog.UA.Prompt(errorMessage + "\n\n" + e.Message, S.Get(45, "TorbeTra Connect for Salesforce®"), null, MessageBoxButtons.OK, MessageBoxIcon.Error, true);
      }
      return default(T);
    }

    /// <summary>
    /// The transporter must be initialized first, because both loaders read Transporter and do
    /// nothing when it is null.
    /// </summary>
    async Task LoadDataAsync()
    {
      await InitializeTransporterAsync();
      await LoadArticlesAsync();
      await LoadLibrariesAsync();
    }

    async Task InitializeTransporterAsync()
    {
      // An existing transporter is reused; a new login happens only after a cache clear or when
      // the previous attempt failed.
      if (Transporter == null)
      {
        if ((DestinationDialog.DestinationType == SalesforceDestinationProvider.TypeString))
        {
          var host = DestinationDialog.Host;
          DestinationDialog.GetCredentials(host, out var user, out var password);
          // Both user and password must be non-empty; otherwise Transporter stays null and the
          // panel stays disabled.
          if (!(string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password)))
          {
            // SaveTokensAction hands the identity URL and refresh token back to the dialog, stored
            // under the same host the credentials were read from.
            var t = await TryTransporterMethodAsync(new SalesforceFileTransporter
            {
              SandboxLogin = DestinationDialog.IsSandbox,
              SaveTokensAction = (identityUrl, refreshToken) => DestinationDialog.SaveCredentials(host, identityUrl, refreshToken)
            },
            async trans =>
            {
              await trans.InitializeAsync(user, password);
              return trans;
            },
            S.Get(90, "Login failed."),
            ex =>
            {
              // Only a BadRequest response is replaced with the friendlier message; every other
              // error keeps its own message.
              if (ex is HttpWebException e && e.ResponseMessage.StatusCode == HttpStatusCode.BadRequest)
              {
                return new Exception(S.Get(91, "Invalid username or password."));
              }
              return ex;
            });

            // On failure the helper returns null, so this also clears any transporter value.
            Transporter = t;
          }
        }
      }
    }

    async Task LoadArticlesAsync()
    {
      await Dialog.LoadListAsync(mArticleType,
      async () =>
      {
        return await TryTransporterMethodAsync(Transporter,
        async trans =>
        {
          // FullName becomes the item value and Name its display text, matching the drop-down's
          // ValueMember and DisplayMember.
          return (await trans.GetArticlesAsync()).Select(x => new DialogItem(x.FullName, x.Name)).ToList();
        },
        S.Get(92, "Load articles failed."));
      });
    }

    /// <summary>
    /// Both lists are keyed by the selected article type, so they are reloaded together whenever it
    /// changes.
    /// </summary>
    async Task LoadArticleTypeDataAsync()
    {
      await LoadRichTextFieldsAsync();
      await LoadRecordTypesAsync();
    }

    Task LoadRichTextFieldsAsync()
    {
      return Dialog.LoadListAsync(mRichTextFields,
      async () =>
      {
        return await TryTransporterMethodAsync(Transporter,
        async trans =>
        {
          var articleType = Dialog.GetControlString(mArticleType);
          // With no article type selected, a null list is returned instead of calling the server.
          if (string.IsNullOrEmpty(articleType))
          {
            return null;
          }
          // Each field arrives as a pair: the first element is used as the value and the second as
          // the display text.
          return (await trans.GetRichTextFieldsAsync(articleType)).Select(x => new DialogItem(x[0], x[1])).ToList();
        },
        S.Get(93, "Load rich text fields failed."));
      });
    }

    Task LoadRecordTypesAsync()
    {
      return Dialog.LoadListAsync(mRecordTypes,
      async () =>
      {
        return await TryTransporterMethodAsync(Transporter,
        async trans =>
        {
          var articleType = Dialog.GetControlString(mArticleType);
          if (string.IsNullOrEmpty(articleType))
          {
            return null;
          }
          return (await trans.GetRecordTypesAsync(articleType)).Select(x => new DialogItem(x.Id, x.Name)).ToList();
        },
         S.Get(94, "Load record types failed."));
      });

    }

    /// <summary>
    /// Returns the raw groups for CategoriesDialog instead of filling a drop-down. Known permission
    /// error codes in SOAP faults are turned into messages asking for the missing permission, with
    /// the original fault kept as the inner exception.
    /// </summary>
    Task<List<SalesforceFileTransporter.CategoryGroup>> LoadCategoryGroupsAsync()
    {
      return TryTransporterMethodAsync(Transporter,
        t =>
          {
            return t.GetDataCategoriesAsync();
          },
        S.Get(95, "Load category groups failed."),
        ex =>
        {
          if (ex is SoapHeaderException soapHeaderException)
          {
            if (soapHeaderException.Message?.Contains("INSUFFICIENT_ACCESS") ?? false)
            {
              return new Exception(S.Get(65, "You do not have access to data categories. Contact your Salesforce administrator and request 'Modify all data' permission."), soapHeaderException);
            }
          }

          if (ex is SoapException soapException)
          {
            if (soapException.Message?.Contains("INVALID_TYPE") ?? false)
            {
              return new Exception(S.Get(66, "You do not have access to data categories.  Contact your Salesforce administrator and request 'View All Data' permission."), soapException);
            }
          }

          return ex;
        }
        );
    }

    Task LoadLibrariesAsync()
    {
      return Dialog.LoadListAsync(mAssetLibraries,
      async () =>
      {
        return await TryTransporterMethodAsync(Transporter,
        async trans =>
        {
          // Id and Name map to the drop-down's ValueMember and DisplayMember.
          return (await trans.GetLibrariesAsync()).Select(x => new DialogItem(x.Id, x.Name)).ToList();
        },
        S.Get(96, "Load libraries failed."));
      });
    }
  }
}
