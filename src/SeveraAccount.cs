/*
 * Wraps an Account entity and exposes a few of its fields as read-only properties for display and
 * transfer. The parameterless constructor leaves Entity null, so Entity must be set before any
 * wrapper property is read.
 */
using System;

using VismaSevera.Connector.Severa3.Severa3Api;
using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    public class SeveraAccount : TransferEntity<Account> 
    {
        public SeveraAccount()
        {

        }

        public SeveraAccount(Account account)
        {
            Entity = account;
        }

        #region Wrapper

        public string Name
        {
            get { return Entity.Name; }
        }

        public long? Number
        {
            get { return Entity.Number; }
        }

        public string Notes
        {
            get { return Entity.Notes; }
        }

        public DateTime? LastUpdated
        {
            get { return Entity.UpdatedTS; }
        }

        #endregion
    }
}
