/*
 * Holds one table's name, bounds, color and fonts on a diagram. The name-and-bounds constructor,
 * used when saved rows are read, leaves Color as Color.Empty and both fonts null, which saving
 * treats as not set. The other constructor copies all five values from a table drawing.
 */
using System.Drawing;

using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Properties
{
    public class DiagramTableProperties
    {
        private string m_strName;
        private Rectangle m_rect;
        private Color m_color;
        private Font m_captionFont;
        private Font m_columnFont;

        public DiagramTableProperties(string strName, Rectangle rect)
        {
            m_strName = strName;
            m_rect = rect;
        }

        /// <summary>
        /// Fonts are reference types, so this object and the drawing share the same Font instances,
        /// while bounds and color are copied as values.
        /// </summary>
        public DiagramTableProperties(Diagram.TableDrawing tableDrawing)
        {
            m_strName = tableDrawing.Table.Name;
            m_rect = tableDrawing.Bounds;
            m_color = tableDrawing.Color;
            m_captionFont = tableDrawing.CaptionFont;
            m_columnFont = tableDrawing.ColumnFont;
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public Rectangle Rectangle
        {
            get { return m_rect; }
            set { m_rect = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public Font CaptionFont
        {
            get { return m_captionFont; }
            set { m_captionFont = value; }
        }

        public Font ColumnFont
        {
            get { return m_columnFont; }
            set { m_columnFont = value; }
        }
    }
}
