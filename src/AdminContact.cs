using System.Collections.Generic;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    /// <summary>
    /// A contact person read from the Admin contact table.
    /// </summary>
    class AdminContact
    {
        public string Name { get; set; }
        public string CustomerId { get; set; }
        public string AddressLine { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Notes { get; set; }
        public string Telephone { get; set; }
        public string Telephone2 { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }

        public AdminContact(AdminTable dbContact)
        {
            this.LoadNext(dbContact);
        }

        /// <summary>
        /// Reads the current record of the cursor; the numbers are ADK field ids of that table.
        /// </summary>
        public void LoadNext(AdminTable dbContact)
        {
            this.Name = dbContact.GetStr(2); //Efternamn/firma
            this.CustomerId = dbContact.GetStr(3);
            this.Notes = dbContact.GetStr(18);
            this.AddressLine = dbContact.GetStr(11);  //Gatuadress
            this.AddressLine2 = dbContact.GetStr(12);
            this.City = dbContact.GetStr(15);
            this.ZipCode = dbContact.GetStr(14);
            this.Country = dbContact.GetStr(17);
            this.CountryCode = dbContact.GetStr(16);
            this.Telephone = dbContact.GetStr(6);
            this.Telephone2 = dbContact.GetStr(7);
            this.Mobile = dbContact.GetStr(8);
            this.Email = dbContact.GetStr(9);
        }

        // Lista kundens alla kontaktpersoner i Admin. Arg: kundnummer. Returnerar lista med AdminContact
        public static List<AdminContact> GetContactsByCustomerNumber(string customerNumber)
        {
            List<AdminContact> contacts = new List<AdminContact>();
            // Table 69 is the contact table for this search.
            AdminTable dbContact = new AdminTable(69);
            dbContact.SetSortOrder((ADK_SORT_ORDER)191); //Sök på kundnummer
            dbContact.SetStr(3, customerNumber);
            bool found = dbContact.Find();
            while (found == true)
            {
                AdminContact currentContact = new AdminContact(dbContact);
                if (currentContact.CustomerId == customerNumber)
                {
                    contacts.Add(currentContact); //Lägg till aktuell post i listan.
                }
                found = dbContact.Next();
            }
            return contacts;
        }
    }
}
