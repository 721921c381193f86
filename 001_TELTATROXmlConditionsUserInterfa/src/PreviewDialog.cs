/*
 * Previews an XML document compiled under a conditional expression and hosts the result in an
 * embedded editor inside the panel. RunCompiler stores the optional wrapper and compiler, closes
 * any open preview, deletes the previous temporary output and starts a background worker. The
 * worker compiles a clone of the document into a temporary URL kept in TempUrl. When the worker
 * finishes, the completion handler creates the hosting editor on first use and opens the output,
 * or hands EPUB output off and closes the dialog. A request made while the worker is busy cancels
 * it, and the cancelled completion runs the compile again with the current settings.
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml;
    using TELTATRO.AppKit;
    using TELTATRO.AppKit.Api;
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CoreKit;
    using TELTATRO.XmlConditionsKit;
    using TELTATRO.XmlKit;
    using TELTATRO.XmlTextApi;
    using TELTATRO.WpfKit.PaneViews.WebBrowser;

    /// <summary/>
    public partial class PreviewDialog : Dialog, IProjectClosedEventSink
    {
        /// <summary/>

        private IXmlDocumentCompiler mDocumentCompiler;
        private XmlDocumentWrapper mDocumentWrapper;
        /// <summary>
        /// The hosting editor is created on the first completed compile and reset to null when the
        /// project closes; its type is fixed by the extension of that first output.
        /// </summary>
        private Editor mEditor;
        /// <summary>
        /// Holds the raw expression as assigned; the read-only text box may show a reformatted form
        /// of it.
        /// </summary>
        private string mConditionalExpression;
        private PreviewToolStrip mToolStrip;

        /// <summary/>

        public PreviewDialog()
        {
            // This must run first, because every following line works on controls that
            // InitializeComponent creates.
            this.InitializeComponent();

            this.HelpSystemCSHID = "Preview_Dialog";

            // Reuses the select-conditions command's icon so the button matches that command.
            this.mModifyExpression.Image = (new FormatSelectConditionsCommand ()).Image;
            this.SetToolTip ((Control)this.mModifyExpression, S.Get("tt.selectconditions", "Modify Conditional Expression"));

            this.mToolStrip = new PreviewToolStrip (this);
            this.Controls.Add ((Control)this.mToolStrip);

            // The target list and file name cannot be typed into. Targets come from
            // UpdateTargetSelector and the file name from the topic selector button.
            this.mTargetSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mTopicName.ReadOnly = true;

            this.Worker = new BackgroundWorker();
            // Cancellation must be enabled, or the CancelAsync call in RunCompiler would throw
            // InvalidOperationException.
            this.Worker.WorkerSupportsCancellation = true;
            this.Worker.DoWork += new DoWorkEventHandler( this.dlg_BackgroundJob );
            this.Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dlg_BackgroundJobCompleted);
        }
        /// <summary/>

        public Editor Editor
        {
            get { return this.mEditor; }
        }

        /// <summary/>

        public bool Locked { get; set; }

        /// <summary/>

        public IConditionTagProvider ConditionTagProvider { get; set; }

        /// <summary/>

        public string ConditionalExpression
        {
            get { return this.mConditionalExpression; }
            set 
            {
                // The raw value is stored before parsing, so it is kept even if the parse below
                // fails.
                mConditionalExpression = value;
                try 
                {
                    ConditionApplyer ca = new ConditionApplyer(value);
                    this.mExpression.Text = ca.Expression;
                }
                catch 
                {
                    // If ConditionApplyer rejects the value, the raw string is shown so the
                    // expression still appears.
                    this.mExpression.Text = value;
                }
            }
        }

        /// <summary/>

        public Url TopicUrl { get; set; }

        /// <summary/>

        public IXmlDocumentCompiler DocumentCompiler
        {
            get { return this.mDocumentCompiler; }
            set { this.mDocumentCompiler = value; }
        }

        /// <summary/>

        public XmlDocumentWrapper DocumentWrapper
        {
            get { return this.mDocumentWrapper; }
            set { this.mDocumentWrapper = value; }
        }

        /// <summary/>

        public BackgroundWorker Worker { get; set; }

        /// <summary/>

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();

            this.Text = S.Get("ui.preview", "Preview");
            this.mLabel.Text = S.Get ("ui.main.conditionalexp", "Conditional Expression:");
            this.label2.Text = S.Get ("ui.preview.file", "File:");
            this.label1.Text = S.Get ("ui.preview.target", "Target:");
        }

        /// <summary/>

        protected override void ResetRegistry()
        {
            base.ResetRegistry ();
        }

        /// <summary/>

        public void RunCompiler(XmlDocumentWrapper wrapper = null, IXmlDocumentCompiler compiler = null)
        {
            // A null argument keeps the previously set wrapper or compiler, so a plain
            // RunCompiler() reruns with the current ones.
            if (wrapper != null)
            {
                this.DocumentWrapper = wrapper;
            }
            if (compiler != null)
            {
                this.DocumentCompiler = compiler;
            }
            if (this.DocumentWrapper == null)
            {
                return;
            }
            if (this.mEditor != null)
            {
                // The old preview is closed and its temporary output deleted and cleared, so the
                // next completion only sees the URL produced by the new run.
                this.mEditor.CloseAllContainedEditors ();
            }
            if (this.TempUrl != null)
            {
                FileSystem.Shared.TryDeleteFile (this.TempUrl);
                this.TempUrl = null;
            }
            
            // When a compile is already running, it is cancelled rather than started again. Its
            // completion then calls RunCompiler, which deletes that run's output and starts over
            // with the latest expression and document.
            if (!this.Worker.IsBusy)
            {
                Worker.RunWorkerAsync ();
            }
            else 
            {
                Worker.CancelAsync ();
            }

            return;
        }

        private void dlg_BackgroundJob(object sender, DoWorkEventArgs e)
        {
            // The worker compiles a deep clone of the document, so the compile never receives the
            // wrapper's own document.
            var wrapper = new XmlDocumentWrapper (this.mDocumentWrapper.Document.CloneNode (true) as XmlDocument, this.mDocumentWrapper.SourceUrl);
            IXmlDocumentCompiler compiler = this.mDocumentCompiler;
            // The expression is captured once at the start; a later change reaches the output only
            // through the cancel-and-rerun path.
            string ce = this.ConditionalExpression;

            // With no compiler, TempUrl stays null, because RunCompiler left it null, and the
            // completion handler opens nothing.
            if (compiler != null)
            {
                try
                {
                    this.TempUrl = compiler.CompilePreviewDocument (wrapper, ce);
                } 
                catch (Exception ex) 
                {
                    // The error is reported to the user, and TempUrl stays null, so no preview
                    // opens.
                    this.UA.Format (S.Get("ua.previewdoccompilefailed", "Failed to compile document: {0}"), ex.Message);
                    this.UA.ReportException ();
                    return;
                }
            }
            // Cancellation is checked only after the compile ends. Setting e.Cancel makes the
            // completion handler rerun the compile.
            if (Worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void dlg_BackgroundJobCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hops to the UI thread when needed, because the editor and panel are WinForms
            // controls.
            if (this.InvokeRequired)
            {
                this.Invoke (new MethodInvoker (() =>
                {
                    dlg_BackgroundJobCompleted (sender, e);
                }));
            }

            // A cancelled run means a newer request arrived, so the compile restarts instead of
            // showing stale output.
            if (e.Cancelled)
            {
                this.RunCompiler ();
                return;
            }

            if (this.TempUrl != null)
            {
                if (this.mEditor == null)
                {
                    // The editor type is chosen only from the first output: PDF gets a web browser
                    // editor, and anything else gets an MDI editor that picks a contained editor
                    // per URL.
                    if (this.TempUrl.HasExtensionIn ("pdf"))
                    {
                        this.mEditor = new WebBrowserEditorBase ();
                        (this.mEditor as WebBrowserEditorBase).OwnerDialog = this;
                        (this.mEditor as WebBrowserEditorBase).ShowOpenInXmlEditorCommand = false;
                    }
                    else
                    {
                        this.mEditor = new PreviewMdiEditor ();
                        (this.mEditor as PreviewMdiEditor).OwnerDialog = this;
                    }
                    this.mEditor.PreInitAsComponent ();
                    // The editor fills the panel before it is added, then Init and Run start it.
                    this.mEditor.Dock = DockStyle.Fill;
                    this.mPanel.Controls.Add (this.mEditor);
                    this.mEditor.Init (null, null, true);
                    this.mEditor.Run ();
                }
                else
                {
                    // An existing editor is cleared of earlier previews before the new output
                    // opens.
                    this.mEditor.CloseAllContainedEditors ();
                }
                // EPUB output is sent to the "default" handler instead of being previewed.
                // Clearing TempUrl keeps the next RunCompiler from deleting that file, and the
                // dialog then closes.
                if (this.TempUrl.HasExtensionIn (FileExtensions.EPUB))
                {
                    this.UA.TrySendFile ("default", TempUrl);
                    this.TempUrl = null;
                    this.CloseDialog ();
                }
                else 
                {
                    // The focused control is remembered and refocused after opening, so the new
                    // preview does not take the focus.
                    var control = Win32Wrapper.NearestFocusedControl as Control;
                    // An MDI editor opens the output as a contained editor; any other editor opens
                    // it directly.
                    if (this.mEditor.IsMdiEditor)
                    {
                        this.mEditor.OpenContainedEditor (this.TempUrl, true);
                    }
                    else
                    {
                        this.mEditor.Open (this.TempUrl);
                    }
                    if (control != null)
                    {
                        control.Focus ();
                    }
                }
            }
        }

        /// <summary/>

        protected override void OnAcceptInput(EventArgs e)
        {
            base.OnAcceptInput(e);
        }


        /// <summary/>

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.mEditor != null)
            {
                // Contained preview editors are shut before the dialog closes.
                this.mEditor.CloseAllContainedEditors ();
            }
            base.OnClosing(e);
        }


        /// <summary/>

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
        }


        /// <summary/>

        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);
            // Compiles once the dialog is shown, but only if a document was supplied beforehand.
            if (this.DocumentWrapper == null)
            {
                return;
            }
            this.RunCompiler ();
        }


        /// <summary/>

        protected override void OnValidateInput(CancelEventArgs e)
        {
            base.OnValidateInput(e);
        }

        /// <summary/>

        protected override bool OnControlClicked(Control c)
        {
            var previewer = this.ConditionTagProvider as IXmlDocumentPreviewer;
            // Without a previewer that has an open project, every click is reported unhandled and
            // the base class is not asked.
            if ((previewer == null) || (!previewer.ProjectOpen))
            {
                return false;
            }
            if (c == this.mModifyExpression)
            {
                using (var page = new ConditionalExpressionDialogPage())
                {
                    page.Provider = this.ConditionTagProvider;
                    page.ConfigureForTarget (false, true);
                    page.Expression = this.ConditionalExpression;
                    // On OK, the new expression is stored, pushed back to the previewer and
                    // recompiled; Cancel leaves everything unchanged.
                    if (page.Run (this) == DialogResult.OK)
                    {
                        this.ConditionalExpression = page.Expression;
                        (page.Provider as IXmlDocumentPreviewer).ConditionalExpression = this.ConditionalExpression;
                        this.RunCompiler ();
                    }
                }
                return true;
            }
            else if (c == this.mTopicSelector)
            {
                var p = this.ConditionTagProvider as IXmlDocumentPreviewer;
                // The topic is taken from the previewer rather than picked here. A null topic
                // leaves the name box as it was and reports the click unhandled.
                this.TopicUrl = p.TopicUrl;
                if (this.TopicUrl == null)
                {
                    return false;
                }
                // Shows the topic URL converted through ToRootFrom with the project root URL.
                this.mTopicName.Text = this.TopicUrl.ToRootFrom (p.ProjectRootUrl).ToString ();
                return true;
            }
            else
            {
                return base.OnControlClicked (c);
            }
        }

        /// <summary/>
        public void UpdateTargetSelector ()
        {
            var previewer = this.ConditionTagProvider as IXmlDocumentPreviewer;
            if (previewer != null)
            {
                // Rebuilds the list from scratch, keeping only targets that are supported and not
                // deprecated. With no previewer, the list is left untouched.
                this.mTargetSelector.Items.Clear ();
                foreach (var tag in (previewer.GetTargetNames ()))
                {
                    if (previewer.IsTargetSupportedType (tag) &&
                            !previewer.IsTargetDeprecated (tag))
                    {
                        this.mTargetSelector.Items.Add (tag);
                    }
                }
            }
        }

        /// <summary/>
        public void OnProjectClosed(Editor e)
        {
            this.mTopicName.Clear ();
            this.mTargetSelector.Items.Clear ();
            this.mTargetSelector.Text = "";
            // With mEditor null, the next completed compile builds a fresh editor in the cleared
            // panel.
            this.mEditor = null;
            this.mPanel.Controls.Clear ();
        }
    }
}
