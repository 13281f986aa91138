/*
 * Groups the pairs used for a table comparison: one table pair, one index pair, and lists of
 * column pairs for each. Clear empties both pairs in place and both lists, so references obtained
 * from the getters remain valid after it.
 */
using System;
using System.Collections.Generic;

namespace DataPortConsole
{
    public class TableDiffSpec
    {
        private DiffPair m_table = new DiffPair();
        private DiffPair m_index = new DiffPair();
        private List<DiffPair> m_tblCols = new List<DiffPair>();
        private List<DiffPair> m_idxCols = new List<DiffPair>();

        public TableDiffSpec()
        {
        }

        public DiffPair Table
        {
            get { return m_table; }
        }

        public DiffPair Index
        {
            get { return m_index; }
        }

        public List<DiffPair> TableColumns
        {
            get { return m_tblCols; }
        }

        public List<DiffPair> IndexColumns
        {
            get { return m_idxCols; }
        }

        public void Clear()
        {
            m_table.Clear();
            m_index.Clear();
            m_tblCols.Clear();
            m_idxCols.Clear();
        }
    }
}
