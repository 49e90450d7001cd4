/*
 * Reads contact records from the Admin contact table through an AdminTable cursor and copies their
 * text fields into plain objects. GetContactsByCustomerNumber sets the sort order and the search
 * key, calls Find to position the cursor, then steps forward with Next. At each position the
 * constructor calls LoadNext to copy the record, and the copy is kept only when its customer
 * number equals the argument exactly. The cursor is the only shared state: LoadNext reads whatever
 * record the cursor points to, so it must follow a Find or Next that returned true.
 */
using System.Collections.Generic;


using AdkNet4Wrapper;
using static AdkNet4Wrapper.Api;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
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

        /// <summary>
        /// Copies the cursor's current record immediately; afterwards the object keeps only
        /// strings, not the table.
        /// </summary>
        public AdminContact(AdminTable dbContact)
        {
            this.LoadNext(dbContact);
        }

        /// <summary>
        /// Reads the current record of the cursor.
        /// </summary>
        public void LoadNext(AdminTable dbContact)
        {
            // Each read goes through AdminRow.GetStr, which throws ApplicationException on any ADK
            // error, so one failing field aborts the whole load.
            this.Name = dbContact.GetStr((int)AdkContact.Name); //Efternamn/firma
            this.CustomerId = dbContact.GetStr((int)AdkContact.CustomerNumber);
            this.Notes = dbContact.GetStr((int)AdkContact.Notes);
            this.AddressLine = dbContact.GetStr((int)AdkContact.Address1);  //Gatuadress
            this.AddressLine2 = dbContact.GetStr((int)AdkContact.Address2);
            this.City = dbContact.GetStr((int)AdkContact.City);
            this.ZipCode = dbContact.GetStr((int)AdkContact.PostCode);
            this.Country = dbContact.GetStr((int)AdkContact.Country);
            this.CountryCode = dbContact.GetStr((int)AdkContact.CountryCode);
            this.Telephone = dbContact.GetStr((int)AdkContact.Phone1);
            this.Telephone2 = dbContact.GetStr((int)AdkContact.Phone2);
            this.Mobile = dbContact.GetStr((int)AdkContact.Mobile);
            this.Email = dbContact.GetStr((int)AdkContact.Email);
        }

        // Lista kundens alla kontaktpersoner i Admin. Arg: kundnummer. Returnerar lista med AdminContact
        public static List<AdminContact> GetContactsByCustomerNumber(string customerNumber)
        {
            List<AdminContact> contacts = new List<AdminContact>();
            AdminTable dbContact = new AdminTable((int)AdkTable.Contact);
            // Sets the customer-number sort order before SetStr and Find, so the key written next
            // is the one Find searches on.
            dbContact.SetSortOrder((ADK_SORT_ORDER)AdkContact.SortByCustomerNumber); //Sök på kundnummer
            dbContact.SetStr((int)AdkContact.CustomerNumber, customerNumber);
            // Find returns false only for the not-found code and throws on other errors, so an
            // unknown customer gives an empty list.
            bool found = dbContact.Find();
            while (found == true)
            {
                AdminContact currentContact = new AdminContact(dbContact);
                // Next stops only at the end of the table, not after the last match, so the walk
                // goes on through later records. This equality check drops them: searching "100"
                // keeps records for "100" and skips those for "101".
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
