using System.Collections.Generic;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    /// <summary>
    /// A delivery address read from the Admin delivery address table.
    /// </summary>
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

        public AdminDeliveryAddress(AdminTable dbDeliveryAddress)
        {
            this.LoadNext(dbDeliveryAddress);
        }

        public void LoadNext(AdminTable dbDeliveryAddress)
        {
            this.Name = dbDeliveryAddress.GetStr(1);
            this.CustomerId = dbDeliveryAddress.GetStr(0);
            this.AddressLine= dbDeliveryAddress.GetStr(2);
            this.AddressLine2= dbDeliveryAddress.GetStr(3);
            this.City = dbDeliveryAddress.GetStr(7);
            this.ZipCode = dbDeliveryAddress.GetStr(6);
            this.Phone1 = dbDeliveryAddress.GetStr(10);
            this.Fax = dbDeliveryAddress.GetStr(13);
            this.Country = dbDeliveryAddress.GetStr(9);
            this.CountryCode = dbDeliveryAddress.GetStr(8);
        }

        // Lista kundens alla leveransadresser i Admin. Arg: kundnummer. Returnerar lista med AdminDeliveryAddress
        public static List<AdminDeliveryAddress> GetDeliveryAddressesByCustomerNumber(string customerNumber)
        {
            List<AdminDeliveryAddress> addresses = new List<AdminDeliveryAddress>();
            // Table 57 with sort order 154 is the customer-number lookup used here.
            AdminTable dbDeliveryAddress = new AdminTable(57);
            dbDeliveryAddress.SetSortOrder((ADK_SORT_ORDER)154);  //Sök på kundnummer
            dbDeliveryAddress.SetStr(0, customerNumber);
            bool found = dbDeliveryAddress.Find();
            while (found == true)
            {
                AdminDeliveryAddress currentDeliveryAddress = new AdminDeliveryAddress(dbDeliveryAddress);
                if (currentDeliveryAddress.CustomerId == customerNumber)
                    addresses.Add(currentDeliveryAddress); //Lägg till aktuell post i listan.
                found = dbDeliveryAddress.Next();
            }
            return addresses;
        }
    }
}
