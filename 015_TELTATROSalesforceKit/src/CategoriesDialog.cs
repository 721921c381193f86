/*
 * Lets the user pick Salesforce data categories across several category groups and exchanges the
 * picks as a comma-separated string. The caller sets Groups, may assign Selections to pre-mark
 * categories, and then shows the dialog. When the dialog becomes visible, the group list is bound
 * to Groups. Picking a group rebuilds the tree from that group's root Category through ToTreeNode,
 * with check boxes mirroring each Category's Selected flag. Check events write back into those
 * same Category objects, so the Category model is the shared state that Selections reads when the
 * dialog closes.
 */
namespace TELTATRO.SalesforceKit
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using TELTATRO.AppKit;

    public class CategoriesDialog : Dialog
    {
        private IContainer components = null;

        private SplitContainer splitContainer1;

        private Label label1;

        private ListBox mGroupList;

        private Label label2;

        private TreeView mCategoryTree;

        private Button mOkButton;

        private Button mCancelButton;

        private TreeNode treeNode1;

        /// <summary>
        /// Must be set before the dialog is shown or before Selections is read or assigned, since
        /// the list binding and both Selections accessors enumerate it.
        /// </summary>
        public List<SalesforceFileTransporter.CategoryGroup> Groups { get; set; }

        /// <summary>
        /// The getter and the setter both work on the Selected flags of the Category objects in
        /// Groups, not on the tree nodes.
        /// </summary>
        public string Selections
        {
            get
            {
                List<SalesforceFileTransporter.Category> selected = new List<SalesforceFileTransporter.Category>();

                Func<SalesforceFileTransporter.Category,List<SalesforceFileTransporter.Category>> topSelectedNodes = null;

                // Returns the highest selected categories under cat: a selected category is taken
                // alone and its subtree is skipped, otherwise each child is searched in turn. For
                // a root whose child A is selected (with A's child A1 also selected) and whose
                // child B is unselected but has a selected child B1, it yields A and B1.
                topSelectedNodes = (SalesforceFileTransporter.Category cat) =>
                {
                    var category = cat;

                    List<SalesforceFileTransporter.Category> nodes = new List<SalesforceFileTransporter.Category>();

                    if (category.Selected)
                    {
                        nodes.Add(category);
                    }
                    else
                    {
                        foreach (var child in category.Categories)
                        {                            
                            nodes.AddRange(topSelectedNodes(child));
                        }
                    }

                    return nodes;
                };

                foreach (var group in Groups)
                {
                    selected.AddRange(topSelectedNodes(group.Category));
                }

                // Each entry is item.Root.FullName and item.FullName joined by a colon, and
                // entries are joined by commas; with nothing selected the result is an empty
                // string.
                return string.Join(",", selected.Select(item => string.Join(":", item.Root.FullName, item.FullName)));
            }
            // Only sets flags to true, so categories already selected stay selected; an entry
            // whose group or category name matches nothing is skipped.
            set
            {
                void recursiveSelect(SalesforceFileTransporter.Category category)
                {
                    category.Selected = true;

                    foreach (var child in category.Categories)
                    {
                        recursiveSelect(child);
                    }
                }

                foreach (var str in value.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var groupAndCategory = str.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

                    // The first part picks the group by FullName and the second picks a category
                    // among that group's Categories by FullName; the null-conditional chain yields
                    // null when either lookup fails.
                    SalesforceFileTransporter.Category category = Groups.FirstOrDefault(x => x.FullName == groupAndCategory[0])?.Categories?.FirstOrDefault(x => x.FullName == groupAndCategory[1]);

                    if (category != null)
                    {
                        // Marks the named category and its whole subtree, matching the tree's rule
                        // that checking a node checks all its descendants.
                        recursiveSelect(category);
                    }
                }
            }
        }

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();

            this.Text = S.Get(21/*Select Categories*/, "Select Categories");
            mCancelButton.Text = SharedStrings.DialogCancel;
            mOkButton.Text = SharedStrings.DialogOK;
            label2.Text = S.Get(19/*Categories:*/, "Categories:");
            label1.Text = S.Get(18/*Groups:*/, "Groups:");
            treeNode1.Text = S.Get(64/*(Select Group)*/,"(Select Group)");
        }

        public CategoriesDialog()
        {
            this.InitializeComponent();

            // Cancels unchecking a node while its parent is checked, so a child cannot be cleared
            // on its own under a checked parent. Checking is never cancelled, and root nodes have
            // no parent to test.
            mCategoryTree.BeforeCheck += (o, tvcea) =>
            {
                var args = tvcea;

                if (args.Node.Parent != null)
                {
                    args.Cancel = args.Node.Checked && args.Node.Parent.Checked;
                }
            };

            // Copies the new state to the node's Category and then pushes it to every descendant.
            // The parent is already in its new state here, so when it is unchecked the children's
            // BeforeCheck sees an unchecked parent and lets them clear.
            mCategoryTree.AfterCheck += (object o, TreeViewEventArgs args) =>
            {
                (args.Node.Tag as SalesforceFileTransporter.Category).Selected = args.Node.Checked;

                RecursiveCheck(args.Node.Nodes, args.Node.Checked);
            };
        }

        /// <summary>
        /// Each Checked assignment raises the tree's check events for that child, so the AfterCheck
        /// handler updates its Category flag as the walk goes down.
        /// </summary>
        protected void RecursiveCheck(TreeNodeCollection tnc, bool check)
        {
            foreach (TreeNode child in tnc)
            {
                child.Checked = check;

                RecursiveCheck(child.Nodes, check);
            }
        }

        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);

            // Binding here rather than in the constructor lets the caller set Groups after
            // construction; the list shows each group's Name.
            mGroupList.DataSource = Groups;
            mGroupList.DisplayMember = nameof(SalesforceFileTransporter.CategoryGroup.Name);
        }

        private void mGroupList_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no ValueMember set, SelectedValue is the CategoryGroup item itself, which the
            // cast below relies on.
            if (mGroupList.SelectedValue != null)
            {
                mCategoryTree.Enabled = true;
                mCategoryTree.CheckBoxes = true;
                mCategoryTree.Nodes.Clear();
                mCategoryTree.Nodes.Add((mGroupList.SelectedValue as SalesforceFileTransporter.CategoryGroup).Category.ToTreeNode());
                mCategoryTree.ExpandAll();
                return;
            }

            // With no group selected, the tree is disabled and shows a single placeholder node
            // that has no check box and no Tag.
            mCategoryTree.Enabled = false;
            mCategoryTree.Nodes.Clear();
            mCategoryTree.CheckBoxes = false;
            mCategoryTree.Nodes.Add(new TreeNode(S.Get(17/*(Select Group)*/,"(Select Group)")));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the literal texts set here are replaced by InitLocalizedStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeNode1 = new System.Windows.Forms.TreeNode("(Select Group)");
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.mGroupList = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mCategoryTree = new System.Windows.Forms.TreeView();
            this.mOkButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(22, 12);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.mGroupList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.mCategoryTree);
            this.splitContainer1.Size = new System.Drawing.Size(1020, 510);
            this.splitContainer1.SplitterDistance = 340;
            this.splitContainer1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "Groups:";
            // 
            // mGroupList
            // 
            this.mGroupList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mGroupList.FormattingEnabled = true;
            this.mGroupList.ItemHeight = 25;
            this.mGroupList.Location = new System.Drawing.Point(3, 40);
            this.mGroupList.Name = "mGroupList";
            this.mGroupList.Size = new System.Drawing.Size(327, 454);
            this.mGroupList.TabIndex = 0;
            this.mGroupList.SelectedValueChanged += new System.EventHandler(this.mGroupList_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "Categories:";
            // 
            // mCategoryTree
            // 
            this.mCategoryTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCategoryTree.Location = new System.Drawing.Point(9, 40);
            this.mCategoryTree.Name = "mCategoryTree";
            treeNode1.Name = "Node0";
            treeNode1.Text = "(Select Group)";
            this.mCategoryTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.mCategoryTree.Size = new System.Drawing.Size(664, 454);
            this.mCategoryTree.TabIndex = 0;
            // 
            // mOkButton
            // 
            this.mOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOkButton.Location = new System.Drawing.Point(741, 528);
            this.mOkButton.Name = "mOkButton";
            this.mOkButton.Size = new System.Drawing.Size(146, 42);
            this.mOkButton.TabIndex = 1;
            this.mOkButton.Text = "OK";
            this.mOkButton.UseVisualStyleBackColor = true;
            // 
            // mCancelButton
            // 
            this.mCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(896, 528);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(146, 42);
            this.mCancelButton.TabIndex = 2;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // CategoriesDialog
            // 
            this.AcceptButton = this.mOkButton;
            this.ApplyButton = this.mOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(1054, 582);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mOkButton);
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(1080, 653);
            this.Name = "CategoriesDialog";
            this.Text = "Select Categories";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    public static class CategoryGroupModelExtension
    {
        /// <summary>
        /// Builds one node per category, recursing into Categories. Name holds FullName, Tag holds
        /// the Category so the check handlers can write back to it, and Checked starts from
        /// Selected.
        /// </summary>
        public static TreeNode ToTreeNode(this SalesforceFileTransporter.Category cat)
        {
            TreeNode treeNode = new TreeNode()
            {
                Text = cat.Name,
                Name = cat.FullName,
                Tag = cat,
                Checked = cat.Selected,
            };

            foreach(var child in cat.Categories)
            {
                treeNode.Nodes.Add(ToTreeNode(child));
            }

            return treeNode;
        }
    }
}
