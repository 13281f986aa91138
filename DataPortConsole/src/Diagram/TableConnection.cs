/*
 * Pairs a foreign key, handed to the ForeignKeyProperties base, with three rectangles, and
 * hit-tests points against two of them. The constructor sets the rectangles, the properties can
 * replace them, and Contains reads their current values on each call.
 */
using System;
using Dallerex.Data;
using DataPortConsole.Database.Properties;
using System.Drawing;

namespace DataPortConsole.Diagram
{
    public class TableConnection : ForeignKeyProperties
    {
        #region Fields
        private Rectangle m_recPK;
        private Rectangle m_recFK;
        private Rectangle m_rect;
        #endregion

        #region Ctor
        public TableConnection(DbForeignKey fk, Rectangle recPK, Rectangle recFK, Rectangle recFull)
            : base(fk)
        {
            m_recPK = recPK;
            m_recFK = recFK;
            m_rect = recFull;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Browsable(false) keeps these rectangles out of property grids that honor
        /// BrowsableAttribute.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle PKRect
        {
            get { return m_recPK; }
            set { m_recPK = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Rectangle FKRect
        {
            get { return m_recFK; }
            set { m_recFK = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Rectangle FullRect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A point inside FullRect but outside both PKRect and FKRect gives false.
        /// Rectangle.Contains counts the left and top edges but not the right and bottom, so a
        /// zero-width rectangle matches nothing.
        /// </summary>
        public bool Contains(Point pt)
        {
            return m_recPK.Contains(pt) || m_recFK.Contains(pt);
        }

        public bool Contains(int x, int y)
        {
            return m_recPK.Contains(x, y) || m_recFK.Contains(x, y);
        }
        #endregion
    }
}
