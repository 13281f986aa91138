/*
 * Holds the state of one relationship diagram: its name, the list of tables placed on it, print
 * header, footer and orientation, and the canvas control that draws it. Zoom and Font are not
 * stored here but read from and written to the canvas, so they live only as long as that control.
 * Only the Name setter raises Changed, while Deleting fires only when the owner calls OnDeleting.
 * GetCanvas rebuilds the canvas after the previous one has been disposed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

using DataPortConsole.Diagram;

namespace DataPortConsole.Database.Properties
{
    public delegate void DiagramPropertiesChangedHandler(DiagramProperties diagProps);
    public delegate void DiagramPropertiesDeletingHandler(DiagramProperties diagProps);

    public enum PrintOrientation
    {
        Portrait,
        Landscape
    };

    public class DiagramProperties
    {
        private List<DiagramTableProperties> m_tables = new List<DiagramTableProperties>();

        private DatabaseProperties m_dbProps;
        private string m_strName;

        /// <summary>
        /// Three text parts, with only the middle one set by default to a template whose
        /// placeholders are in braces.
        /// </summary>
        private PageDelimiter m_header = new PageDelimiter("", "{alias} : {name}", "");
        private PageDelimiter m_footer = new PageDelimiter("", "{datetime}", "{pagenumber}");
        private PrintOrientation m_printOrientation;

        private DiagramPropertiesChangedHandler m_changeEvent;
        private DiagramPropertiesDeletingHandler m_deleteEvent;
        private RelDiagramForm m_form;
        private DiagramCanvas m_canvas;
        private Font m_font = SystemFonts.MenuFont;

        public DiagramProperties(string strName, DatabaseProperties dbProps)
        {
            m_strName = strName;
            m_dbProps = dbProps;

            // Created at construction because Zoom and Font read the canvas field directly.
            m_canvas = new DiagramCanvas(dbProps, this);
        }

        public event DiagramPropertiesChangedHandler Changed
        {
            add { m_changeEvent += value; }
            remove { m_changeEvent -= value; }
        }

        public event DiagramPropertiesDeletingHandler Deleting
        {
            add { m_deleteEvent += value; }
            remove { m_deleteEvent -= value; }
        }

        /// <summary>
        /// A rebuilt canvas is bound to the same database and diagram, but this class does not
        /// reapply Zoom or Font to it.
        /// </summary>
        public DiagramCanvas GetCanvas()
        {
            if(m_canvas == null || m_canvas.IsDisposed)
                m_canvas = new DiagramCanvas(m_dbProps, this);

            return m_canvas;
        }

        /// <summary>
        /// Linear scan using ordinal, case-sensitive string equality, so an empty list gives false.
        /// </summary>
        public bool HasTable(string strTable)
        {
            for(int i = 0; i < m_tables.Count; i++)
            {
                if (m_tables[i].Name == strTable)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The null check covers the case where no handler is attached; Zoom, Font and Orientation
        /// never call this.
        /// </summary>
        protected void OnChange()
        {
            if (m_changeEvent != null)
                m_changeEvent(this);
        }

        /// <summary>
        /// Public so the owner can notify listeners before it removes the diagram.
        /// </summary>
        public void OnDeleting()
        {
            if (m_deleteEvent != null)
                m_deleteEvent(this);
        }

        // Properties
        //

        [Category("Diagram")]
        [Description("Diagram name.")]
        public string Name
        {
            get { return m_strName; }
            set
            {
                m_strName = value;
                this.OnChange();
            }
        }

        /// <summary>
        /// Zoom is a percentage: setting 150 stores PageScale 1.5, which reads back as 150. Values
        /// of 0 or less, or 1000 or more, are silently ignored.
        /// </summary>
        [Category("Diagram")]
        public float Zoom
        {
            get { return m_canvas.PageScale * 100; }
            set
            {
                if (value > 0 && value < 1000)
                    m_canvas.PageScale = value / 100;
            }
        }

        [Category("Format")]
        public Font Font
        {
            get { return m_canvas.Font; }
            set { m_canvas.Font = value; }
        }

        /// <summary>
        /// Returned by reference, so callers edit the delimiter in place and no Changed event is
        /// raised.
        /// </summary>
        [Category("Printing")]
        public PageDelimiter Header
        {
            get { return m_header; }
        }

        [Category("Printing")]
        public PageDelimiter Footer
        {
            get { return m_footer; }
        }

        [Category("Printing")]
        public PrintOrientation Orientation
        {
            get { return m_printOrientation; }
            set { m_printOrientation = value; }
        }

        /// <summary>
        /// The live list: callers add and remove entries directly, and HasTable searches it.
        /// </summary>
        [Browsable(false)]
        public List<DiagramTableProperties> Tables
        {
            get { return m_tables; }
        }

        [Browsable(false)]
        public DatabaseProperties DatabaseProperties
        {
            get { return m_dbProps; }
        }

        /// <summary>
        /// Stays null until the code that opens this diagram's form assigns it.
        /// </summary>
        [Browsable(false)]
        public RelDiagramForm Form
        {
            get { return m_form; }
            set { m_form = value; }
        }
    }
}
