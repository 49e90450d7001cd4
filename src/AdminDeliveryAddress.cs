/*
 * Reads delivery addresses from the Admin delivery-address table and copies their text fields into
 * plain objects. GetDeliveryAddressesByCustomerNumber positions an AdminTable cursor with Find on
 * the customer-number key and walks forward with Next. At each step the constructor copies the
 * record through LoadNext, and only records whose customer number equals the argument are kept.
 */
using System.Collections.Generic;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    class AdminDeliveryAddress
    {
        public string Name { get; set; }
        public string CustomerId { get; set; }
        public string AddressLine { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Phone1 { get; set; }
        public string Fax { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }

        /// <summary>
        /// Copies the current cursor record at once; the table is not referenced afterwards.
        /// </summary>
        public AdminDeliveryAddress(AdminTable dbDeliveryAddress)
        {
            this.LoadNext(dbDeliveryAddress);
        }

        /// <summary>
        /// Reads the record the cursor points to now; any ADK error on a field throws through
        /// AdminRow.GetStr.
        /// </summary>
        public void LoadNext(AdminTable dbDeliveryAddress)
        {
            this.Name = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Name);
            this.CustomerId = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.CustomerNumber);
            this.AddressLine= dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Address1);
            this.AddressLine2= dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Address2);
            this.City = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.City);
            this.ZipCode = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.PostCode);
            this.Phone1 = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Phone);
            this.Fax = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.FAX);
            this.Country = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Country);
            this.CountryCode = dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.CountryCode);
        }

        // Lista kundens alla leveransadresser i Admin. Arg: kundnummer. Returnerar lista med AdminDeliveryAddress
        public static List<AdminDeliveryAddress> GetDeliveryAddressesByCustomerNumber(string customerNumber)
        {
            List<AdminDeliveryAddress> addresses = new List<AdminDeliveryAddress>();
            AdminTable dbDeliveryAddress = new AdminTable((int)AdkTable.DeliveryAddress);
            // The customer-number sort order must be set before the key and Find, so the search
            // uses that key.
            dbDeliveryAddress.SetSortOrder((ADK_SORT_ORDER)AdkDeliveryAddress.SortByCustomerNumber);  //Sök på kundnummer
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.CustomerNumber, customerNumber);
            // False means no match and leaves the list empty; other ADK errors throw.
            bool found = dbDeliveryAddress.Find();
            while (found == true)
            {
                AdminDeliveryAddress currentDeliveryAddress = new AdminDeliveryAddress(dbDeliveryAddress);
                // Next runs to the end of the table rather than to the last match, so records of
                // other customers reach this check and are skipped.
                if (currentDeliveryAddress.CustomerId == customerNumber)
                    addresses.Add(currentDeliveryAddress); //Lägg till aktuell post i listan.
                found = dbDeliveryAddress.Next();
            }
            return addresses;
        }
    }
}
