using System;
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// How a check-out asks: with a dialog for read-only files (Check) or without
    /// (SilentIfReadOnly).
    /// </summary>
    public enum CheckOutAction
    {
        Check,
        SilentIfReadOnly
    }

    /// <summary>
    /// The answer of a dialog that can apply to all items.
    /// </summary>
    public enum DialogAllResult
    {
        Yes,
        YesToAll,
        No,
        NoToAll,
        Cancel
    }

    /// <summary>
    /// An editor of the program: a document it shows (SourceUrl) or, for the primary editor, the
    /// current project and what it opened.
    /// </summary>
    public partial class Editor
    {
        /// <summary>
        /// Above zero while a job changes many files, so that the editor does not follow each
        /// change.
        /// </summary>
        public int DisableFileSystemEvents { get; set; }

        public IUrl SourceUrl { get; set; }

        /// <summary>
        /// The project the editor works on (null for none).
        /// </summary>
        public object CurrentProject { get; set; }

        public object GetCurrentProject()
        {
            return CurrentProject;
        }

        /// <summary>
        /// Raised when the editor is asked to save its document.
        /// </summary>
        public event EventHandler Saving;

        public virtual void Save()
        {
            Saving?.Invoke(this, EventArgs.Empty);
        }

        public virtual void UpdateUI()
        {
        }

        /// <summary>
        /// Opens the file in an editor of its own.
        /// </summary>
        public virtual Editor Open(IUrl url)
        {
            return new Editor { SourceUrl = url };
        }

        /// <summary>
        /// Runs the action as the editor's own work (on its thread).
        /// </summary>
        public virtual void Invoke(Action action)
        {
            action();
        }

        /// <summary>
        /// Makes the files writable for a change: with a source-control binding of the current
        /// project by checking them out, otherwise by finding none of them read-only. Cancel when
        /// that cannot be done.
        /// </summary>
        public virtual DialogAllResult TryCheckOut(UrlList urls, CheckOutAction action)
        {
            var provider = (CurrentProject as CatapultProjectKit.CatapultProject)?.SourceControlProvider;
            if (provider != null)
                return provider.CheckOut(urls, action == CheckOutAction.Check, true, new ExecContext()) ? DialogAllResult.Yes : DialogAllResult.Cancel;
            return urls.Any(url => FileSystem.Shared.IsReadOnly(url)) ? DialogAllResult.Cancel : DialogAllResult.Yes;
        }
    }

    /// <summary>
    /// The window that holds the open documents, an editor each.
    /// </summary>
    public partial class MdiEditor : Editor
    {
        public List<Editor> Editors { get; } = new List<Editor>();

        /// <summary>
        /// The editor that shows the file, or null.
        /// </summary>
        public Editor FindContainedEditor(IUrl url)
        {
            return Editors.FirstOrDefault(editor => editor.SourceUrl != null && editor.SourceUrl.EqualsPlainNoCase(url));
        }

        /// <summary>
        /// Opens the file in an editor of its own (the one that shows it already, if any).
        /// </summary>
        public override Editor Open(IUrl url)
        {
            var editor = FindContainedEditor(url);
            if (editor == null)
            {
                editor = new Editor { SourceUrl = url };
                Editors.Add(editor);
            }
            return editor;
        }
    }
}
