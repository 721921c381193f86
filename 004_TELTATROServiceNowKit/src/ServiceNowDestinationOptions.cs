/*
 * A WinForms options panel for a ServiceNow destination binds the controls named sync_attribute_*
 * to dialog properties and loads knowledge bases and categories from the instance once credentials
 * exist. It also records knowledge-base, category and URL edits as undoable operations. Setting
 * HasCredentials bumps a generation counter and starts EnableUIAsync, which gets a client from
 * AcquireServiceNowClientAsync, fetches and sorts both lists, groups categories by knowledge base
 * with GroupCategories, fills the combo boxes and then calls SelectSavedValues. After each await,
 * IsRequestObsolete stops work from an older generation or a disposed panel before it touches the
 * UI. A URL change or a credentials event sets _forceCredentialsReevaluation, so the next
 * HasCredentials assignment reloads even when its value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.AppKit.Extensions;
using TELTATRO.CoreKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.ServiceNowCommonKit;
using System.Net;

namespace TELTATRO.ServiceNowKit
{
  /// <summary>
  /// Acts as the destination options control of its dialog; the fields below hold the load state
  /// that is shared between the async fetch, the selection handler and the undoable changes.
  /// </summary>
  public class ServiceNowDestinationOptions : DialogPanel, IDestinationOptionsControl
  {
    /// <summary>
    /// Name of the operation recorded when SelectSavedValues picks a knowledge base or category
    /// automatically rather than through the user.
    /// </summary>
    private static readonly string SelectDefaultsOperationName = "Select Default Values";

    /// <summary>
    /// Property paths derived from control names in the constructor; the changes and the selection
    /// handler use them to read and write the saved values.
    /// </summary>
    private readonly PropertyPath _serviceNowUrlPropertyPath;
    private readonly PropertyPath _knowledgeBasePropertyPath;
    private readonly PropertyPath _categoryPropertyPath;

    private bool _hasCredentials;
    /// <summary>
    /// Incremented on every HasCredentials assignment that acts, so only the most recent
    /// EnableUIAsync call may update the panel.
    /// </summary>
    private uint _credentialsGeneration = 0;
    /// <summary>
    /// Starts true so the first HasCredentials assignment always acts, even when it passes false
    /// and matches the initial _hasCredentials.
    /// </summary>
    private bool _forceCredentialsReevaluation = true;
    private QuickHelpFlatButton _versioningWarningButton;

    /// <summary>
    /// Maps a knowledge base sys id to its (category sys id, label) pairs; Item1 is the sys id and
    /// Item2 the label. It stays null until EnableUIAsync has loaded categories.
    /// </summary>
    private Dictionary<string, List<(string Item1, string Item2)>> _categories;

    public ServiceNowDestinationOptions()
    {
      InitializeComponent();
      // Runs after InitializeComponent, because the controls it relabels only exist once that
      // method has created them.
      InitLocalizedStrings();

      // Strips the five-character prefix from each control name, so "sync_attribute_ServiceNowUrl"
      // gives the path "attribute_ServiceNowUrl".
      int prefixLength = "sync_".Length;
      _serviceNowUrlPropertyPath = new DialogPropertyPath(sync_attribute_ServiceNowUrl.Name.Substring(prefixLength));
      _knowledgeBasePropertyPath = new DialogPropertyPath(sync_attribute_DefaultKnowledgeBase.Name.Substring(prefixLength));
      _categoryPropertyPath = new DialogPropertyPath(sync_attribute_ServiceNowDefaultCategory.Name.Substring(prefixLength));
    }

    public void InitLocalizedStrings()
    {
      groupBox1.Text = S._("Contoso Connect for ServiceNow®");
      label9.Text = S._("Workflow:");
      label8.Text = S._("Generate tags");
      label7.Text = S._("Generate keywords");
      label6.Text = S._("Default tags:");
      sync_attribute_PruneTags.Text = S._("Delete stale ServiceNow® tags");
      sync_attribute_ConceptsForTags.Text = S._("Use Flare concepts for ServiceNow® tags");
      sync_attribute_KeywordsForTags.Text = S._("Use Flare keywords for ServiceNow® tags");
      label3.Text = S._("Default knowledge base:");
      sync_attribute_PruneKeywords.Text = S._("Delete stale ServiceNow® keywords");
      mDefaultLabelsLbl.Text = S._("Default keywords:");
      sync_attribute_KeywordsForKeywords.Text = S._("Use Flare keywords for ServiceNow® keywords");
      sync_attribute_ConceptsForKeywords.Text = S._("Use Flare concepts for ServiceNow® keywords");
      label5.Text = S._("Content options:");
      mExclusionsLabel.Text = S._("Exclusions:");
      sync_attribute_UseVersioning.Text = "Use Versioning";
      sync_attribute_ServiceNowUrl.Text = S._("linkLabel1");
      label4.Text = S._("Structural options:");
      sync_attribute_TocDefinesCats.Text = S._("Use TOC to define categories");
      label1.Text = S._("Default category:");
      label2.Text = S._("URL:");
    }

    protected IDestinationDialog DestinationDialog => Dialog as IDestinationDialog;

    protected override void OnDialogInit(EventArgs e)
    {
      base.OnDialogInit(e);

      if (DestinationDialog != null)
      {
        // The handler only marks the flag; data is reloaded on the next HasCredentials assignment,
        // not here.
        DestinationDialog.CredentialsChanged += (object o, EventArgs _) => _forceCredentialsReevaluation = true;
      }

      // Clears the list before adding the three workflow states, so running initialisation again
      // does not duplicate entries.
      Dialog.ClearList(this.sync_attribute_WorkflowState);
      Dialog.AddList(this.sync_attribute_WorkflowState, "draft", S._("Draft"));
      Dialog.AddList(this.sync_attribute_WorkflowState, "review", S._("Review"));
      Dialog.AddList(this.sync_attribute_WorkflowState, "published", S._("Published"));

      Dialog.SetDefaultValue(sync_attribute_WorkflowState, "draft");

      this.sync_attribute_ServiceNowUrl.LinkClicked += (o, _) =>
      {
        // Only opens the link when its text parses as an http URL, so placeholder text is never
        // passed to Process.Start.
        if (o is LinkLabel link && new Url(link.Text).IsHttp)
        {
          Process.Start(link.Text);
        }
      };

      SetDefaultValue(this.sync_attribute_UseVersioning, false);
      SetDefaultValue(this.sync_attribute_ConceptsForKeywords, false);
      SetDefaultValue(this.sync_attribute_KeywordsForKeywords, true);
      SetDefaultValue(this.sync_attribute_DefaultKeywords, string.Empty);
      SetDefaultValue(this.sync_attribute_TocDefinesCats, true);
      // Comma-separated list of file names used as the default exclusions.
      SetDefaultValue(this.sync_attribute_Exclusions, "Default.htm,Default_CSH.htm,Search.htm");

      var keywordInsertionHelpButton = CreateQuickHelpButton(this.sync_attribute_KeywordsForKeywords, AnchorStyles.Right);
      keywordInsertionHelpButton.HelpText =
        S._(@"Only keywords without spaces can be inserted into the keyword table.");

      var conceptInsertionHelpButton = CreateQuickHelpButton(this.sync_attribute_ConceptsForKeywords, AnchorStyles.Right);
      conceptInsertionHelpButton.HelpText =
        S._(@"Only concepts without spaces can be inserted into the keyword table.");

      // Hidden until EnableUIAsync finds that versioning is unavailable; it then carries the
      // requirement checklist as its help text.
      _versioningWarningButton = Dialog.CreateQuickHelpButton(this.sync_attribute_UseVersioning, AnchorStyles.Right, null, QuickHelpIcon.Warning);
      _versioningWarningButton.Visible = false;
    }

    protected override void OnValidateInput(CancelEventArgs e)
    {
      // A hidden panel skips validation, so an unfilled knowledge base does not block the dialog
      // when this destination is not shown.
      if (!Visible) return;

      if (!ValidateNonEmpty(this.sync_attribute_DefaultKnowledgeBase, S._("Default knowledgebase")))
      {
        e.Cancel = true; return;
      }
      base.OnValidateInput(e);
    }

    /// <summary>
    /// Returns null after reporting any failure, and callers treat null as "disable the panel".
    /// Credentials and client id/secret are looked up by the host of ClickUrl.
    /// </summary>
    protected async Task<ServiceNowClient> AcquireServiceNowClientAsync()
    {
      ServiceNowClient client;
      var clickUri = new Url(this.ClickUrl);
      DestinationDialog.GetCredentials(clickUri.Host, out var username, out var password);
      string clientId = DomainClientSpecControl.GetClientID(clickUri);
      string clientSecret = DomainClientSpecControl.GetClientSecret(clickUri);
      client = new ServiceNowClient
      {
        Root = clickUri,
        ExecContext = Dialog.ExecContext
      };
      try
      {
        await client.InitAsync(clientId, clientSecret, password);
      }
      catch (ServiceNowUnexpectedResponseException)
      {
        Dialog.UA.ReportException(ServiceNowUnexpectedResponseException.DefaultMessage);
        return null;
      }
      catch (ServiceNowVersioningCheckException vce)
      {
        Dialog.UA.ReportException($"{ServiceNowVersioningCheckException.DefaultMessage}\n\n{vce.Message}");
        return null;
      }
      catch (ServiceNowUnscopedApiException)
      {
        Dialog.UA.ReportException($"{ServiceNowUnscopedApiException.DefaultMessage}");
        return null;
      }
      catch (Exception)
      {
        // Any other failure is split in two: an unreachable host is reported as a released
        // instance, while a reachable one is taken as bad credentials, which are cleared so the
        // user must enter new ones.
        if (!NetworkHelpers.IsHostAvailable(clickUri.Host))
          Dialog.UA.ReportException(S._("The ServiceNow® instance is unavailable, and appears to have been released."));
        else
        {
          DestinationDialog.ClearCredentials();
          Dialog.UA.ReportException(S._("Could not establish session, please supply new credentials."));
        }
        return null;
      }

      return client;
    }

    /// <summary>
    /// A request is obsolete when a newer generation has started, or when the control is disposed
    /// or has no window handle, so UI updates must be skipped.
    /// </summary>
    private bool IsRequestObsolete(uint requestGeneration)
    {
      return requestGeneration != _credentialsGeneration || IsDisposed || Disposing || !IsHandleCreated;
    }

    /// <summary>
    /// Marks both combo boxes as loading, and disableSync stays set during the fetch. The method
    /// then fetches and sorts the data, fills the knowledge-base list and selects saved or default
    /// values, checking the generation after each await.
    /// </summary>
    private async Task EnableUIAsync(uint generation)
    {
      ComboBox[] comboBoxes = {sync_attribute_DefaultKnowledgeBase, sync_attribute_ServiceNowDefaultCategory};
      foreach (var comboBox in comboBoxes)
      {
        Dialog.SetControlProperty(comboBox, ControlProperties.loading, true);
        Dialog.SetControlProperty(comboBox, ControlProperties.disableSync, true);
        comboBox.ShowLoadingIndicator();
      }

      // Updated before each fetch so the catch block can say which step failed.
      string currentStepError = String.Empty;
      List<KnowledgeBaseResponse> knowledgeBases;
      List<KnowledgeCategoryResponse> categories;

      try
      {
        var client = await AcquireServiceNowClientAsync();
        if (client == null)
        {
          // A failed client acquisition disables the panel only when this request is still
          // current; a stale one leaves the newer request's state alone.
          if (!IsRequestObsolete(generation))
          {
            Enabled = false;
          }
          return;
        }

        // When versioning is unavailable, the checkbox is disabled and the warning button shows
        // which setup requirements failed.
        if (client.VersioningAvailable)
        {
          sync_attribute_UseVersioning.Enabled = true;
          _versioningWarningButton.Visible = false;
        }
        else
        {
          sync_attribute_UseVersioning.Enabled = false;
          _versioningWarningButton.HelpText = GenerateVersioningStatusMessage(client.VersioningStatus);
          _versioningWarningButton.Visible = true;
        }

        // Enabled as soon as a session exists, before either list has been fetched.
        Enabled = true;

        currentStepError = S._("Failed to retrieve knowledgebases - specified account may have limited access rights, please contact your administrator.");
        knowledgeBases = await client.GetKnowledgeBasesAsync();

        if (IsRequestObsolete(generation))
        {
          return;
        }

        // Sorting by title here fixes the order in which AddList fills the knowledge-base combo
        // box.
        knowledgeBases.Sort((a, b) => a.Title.CompareTo(b.Title));

        currentStepError = S._("Failed to retrieve knowledge categories - specified account may have limited access rights, please contact your administrator.");
        categories = await client.GetKnowledgeCategoriesAsync();

        if (IsRequestObsolete(generation))
        {
          return;
        }

        // Categories are sorted by label before grouping, so each knowledge base's list in
        // _categories keeps label order.
        categories.Sort((a, b) => a.Label.CompareTo(b.Label));
        _categories = GroupCategories(categories);
      }
      catch (Exception e)
      {
        // Failures of a superseded request are dropped silently, with no prompt.
        if (IsRequestObsolete(generation))
        {
          return;
        }
        Enabled = false;
        string info;
        // HTTP failures show the status code and name, for example "... (403 Forbidden)"; other
        // errors append the exception message instead.
        if (e is HttpWebException httpWebEx && httpWebEx.ResponseMessage != null)
        {
          HttpStatusCode statusCode = httpWebEx.ResponseMessage.StatusCode;
          info = $"{currentStepError} ({(int)statusCode} {statusCode})";
        }
        else
        {
          info = $"{currentStepError}: {e.Message}";
        }

        Dialog.UA.Prompt(info, S._("Contoso Connect for ServiceNow®"));
        return;
      }
      finally
      {
        // This also runs on the early return paths; cleanup is skipped when the request is
        // obsolete, because a newer request owns the loading state or the control is gone.
        if (!IsRequestObsolete(generation))
        {
          foreach (var comboBox in comboBoxes)
          {
            comboBox.HideLoadingIndicator();
            Dialog.SetControlProperty(comboBox, ControlProperties.loading, false);
            Dialog.SetControlProperty(comboBox, ControlProperties.disableSync, false);
          }
        }
      }

      // Only reached on success, since every failure and staleness path above returns first.
      Dialog.ClearList(sync_attribute_DefaultKnowledgeBase);
      foreach (KnowledgeBaseResponse knowledgeBase in knowledgeBases)
      {
        Dialog.AddList(sync_attribute_DefaultKnowledgeBase, knowledgeBase.SysId, knowledgeBase.Title);
      }

      // The first knowledge base is offered as the fallback selection; null, for an empty list,
      // makes SelectSavedValues do nothing.
      SelectSavedValues(knowledgeBases.Count == 0 ? null : knowledgeBases[0].SysId);
    }

    /// <summary>
    /// If a saved knowledge base loads, its category list is rebuilt and the saved category
    /// restored, falling back to the empty category. Otherwise firstKnowledgeBase is selected and
    /// recorded through a KnowledgeBasePropertyChange, which also resets the category.
    /// </summary>
    private void SelectSavedValues(string firstKnowledgeBase)
    {
      // If no first KB, then don't do anything ... the ComboBox was not populated.
      if (firstKnowledgeBase == null) return;

      Operation setDefaultsOperation = null;

      Dialog.LoadControlValue(sync_attribute_DefaultKnowledgeBase);

      // A null string here is treated as "no saved knowledge base", which sends control to the
      // fallback branch.
      string selectedKbSysId = Dialog.GetControlString(sync_attribute_DefaultKnowledgeBase);
      if (selectedKbSysId != null)
      {
        Dialog.ClearList(sync_attribute_ServiceNowDefaultCategory);
        // The "(empty)" entry with value "" always comes first, so an empty category can be
        // selected whatever the knowledge base has.
        Dialog.AddList(sync_attribute_ServiceNowDefaultCategory, String.Empty, S._("(empty)"));
        if (_categories.TryGetValue(selectedKbSysId, out var categories))
        {
          foreach (var (sysId, label) in categories)
          {
            Dialog.AddList(sync_attribute_ServiceNowDefaultCategory, sysId, label);
          }
        }
        Dialog.LoadControlValue(sync_attribute_ServiceNowDefaultCategory);
        // A null control value after loading means the saved category is not in this knowledge
        // base's list, so "" is selected under the defaults operation.
        if (Dialog.GetControl(sync_attribute_ServiceNowDefaultCategory) == null)
        {
          setDefaultsOperation = Dialog.PropertiesDialog.OperationOriginator.StartOperation(SelectDefaultsOperationName);
          Dialog.SetControl(sync_attribute_ServiceNowDefaultCategory, string.Empty);
          RunOperation(sync_attribute_ServiceNowDefaultCategory);
        }
      }
      else
      {
        setDefaultsOperation = Dialog.PropertiesDialog.OperationOriginator.StartOperation(SelectDefaultsOperationName);
        // The combo box is set before the change is built, because KnowledgeBasePropertyChange
        // reads its "after" value from the combo box in its constructor.
        Dialog.SetControl(sync_attribute_DefaultKnowledgeBase, firstKnowledgeBase);
        setDefaultsOperation.AddChange(new KnowledgeBasePropertyChange(
          Dialog,
          sync_attribute_DefaultKnowledgeBase,
          _knowledgeBasePropertyPath,
          sync_attribute_ServiceNowDefaultCategory,
          _categoryPropertyPath,
          _categories));
      }

      // Null-conditional because the branch where the saved category loads correctly starts no
      // operation.
      setDefaultsOperation?.Run();
    }

    private void sync_attribute_DefaultKnowledgeBase_SelectedValueChanged(object sender, EventArgs e)
    {
      // Ignores selection changes made by code (InSetControl nonzero on this or the root dialog)
      // and changes while disabled, so filling lists and running Do/Undo do not record new
      // operations.
      if (Dialog.InSetControl != 0 || Dialog.RootDialog.InSetControl != 0 || !sync_attribute_DefaultKnowledgeBase.Enabled)
      {
        return;
      }

      var currentKbId = Dialog.PropertiesDialog.PropertyBag[_knowledgeBasePropertyPath] as string;

      var newKbId = Dialog.GetControlString(sync_attribute_DefaultKnowledgeBase);

      // Picking the knowledge base that is already stored records nothing, which avoids an undo
      // entry that changes nothing.
      if (currentKbId == newKbId)
      {
        return;
      }

      var operation = Dialog.PropertiesDialog.OperationOriginator.StartOperation("Set Default Knowledge Base");

      operation.AddChange(new KnowledgeBasePropertyChange(
        Dialog,
        sync_attribute_DefaultKnowledgeBase,
        _knowledgeBasePropertyPath,
        sync_attribute_ServiceNowDefaultCategory,
        _categoryPropertyPath,
        _categories));

      operation.Run();
    }

    /// <summary>
    /// Builds the help text for the versioning warning button: a fixed heading, then one checked or
    /// crossed line per setup requirement.
    /// </summary>
    private static string GenerateVersioningStatusMessage(VersioningStatus status)
    {
      string GetMark(bool success)
      {
        return success ? "✓ " : "✗ ";
      }

      var builder = new StringBuilder();
      builder.AppendLine(
        "Versioning cannot be used until the custom endpoint \"Contoso Connect API\" is properly configured and the article versioning plugin is active.");
      builder.AppendLine();
      builder.AppendLine("Setup Requirements:");
      // Each mark relies on the VersioningStatus values being ordered from earliest failure to
      // success. A status greater than a failure value means that requirement passed. With
      // EndpointInvalidState, the first two lines get ✓ and the rest get ✗.
      builder.Append(GetMark(status > VersioningStatus.EndpointRegistryUnavailable));
      builder.AppendLine("Endpoint registry (table 'sys_ws_definition') is accessible.");
      builder.Append(GetMark(status > VersioningStatus.EndpointNotRegistered));
      builder.AppendLine("Endpoint is available.");
      builder.Append(GetMark(status > VersioningStatus.EndpointInvalidState));
      builder.AppendLine("Endpoint responds correctly to test requests.");
      builder.Append(GetMark(status > VersioningStatus.PluginInactive));
      builder.AppendLine("Knowledge Management Advanced plugin is installed.");
      builder.Append(GetMark(status > VersioningStatus.FeatureDisabled));
      builder.AppendLine("Article versioning feature is enabled.");
      builder.AppendLine();
      builder.Append("Please contact your ServiceNow administrator.");

      return builder.ToString();
    }

    /// <summary>
    /// Assigns each category to a knowledge base by walking parent links: first it indexes the
    /// children of each category, then it seeds the roots whose parent is a knowledge base and
    /// spreads that knowledge base down to their descendants. Example: A under base K, B under A, C
    /// under B gives {K: [A, B, C]}. Categories whose chain never reaches a knowledge base are left
    /// out.
    /// </summary>
    private static Dictionary<string, List<(string Item1, string Item2)>> GroupCategories(List<KnowledgeCategoryResponse> all)
    {
      var kbby = new Dictionary<string, string>();

      var bycat = new Dictionary<string, List<string>>();
      foreach (var c in all)
      {
        // Records only category-to-category links with a non-empty parent id; root categories are
        // handled in the next loop.
        if (c.ParentTable != "kb_category" || string.IsNullOrEmpty(c.ParentId.Value))
        {
          continue;
        }
        if (!bycat.TryGetValue(c.ParentId.Value, out var list))
        {
          bycat[c.ParentId.Value] = list = new List<string>();
        }
        list.Add(c.SysId);
      }

      var queue = new List<string>();
      foreach (var c in all)
      {
        if (c.ParentTable != "kb_knowledge_base" || string.IsNullOrEmpty(c.ParentId.Value))
        {
          continue;
        }
        kbby[c.SysId] = c.ParentId.Value;
        queue.Add(c.SysId);
      }

      // The list grows while it is read, so this index loop works as a breadth-first queue without
      // dequeuing.
      for (var i = 0; i < queue.Count; i++)
      {
        var catId = queue[i];
        var kbId = kbby[catId];
        if (!bycat.TryGetValue(catId, out var children))
        {
          continue;
        }
        foreach (var childId in children)
        {
          // A category that already has a knowledge base is not visited again, which also stops
          // the walk if parent links form a cycle.
          if (kbby.ContainsKey(childId))
          {
            continue;
          }
          kbby[childId] = kbId;
          queue.Add(childId);
        }
      }
      var hitsKb = new Dictionary<string, List<(string Item1, string Item2)>>();
      // Iterates the input again, rather than the queue, so each knowledge base's list keeps the
      // label order from the caller's sort instead of walk order.
      foreach (var c in all)
      {
        if (!kbby.TryGetValue(c.SysId, out var kbId))
        {
          continue;
        }
        if (!hitsKb.TryGetValue(kbId, out var list))
        {
          hitsKb[kbId] = list = new List<(string Item1, string Item2)>();
        }
        list.Add((c.SysId, c.Label));
      }

      return hitsKb;
    }

    /// <summary>
    /// Creates and positions the controls; the sync_attribute_ names are what the constructor turns
    /// into property paths.
    /// </summary>
    private void InitializeComponent()
    {
      groupBox1 = new System.Windows.Forms.GroupBox();
      this.sync_attribute_WorkflowState = new System.Windows.Forms.ComboBox();
      this.label9 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.sync_attribute_DefaultTags = new System.Windows.Forms.TextBox();
      this.sync_attribute_PruneTags = new System.Windows.Forms.CheckBox();
      this.sync_attribute_ConceptsForTags = new System.Windows.Forms.CheckBox();
      this.sync_attribute_KeywordsForTags = new System.Windows.Forms.CheckBox();
      this.sync_attribute_DefaultKnowledgeBase = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.sync_attribute_PruneKeywords = new System.Windows.Forms.CheckBox();
      this.mDefaultLabelsLbl = new System.Windows.Forms.Label();
      this.sync_attribute_KeywordsForKeywords = new System.Windows.Forms.CheckBox();
      this.sync_attribute_ConceptsForKeywords = new System.Windows.Forms.CheckBox();
      this.sync_attribute_DefaultKeywords = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.mExclusionsLabel = new System.Windows.Forms.Label();
      this.sync_attribute_Exclusions = new System.Windows.Forms.TextBox();
      this.sync_attribute_UseVersioning = new System.Windows.Forms.CheckBox();
      this.sync_attribute_ServiceNowUrl = new System.Windows.Forms.LinkLabel();
      this.label4 = new System.Windows.Forms.Label();
      this.sync_attribute_TocDefinesCats = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.sync_attribute_ServiceNowDefaultCategory = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // groupBox1
      //
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                    | System.Windows.Forms.AnchorStyles.Left)
                                                                   | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.sync_attribute_WorkflowState);
      this.groupBox1.Controls.Add(this.label9);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.sync_attribute_DefaultTags);
      this.groupBox1.Controls.Add(this.sync_attribute_PruneTags);
      this.groupBox1.Controls.Add(this.sync_attribute_ConceptsForTags);
      this.groupBox1.Controls.Add(this.sync_attribute_KeywordsForTags);
      this.groupBox1.Controls.Add(this.sync_attribute_DefaultKnowledgeBase);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.sync_attribute_PruneKeywords);
      this.groupBox1.Controls.Add(this.mDefaultLabelsLbl);
      this.groupBox1.Controls.Add(this.sync_attribute_KeywordsForKeywords);
      this.groupBox1.Controls.Add(this.sync_attribute_ConceptsForKeywords);
      this.groupBox1.Controls.Add(this.sync_attribute_DefaultKeywords);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.mExclusionsLabel);
      this.groupBox1.Controls.Add(this.sync_attribute_Exclusions);
      this.groupBox1.Controls.Add(this.sync_attribute_UseVersioning);
      this.groupBox1.Controls.Add(this.sync_attribute_ServiceNowUrl);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.sync_attribute_TocDefinesCats);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.sync_attribute_ServiceNowDefaultCategory);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Location = new System.Drawing.Point(0, 4);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(568, 411);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Contoso Connect for ServiceNow®";
      //
      // sync_attribute_WorkflowState
      //
      this.sync_attribute_WorkflowState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.sync_attribute_WorkflowState.FormattingEnabled = true;
      this.sync_attribute_WorkflowState.Location = new System.Drawing.Point(96, 246);
      this.sync_attribute_WorkflowState.Name = "sync_attribute_WorkflowState";
      this.sync_attribute_WorkflowState.Size = new System.Drawing.Size(226, 21);
      this.sync_attribute_WorkflowState.TabIndex = 13;
      //
      // label9
      //
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(24, 249);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(55, 13);
      this.label9.TabIndex = 12;
      this.label9.Text = "Workflow:";
      //
      // label8
      //
      this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                 | System.Windows.Forms.AnchorStyles.Right)));
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(331, 269);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(74, 13);
      this.label8.TabIndex = 20;
      this.label8.Text = "Generate tags";
      //
      // label7
      //
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(24, 269);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(99, 13);
      this.label7.TabIndex = 14;
      this.label7.Text = "Generate keywords";
      //
      // label6
      //
      this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                 | System.Windows.Forms.AnchorStyles.Right)));
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(341, 358);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(67, 13);
      this.label6.TabIndex = 24;
      this.label6.Text = "Default tags:";
      //
      // sync_attribute_DefaultTags
      //
      this.sync_attribute_DefaultTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                      | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_DefaultTags.Location = new System.Drawing.Point(344, 374);
      this.sync_attribute_DefaultTags.Name = "sync_attribute_DefaultTags";
      this.sync_attribute_DefaultTags.Size = new System.Drawing.Size(218, 20);
      this.sync_attribute_DefaultTags.TabIndex = 25;
      //
      // sync_attribute_PruneTags
      //
      this.sync_attribute_PruneTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                   | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_PruneTags.AutoSize = true;
      this.sync_attribute_PruneTags.Location = new System.Drawing.Point(344, 336);
      this.sync_attribute_PruneTags.Name = "sync_attribute_PruneTags";
      this.sync_attribute_PruneTags.Size = new System.Drawing.Size(166, 17);
      this.sync_attribute_PruneTags.TabIndex = 23;
      this.sync_attribute_PruneTags.Text = "Delete stale ServiceNow® tags";
      this.sync_attribute_PruneTags.UseVisualStyleBackColor = true;
      //
      // sync_attribute_ConceptsForTags
      //
      this.sync_attribute_ConceptsForTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                          | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_ConceptsForTags.AutoSize = true;
      this.sync_attribute_ConceptsForTags.Location = new System.Drawing.Point(344, 313);
      this.sync_attribute_ConceptsForTags.Name = "sync_attribute_ConceptsForTags";
      this.sync_attribute_ConceptsForTags.Size = new System.Drawing.Size(217, 17);
      this.sync_attribute_ConceptsForTags.TabIndex = 22;
      this.sync_attribute_ConceptsForTags.Text = "Use Flare concepts for ServiceNow® tags";
      this.sync_attribute_ConceptsForTags.UseVisualStyleBackColor = true;
      //
      // sync_attribute_KeywordsForTags
      //
      this.sync_attribute_KeywordsForTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                          | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_KeywordsForTags.AutoSize = true;
      this.sync_attribute_KeywordsForTags.Location = new System.Drawing.Point(344, 290);
      this.sync_attribute_KeywordsForTags.Name = "sync_attribute_KeywordsForTags";
      this.sync_attribute_KeywordsForTags.Size = new System.Drawing.Size(218, 17);
      this.sync_attribute_KeywordsForTags.TabIndex = 21;
      this.sync_attribute_KeywordsForTags.Text = "Use Flare keywords for ServiceNow® tags";
      this.sync_attribute_KeywordsForTags.UseVisualStyleBackColor = true;
      //
      // sync_attribute_DefaultKnowledgeBase
      //
      this.sync_attribute_DefaultKnowledgeBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                                | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_DefaultKnowledgeBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.sync_attribute_DefaultKnowledgeBase.FormattingEnabled = true;
      this.sync_attribute_DefaultKnowledgeBase.Location = new System.Drawing.Point(27, 122);
      this.sync_attribute_DefaultKnowledgeBase.Name = "sync_attribute_DefaultKnowledgeBase";
      this.sync_attribute_DefaultKnowledgeBase.Size = new System.Drawing.Size(535, 21);
      this.sync_attribute_DefaultKnowledgeBase.TabIndex = 6;
      this.sync_attribute_DefaultKnowledgeBase.SelectedValueChanged += new System.EventHandler(this.sync_attribute_DefaultKnowledgeBase_SelectedValueChanged);
      //
      // label3
      //
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(23, 105);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(125, 13);
      this.label3.TabIndex = 5;
      this.label3.Text = "Default knowledge base:";
      //
      // sync_attribute_PruneKeywords
      //
      this.sync_attribute_PruneKeywords.AutoSize = true;
      this.sync_attribute_PruneKeywords.Location = new System.Drawing.Point(36, 336);
      this.sync_attribute_PruneKeywords.Name = "sync_attribute_PruneKeywords";
      this.sync_attribute_PruneKeywords.Size = new System.Drawing.Size(191, 17);
      this.sync_attribute_PruneKeywords.TabIndex = 17;
      this.sync_attribute_PruneKeywords.Text = "Delete stale ServiceNow® keywords";
      this.sync_attribute_PruneKeywords.UseVisualStyleBackColor = true;
      //
      // mDefaultLabelsLbl
      //
      this.mDefaultLabelsLbl.AutoSize = true;
      this.mDefaultLabelsLbl.Location = new System.Drawing.Point(33, 358);
      this.mDefaultLabelsLbl.Name = "mDefaultLabelsLbl";
      this.mDefaultLabelsLbl.Size = new System.Drawing.Size(92, 13);
      this.mDefaultLabelsLbl.TabIndex = 18;
      this.mDefaultLabelsLbl.Text = "Default keywords:";
      //
      // sync_attribute_KeywordsForKeywords
      //
      this.sync_attribute_KeywordsForKeywords.AutoSize = true;
      this.sync_attribute_KeywordsForKeywords.Location = new System.Drawing.Point(36, 290);
      this.sync_attribute_KeywordsForKeywords.Name = "sync_attribute_KeywordsForKeywords";
      this.sync_attribute_KeywordsForKeywords.Size = new System.Drawing.Size(243, 17);
      this.sync_attribute_KeywordsForKeywords.TabIndex = 15;
      this.sync_attribute_KeywordsForKeywords.Text = "Use Flare keywords for ServiceNow® keywords";
      this.sync_attribute_KeywordsForKeywords.UseVisualStyleBackColor = true;
      //
      // sync_attribute_ConceptsForKeywords
      //
      this.sync_attribute_ConceptsForKeywords.AutoSize = true;
      this.sync_attribute_ConceptsForKeywords.Location = new System.Drawing.Point(36, 313);
      this.sync_attribute_ConceptsForKeywords.Name = "sync_attribute_ConceptsForKeywords";
      this.sync_attribute_ConceptsForKeywords.Size = new System.Drawing.Size(242, 17);
      this.sync_attribute_ConceptsForKeywords.TabIndex = 16;
      this.sync_attribute_ConceptsForKeywords.Text = "Use Flare concepts for ServiceNow® keywords";
      this.sync_attribute_ConceptsForKeywords.UseVisualStyleBackColor = true;
      //
      // sync_attribute_DefaultKeywords
      //
      this.sync_attribute_DefaultKeywords.Location = new System.Drawing.Point(36, 374);
      this.sync_attribute_DefaultKeywords.Name = "sync_attribute_DefaultKeywords";
      this.sync_attribute_DefaultKeywords.Size = new System.Drawing.Size(286, 20);
      this.sync_attribute_DefaultKeywords.TabIndex = 19;
      //
      // label5
      //
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(6, 231);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(84, 13);
      this.label5.TabIndex = 11;
      this.label5.Text = "Content options:";
      //
      // mExclusionsLabel
      //
      this.mExclusionsLabel.AutoSize = true;
      this.mExclusionsLabel.Location = new System.Drawing.Point(24, 188);
      this.mExclusionsLabel.Name = "mExclusionsLabel";
      this.mExclusionsLabel.Size = new System.Drawing.Size(60, 13);
      this.mExclusionsLabel.TabIndex = 9;
      this.mExclusionsLabel.Text = "Exclusions:";
      //
      // sync_attribute_Exclusions
      //
      this.sync_attribute_Exclusions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                    | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_Exclusions.Location = new System.Drawing.Point(27, 206);
      this.sync_attribute_Exclusions.Name = "sync_attribute_Exclusions";
      this.sync_attribute_Exclusions.Size = new System.Drawing.Size(535, 20);
      this.sync_attribute_Exclusions.TabIndex = 10;
      //
      // sync_attribute_UseVersioning
      //
      this.sync_attribute_UseVersioning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                       | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_UseVersioning.AutoSize = true;
      this.sync_attribute_UseVersioning.Location = new System.Drawing.Point(8, 43);
      this.sync_attribute_UseVersioning.Name = "sync_attribute_UseVersioning";
      this.sync_attribute_UseVersioning.Size = new System.Drawing.Size(166, 17);
      this.sync_attribute_UseVersioning.TabIndex = 2;
      this.sync_attribute_UseVersioning.Text = "Use versioning";
      this.sync_attribute_UseVersioning.UseVisualStyleBackColor = true;
      //
      // sync_attribute_ServiceNowUrl
      //
      this.sync_attribute_ServiceNowUrl.AutoSize = true;
      this.sync_attribute_ServiceNowUrl.Location = new System.Drawing.Point(105, 21);
      this.sync_attribute_ServiceNowUrl.MaximumSize = new System.Drawing.Size(500, 0);
      this.sync_attribute_ServiceNowUrl.Name = "sync_attribute_ServiceNowUrl";
      this.sync_attribute_ServiceNowUrl.Size = new System.Drawing.Size(55, 13);
      this.sync_attribute_ServiceNowUrl.TabIndex = 1;
      this.sync_attribute_ServiceNowUrl.TabStop = true;
      this.sync_attribute_ServiceNowUrl.Text = "linkLabel1";
      //
      // label4
      //
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 66);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(92, 13);
      this.label4.TabIndex = 3;
      this.label4.Text = "Structural options:";
      //
      // sync_attribute_TocDefinesCats
      //
      this.sync_attribute_TocDefinesCats.AutoSize = true;
      this.sync_attribute_TocDefinesCats.Location = new System.Drawing.Point(26, 85);
      this.sync_attribute_TocDefinesCats.Name = "sync_attribute_TocDefinesCats";
      this.sync_attribute_TocDefinesCats.Size = new System.Drawing.Size(166, 17);
      this.sync_attribute_TocDefinesCats.TabIndex = 4;
      this.sync_attribute_TocDefinesCats.Text = "Use TOC to define categories";
      this.sync_attribute_TocDefinesCats.UseVisualStyleBackColor = true;
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(23, 146);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(88, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Default category:";
      //
      // sync_attribute_ServiceNowDefaultCategory
      //
      this.sync_attribute_ServiceNowDefaultCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                                    | System.Windows.Forms.AnchorStyles.Right)));
      this.sync_attribute_ServiceNowDefaultCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.sync_attribute_ServiceNowDefaultCategory.FormattingEnabled = true;
      this.sync_attribute_ServiceNowDefaultCategory.Location = new System.Drawing.Point(27, 164);
      this.sync_attribute_ServiceNowDefaultCategory.Name = "sync_attribute_ServiceNowDefaultCategory";
      this.sync_attribute_ServiceNowDefaultCategory.Size = new System.Drawing.Size(535, 21);
      this.sync_attribute_ServiceNowDefaultCategory.TabIndex = 8;
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 21);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 13);
      this.label2.TabIndex = 0;
      this.label2.Text = "URL:";
      //
      // ServiceNowDestinationOptions
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.groupBox1);
      this.MinimumSize = new System.Drawing.Size(575, 394);
      this.Name = "ServiceNowDestinationOptions";
      this.Size = new System.Drawing.Size(575, 418);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }
    /// <summary>
    /// Disposes the component container when present, then defers to the base panel.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing  && (components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.LinkLabel sync_attribute_ServiceNowUrl;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox sync_attribute_TocDefinesCats;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox sync_attribute_ServiceNowDefaultCategory;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label mExclusionsLabel;
    private System.Windows.Forms.TextBox sync_attribute_Exclusions;
    private System.Windows.Forms.CheckBox sync_attribute_UseVersioning;
    private System.Windows.Forms.CheckBox sync_attribute_PruneKeywords;
    private System.Windows.Forms.Label mDefaultLabelsLbl;
    private System.Windows.Forms.CheckBox sync_attribute_KeywordsForKeywords;
    private System.Windows.Forms.CheckBox sync_attribute_ConceptsForKeywords;
    private System.Windows.Forms.TextBox sync_attribute_DefaultKeywords;
    private System.Windows.Forms.ComboBox sync_attribute_DefaultKnowledgeBase;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox sync_attribute_ConceptsForTags;
    private System.Windows.Forms.CheckBox sync_attribute_KeywordsForTags;
    private System.Windows.Forms.CheckBox sync_attribute_PruneTags;
    private System.Windows.Forms.TextBox sync_attribute_DefaultTags;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.ComboBox sync_attribute_WorkflowState;
    private System.Windows.Forms.Label label9;
    #endregion

    #region UI change operations
    /// <summary>
    /// An undoable change of knowledge base that also swaps the category list. The constructor
    /// snapshots the stored knowledge base, the stored category and both category lists; Do and
    /// Undo only replay those snapshots.
    /// </summary>
    private class KnowledgeBasePropertyChange : Change
    {
      private readonly IPropertyHolder _propertyHolder;
      private readonly Dialog _dialog;
      private readonly PropertyPath _knowledgeBasePath;
      private readonly String _knowledgeBaseBefore;
      private readonly String _knowledgeBaseAfter;
      private readonly List<(string Item1, string Item2)> _categoriesBefore;
      private readonly List<(string Item1, string Item2)> _categoriesAfter;
      private readonly ComboBox _categoryComboBox;
      private readonly PropertyPath _categoryPath;
      private readonly String _categoryBefore;
      public KnowledgeBasePropertyChange(
        Dialog dialog,
        ComboBox knowledgeBaseComboBox,
        PropertyPath knowledgeBasePropertyPath,
        ComboBox categoryComboBox,
        PropertyPath categoryPropertyPath,
        Dictionary<string, List<(string Item1, string Item2)>> categories)
      {
        _dialog = dialog;
        // All reads and writes go through the root dialog's selection property holder, not through
        // the controls.
        _propertyHolder = _dialog.RootDialog.OperationOriginator.SelectionAsPropertyHolder;
        _knowledgeBasePath = knowledgeBasePropertyPath;
        _knowledgeBaseBefore = _propertyHolder.TryGetProperty(_knowledgeBasePath) as string;
        if(_knowledgeBaseBefore != null && categories != null)
        {
          // A knowledge base with no entry in the map, or a null map, leaves the list null, so
          // only "(empty)" is offered.
          categories.TryGetValue(_knowledgeBaseBefore, out _categoriesBefore);
        }
        _knowledgeBaseAfter = _dialog.GetControlString(knowledgeBaseComboBox);
        if(_knowledgeBaseAfter != null && categories != null)
        {
          categories.TryGetValue(_knowledgeBaseAfter, out _categoriesAfter);
        }
        _categoryComboBox = categoryComboBox;
        _categoryPath = categoryPropertyPath;
        _categoryBefore = _propertyHolder.TryGetProperty(_categoryPath) as string;
      }

      public override void Do()
      {
        try
        {
          // Raising InSetControl makes the selection handler ignore the list rebuild and property
          // writes; the finally block restores it even if a write throws.
          ++_dialog.InSetControl;
          // Set the Knowledge Base Id property first
          _propertyHolder.SetProperty(_knowledgeBasePath, _knowledgeBaseAfter);

          _dialog.ClearList(_categoryComboBox);
          _dialog.AddList(_categoryComboBox, String.Empty, S._("(empty)"));
          if (_categoriesAfter != null)
          {
            foreach(var (sysId, label) in _categoriesAfter)
            {
              _dialog.AddList(_categoryComboBox, sysId, label);
            }
          }

          // Remove categories from different KB ("" is always valid).
          _propertyHolder.SetProperty(_categoryPath, string.Empty);
        }
        finally
        {
          --_dialog.InSetControl;
        }
      }

      public override void Undo()
      {
        try
        {
          ++_dialog.InSetControl;
          _propertyHolder.SetProperty(_knowledgeBasePath, _knowledgeBaseBefore);

          _dialog.ClearList(_categoryComboBox);
          _dialog.AddList(_categoryComboBox, String.Empty, S._("(empty)"));
          if (_categoriesBefore != null)
          {
            foreach (var (sysId, label) in _categoriesBefore)
            {
              _dialog.AddList(_categoryComboBox, sysId, label);
            }
          }

          // The saved category is restored only after its list is rebuilt, so the value is present
          // among the items.
          _propertyHolder.SetProperty(_categoryPath, _categoryBefore);
        }
        finally
        {
          --_dialog.InSetControl;
        }
      }
    }

    /// <summary>
    /// An undoable change of the instance URL; both Do and Undo set the force flag so the next
    /// HasCredentials assignment reloads data for whichever instance is current.
    /// </summary>
    private class UrlPropertyChange : Change
    {
      private readonly ServiceNowDestinationOptions _options;
      private readonly IPropertyHolder _propertyHolder;
      private readonly PropertyPath _propertyPath;
      private readonly string _currentValue;
      private readonly string _nextValue;


      public UrlPropertyChange(ServiceNowDestinationOptions options, PropertyPath propertyPath, string nextValue)
      {
        _options = options;
        _propertyHolder = options.Dialog.RootDialog.OperationOriginator.SelectionAsPropertyHolder;
        _propertyPath = propertyPath;
        // The previous value is captured at construction, so Undo restores the URL stored before
        // this operation ran.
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
    #endregion
    #region Credential fields
    /// <summary>
    /// Returns early when the value is unchanged and no reload is forced. Otherwise it starts a new
    /// generation, which makes any running fetch obsolete; true starts an async reload without
    /// awaiting it, and false disables the panel. Example: after a URL change, passing true again
    /// starts generation 2, and a generation 1 fetch stops at its next check.
    /// </summary>
    public bool HasCredentials
    {
      set
      {
        if (value == _hasCredentials && !_forceCredentialsReevaluation)
        {
          return;
        }

        _hasCredentials = value;
        _forceCredentialsReevaluation = false;
        uint generation = ++_credentialsGeneration;
        if (_hasCredentials)
        {
          _ = EnableUIAsync(generation);
        }
        else
        {
          Enabled = false;
        }
      }
    }

    public string ClickUrl
    {
      get
      {
        // The getter reads the link label's displayed text, which AcquireServiceNowClientAsync
        // uses as the instance root.
        return this.sync_attribute_ServiceNowUrl.Text;
      }
      set
      {
        // The setter does not touch the label; it records a UrlPropertyChange under its own
        // operation, so the change can be undone and forces a credentials reevaluation.
        var operation = Dialog.PropertiesDialog.OperationOriginator.StartOperation("Set ServiceNow Url");
        operation.AddChange(new UrlPropertyChange(
          this,
          _serviceNowUrlPropertyPath,
          value));
        operation.Run();
      }
    }
    #endregion
  }
}
