/*
 * Wraps one ADK data handle and turns typed reads and writes on its fields into ADK API calls.
 * Every getter and setter passes the returned error struct to CheckError, which throws
 * ApplicationException for any nonzero return code, so callers see failures as exceptions rather
 * than codes. Dates travel as text: reads format the stored long into a fixed-size buffer and
 * parse it with DateTime.Parse, and writes format the DateTime as text before converting it to a
 * long. AdminTable derives from this class and sets dataId itself through the protected
 * constructor.
 */
using System;
using System.Collections.Generic;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    public class AdminRow : IDisposable
    {
        /// <summary>
        /// ADK handle of the record; 0 means no handle, which TryReset and Dispose check for.
        /// </summary>
        protected int dataId;
        #region IDisposable Members

        private bool disposed = false;

        public int DataId()
        {
            return dataId;
        }

        /// <summary>
        /// Wraps a handle obtained elsewhere, such as a line handle from AdkGetData or the
        /// AdminRows indexer.
        /// </summary>
        public AdminRow(int rowHandle)
        {
            this.dataId = rowHandle;
        }

        protected AdminRow()
        {
            // Constructor for inheritance
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the handle to 0 and marks the object disposed, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (dataId != 0)
                {
                    // Dispose of data
                    dataId = 0;
                }
                this.disposed = true;
            }
        }

        ~AdminRow()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Returns false without an ADK call when the handle is 0. Otherwise it returns true only
        /// when AdkResetStruct reports 0. Unlike the other members, it never throws.
        /// </summary>
        public bool TryReset()
        {
            bool result = false;
            if (dataId != 0)
            {
                ADKERROR error = Api.AdkResetStruct(DataId());
                if (error.lRc == 0)
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Hämta sträng från databasen
        /// </summary>
        /// <param name="fieldId">ADK-fält som ska hämtas</param>
        /// <returns></returns>
        public string GetStr(int fieldId)
        {
            int length = 0;
            // The field length sizes a space-filled buffer that AdkGetStr fills through its ref
            // parameter. The string is returned as the call leaves it.
            ADKERROR error = Api.AdkGetLength(dataId, fieldId, ref length);
            CheckError(error);
            string str = new string(' ', length);
            error = Api.AdkGetStr(dataId, fieldId, ref str, length);
            CheckError(error);
            return str;
        }

        // Get bool
        public bool GetBool(int fieldId)
        {
            int iValue = 0;
            ADKERROR error = Api.AdkGetBool(dataId, fieldId, ref iValue);
            CheckError(error);
            // ADK reports booleans as an int; any nonzero value counts as true.
            return iValue != 0;
        }

        // Get Double
        public double GetDouble(int fieldId)
        {
            double dValue = 0.0;
            ADKERROR error = Api.AdkGetDouble(dataId, fieldId, ref dValue);
            CheckError(error);
            return dValue;
        }

        // Get date
        public DateTime GetDate(int fieldId)
        {
            int value = 0;
            ADKERROR error = Api.AdkGetDate(dataId, fieldId, ref value);
            CheckError(error);

            // An 11-character buffer receives the date text from AdkLongToDate; DateTime.Parse
            // reads it using the current culture.
            string s = new string(' ', 11);
            error = Api.AdkLongToDate(value, ref s, 11);
            CheckError(error);
            return DateTime.Parse(s);
        }

        // Get Time
        public DateTime GetTimestamp(int fieldId)
        {
            int value = 0;
            ADKERROR error = Api.AdkGetDate(dataId, fieldId, ref value);
            CheckError(error);

            // Works like GetDate but uses a 20-character buffer and AdkLongToDateTime, so the
            // parsed value can include a time.
            string s = new string(' ', 20);
            error = Api.AdkLongToDateTime(value, ref s, 20);
            CheckError(error);
            return DateTime.Parse(s);
        }

        //Set string
        public void SetStr(int fieldId, string value)
        {
            int length = -1;
            ADKERROR error = Api.AdkGetLength(dataId, fieldId, ref length);
            CheckError(error);

            // Longer values are cut to the field length: with length 10, a 12-character value
            // keeps its first 10 characters. A null value, or a length of 0 or less, skips the
            // cut.
            if (length > 0 && value != null && value.Length > length)
            {
                value = value.Remove(length);
            }
            error = Api.AdkSetStr(dataId, fieldId, ref value);
            CheckError(error);
        }

        // Set bool
        public void SetBool(int fieldId, bool value)
        {
            int iValue = value ? 1 : 0;
            ADKERROR error = Api.AdkSetBool(dataId, fieldId, iValue);
            CheckError(error);
        }

        // Set Double
        public void SetDouble(int fieldId, double value)
        {
            ADKERROR error = Api.AdkSetDouble(dataId, fieldId, value);
            CheckError(error);
        }

        // Set Date
        public void SetDate(int fieldId, DateTime value)
        {
            // The "d" format gives the current culture's short date pattern, which AdkDateToLong
            // turns into the long that is stored.
            string date = value.ToString("d");
            int intValue = 0;
            ADKERROR error = Api.AdkDateToLong(ref date, ref intValue);
            CheckError(error);

            error = Api.AdkSetDate(dataId, fieldId, intValue);
            CheckError(error);
        }

        // Set Timestamp
        public void SetTimestamp(int fieldId, DateTime value)
        {
            // ToString() with no format uses the current culture's general date and time pattern.
            string date = value.ToString();
            int intValue = 0;
            ADKERROR error = Api.AdkDateTimeToLong(ref date, ref intValue);
            CheckError(error);

            // The converted timestamp is written with AdkSetDate, the same call SetDate uses.
            error = Api.AdkSetDate(dataId, fieldId, intValue);
            CheckError(error);
        }

        public void SetData(int fieldId, AdminRows dataRows)
        {
            // Links an AdminRows set to this record's field by handing over the set's handle.
            ADKERROR error = Api.AdkSetData(dataId, fieldId, dataRows.Handle);
            CheckError(error);
        }
        public int GetFieldLength(int fieldId)
        {
            int length = -1;
            ADKERROR error = Api.AdkGetLength(dataId, fieldId, ref length);
            CheckError(error);

            return length;
        }

        // Check for errors and print error message
        protected void CheckError(ADKERROR error)
        {
            // On any nonzero return code, text types 0 to 3 are read into 200-character buffers.
            // They are joined as message, table, field and function, as the format string labels
            // them.
            if (error.lRc != 0)
            {
                string txt1 = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref txt1, 200);
                string txt2 = new string(' ', 200);
                iType = 1;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref txt2, 200);
                string txt3 = new string(' ', 200);
                iType = 2;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref txt3, 200);
                string txt4 = new string(' ', 200);
                iType = 3;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref txt4, 200);

                // Throw an exception
                throw new System.ApplicationException(String.Format("{0}\nTable: {1}, Field: {2}, Function: {3}.", txt1, txt2, txt3, txt4));
            }
        }
    }
}
