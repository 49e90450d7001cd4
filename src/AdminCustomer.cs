/*
 * Reads records from the accounting system's customer table into plain objects and lists them.
 * GetCustomers opens one cursor on the table and steps through it. For each record the constructor
 * calls LoadNext, which copies every field by its AdkCustomer index and keeps the cursor in the
 * inherited Entity. CanTransfer is checked before a transfer and leaves a message when the number
 * is missing.
 */
using System;
using System.Collections.Generic;

namespace DorvoTix
{
    /// <summary>
    /// A customer read from the Admin customer table; Entity is the table it was read from.
    /// </summary>
    public class AdminCustomer : TransferEntity<AdminTable>
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string AddressLine { get; set; }
        public string AddressLine2 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string VatNumberOrganization { get; set; }
        public string VatNumber { get; set; }
        public string CodeOfTermsOfPayment { get; set; }
        public string CodeOfLanguage { get; set; }
        public string CodeOfCurrency { get; set; }
        public string Notes { get; set; }
        public bool ExportReverseCharge { get; set; }
        public bool InActive { get; set; }
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// A customer without a number cannot be transferred. Reading this property also sets
        /// TransferMessage as a side effect.
        /// </summary>
        public bool CanTransfer
        {
            // A null number and an empty number fail alike. On success the message is left
            // untouched, so a message from an earlier failed check stays in place.
            get
            {
                if (string.IsNullOrEmpty(Number))
                {
                    TransferMessage = "Kan inte överföra kund utan kundnummer";
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads whatever record the cursor stands on, so the caller must have positioned it with
        /// First or Next beforehand.
        /// </summary>
        public AdminCustomer(AdminTable dbCustomer)
        {
            LoadNext(dbCustomer);
        }

        /// <summary>
        /// Reads the current record of the cursor.
        /// </summary>
        public void LoadNext(AdminTable dbCustomer)
        {
            // Every customer built by GetCustomers gets the same cursor object here. After the
            // loop, Entity may have moved on from this customer's own record.
            Entity = dbCustomer;
            Number = dbCustomer.GetStr((int)AdkCustomer.CustomerNumber);
            Name = dbCustomer.GetStr((int)AdkCustomer.Name);
            AddressLine = dbCustomer.GetStr((int)AdkCustomer.Address1);
            AddressLine2 = dbCustomer.GetStr((int)AdkCustomer.Address2);
            ZipCode = dbCustomer.GetStr((int)AdkCustomer.PostCode);
            City = dbCustomer.GetStr((int)AdkCustomer.City);
            Country = dbCustomer.GetStr((int)AdkCustomer.Country);
            CountryCode = dbCustomer.GetStr((int)AdkCustomer.CountryCode);
            Phone = dbCustomer.GetStr((int)AdkCustomer.Phone);
            Fax = dbCustomer.GetStr((int)AdkCustomer.FAX);
            Email = dbCustomer.GetStr((int)AdkCustomer.InvoiceEmail);
            VatNumberOrganization = dbCustomer.GetStr((int)AdkCustomer.OrganizationNumber);
            VatNumber = dbCustomer.GetStr((int)AdkCustomer.VatNumber);
            CodeOfTermsOfPayment = dbCustomer.GetStr((int)AdkCustomer.TermsOfPayment);
            CodeOfLanguage = dbCustomer.GetStr((int)AdkCustomer.LanguageCode);
            CodeOfCurrency = dbCustomer.GetStr((int)AdkCustomer.CurrencyCode);
            Notes = dbCustomer.GetStr((int)AdkCustomer.Note);
            ExportReverseCharge = dbCustomer.GetBool((int)AdkCustomer.ReverseCharge);
            InActive = dbCustomer.GetBool((int)AdkCustomer.Inactive);
            Timestamp = dbCustomer.GetTimestamp((int)AdkCustomer.Timestamp);
        }

        // Lista alla kunder i Admin. Arg: om inaktiva kunder tas med. Returnerar lista med AdminCustomer
        public static List<AdminCustomer> GetCustomers(bool includeInactive)
        {
            List<AdminCustomer> customers = new List<AdminCustomer>();
            // Opens a cursor on table 24, AdkTable.Customer.
            AdminTable dbCustomer = new AdminTable((int)AdkTable.Customer);
            // If First returns false, for example on an empty table, the loop never runs and an
            // empty list is returned, never null.
            bool found = dbCustomer.First();
            while (found == true)
            {
                AdminCustomer currentCustomer = new AdminCustomer(dbCustomer);
                // Filtering happens after the record is read, so every record is loaded. For
                // example, with includeInactive false and three records of which one is inactive,
                // two customers are returned.
                if (includeInactive || !currentCustomer.InActive)
                {
                    customers.Add(currentCustomer);
                }
                // When Next returns false the loop ends. It is the only exit.
                found = dbCustomer.Next();
            }
            return customers;
        }
    }
}
