using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// An editor shows in a control of the program's window (View, made when a window first
    /// asks for it, so that an editor without a window needs no display): it is set up
    /// (PreInitAsComponent, Init), started (Run) and may hold editors of its own (an MDI editor's
    /// documents). Where a control is wanted, the editor stands for its View.
    /// </summary>
    public partial class Editor : IDisposable
    {
        private Control _view;

        public Control View => _view ??= CreateView();

        protected virtual Control CreateView()
        {
            return new UserControl();
        }

        public static implicit operator Control(Editor editor)
        {
            return editor?.View;
        }

        public DockStyle Dock
        {
            get { return View.Dock; }
            set { View.Dock = value; }
        }

        public Control.ControlCollection Controls => View.Controls;

        public System.Drawing.Point PointToClient(System.Drawing.Point point)
        {
            return View.PointToClient(point);
        }

        public void BringToFront()
        {
            View.BringToFront();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                _view?.Dispose();
        }

        /// <summary>
        /// Where the editor keeps its settings (a key below the program's registry).
        /// </summary>
        public virtual string RegistryRoot => GetType().Name;

        public virtual bool CanUseWpfPanes => true;

        public bool AutoHideMainTabs { get; set; }

        public bool CanUseToolStrips { get; set; } = true;

        /// <summary>
        /// Where editors inside this one look up the program's services.
        /// </summary>
        public object ServiceProvider { get; set; }

        public virtual bool IsMdiEditor => false;

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Prepares the editor to be placed inside another control rather than in a window of its
        /// own.
        /// </summary>
        public void PreInitAsComponent()
        {
        }

        public virtual void Init()
        {
            PostInitCapabilities();
        }

        /// <summary>
        /// Sets the editor up inside its host (arguments the host passes on: its parent editor,
        /// its document and whether it is embedded).
        /// </summary>
        public void Init(object parent, object document, bool embedded)
        {
            if (parent is Editor editor)
                ParentEditor = editor;
            Init();
        }

        /// <summary>
        /// What the editor can do, once it is set up.
        /// </summary>
        protected virtual void PostInitCapabilities()
        {
        }

        public virtual void Run()
        {
            IsRunning = true;
        }

        public virtual void CloseAllContainedEditors()
        {
        }

        public virtual Editor OpenContainedEditor(IUrl url, bool activate)
        {
            return Open(url);
        }

        /// <summary>
        /// An editor of the type named in the assembly (loaded from the program's folder), or
        /// null when the program does not have it.
        /// </summary>
        public static Editor TryLoadEditorFrom(string assemblyName, string typeName)
        {
            try
            {
                var assembly = Assembly.Load(assemblyName);
                var type = assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
                return type == null ? null : Activator.CreateInstance(type) as Editor;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public partial class MdiEditor
    {
        public override bool IsMdiEditor => true;

        /// <summary>
        /// The editor for a file: a plain editor unless a derived MDI editor knows better.
        /// </summary>
        protected virtual Editor NewContainedEditor(IUrl url)
        {
            return new Editor();
        }

        /// <summary>
        /// Opens the file in a contained editor made for it, which fills this one.
        /// </summary>
        public override Editor OpenContainedEditor(IUrl url, bool activate)
        {
            var editor = NewContainedEditor(url);
            editor.SourceUrl = url;
            editor.ParentEditor = this;
            editor.Dock = DockStyle.Fill;
            Editors.Add(editor);
            Controls.Add(editor);
            editor.Init();
            editor.Open(url);
            if (activate)
                editor.BringToFront();
            return editor;
        }

        public override void CloseAllContainedEditors()
        {
            foreach (var editor in Editors.ToList())
            {
                Controls.Remove(editor);
                editor.Dispose();
            }
            Editors.Clear();
        }
    }
}
