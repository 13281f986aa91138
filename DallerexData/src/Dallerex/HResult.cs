/*
 * Turns an HRESULT value into readable text for messages. ToString first looks for a fixed set of
 * well-known codes, and otherwise builds the text from the value's severity, facility and code
 * bits.
 */
using System;

namespace Dallerex
{
    /// <summary>
    /// An HRESULT: Value is the code, ToString its symbolic name (or its facility and code).
    /// </summary>
    public class HResult
    {
        private int m_nValue;

        public HResult(int nValue)
        {
            m_nValue = nValue;
        }

        public int Value
        {
            get { return m_nValue; }
        }

        public override string ToString()
        {
            // The cast to uint lets the cases be written in their unsigned hex form. unchecked
            // keeps a negative value from throwing when overflow checking is on.
            switch (unchecked((uint)m_nValue))
            {
                case 0x00000000: return "S_OK";
                case 0x80004004: return "E_ABORT";
                case 0x80004005: return "E_FAIL";
                case 0x8007000E: return "E_OUTOFMEMORY";
                case 0x80070057: return "E_INVALIDARG";
                case 0x80040E14: return "DB_E_ERRORSINCOMMAND";
                case 0x80040E37: return "DB_E_NOTABLE";
                case 0x80040E4D: return "DB_SEC_E_AUTH_FAILED";
            }
            if ((m_nValue & 0xFFFF0000) == unchecked((int)0x80070000))
            {
                return "HRESULT_FROM_WIN32(" + (m_nValue & 0xFFFF) + ")";
            }
            // A negative value, which has the high bit set, reads as Error. Bits 16 to 26 give the
            // facility and the low 16 bits the code, so 0x80030002 gives "Error (facility 3, code
            // 2)".
            return (m_nValue < 0 ? "Error" : "Success") + " (facility " + ((m_nValue >> 16) & 0x7FF) + ", code " + (m_nValue & 0xFFFF) + ")";
        }
    }
}
