using AdkNet4Wrapper;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    #region Admin database wrapper
    /// <summary>
    /// AdminRows, Wrapper class for ADK-set
    /// </summary>
    public class AdminRows
    {
        protected int rowSetHandle;
        public int Handle
        {
            get { return rowSetHandle; }
        }
        /// <summary>
        /// Creates new rowset of tableId, with space for numberOfRows rows
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="numberOfRows"></param>
        public AdminRows(int tableId, int numberOfRows)
        {
            this.rowSetHandle = Api.AdkCreateDataRow(tableId, numberOfRows);
        }

        /// <summary>
        /// Each access wraps a new AdminRow around the same ADK row handle, so two reads of one
        /// index share data.
        /// </summary>
        public AdminRow this[int index]
        {
            get
            {
                return new AdminRow(Api.AdkGetDataRow(this.rowSetHandle, index));
            }
        }
    }
    #endregion
}
