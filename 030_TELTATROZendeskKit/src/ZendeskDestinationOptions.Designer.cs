namespace TELTATRO.ZendeskKit;

using System;

using TELTATRO.ZendeskKit;

public partial class ZendeskDestinationOptions
{
    private System.ComponentModel.IContainer? components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.ZendeskOptionsGroup = new System.Windows.Forms.GroupBox();
        this.sync_attribute_PermissionGroup = new System.Windows.Forms.ComboBox();
        this.label6 = new System.Windows.Forms.Label();
        this.sync_attribute_UserVisibility = new System.Windows.Forms.ComboBox();
        this.label3 = new System.Windows.Forms.Label();
        this.sync_attribute_PruneLabels = new System.Windows.Forms.CheckBox();
        this.sync_attribute_ZendeskUrl = new System.Windows.Forms.LinkLabel();
        this.label5 = new System.Windows.Forms.Label();
        this.mDefaultLabelsLbl = new System.Windows.Forms.Label();
        this.sync_attribute_KeywordsForLabels = new System.Windows.Forms.CheckBox();
        this.sync_attribute_ConceptsForLabels = new System.Windows.Forms.CheckBox();
        this.sync_attribute_DefaultLabels = new System.Windows.Forms.TextBox();
        this.sync_attribute_PreserveUnsafeHtml = new System.Windows.Forms.CheckBox();
        this.label4 = new System.Windows.Forms.Label();
        this.mExclusionsLabel = new System.Windows.Forms.Label();
        this.mDefaultSectionLabel = new System.Windows.Forms.Label();
        this.sync_attribute_TocDefinesCatsAndSecs = new System.Windows.Forms.CheckBox();
        this.label1 = new System.Windows.Forms.Label();
        this.sync_attribute_DefaultCategory = new System.Windows.Forms.ComboBox();
        this.sync_attribute_TocDefinitionType = new System.Windows.Forms.Panel();
        this.radioButton2 = new System.Windows.Forms.RadioButton();
        this.radioButton1 = new System.Windows.Forms.RadioButton();
        this.sync_attribute_DefaultSection = new System.Windows.Forms.ComboBox();
        this.sync_attribute_Exclusions = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.sync_attribute_PublishAfterUpload = new System.Windows.Forms.CheckBox();
        this.sync_attribute_CreateSubSections = new System.Windows.Forms.CheckBox();
        this.ZendeskOptionsGroup.SuspendLayout();
        this.sync_attribute_TocDefinitionType.SuspendLayout();
        this.SuspendLayout();
        // 
        // ZendeskOptionsGroup
        // 
        this.ZendeskOptionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_PermissionGroup);
        this.ZendeskOptionsGroup.Controls.Add(this.label6);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_UserVisibility);
        this.ZendeskOptionsGroup.Controls.Add(this.label3);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_PruneLabels);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_ZendeskUrl);
        this.ZendeskOptionsGroup.Controls.Add(this.label5);
        this.ZendeskOptionsGroup.Controls.Add(this.mDefaultLabelsLbl);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_KeywordsForLabels);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_ConceptsForLabels);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_DefaultLabels);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_PreserveUnsafeHtml);
        this.ZendeskOptionsGroup.Controls.Add(this.label4);
        this.ZendeskOptionsGroup.Controls.Add(this.mExclusionsLabel);
        this.ZendeskOptionsGroup.Controls.Add(this.mDefaultSectionLabel);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_TocDefinesCatsAndSecs);
        this.ZendeskOptionsGroup.Controls.Add(this.label1);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_DefaultCategory);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_TocDefinitionType);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_DefaultSection);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_Exclusions);
        this.ZendeskOptionsGroup.Controls.Add(this.label2);
        this.ZendeskOptionsGroup.Controls.Add(this.sync_attribute_PublishAfterUpload);
        this.ZendeskOptionsGroup.Location = new System.Drawing.Point(3, 2);
        this.ZendeskOptionsGroup.Name = "ZendeskOptionsGroup";
        this.ZendeskOptionsGroup.Size = new System.Drawing.Size(622, 484);
        this.ZendeskOptionsGroup.TabIndex = 0;
        this.ZendeskOptionsGroup.TabStop = false;
        this.ZendeskOptionsGroup.Text = "TorbeTra Connect for Zendesk";
        // 
        // sync_attribute_PermissionGroup
        // 
        this.sync_attribute_PermissionGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sync_attribute_PermissionGroup.FormattingEnabled = true;
        this.sync_attribute_PermissionGroup.Location = new System.Drawing.Point(418, 297);
        this.sync_attribute_PermissionGroup.Name = "sync_attribute_PermissionGroup";
        this.sync_attribute_PermissionGroup.Size = new System.Drawing.Size(183, 28);
        this.sync_attribute_PermissionGroup.TabIndex = 15;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(394, 275);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(195, 20);
        this.label6.TabIndex = 14;
        this.label6.Text = "Management permissions:";
        // 
        // sync_attribute_UserVisibility
        // 
        this.sync_attribute_UserVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sync_attribute_UserVisibility.FormattingEnabled = true;
        this.sync_attribute_UserVisibility.Location = new System.Drawing.Point(64, 297);
        this.sync_attribute_UserVisibility.Name = "sync_attribute_UserVisibility";
        this.sync_attribute_UserVisibility.Size = new System.Drawing.Size(183, 28);
        this.sync_attribute_UserVisibility.TabIndex = 13;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(43, 275);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(102, 20);
        this.label3.TabIndex = 12;
        this.label3.Text = "User visibility:";
        // 
        // sync_attribute_PruneLabels
        // 
        this.sync_attribute_PruneLabels.AutoSize = true;
        this.sync_attribute_PruneLabels.Location = new System.Drawing.Point(47, 407);
        this.sync_attribute_PruneLabels.Name = "sync_attribute_PruneLabels";
        this.sync_attribute_PruneLabels.Size = new System.Drawing.Size(165, 24);
        this.sync_attribute_PruneLabels.TabIndex = 20;
        this.sync_attribute_PruneLabels.Text = "Delete stale labels";
        this.sync_attribute_PruneLabels.UseVisualStyleBackColor = true;
        // 
        // sync_attribute_ZendeskUrl
        // 
        this.sync_attribute_ZendeskUrl.AutoSize = true;
        this.sync_attribute_ZendeskUrl.Location = new System.Drawing.Point(94, 19);
        this.sync_attribute_ZendeskUrl.MaximumSize = new System.Drawing.Size(500, 0);
        this.sync_attribute_ZendeskUrl.Name = "sync_attribute_ZendeskUrl";
        this.sync_attribute_ZendeskUrl.Size = new System.Drawing.Size(80, 20);
        this.sync_attribute_ZendeskUrl.TabIndex = 1;
        this.sync_attribute_ZendeskUrl.TabStop = true;
        this.sync_attribute_ZendeskUrl.Text = "linkLabel1";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(27, 257);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(126, 20);
        this.label5.TabIndex = 11;
        this.label5.Text = "Content options:";
        // 
        // mDefaultLabelsLbl
        // 
        this.mDefaultLabelsLbl.AutoSize = true;
        this.mDefaultLabelsLbl.Location = new System.Drawing.Point(43, 429);
        this.mDefaultLabelsLbl.Name = "mDefaultLabelsLbl";
        this.mDefaultLabelsLbl.Size = new System.Drawing.Size(110, 20);
        this.mDefaultLabelsLbl.TabIndex = 21;
        this.mDefaultLabelsLbl.Text = "Default labels:";
        // 
        // sync_attribute_KeywordsForLabels
        // 
        this.sync_attribute_KeywordsForLabels.AutoSize = true;
        this.sync_attribute_KeywordsForLabels.Location = new System.Drawing.Point(47, 365);
        this.sync_attribute_KeywordsForLabels.Name = "sync_attribute_KeywordsForLabels";
        this.sync_attribute_KeywordsForLabels.Size = new System.Drawing.Size(202, 24);
        this.sync_attribute_KeywordsForLabels.TabIndex = 18;
        this.sync_attribute_KeywordsForLabels.Text = "Use keywords for labels";
        this.sync_attribute_KeywordsForLabels.UseVisualStyleBackColor = true;
        // 
        // sync_attribute_ConceptsForLabels
        // 
        this.sync_attribute_ConceptsForLabels.AutoSize = true;
        this.sync_attribute_ConceptsForLabels.Location = new System.Drawing.Point(47, 386);
        this.sync_attribute_ConceptsForLabels.Name = "sync_attribute_ConceptsForLabels";
        this.sync_attribute_ConceptsForLabels.Size = new System.Drawing.Size(201, 24);
        this.sync_attribute_ConceptsForLabels.TabIndex = 19;
        this.sync_attribute_ConceptsForLabels.Text = "Use concepts for labels";
        this.sync_attribute_ConceptsForLabels.UseVisualStyleBackColor = true;
        // 
        // sync_attribute_DefaultLabels
        // 
        this.sync_attribute_DefaultLabels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sync_attribute_DefaultLabels.Location = new System.Drawing.Point(47, 447);
        this.sync_attribute_DefaultLabels.Name = "sync_attribute_DefaultLabels";
        this.sync_attribute_DefaultLabels.Size = new System.Drawing.Size(557, 26);
        this.sync_attribute_DefaultLabels.TabIndex = 22;
        // 
        // sync_attribute_PreserveUnsafeHtml
        // 
        this.sync_attribute_PreserveUnsafeHtml.AutoSize = true;
        this.sync_attribute_PreserveUnsafeHtml.Location = new System.Drawing.Point(47, 324);
        this.sync_attribute_PreserveUnsafeHtml.Name = "sync_attribute_PreserveUnsafeHtml";
        this.sync_attribute_PreserveUnsafeHtml.Size = new System.Drawing.Size(197, 24);
        this.sync_attribute_PreserveUnsafeHtml.TabIndex = 16;
        this.sync_attribute_PreserveUnsafeHtml.Text = "Preserve unsafe HTML";
        this.sync_attribute_PreserveUnsafeHtml.UseVisualStyleBackColor = true;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(27, 38);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(138, 20);
        this.label4.TabIndex = 2;
        this.label4.Text = "Structural options:";
        // 
        // mExclusionsLabel
        // 
        this.mExclusionsLabel.AutoSize = true;
        this.mExclusionsLabel.Location = new System.Drawing.Point(45, 214);
        this.mExclusionsLabel.Name = "mExclusionsLabel";
        this.mExclusionsLabel.Size = new System.Drawing.Size(88, 20);
        this.mExclusionsLabel.TabIndex = 9;
        this.mExclusionsLabel.Text = "Exclusions:";
        // 
        // mDefaultSectionLabel
        // 
        this.mDefaultSectionLabel.AutoSize = true;
        this.mDefaultSectionLabel.Location = new System.Drawing.Point(43, 170);
        this.mDefaultSectionLabel.Name = "mDefaultSectionLabel";
        this.mDefaultSectionLabel.Size = new System.Drawing.Size(120, 20);
        this.mDefaultSectionLabel.TabIndex = 7;
        this.mDefaultSectionLabel.Text = "Default section:";
        // 
        // sync_attribute_TocDefinesCatsAndSecs
        // 
        this.sync_attribute_TocDefinesCatsAndSecs.AutoSize = true;
        this.sync_attribute_TocDefinesCatsAndSecs.Location = new System.Drawing.Point(47, 57);
        this.sync_attribute_TocDefinesCatsAndSecs.Name = "sync_attribute_TocDefinesCatsAndSecs";
        this.sync_attribute_TocDefinesCatsAndSecs.Size = new System.Drawing.Size(170, 24);
        this.sync_attribute_TocDefinesCatsAndSecs.TabIndex = 3;
        this.sync_attribute_TocDefinesCatsAndSecs.Text = "Use TOC to define:";
        this.sync_attribute_TocDefinesCatsAndSecs.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(43, 126);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(130, 20);
        this.label1.TabIndex = 5;
        this.label1.Text = "Default category:";
        // 
        // sync_attribute_DefaultCategory
        // 
        this.sync_attribute_DefaultCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sync_attribute_DefaultCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sync_attribute_DefaultCategory.FormattingEnabled = true;
        this.sync_attribute_DefaultCategory.Location = new System.Drawing.Point(47, 144);
        this.sync_attribute_DefaultCategory.Name = "sync_attribute_DefaultCategory";
        this.sync_attribute_DefaultCategory.Size = new System.Drawing.Size(557, 28);
        this.sync_attribute_DefaultCategory.TabIndex = 6;
        this.sync_attribute_DefaultCategory.SelectedValueChanged += new System.EventHandler(this.sync_attribute_DefaultCategory_SelectedValueChanged);
        // 
        // sync_attribute_TocDefinitionType
        // 
        this.sync_attribute_TocDefinitionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sync_attribute_TocDefinitionType.Controls.Add(this.sync_attribute_CreateSubSections);
        this.sync_attribute_TocDefinitionType.Controls.Add(this.radioButton2);
        this.sync_attribute_TocDefinitionType.Controls.Add(this.radioButton1);
        this.sync_attribute_TocDefinitionType.Location = new System.Drawing.Point(43, 74);
        this.sync_attribute_TocDefinitionType.Name = "sync_attribute_TocDefinitionType";
        this.sync_attribute_TocDefinitionType.Size = new System.Drawing.Size(562, 49);
        this.sync_attribute_TocDefinitionType.TabIndex = 4;
        // 
        // radioButton2
        // 
        this.radioButton2.AutoSize = true;
        this.radioButton2.Location = new System.Drawing.Point(21, 6);
        this.radioButton2.Name = "radioButton2";
        this.radioButton2.Size = new System.Drawing.Size(208, 24);
        this.radioButton2.TabIndex = 0;
        this.radioButton2.TabStop = true;
        this.radioButton2.Tag = "both";
        this.radioButton2.Text = "Categories and Sections";
        this.radioButton2.UseVisualStyleBackColor = true;
        // 
        // radioButton1
        // 
        this.radioButton1.AutoSize = true;
        this.radioButton1.Location = new System.Drawing.Point(354, 6);
        this.radioButton1.Name = "radioButton1";
        this.radioButton1.Size = new System.Drawing.Size(96, 24);
        this.radioButton1.TabIndex = 1;
        this.radioButton1.TabStop = true;
        this.radioButton1.Tag = "sections";
        this.radioButton1.Text = "Sections";
        this.radioButton1.UseVisualStyleBackColor = true;
        // 
        // sync_attribute_DefaultSection
        // 
        this.sync_attribute_DefaultSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sync_attribute_DefaultSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sync_attribute_DefaultSection.FormattingEnabled = true;
        this.sync_attribute_DefaultSection.Location = new System.Drawing.Point(47, 188);
        this.sync_attribute_DefaultSection.Name = "sync_attribute_DefaultSection";
        this.sync_attribute_DefaultSection.Size = new System.Drawing.Size(557, 28);
        this.sync_attribute_DefaultSection.TabIndex = 8;
        // 
        // sync_attribute_Exclusions
        // 
        this.sync_attribute_Exclusions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sync_attribute_Exclusions.Location = new System.Drawing.Point(47, 233);
        this.sync_attribute_Exclusions.Name = "sync_attribute_Exclusions";
        this.sync_attribute_Exclusions.Size = new System.Drawing.Size(557, 26);
        this.sync_attribute_Exclusions.TabIndex = 10;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(27, 19);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(46, 20);
        this.label2.TabIndex = 0;
        this.label2.Text = "URL:";
        // 
        // sync_attribute_PublishAfterUpload
        // 
        this.sync_attribute_PublishAfterUpload.AutoSize = true;
        this.sync_attribute_PublishAfterUpload.Location = new System.Drawing.Point(47, 343);
        this.sync_attribute_PublishAfterUpload.Name = "sync_attribute_PublishAfterUpload";
        this.sync_attribute_PublishAfterUpload.Size = new System.Drawing.Size(140, 24);
        this.sync_attribute_PublishAfterUpload.TabIndex = 17;
        this.sync_attribute_PublishAfterUpload.Text = "Publish articles";
        this.sync_attribute_PublishAfterUpload.UseVisualStyleBackColor = true;
        // 
        // sync_attribute_CreateSubSections
        // 
        this.sync_attribute_CreateSubSections.AutoSize = true;
        this.sync_attribute_CreateSubSections.Location = new System.Drawing.Point(21, 25);
        this.sync_attribute_CreateSubSections.Name = "sync_attribute_CreateSubSections";
        this.sync_attribute_CreateSubSections.Size = new System.Drawing.Size(177, 24);
        this.sync_attribute_CreateSubSections.TabIndex = 23;
        this.sync_attribute_CreateSubSections.Text = "Create sub-sections";
        this.sync_attribute_CreateSubSections.UseVisualStyleBackColor = true;
        // 
        // ZendeskDestinationOptions
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.ZendeskOptionsGroup);
        this.MinimumSize = new System.Drawing.Size(624, 460);
        this.Name = "ZendeskDestinationOptions";
        this.Size = new System.Drawing.Size(628, 490);
        this.ZendeskOptionsGroup.ResumeLayout(false);
        this.ZendeskOptionsGroup.PerformLayout();
        this.sync_attribute_TocDefinitionType.ResumeLayout(false);
        this.sync_attribute_TocDefinitionType.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox ZendeskOptionsGroup;
    private System.Windows.Forms.CheckBox sync_attribute_PublishAfterUpload;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label mDefaultLabelsLbl;
    private System.Windows.Forms.CheckBox sync_attribute_KeywordsForLabels;
    private System.Windows.Forms.CheckBox sync_attribute_ConceptsForLabels;
    private System.Windows.Forms.TextBox sync_attribute_DefaultLabels;
    private System.Windows.Forms.CheckBox sync_attribute_PreserveUnsafeHtml;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label mExclusionsLabel;
    private System.Windows.Forms.Label mDefaultSectionLabel;
    private System.Windows.Forms.CheckBox sync_attribute_TocDefinesCatsAndSecs;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox sync_attribute_DefaultCategory;
    private System.Windows.Forms.Panel sync_attribute_TocDefinitionType;
    private System.Windows.Forms.RadioButton radioButton2;
    private System.Windows.Forms.RadioButton radioButton1;
    private System.Windows.Forms.ComboBox sync_attribute_DefaultSection;
    private System.Windows.Forms.TextBox sync_attribute_Exclusions;
    private System.Windows.Forms.LinkLabel sync_attribute_ZendeskUrl;
    private System.Windows.Forms.CheckBox sync_attribute_PruneLabels;
    private System.Windows.Forms.ComboBox sync_attribute_UserVisibility;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox sync_attribute_PermissionGroup;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.CheckBox sync_attribute_CreateSubSections;
}
