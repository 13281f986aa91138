using System;
using System.Collections.Generic;
using Dallerex.Data.SqlCe;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// A SQL statement run on a database through its pipe, in the database's transaction if one
    /// is pending. Failures throw SqlCeException.
    /// </summary>
    public class SqlCeCmd : IDisposable
    {
        protected SqlCeDatabase m_database;
        protected string m_strCommandText = "";
        protected SqlCeParameterCollection m_parameters = new SqlCeParameterCollection();

        public SqlCeCmd(SqlCeDatabase database)
        {
            m_database = database;
        }

        public SqlCeCmd(SqlCeDatabase database, string strCommandText)
            : this(database)
        {
            CommandText = strCommandText;
        }

        /// <summary>
        /// Setting a new statement clears the parameters of the previous one.
        /// </summary>
        public string CommandText
        {
            get { return m_strCommandText; }
            set
            {
                m_strCommandText = value ?? "";
                m_parameters.Clear();
            }
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it affected.
        /// </summary>
        public int Execute()
        {
            SqlCeDatabase db = Database;
            object[] results = db.Request("Execute", db.Handle, db.TransactionHandle, m_strCommandText, m_parameters.ToWire());
            return Convert.ToInt32(results[0]);
        }

        /// <summary>
        /// Releases the command; it can't run again.
        /// </summary>
        public void Dispose()
        {
            m_database = null;
        }

        protected SqlCeDatabase Database
        {
            get
            {
                if (m_database == null)
                    throw new ObjectDisposedException(GetType().Name);
                return m_database;
            }
        }
    }

    /// <summary>
    /// A command that also returns rowsets, checks its statement and describes its parameters.
    /// </summary>
    public class SqlCeCmd2 : SqlCeCmd
    {
        private Exception m_exception;
        private object[] m_parameterInfo;
        private string m_strPrepared;

        public SqlCeCmd2(SqlCeDatabase database)
            : base(database)
        {
        }

        public SqlCeCmd2(SqlCeDatabase database, string strCommandText)
            : base(database, strCommandText)
        {
        }

        public SqlCeParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// The failure of the last TryExecute, or null.
        /// </summary>
        public Exception Exception
        {
            get { return m_exception; }
        }

        /// <summary>
        /// Runs the statement and returns its rows; a statement without rows gives a rowset with
        /// no columns whose RowCount is the number of rows affected.
        /// </summary>
        public SqlCeRowset ExecuteQuery()
        {
            SqlCeDatabase db = Database;
            object[] results = db.Request("Query", db.Handle, db.TransactionHandle, m_strCommandText, m_parameters.ToWire());
            return new SqlCeRowset(db, results, false);
        }

        /// <summary>
        /// Runs the statement; returns -1 with Exception set instead of throwing.
        /// </summary>
        public int TryExecute()
        {
            m_exception = null;
            try
            {
                return Execute();
            }
            catch (Exception e)
            {
                m_exception = e;
                return -1;
            }
        }

        /// <summary>
        /// Has the server compile the statement without running it, keeping the description of
        /// its parameters for GetParameterInfo.
        /// </summary>
        public void Prepare()
        {
            SqlCeDatabase db = Database;
            m_parameterInfo = db.Request("Prepare", db.Handle, m_strCommandText);
            m_strPrepared = m_strCommandText;
        }

        /// <summary>
        /// Checks the statement; a syntax or name error throws.
        /// </summary>
        public void Validate()
        {
            SqlCeDatabase db = Database;
            db.Request("Prepare", db.Handle, m_strCommandText);
        }

        /// <summary>
        /// Fills Parameters with the statement's parameters (name, type, size), preparing it
        /// first if needed.
        /// </summary>
        public void GetParameterInfo()
        {
            if (m_parameterInfo == null || m_strPrepared != m_strCommandText)
                Prepare();

            object[] infos = (object[])m_parameterInfo[0];
            m_parameters.Clear();
            foreach (object[] info in infos)
            {
                m_parameters.Add(new SqlCeParameter((string)info[0], SqlCeColumnType.FromName((string)info[1]), Convert.ToInt32(info[2])));
            }
        }
    }
}
