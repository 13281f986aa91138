// Stand-in for ScintillaNet.Scintilla, the SQL editor control of QueryForm: a rich text box with
// Scintilla's helper objects (selection, undo/redo, clipboard, find/replace, printing,
// auto-complete, indentation, SQL colouring from a configuration file) and its FileDrop event.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class FileDropEventArgs : EventArgs
    {
        private string[] m_fileNames;

        internal FileDropEventArgs(string[] fileNames)
        {
            m_fileNames = fileNames;
        }

        public string[] FileNames
        {
            get { return m_fileNames; }
        }
    }

    public class Scintilla : RichTextBox, ISupportInitialize
    {
        private static readonly Font DefaultEditorFont = new Font(FontFamily.GenericMonospace, 10);

        private Selection m_selection;
        private UndoRedo m_undoRedo;
        private Clipboard m_clipboard;
        private FindReplace m_findReplace;
        private Printing m_printing;
        private AutoComplete m_autoComplete;
        private Indentation m_indentation;
        private Lexing m_lexing;
        private ConfigurationManager m_configurationManager;
        private Font m_font;
        private bool m_bUseFont;
        private bool m_bInitializing;

        /// <summary>
        /// Raised when files are dropped on the editor, with their paths.
        /// </summary>
        public event EventHandler<FileDropEventArgs> FileDrop;

        public Scintilla()
        {
            this.AcceptsTab = true;
            this.WordWrap = false;
            this.DetectUrls = false;
            this.HideSelection = false;
            base.Font = DefaultEditorFont;
            m_selection = new Selection(this);
            m_undoRedo = new UndoRedo(this);
            m_clipboard = new Clipboard(this);
            m_findReplace = new FindReplace(this);
            m_printing = new Printing(this);
            m_autoComplete = new AutoComplete(this);
            m_indentation = new Indentation(this);
            m_lexing = new Lexing(this);
            m_configurationManager = new ConfigurationManager(this);
        }

        public Selection Selection { get { return m_selection; } }

        public UndoRedo UndoRedo { get { return m_undoRedo; } }

        public Clipboard Clipboard { get { return m_clipboard; } }

        public FindReplace FindReplace { get { return m_findReplace; } }

        public Printing Printing { get { return m_printing; } }

        public AutoComplete AutoComplete { get { return m_autoComplete; } }

        public Indentation Indentation { get { return m_indentation; } }

        public Lexing Lexing { get { return m_lexing; } }

        public ConfigurationManager ConfigurationManager { get { return m_configurationManager; } }

        /// <summary>
        /// The font given to the control; the text shows in it while UseFont is true, otherwise in
        /// the editor's monospaced default font.
        /// </summary>
        public override Font Font
        {
            get { return m_font != null ? m_font : base.Font; }
            set
            {
                m_font = value;
                if (m_bUseFont)
                {
                    base.Font = value;
                    m_lexing.Colourize(true);
                }
            }
        }

        public bool UseFont
        {
            get { return m_bUseFont; }
            set
            {
                m_bUseFont = value;
                base.Font = (value && m_font != null) ? m_font : DefaultEditorFont;
                m_lexing.Colourize(true);
            }
        }

        void ISupportInitialize.BeginInit()
        {
            m_bInitializing = true;
        }

        /// <summary>
        /// After the designer has set the properties, the configuration is read and the text
        /// coloured.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            m_bInitializing = false;
            m_configurationManager.Load();
            m_lexing.Colourize(true);
        }

        /// <summary>
        /// The font the text shows in.
        /// </summary>
        internal Font DisplayFont
        {
            get { return base.Font; }
        }

        internal bool Initializing
        {
            get { return m_bInitializing; }
        }

        /// <summary>
        /// Mono's text box draws past the end of a shorter new text while the old selection
        /// still covers more; the selection is emptied before the text is replaced.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                Select(0, 0);
                base.Text = value;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_lexing.Colouring)
            {
                m_undoRedo.Record();
                m_lexing.ScheduleColourize();
            }
            base.OnTextChanged(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                    m_undoRedo.Undo();
                    return true;
                case Keys.Control | Keys.Y:
                    m_undoRedo.Redo();
                    return true;
                case Keys.Control | Keys.Space:
                    m_autoComplete.Show();
                    return true;
                case Keys.Tab:
                    m_indentation.Indent();
                    return true;
                case Keys.Back:
                    if (m_indentation.Unindent())
                        return true;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && FileDrop != null)
                FileDrop(this, new FileDropEventArgs((string[])e.Data.GetData(DataFormats.FileDrop)));
            base.OnDragDrop(e);
        }
    }
}
