/*
 * Copies a Severa account into the Adk customer register, with its non head office addresses as
 * delivery addresses and its active contacts as contact rows. Transfer first fetches the company,
 * addresses and contacts from Severa. If a customer with the account number already exists, it
 * updates that row and updates or adds each delivery address and contact. Otherwise it adds the
 * customer and adds every address and contact. The Set*Properties helpers only write fields onto
 * an AdminTable, and the caller then chooses Add or Update.
 */
using AdkNet4Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Settings;
using VismaSevera.Connector.Severa3;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Services
{
    /// <summary>
    /// The generic argument is the nested TransferOutput enum, which Transfer returns.
    /// </summary>
    public class SeveraAccountTransferService : ISeveraAccountTransferService<SeveraAccountTransferService.TransferOutput>
    {
        /// <summary>
        /// Supplies the TermOfPaymentMapping and LanguageMapping tables used when customer fields
        /// are written.
        /// </summary>
        private readonly SettingsDataSet _Settings;
        /// <summary>
        /// Severa client used for the company, address and contact reads in Transfer.
        /// </summary>
        private readonly Severa3Client _SeveraClient;
        private readonly IAdminCustomerService _AdminCustomerService;

        public SeveraAccountTransferService(SettingsDataSet settings, Severa3Client severaClient, IAdminCustomerService adminCustomerService)
        {
            _Settings = settings;
            _SeveraClient = severaClient;
            _AdminCustomerService = new AdminCustomerService();
        }

        /// <summary>
        /// Returns Inserted or Updated depending on whether the account number already exists as an
        /// Adk customer. Any exception in these steps is rethrown as a new Exception with a Swedish
        /// message plus the original message text.
        /// </summary>
        public TransferOutput Transfer(SeveraAccount account)
        {
            try
            {
                // The existence check comes first, and a null result selects the insert path
                // further down.
                var adminCustomer = _AdminCustomerService.GetByNumber(account.Number);
                var company = _SeveraClient.GetCompanyByGuid(account.Entity.CompanyGUID);
                var addresses = _SeveraClient.GetAddressesByAccountGuid(account.Entity.GUID);
                // The head office address becomes the customer's own address. It is null when no
                // address GUID equals the company's head office GUID, and the customer address
                // fields are then left unwritten.
                var mainAddress = addresses.Where(a => a.GUID == company.HeadOfficeAddressGUID).FirstOrDefault();
                var contacts = _SeveraClient.GetContactsByAccountGuid(account.Entity.GUID);
                if (adminCustomer != null)
                {
                    // Fields are written onto the table object held by the found customer, and
                    // Update then stores them.
                    SetCustomerProperties(account.Entity, company, mainAddress, adminCustomer.Entity);
                    adminCustomer.Entity.Update();
                    // On update, an existing delivery address is matched by comparing its two
                    // address lines, merged, with the full Severa address line.
                    foreach (var a in addresses.Where(a => a.GUID != company.HeadOfficeAddressGUID))
                    {
                        // A fresh table object is made for each address, so the search for each
                        // address starts over from this customer's first delivery row.
                        var dbDeliveryAddress = new AdminTable((int)AdkTable.DeliveryAddress);
                        // Sorting by customer number lets Find position on this customer's
                        // delivery rows.
                        dbDeliveryAddress.SetSortOrder((ADK_SORT_ORDER)AdkDeliveryAddress.SortByCustomerNumber);
                        dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.CustomerNumber, account.Number.ToString());
                        var find = dbDeliveryAddress.Find();
                        // The loop walks from the first delivery row found for this customer
                        // number; only rows of this customer can match.
                        while (find)
                        {
                            var address1and2 = AddressUtility.MergeAddresslines(dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Address1), dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.Address2));
                            if (address1and2 == a.Addressline && dbDeliveryAddress.GetStr((int)AdkDeliveryAddress.CustomerNumber) == account.Number.ToString())
                            {
                                // The break leaves find true, which skips the add below.
                                SetDeliveryAddressProperties(a, account.Number.ToString(), account.Name, dbDeliveryAddress);
                                dbDeliveryAddress.Update();
                                break;
                            }
                            find = dbDeliveryAddress.Next();
                        }
                        // find is false here only when no row of this customer matched. The
                        // address is then written onto the same table object and added as a new
                        // row.
                        if (!find)
                        {
                            SetDeliveryAddressProperties(a, account.Number.ToString(), account.Name, dbDeliveryAddress);
                            dbDeliveryAddress.Add();
                        }
                    }
                    // Inactive contacts are skipped on both paths, and no contact rows are deleted
                    // here.
                    foreach (var contact in contacts.Where(c => c.IsActive))
                    {
                        // The contact's address is looked up among the account's addresses. A
                        // missing GUID or no match gives null, and no address fields are then
                        // written for the contact.
                        var adress = (string.IsNullOrEmpty(contact.AddressGUID)) ? null : addresses.Where(a => a.GUID == contact.AddressGUID).FirstOrDefault();
                        var dbContact = new AdminTable((int)AdkTable.Contact);
                        dbContact.SetSortOrder((ADK_SORT_ORDER)AdkContact.SortByCustomerNumber);
                        dbContact.SetStr((int)AdkContact.CustomerNumber, account.Number.ToString());
                        // Contacts are keyed by customer number plus the full name, e.g. first
                        // name A and last name B give "A B". A renamed contact therefore no longer
                        // matches and is added as a new row.
                        dbContact.SetStr((int)AdkContact.Name, $"{contact.FirstName} {contact.LastName}");
                        if (dbContact.Find())
                        {
                            SetContactProperties(contact, adress, account.Number.ToString(), account.Name, dbContact);
                            dbContact.Update();
                        }
                        else
                        {
                            SetContactProperties(contact, adress, account.Number.ToString(), account.Name, dbContact);
                            dbContact.Add();
                        }
                    }
                    return TransferOutput.Updated;
                }
                // Insert path: a new customer row is built from scratch, with the number key set
                // before the other properties, and then added.
                var dbCustomer = new AdminTable((int)AdkTable.Customer);
                dbCustomer.SetSortOrder(ADK_SORT_ORDER.ADK_SORT_1);
                dbCustomer.SetStr((int)AdkCustomer.CustomerNumber, account.Number.ToString());
                SetCustomerProperties(account.Entity, company, mainAddress, dbCustomer);
                dbCustomer.Add();
                if (addresses != null)
                {
                    // The customer is new, so each non head office address is added without
                    // looking for an existing row.
                    foreach (var a in addresses.Where(a => a.GUID != company.HeadOfficeAddressGUID))
                    {
                        var dbDeliveryAddress = new AdminTable((int)AdkTable.DeliveryAddress);
                        SetDeliveryAddressProperties(a, account.Number.ToString(), account.Name, dbDeliveryAddress);
                        dbDeliveryAddress.Add();
                    }
                }
                if (contacts != null)
                {
                    foreach (var contact in contacts.Where(c => c.IsActive))
                    {
                        Address adress = (string.IsNullOrEmpty(contact.AddressGUID)) ? null : addresses.Where(a => a.GUID == contact.AddressGUID).FirstOrDefault();
                        var dbContact = new AdminTable((int)AdkTable.Contact);
                        SetContactProperties(contact, adress, account.Number.ToString(), account.Name, dbContact);
                        dbContact.Add();
                    }
                }
                return TransferOutput.Inserted;
            }
            catch (Exception ex)
            {
                // Only the caught exception's message text is kept; the exception is not attached
                // as the inner exception.
                throw new Exception($"Kan inte lägga till kund: {ex.Message}");
            }
        }

        /// <summary>
        /// Writes the name, number, mapped payment term and language, currency, note, VAT or
        /// organization number, invoice email, head office address and reverse charge flag onto
        /// dbCustomer. It never calls Add or Update.
        /// </summary>
        private void SetCustomerProperties(Account account, Company company, Address mainAddress, AdminTable dbCustomer)
        {
            dbCustomer.SetStr((int)AdkCustomer.Name, account.Name);
            dbCustomer.SetStr((int)AdkCustomer.CustomerNumber, account.Number.ToString());
            if (account.PaymentTerm != null)
            {
                // The Severa payment term is compared as text, e.g. 30 matches a mapping row whose
                // Severa column is "30". With no matching row, the terms field is not written.
                var termOfPaymentMapping = _Settings.TermOfPaymentMapping.Where(t => t.Severa == account.PaymentTerm.Value.ToString()).FirstOrDefault();
                if (termOfPaymentMapping != null)
                {
                    dbCustomer.SetStr((int)AdkCustomer.TermsOfPayment, termOfPaymentMapping.Admin);
                }
            }
            if (!string.IsNullOrEmpty(account.LanguageCode))
            {
                // Languages are mapped the same way; an empty or unmapped code leaves the field
                // unset.
                var languageMapping = _Settings.LanguageMapping.Where(t => t.Severa == account.LanguageCode).FirstOrDefault();
                if (languageMapping != null)
                {
                    dbCustomer.SetStr((int)AdkCustomer.LanguageCode, languageMapping.Admin);
                }
            }
            dbCustomer.SetStr((int)AdkCustomer.CurrencyCode, account.CurrencyCode);
            dbCustomer.SetStr((int)AdkCustomer.Note, account.Notes);

            // The company's VAT number goes to the VAT number field only when reverse charge is
            // true. When it is false or null, the number goes to the organization number field.
            if (account.ReverseCharge == true)
            {
                dbCustomer.SetStr((int)AdkCustomer.VatNumber, company.VatNumber);
            }
            else
            {
                dbCustomer.SetStr((int)AdkCustomer.OrganizationNumber, company.VatNumber);
            }
            dbCustomer.SetStr((int)AdkCustomer.InvoiceEmail, company.Email);

            if (mainAddress != null)
            {
                // The single Severa address line is split into two Adk lines. MergeAddresslines
                // works in the other direction when delivery addresses are matched.
                AddressUtility.ParseAddressline(mainAddress.Addressline, out string address1, out string address2);
                dbCustomer.SetStr((int)AdkCustomer.Address1, address1);
                dbCustomer.SetStr((int)AdkCustomer.Address2, address2);
                dbCustomer.SetStr((int)AdkCustomer.City, mainAddress.City);
                dbCustomer.SetStr((int)AdkCustomer.PostCode, mainAddress.PostalCode);
                dbCustomer.SetStr((int)AdkCustomer.Phone, mainAddress.Phone);
                dbCustomer.SetStr((int)AdkCustomer.FAX, mainAddress.Fax);
                // The country is written only when Severa gives one, so an update does not clear
                // it.
                if (mainAddress.CountryName != null)
                {
                    dbCustomer.SetStr((int)AdkCustomer.CountryCode, mainAddress.CountryName);
                }
            }
            // A null reverse charge leaves the stored flag unchanged.
            if (account.ReverseCharge.HasValue)
            {
                dbCustomer.SetBool((int)AdkCustomer.ReverseCharge, account.ReverseCharge.Value);
            }
        }

        /// <summary>
        /// Writes a delivery address row for the given customer, named with the account name.
        /// Unlike for the customer, the country is written even when null.
        /// </summary>
        private void SetDeliveryAddressProperties(Address address, string customerId, string accountName, AdminTable dbDeliveryAddress)
        {
            AddressUtility.ParseAddressline(address.Addressline, out string address1, out string address2);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.Name, accountName);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.CustomerNumber, customerId);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.Address1, address1);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.Address2, address2);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.City, address.City);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.PostCode, address.PostalCode);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.Phone, address.Phone);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.FAX, address.Fax);
            dbDeliveryAddress.SetStr((int)AdkDeliveryAddress.CountryCode, address.CountryName);
        }

        /// <summary>
        /// Writes a contact row. Address fields are written only when an address is given; phone,
        /// mobile and email are then taken from the contact's communication methods by type.
        /// </summary>
        private void SetContactProperties(Contact contact, Address address, string customerId, string accountName, AdminTable dbContact)
        {
            dbContact.SetStr((int)AdkContact.Name, $"{contact.FirstName} {contact.LastName}");
            dbContact.SetStr((int)AdkContact.CustomerNumber, customerId);
            dbContact.SetStr((int)AdkContact.TypeOfContact, contact.Description);
            if (address != null)
            {
                AddressUtility.ParseAddressline(address.Addressline, out string address1, out string address2);
                dbContact.SetStr((int)AdkContact.Address1, address1);
                dbContact.SetStr((int)AdkContact.Address2, address2);
                dbContact.SetStr((int)AdkContact.City, address.City);
                dbContact.SetStr((int)AdkContact.PostCode, address.PostalCode);
                dbContact.SetStr((int)AdkContact.CountryCode, address.CountryName);
            }

            // The first two Phone entries, in list order, go to Phone1 and Phone2. With three
            // phones the third is dropped, and a null value leaves its slot unwritten.
            IEnumerable<Contact.CommunicationMethod> comMethods = contact.CommunicationMethods.Where(m => m.Type == "Phone");
            if (comMethods.Any() && comMethods.ElementAt(0).Value != null)
            {
                dbContact.SetStr((int)AdkContact.Phone1, comMethods.ElementAt(0).Value);
            }
            if (comMethods.Count() > 1 && comMethods.ElementAt(1).Value != null)
            {
                dbContact.SetStr((int)AdkContact.Phone2, comMethods.ElementAt(1).Value);
            }
            // Only the first Mobile entry and the first Email entry are used.
            var mobile = contact.CommunicationMethods.Where(m => m.Type == "Mobile").FirstOrDefault();
            if (mobile != null && mobile.Value != null)
            {
                dbContact.SetStr((int)AdkContact.Mobile, mobile.Value);
            }
            var email = contact.CommunicationMethods.Where(m => m.Type == "Email").FirstOrDefault();
            if (email != null && email.Value != null)
            {
                dbContact.SetStr((int)AdkContact.Email, email.Value);
            }
        }

        /// <summary>
        /// Tells the caller which path Transfer took.
        /// </summary>
        public enum TransferOutput
        {
            Inserted,
            Updated
        }
    }
}
