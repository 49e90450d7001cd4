/*
 * Wraps a Case entity and exposes its name, account, dates and update time as read-only
 * properties, adding a local-time view of the update timestamp. The parameterless constructor
 * leaves Entity null, so Entity must be set before these properties are read.
 */
using System;

using VismaSevera.Connector.Severa3.Severa3Api;
using VismaSevera.Connector.Severa3;
using System.Windows.Forms;

namespace DorvoTix
{
    public class SeveraCase : TransferEntity<Case>
    {
        public SeveraCase()
        {

        }

        public SeveraCase(Case @case)
        {
            Entity = @case;
        }

        #region Wrapper

        public string CaseName
        {
            get { return Entity.Name; }
        }

        public string AccountName
        {
            get { return Entity.AccountName; }
        }

        public long? AccountNumber
        {
            get { return Entity.AccountNumber; }
        }

        public long? CaseNumber
        {
            get { return Entity.CaseNumber; }
        }

        public DateTime StartDate
        {
            get { return Entity.StartDate; }
        }

        /// <summary>
        /// EndDate comes from the case's deadline date, not from its closed date.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity.DeadlineDate; }
        }

        public DateTime? LastUpdated
        {
            get { return Entity.UpdatedTs; }
        }

        /// <summary>
        /// UpdatedTs converted with the machine's current time zone; a null timestamp is returned
        /// unchanged.
        /// </summary>
        public DateTime? LastUpdatedUserTime
        {
            get 
            {
                if (Entity.UpdatedTs.HasValue)
                    return TimeZone.CurrentTimeZone.ToLocalTime(Entity.UpdatedTs.Value);
                else
                    return Entity.UpdatedTs;
            }
        }

        public DateTime? ClosedDate
        {
            get { return Entity.ClosedDate; }
        }

        #endregion      
    }
}
