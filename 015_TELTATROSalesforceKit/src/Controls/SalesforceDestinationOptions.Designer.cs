namespace TELTATRO.SalesforceKit.Controls
{
  partial class SalesforceDestinationOptions
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox SalesforceGroup;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.ComboBox mArticleType;
    private System.Windows.Forms.Button mCategorySelectionButton;
    private System.Windows.Forms.Button mSelectChannelsButton;
    private System.Windows.Forms.TextBox mCategoriesEdit;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label mChannelsLabel;
    private System.Windows.Forms.TextBox mChannelsEdit;
    private System.Windows.Forms.ComboBox mArticleSummaryDropDown;
    private System.Windows.Forms.CheckBox mIncludeImagesCheckBox;
    private System.Windows.Forms.Label mArticleSummaryLabel;
    private System.Windows.Forms.Label mExclusionsLabel;
    private System.Windows.Forms.TextBox mExclusionsEdit;
    private System.Windows.Forms.Button mExclusionsButton;
    private System.Windows.Forms.Label mPublishOptionsLabel;
    private System.Windows.Forms.CheckBox mPublishAfterUploadCheckBox;
    private System.Windows.Forms.CheckBox mOptimizeUploadCheckBox;
    private System.Windows.Forms.CheckBox mGenerateLightningLinks;
    private System.Windows.Forms.ComboBox mRecordTypes;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox mRichTextFields;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label mCategoryMappingTypeLabel;
    private System.Windows.Forms.CheckBox mPruneCategoriesMappingCheckBox;
    private System.Windows.Forms.ComboBox mCategoryMappingTypeDropDown;
    private System.Windows.Forms.Label mUrlNamingLabel;
    private System.Windows.Forms.ComboBox mUrlNamingDropDown;
    private System.Windows.Forms.TextBox mPreviewBox;
    private System.Windows.Forms.Label mPreviewUrlLabel;
    private System.Windows.Forms.TextBox mUrlNameAffixEdit;
    private System.Windows.Forms.Label mCharactersLabel;
    private System.Windows.Forms.Panel mUrlNamingOptionsPanel;
    private System.Windows.Forms.Panel mAffixPanel;
    private System.Windows.Forms.ComboBox mAssetLibraries;
    private System.Windows.Forms.Label mAssetLibraryLabel;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SalesforceGroup = new System.Windows.Forms.GroupBox();
      this.mAssetLibraries = new System.Windows.Forms.ComboBox();
      this.mAssetLibraryLabel = new System.Windows.Forms.Label();
      this.mUrlNamingOptionsPanel = new System.Windows.Forms.Panel();
      this.mAffixPanel = new System.Windows.Forms.Panel();
      this.mCharactersLabel = new System.Windows.Forms.Label();
      this.mUrlNameAffixEdit = new System.Windows.Forms.TextBox();
      this.mUrlNamingLabel = new System.Windows.Forms.Label();
      this.mUrlNamingDropDown = new System.Windows.Forms.ComboBox();
      this.mCategoryMappingTypeDropDown = new System.Windows.Forms.ComboBox();
      this.mPruneCategoriesMappingCheckBox = new System.Windows.Forms.CheckBox();
      this.mCategoryMappingTypeLabel = new System.Windows.Forms.Label();
      this.mPreviewBox = new System.Windows.Forms.TextBox();
      this.mPreviewUrlLabel = new System.Windows.Forms.Label();
      this.mRichTextFields = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.mRecordTypes = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.mGenerateLightningLinks = new System.Windows.Forms.CheckBox();
      this.mOptimizeUploadCheckBox = new System.Windows.Forms.CheckBox();
      this.mArticleSummaryLabel = new System.Windows.Forms.Label();
      this.mPublishAfterUploadCheckBox = new System.Windows.Forms.CheckBox();
      this.mArticleSummaryDropDown = new System.Windows.Forms.ComboBox();
      this.label17 = new System.Windows.Forms.Label();
      this.mIncludeImagesCheckBox = new System.Windows.Forms.CheckBox();
      this.mPublishOptionsLabel = new System.Windows.Forms.Label();
      this.mCategorySelectionButton = new System.Windows.Forms.Button();
      this.mArticleType = new System.Windows.Forms.ComboBox();
      this.mExclusionsButton = new System.Windows.Forms.Button();
      this.mExclusionsEdit = new System.Windows.Forms.TextBox();
      this.mExclusionsLabel = new System.Windows.Forms.Label();
      this.mCategoriesEdit = new System.Windows.Forms.TextBox();
      this.mSelectChannelsButton = new System.Windows.Forms.Button();
      this.label18 = new System.Windows.Forms.Label();
      this.mChannelsLabel = new System.Windows.Forms.Label();
      this.mChannelsEdit = new System.Windows.Forms.TextBox();
      this.SalesforceGroup.SuspendLayout();
      this.mUrlNamingOptionsPanel.SuspendLayout();
      this.mAffixPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // SalesforceGroup
      // 
      this.SalesforceGroup.Controls.Add(this.mAssetLibraries);
      this.SalesforceGroup.Controls.Add(this.mAssetLibraryLabel);
      this.SalesforceGroup.Controls.Add(this.mUrlNamingOptionsPanel);
      this.SalesforceGroup.Controls.Add(this.mUrlNamingLabel);
      this.SalesforceGroup.Controls.Add(this.mUrlNamingDropDown);
      this.SalesforceGroup.Controls.Add(this.mCategoryMappingTypeDropDown);
      this.SalesforceGroup.Controls.Add(this.mPruneCategoriesMappingCheckBox);
      this.SalesforceGroup.Controls.Add(this.mCategoryMappingTypeLabel);
      this.SalesforceGroup.Controls.Add(this.mPreviewBox);
      this.SalesforceGroup.Controls.Add(this.mPreviewUrlLabel);
      this.SalesforceGroup.Controls.Add(this.mRichTextFields);
      this.SalesforceGroup.Controls.Add(this.label3);
      this.SalesforceGroup.Controls.Add(this.mRecordTypes);
      this.SalesforceGroup.Controls.Add(this.label2);
      this.SalesforceGroup.Controls.Add(this.mGenerateLightningLinks);
      this.SalesforceGroup.Controls.Add(this.mOptimizeUploadCheckBox);
      this.SalesforceGroup.Controls.Add(this.mArticleSummaryLabel);
      this.SalesforceGroup.Controls.Add(this.mPublishAfterUploadCheckBox);
      this.SalesforceGroup.Controls.Add(this.mArticleSummaryDropDown);
      this.SalesforceGroup.Controls.Add(this.label17);
      this.SalesforceGroup.Controls.Add(this.mIncludeImagesCheckBox);
      this.SalesforceGroup.Controls.Add(this.mPublishOptionsLabel);
      this.SalesforceGroup.Controls.Add(this.mCategorySelectionButton);
      this.SalesforceGroup.Controls.Add(this.mArticleType);
      this.SalesforceGroup.Controls.Add(this.mExclusionsButton);
      this.SalesforceGroup.Controls.Add(this.mExclusionsEdit);
      this.SalesforceGroup.Controls.Add(this.mExclusionsLabel);
      this.SalesforceGroup.Controls.Add(this.mCategoriesEdit);
      this.SalesforceGroup.Controls.Add(this.mSelectChannelsButton);
      this.SalesforceGroup.Controls.Add(this.label18);
      this.SalesforceGroup.Controls.Add(this.mChannelsLabel);
      this.SalesforceGroup.Controls.Add(this.mChannelsEdit);
      this.SalesforceGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SalesforceGroup.Location = new System.Drawing.Point(0, 0);
      this.SalesforceGroup.Name = "mSalesforceGroup";
      this.SalesforceGroup.Size = new System.Drawing.Size(538, 604);
      this.SalesforceGroup.TabIndex = 0;
      this.SalesforceGroup.TabStop = false;
      this.SalesforceGroup.Text = "TorbeTra Connect for Salesforce®";
      // 
      // mAssetLibraries
      // 
      this.mAssetLibraries.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mAssetLibraries.DisplayMember = "Name";
      this.mAssetLibraries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mAssetLibraries.Enabled = false;
      this.mAssetLibraries.FormattingEnabled = true;
      this.mAssetLibraries.Location = new System.Drawing.Point(6, 124);
      this.mAssetLibraries.Name = "sync_attribute_AssetLibrary";
      this.mAssetLibraries.Size = new System.Drawing.Size(487, 21);
      this.mAssetLibraries.TabIndex = 31;
      this.mAssetLibraries.ValueMember = "Id";
      // 
      // mAssetLibraryLabel
      // 
      this.mAssetLibraryLabel.AutoSize = true;
      this.mAssetLibraryLabel.Location = new System.Drawing.Point(3, 106);
      this.mAssetLibraryLabel.Name = "label4";
      this.mAssetLibraryLabel.Size = new System.Drawing.Size(107, 13);
      this.mAssetLibraryLabel.TabIndex = 30;
      this.mAssetLibraryLabel.Text = "Shared Asset Library:";
      // 
      // mUrlNamingOptionsPanel
      // 
      this.mUrlNamingOptionsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mUrlNamingOptionsPanel.Controls.Add(this.mAffixPanel);
      this.mUrlNamingOptionsPanel.Location = new System.Drawing.Point(318, 388);
      this.mUrlNamingOptionsPanel.Name = "mUrlNamingOptionsPanel";
      this.mUrlNamingOptionsPanel.Size = new System.Drawing.Size(175, 46);
      this.mUrlNamingOptionsPanel.TabIndex = 22;
      // 
      // mAffixPanel
      // 
      this.mAffixPanel.Controls.Add(this.mCharactersLabel);
      this.mAffixPanel.Controls.Add(this.mUrlNameAffixEdit);
      this.mAffixPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mAffixPanel.Location = new System.Drawing.Point(0, 0);
      this.mAffixPanel.Name = "mAffixPanel";
      this.mAffixPanel.Size = new System.Drawing.Size(175, 46);
      this.mAffixPanel.TabIndex = 1;
      this.mAffixPanel.Visible = false;
      // 
      // mCharactersLabel
      // 
      this.mCharactersLabel.AutoSize = true;
      this.mCharactersLabel.Location = new System.Drawing.Point(0, 3);
      this.mCharactersLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
      this.mCharactersLabel.Name = "mCharactersLabel";
      this.mCharactersLabel.Size = new System.Drawing.Size(36, 13);
      this.mCharactersLabel.TabIndex = 0;
      this.mCharactersLabel.Text = "Suffix:";
      // 
      // mUrlNameAffixEdit
      // 
      this.mUrlNameAffixEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mUrlNameAffixEdit.Location = new System.Drawing.Point(0, 19);
      this.mUrlNameAffixEdit.Margin = new System.Windows.Forms.Padding(0);
      this.mUrlNameAffixEdit.Name = "sync_attribute_UrlAffix";
      this.mUrlNameAffixEdit.Size = new System.Drawing.Size(175, 20);
      this.mUrlNameAffixEdit.TabIndex = 1;
      // 
      // mUrlNamingLabel
      // 
      this.mUrlNamingLabel.AutoSize = true;
      this.mUrlNamingLabel.Location = new System.Drawing.Point(3, 390);
      this.mUrlNamingLabel.Margin = new System.Windows.Forms.Padding(3);
      this.mUrlNamingLabel.Name = "mUrlNamingLabel";
      this.mUrlNamingLabel.Size = new System.Drawing.Size(71, 13);
      this.mUrlNamingLabel.TabIndex = 20;
      this.mUrlNamingLabel.Text = "URL Naming:";
      // 
      // mUrlNamingDropDown
      // 
      this.mUrlNamingDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mUrlNamingDropDown.FormattingEnabled = true;
      this.mUrlNamingDropDown.Location = new System.Drawing.Point(6, 407);
      this.mUrlNamingDropDown.MinimumSize = new System.Drawing.Size(200, 0);
      this.mUrlNamingDropDown.Name = "sync_attribute_UrlGenerator";
      this.mUrlNamingDropDown.Size = new System.Drawing.Size(306, 21);
      this.mUrlNamingDropDown.TabIndex = 21;
      // 
      // mCategoryMappingTypeDropDown
      // 
      this.mCategoryMappingTypeDropDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mCategoryMappingTypeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mCategoryMappingTypeDropDown.FormattingEnabled = true;
      this.mCategoryMappingTypeDropDown.Location = new System.Drawing.Point(6, 167);
      this.mCategoryMappingTypeDropDown.Name = "sync_attribute_CategoryMappingType";
      this.mCategoryMappingTypeDropDown.Size = new System.Drawing.Size(487, 21);
      this.mCategoryMappingTypeDropDown.TabIndex = 7;
      // 
      // mPruneCategoriesMappingCheckBox
      // 
      this.mPruneCategoriesMappingCheckBox.AutoSize = true;
      this.mPruneCategoriesMappingCheckBox.Location = new System.Drawing.Point(16, 194);
      this.mPruneCategoriesMappingCheckBox.Name = "sync_attribute_PruneCategories";
      this.mPruneCategoriesMappingCheckBox.Size = new System.Drawing.Size(139, 17);
      this.mPruneCategoriesMappingCheckBox.TabIndex = 8;
      this.mPruneCategoriesMappingCheckBox.Text = "Remove stale mappings";
      this.mPruneCategoriesMappingCheckBox.UseVisualStyleBackColor = true;
      // 
      // mCategoryMappingTypeLabel
      // 
      this.mCategoryMappingTypeLabel.AutoSize = true;
      this.mCategoryMappingTypeLabel.Location = new System.Drawing.Point(3, 151);
      this.mCategoryMappingTypeLabel.Name = "mCategoryMappingTypeLabel";
      this.mCategoryMappingTypeLabel.Size = new System.Drawing.Size(96, 13);
      this.mCategoryMappingTypeLabel.TabIndex = 6;
      this.mCategoryMappingTypeLabel.Text = "Category Mapping:";
      // 
      // mPreviewBox
      // 
      this.mPreviewBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mPreviewBox.Location = new System.Drawing.Point(6, 453);
      this.mPreviewBox.Name = "mPreviewBox";
      this.mPreviewBox.ReadOnly = true;
      this.mPreviewBox.Size = new System.Drawing.Size(487, 20);
      this.mPreviewBox.TabIndex = 24;
      // 
      // mPreviewUrlLabel
      // 
      this.mPreviewUrlLabel.AutoSize = true;
      this.mPreviewUrlLabel.Location = new System.Drawing.Point(3, 437);
      this.mPreviewUrlLabel.Name = "label5";
      this.mPreviewUrlLabel.Size = new System.Drawing.Size(73, 13);
      this.mPreviewUrlLabel.TabIndex = 23;
      this.mPreviewUrlLabel.Text = "URL Preview:";
      // 
      // mRichTextFields
      // 
      this.mRichTextFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mRichTextFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mRichTextFields.Enabled = false;
      this.mRichTextFields.FormattingEnabled = true;
      this.mRichTextFields.Location = new System.Drawing.Point(318, 36);
      this.mRichTextFields.Name = "sync_attribute_RichTextField";
      this.mRichTextFields.Size = new System.Drawing.Size(175, 21);
      this.mRichTextFields.TabIndex = 3;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(315, 17);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(81, 13);
      this.label3.TabIndex = 2;
      this.label3.Text = "Rich Text Field:";
      // 
      // mRecordTypes
      // 
      this.mRecordTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mRecordTypes.DisplayMember = "Name";
      this.mRecordTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mRecordTypes.Enabled = false;
      this.mRecordTypes.FormattingEnabled = true;
      this.mRecordTypes.Location = new System.Drawing.Point(6, 80);
      this.mRecordTypes.Name = "sync_attribute_RecordType";
      this.mRecordTypes.Size = new System.Drawing.Size(487, 21);
      this.mRecordTypes.TabIndex = 5;
      this.mRecordTypes.ValueMember = "Id";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 62);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(72, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Record Type:";
      // 
      // mGenerateLightningLinks
      // 
      this.mGenerateLightningLinks.AutoSize = true;
      this.mGenerateLightningLinks.Location = new System.Drawing.Point(8, 554);
      this.mGenerateLightningLinks.Name = "sync_attribute_GenerateLightningLinks";
      this.mGenerateLightningLinks.Size = new System.Drawing.Size(147, 17);
      this.mGenerateLightningLinks.TabIndex = 28;
      this.mGenerateLightningLinks.Text = "Create lightning style links";
      this.mGenerateLightningLinks.UseVisualStyleBackColor = true;
      // 
      // mOptimizeUploadCheckBox
      // 
      this.mOptimizeUploadCheckBox.AutoSize = true;
      this.mOptimizeUploadCheckBox.Location = new System.Drawing.Point(8, 577);
      this.mOptimizeUploadCheckBox.Name = "sync_attribute_OptimizeUpload";
      this.mOptimizeUploadCheckBox.Size = new System.Drawing.Size(186, 17);
      this.mOptimizeUploadCheckBox.TabIndex = 29;
      this.mOptimizeUploadCheckBox.Text = "Use compression and bulk upload";
      this.mOptimizeUploadCheckBox.UseVisualStyleBackColor = true;
      // 
      // mArticleSummaryLabel
      // 
      this.mArticleSummaryLabel.AutoSize = true;
      this.mArticleSummaryLabel.Location = new System.Drawing.Point(3, 343);
      this.mArticleSummaryLabel.Margin = new System.Windows.Forms.Padding(3);
      this.mArticleSummaryLabel.Name = "mArticleSummaryLabel";
      this.mArticleSummaryLabel.Size = new System.Drawing.Size(85, 13);
      this.mArticleSummaryLabel.TabIndex = 18;
      this.mArticleSummaryLabel.Text = "Article Summary:";
      // 
      // mPublishAfterUploadCheckBox
      // 
      this.mPublishAfterUploadCheckBox.AutoSize = true;
      this.mPublishAfterUploadCheckBox.Location = new System.Drawing.Point(8, 530);
      this.mPublishAfterUploadCheckBox.Name = "sync_attribute_PublishAfterUpload";
      this.mPublishAfterUploadCheckBox.Size = new System.Drawing.Size(96, 17);
      this.mPublishAfterUploadCheckBox.TabIndex = 27;
      this.mPublishAfterUploadCheckBox.Text = "Publish articles";
      this.mPublishAfterUploadCheckBox.UseVisualStyleBackColor = true;
      // 
      // mArticleSummaryDropDown
      // 
      this.mArticleSummaryDropDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mArticleSummaryDropDown.FormattingEnabled = true;
      this.mArticleSummaryDropDown.Location = new System.Drawing.Point(6, 361);
      this.mArticleSummaryDropDown.Name = "sync_attribute_Summary";
      this.mArticleSummaryDropDown.Size = new System.Drawing.Size(487, 21);
      this.mArticleSummaryDropDown.TabIndex = 19;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(3, 17);
      this.label17.Margin = new System.Windows.Forms.Padding(3);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(66, 13);
      this.label17.TabIndex = 0;
      this.label17.Text = "Article Type:";
      // 
      // mIncludeImagesCheckBox
      // 
      this.mIncludeImagesCheckBox.AutoSize = true;
      this.mIncludeImagesCheckBox.Location = new System.Drawing.Point(8, 508);
      this.mIncludeImagesCheckBox.Name = "sync_attribute_IncludeImages";
      this.mIncludeImagesCheckBox.Size = new System.Drawing.Size(97, 17);
      this.mIncludeImagesCheckBox.TabIndex = 26;
      this.mIncludeImagesCheckBox.Text = "Include images";
      this.mIncludeImagesCheckBox.UseVisualStyleBackColor = true;
      // 
      // mPublishOptionsLabel
      // 
      this.mPublishOptionsLabel.AutoSize = true;
      this.mPublishOptionsLabel.Location = new System.Drawing.Point(3, 483);
      this.mPublishOptionsLabel.Margin = new System.Windows.Forms.Padding(3);
      this.mPublishOptionsLabel.Name = "label1";
      this.mPublishOptionsLabel.Size = new System.Drawing.Size(83, 13);
      this.mPublishOptionsLabel.TabIndex = 25;
      this.mPublishOptionsLabel.Text = "Publish Options:";
      // 
      // mCategorySelectionButton
      // 
      this.mCategorySelectionButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.mCategorySelectionButton.Location = new System.Drawing.Point(499, 237);
      this.mCategorySelectionButton.Name = "mCategorySelectionButton";
      this.mCategorySelectionButton.Size = new System.Drawing.Size(33, 19);
      this.mCategorySelectionButton.TabIndex = 11;
      this.mCategorySelectionButton.Text = "...";
      this.mCategorySelectionButton.UseVisualStyleBackColor = true;
      // 
      // mArticleType
      // 
      this.mArticleType.DisplayMember = "Name";
      this.mArticleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mArticleType.Enabled = false;
      this.mArticleType.FormattingEnabled = true;
      this.mArticleType.Location = new System.Drawing.Point(6, 36);
      this.mArticleType.Name = "sync_attribute_ArticleType";
      this.mArticleType.Size = new System.Drawing.Size(306, 21);
      this.mArticleType.TabIndex = 1;
      this.mArticleType.ValueMember = "FullName";
      // 
      // mExclusionsButton
      // 
      this.mExclusionsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.mExclusionsButton.Location = new System.Drawing.Point(499, 319);
      this.mExclusionsButton.Name = "mExclusionsButton";
      this.mExclusionsButton.Size = new System.Drawing.Size(33, 19);
      this.mExclusionsButton.TabIndex = 17;
      this.mExclusionsButton.Text = "...";
      this.mExclusionsButton.UseVisualStyleBackColor = true;
      // 
      // mExclusionsEdit
      // 
      this.mExclusionsEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mExclusionsEdit.Location = new System.Drawing.Point(6, 319);
      this.mExclusionsEdit.Name = "sync_attribute_Exclusions";
      this.mExclusionsEdit.Size = new System.Drawing.Size(487, 20);
      this.mExclusionsEdit.TabIndex = 16;
      // 
      // mExclusionsLabel
      // 
      this.mExclusionsLabel.AutoSize = true;
      this.mExclusionsLabel.Location = new System.Drawing.Point(3, 302);
      this.mExclusionsLabel.Margin = new System.Windows.Forms.Padding(3);
      this.mExclusionsLabel.Name = "label26";
      this.mExclusionsLabel.Size = new System.Drawing.Size(60, 13);
      this.mExclusionsLabel.TabIndex = 15;
      this.mExclusionsLabel.Text = "Exclusions:";
      // 
      // mCategoriesEdit
      // 
      this.mCategoriesEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mCategoriesEdit.Location = new System.Drawing.Point(6, 237);
      this.mCategoriesEdit.Name = "sync_attribute_Categories";
      this.mCategoriesEdit.ReadOnly = true;
      this.mCategoriesEdit.Size = new System.Drawing.Size(487, 20);
      this.mCategoriesEdit.TabIndex = 10;
      // 
      // mSelectChannelsButton
      // 
      this.mSelectChannelsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.mSelectChannelsButton.Location = new System.Drawing.Point(499, 278);
      this.mSelectChannelsButton.Name = "mSelectChannelsButton";
      this.mSelectChannelsButton.Size = new System.Drawing.Size(33, 19);
      this.mSelectChannelsButton.TabIndex = 14;
      this.mSelectChannelsButton.Text = "...";
      this.mSelectChannelsButton.UseVisualStyleBackColor = true;
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(3, 220);
      this.label18.Margin = new System.Windows.Forms.Padding(3);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(97, 13);
      this.label18.TabIndex = 9;
      this.label18.Text = "Default Categories:";
      // 
      // mChannelsLabel
      // 
      this.mChannelsLabel.AutoSize = true;
      this.mChannelsLabel.Location = new System.Drawing.Point(3, 261);
      this.mChannelsLabel.Margin = new System.Windows.Forms.Padding(3);
      this.mChannelsLabel.Name = "label19";
      this.mChannelsLabel.Size = new System.Drawing.Size(54, 13);
      this.mChannelsLabel.TabIndex = 12;
      this.mChannelsLabel.Text = "Channels:";
      // 
      // mChannelsEdit
      // 
      this.mChannelsEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mChannelsEdit.Location = new System.Drawing.Point(6, 278);
      this.mChannelsEdit.Name = "sync_attribute_Channels";
      this.mChannelsEdit.ReadOnly = true;
      this.mChannelsEdit.Size = new System.Drawing.Size(487, 20);
      this.mChannelsEdit.TabIndex = 13;
      this.mChannelsEdit.Text = "Internal App:App";
      // 
      // SalesforceDestinationOptions
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.SalesforceGroup);
      this.MinimumSize = new System.Drawing.Size(538, 604);
      this.Name = "SalesforceDestinationOptions";
      this.Size = new System.Drawing.Size(538, 604);
      this.SalesforceGroup.ResumeLayout(false);
      this.SalesforceGroup.PerformLayout();
      this.mUrlNamingOptionsPanel.ResumeLayout(false);
      this.mAffixPanel.ResumeLayout(false);
      this.mAffixPanel.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
