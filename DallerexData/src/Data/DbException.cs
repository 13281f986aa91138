using System;
using System.Collections.Generic;

namespace Dallerex.Data
{
    /// <summary>
    /// One error reported by a database engine.
    /// </summary>
    public class DbError
    {
        private int m_nHResult;
        private int m_nNativeError;
        private string m_strMessage;
        private string m_strSource;
        private string[] m_parameters;

        public DbError(int nHResult, int nNativeError, string strMessage, string strSource, string[] parameters)
        {
            m_nHResult = nHResult;
            m_nNativeError = nNativeError;
            m_strMessage = strMessage ?? "";
            m_strSource = strSource ?? "";
            m_parameters = parameters ?? new string[0];
        }

        public int HResult
        {
            get { return m_nHResult; }
        }

        public int NativeError
        {
            get { return m_nNativeError; }
        }

        public string Message
        {
            get { return m_strMessage; }
        }

        public string Source
        {
            get { return m_strSource; }
        }

        /// <summary>
        /// The error's text parameters, such as the name of the object in error.
        /// </summary>
        public string[] Parameters
        {
            get { return m_parameters; }
        }
    }

    /// <summary>
    /// An engine failure with the list of errors the engine reported, the first one leading.
    /// </summary>
    public class DbException : Exception
    {
        private DbError[] m_errors;

        public DbException(IList<DbError> errors)
            : base(errors.Count > 0 ? errors[0].Message : "Database error.")
        {
            m_errors = new DbError[errors.Count];
            errors.CopyTo(m_errors, 0);
            if (m_errors.Length > 0)
                HResult = m_errors[0].HResult;
        }

        public DbError[] Errors
        {
            get { return m_errors; }
        }

        public int NativeError
        {
            get { return m_errors.Length > 0 ? m_errors[0].NativeError : 0; }
        }
    }
}
