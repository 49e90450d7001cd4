/*
 * Extends AdminRow with cursor operations on one ADK table: creating the table handle, moving
 * First and Next, setting the sort order, searching with Find or Find2, and adding or updating the
 * current record. Navigation and search turn expected outcomes into false, and throw
 * ApplicationException with the first error text for anything else. Callers set the sort order and
 * key fields before Find, then read the record through the inherited getters.
 */
using System;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;


namespace DorvoTix
{
    /// <summary>
    /// AdminTable, Admin wrapper class
    /// </summary>
    public class AdminTable : AdminRow
    {
        /// <summary>
        /// Return code that First and Next treat as end of data.
        /// </summary>
        private const int ErrorEmpty = 79;
        /// <summary>
        /// Return code that Find and Find2 treat as no match.
        /// </summary>
        private const int ErrorNotFound = 115;

        public AdminTable(int tableId)
        {
            this.dataId = Api.AdkCreateData(tableId);
        }
        public bool First()
        {
            ADKERROR error = Api.AdkFirst(dataId);
            if (error.lRc != 0 && error.lRc != ErrorEmpty)
            {
                string s = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref s, 200);
                throw new System.ApplicationException(s);
            }

            // False for an empty table or when moving past the last record, true otherwise; Next
            // on the last record returns 79 and so false.
            return error.lRc != ErrorEmpty;
        }

        public bool Next()
        {
            ADKERROR error = Api.AdkNext(dataId);
            if (error.lRc != 0 && error.lRc != ErrorEmpty)
            {
                string s = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref s, 200);
                throw new System.ApplicationException(s);
            }

            return error.lRc != ErrorEmpty;
        }

        /// <summary>
        /// Returns only true; any failure throws instead.
        /// </summary>
        public bool SetSortOrder(ADK_SORT_ORDER sortOrder)
        {
            ADKERROR error = Api.AdkSetSortOrder(dataId, sortOrder);
            if (error.lRc != 0)
            {
                string s = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref s, 200);
                throw new System.ApplicationException(s);
            }

            return true;
        }

        public bool Find()
        {
            ADKERROR error = Api.AdkFind(dataId);
            if (error.lRc == ErrorNotFound)
                return false;

            if (error.lRc != 0)
            {
                string s = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref s, 200);
                throw new System.ApplicationException(s);
            }
            return true;
        }

        public bool Find2()
        {
            // Same as Find, but calls AdkFind2 with a second argument of 0.
            ADKERROR error = Api.AdkFind2(dataId, 0);
            if (error.lRc == ErrorNotFound)
                return false;

            if (error.lRc != 0)
            {
                string s = new string(' ', 200);
                int iType = 0;// Get error message
                Api.AdkGetErrorText(ref error, iType, ref s, 200);
                throw new System.ApplicationException(s);
            }
            return true;
        }
        /// <summary>
        /// Add and Update report errors through CheckError, so their exceptions carry all four
        /// error text parts. The navigation methods include only the first.
        /// </summary>
        public bool Add()
        {
            ADKERROR error = Api.AdkAdd(dataId);
            CheckError(error);

            return true;
        }

        public bool Update()
        {
            ADKERROR error = Api.AdkUpdate(dataId);
            CheckError(error);

            return true;
        }
    }
}
