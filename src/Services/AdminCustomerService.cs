/*
 * Finds an Adk customer by customer number and wraps the found row in an AdminCustomer, or returns
 * null when Find2 finds nothing.
 */
using AdkNet4Wrapper;

namespace DorvoTix.Services
{
    internal class AdminCustomerService : IAdminCustomerService
    {
        public AdminCustomer GetByNumber(long? number)
        {
            AdminCustomer adminCustomer = null;
            var dbCustomer = new AdminTable((int)AdkTable.Customer);
            dbCustomer.SetSortOrder(ADK_SORT_ORDER.ADK_SORT_1);
            // A null number gives an empty key, because ToString on an empty nullable returns an
            // empty string.
            dbCustomer.SetStr((int)AdkCustomer.CustomerNumber, number.ToString());

            if (dbCustomer.Find2())
            {
                adminCustomer = new AdminCustomer(dbCustomer);
            }
            return adminCustomer;
        }
    }
}
