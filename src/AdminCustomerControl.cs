/*
 * Lists customers from the Admin side, narrowed to active ones changed since the picked date, and
 * pushes the selected rows to Severa through the parent form's client. The transfer button first
 * finds which selected customers already have an account with the same number, then walks the
 * selection again: those get updated after a dialog asks whether to update or skip, and all others
 * are added as new accounts. Each write goes account first, then addresses, then contacts, because
 * each step needs a GUID returned by the one before. The outcome of each customer is stored on the
 * bound object and shown as cell colours. The parent MainForm supplies the client, the mapping
 * settings and the progress display, and a country cache is shared by all address mappings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using VismaSevera.Connector.Severa3;
using VismaSevera.Connector.Severa3.Severa3Api;
using CustomControls.TaskDialog;
using DorvoTix.Settings;

namespace DorvoTix
{
    public partial class AdminCustomerControl : UserControl
    {
        #region - Properties -

        /// <summary>
        /// Read from the parent form on every access, so the control must be hosted in a MainForm:
        /// with no parent form the property access throws, and with another form type the cast
        /// throws.
        /// </summary>
        private Severa3Client _Client
        {
            get { return ((MainForm)ParentForm)._Client; }
        }

        /// <summary>
        /// Supplies the terms-of-payment and language mapping tables that MapToAccount uses to turn
        /// Admin codes into Severa values.
        /// </summary>
        private SettingsDataSet _SettingsDataSet
        {
            get
            {
                return ((MainForm)ParentForm).settingsDataSet;
            }
        }

        /// <summary>
        /// Cache of countries retrieved from Severa by ISO code
        /// </summary>
        private Dictionary<string, Country> _SeveraCountries;
        /// <summary>
        /// Created on first use and kept for the life of the control, so every transfer run shares
        /// the cached lookups, including null entries for codes that failed.
        /// </summary>
        private Dictionary<string, Country> SeveraCountries
        {
            get
            {
                if (_SeveraCountries == null)
                {
                    _SeveraCountries = new Dictionary<string, Country>();
                }
                return _SeveraCountries;
            }
        }
        #endregion


        public AdminCustomerControl()
        {
            InitializeComponent();
        }


        #region - Event Handlers -

        private void buttonRetrieveAdminCustomers_Click(Object sender, EventArgs e)
        {
            // Also public as RefreshList, so other code can reload the grid with the current
            // picker date.
            RefreshList();
        }

        private void AdminCustomerControl_Load(object sender, System.EventArgs e)
        {
            // The saved value is the time of the last transfer run, written at the end of
            // buttonTransferCustomersToSevera_Click.
            DateTime? setting = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastAccountTransferDateToSevera);
            // With no saved date, or a saved DateTime.MinValue, the picker falls back to now, so
            // the first list shows only customers changed today.
            dateTimePickerCustomersModifiedSince.Value = (setting != null && setting.Value != DateTime.MinValue) ? setting.Value : DateTime.Now;

        }

        public void RefreshList()
        {
            // The picker value is cut to its date, so picking 14:30 on a day still includes every
            // customer stamped from 00:00 that day; inactive customers are always left out.
            AdvancedList<AdminCustomer> customers = new AdvancedList<AdminCustomer>(AdminCustomer.GetCustomers(false)
                .Where(c => c.Timestamp >= dateTimePickerCustomersModifiedSince.Value.Date && !c.InActive).ToList());
            // The grid has AutoGenerateColumns off and four predefined columns, so only Number,
            // Name, Timestamp and TransferMessage of the new list are shown.
            adminCustomerBindingSource.DataSource = customers;
        }
        #endregion

        private void dataGridViewAdminCustomers_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Colour depends only on the row's bound customer, so every cell in a row gets the
            // same colour.
            AdminCustomer SourceCustomer = (sender as DataGridView).Rows[e.RowIndex].DataBoundItem as AdminCustomer;

            // Order matters: a customer that cannot be transferred stays gray whatever its status,
            // and only then do Success (green) and Failed (red) apply; any other status is black.
            if (SourceCustomer.CanTransfer == false)
            {
                e.CellStyle.ForeColor = Color.Gray;
            }
            else if (SourceCustomer.TransferStatus == TransferStatus.Success)
            {
                e.CellStyle.ForeColor = Color.Green;
            }
            else if (SourceCustomer.TransferStatus == TransferStatus.Failed)
            {
                e.CellStyle.ForeColor = Color.Red;
            }
            else
            {
                e.CellStyle.ForeColor = Color.Black;
            }

        }

        private void buttonTransferCustomersToSevera_Click(object sender, EventArgs e)
        {
            // Progress restarts at 0 for each run and is pushed to 100 at every exit, including
            // cancel.
            int transferCount = 0;
            ((MainForm)ParentForm).UpdateProgress(transferCount);

            // Collected before any transfer so the dialog can tell how many conflicts remain; a
            // non-numeric number is no conflict and fails that customer alone below.
            List<AdminCustomer> customersSelectedForTransferWithSameNummerInSevera = new List<AdminCustomer>();

            // calculate customers with same number in Severa and customer selected to transfer
            foreach (DataGridViewRow row in dataGridViewAdminCustomers.SelectedRows)
            {
                // get customer
                AdminCustomer SourceCustomer = (AdminCustomer)row.DataBoundItem;

                // check if target customer
                if (SourceCustomer.CanTransfer && long.TryParse(SourceCustomer.Number, out long number) && _Client.GetAccountByNumber(number) != null)
                    customersSelectedForTransferWithSameNummerInSevera.Add(SourceCustomer);
            }

            // Decremented before each conflict dialog, so the checkbox text counts the conflicts
            // left after the current one: with 3 conflicts the first dialog offers "alla 2", the
            // second "alla 1", and the third shows no checkbox.
            int countConflict = customersSelectedForTransferWithSameNummerInSevera.Count();
            // Set from the dialog's checkbox when the user picks update; from then on remaining
            // conflicts are updated without asking.
            bool bUpdateAll = false;
            // Set from the checkbox when the user picks skip; remaining conflicts are then marked
            // excluded without asking.
            bool bSkipAll = false;



            // Second pass does the writes. Every selected row counts toward progress, transferable
            // or not: with 4 rows selected, the third finished row reports 3 * 100 / 4 = 75.
            foreach (DataGridViewRow row in dataGridViewAdminCustomers.SelectedRows)
            {
                // get customer
                AdminCustomer SourceCustomer = (AdminCustomer)row.DataBoundItem;

                // check if target customer
                if (SourceCustomer.CanTransfer)
                {
                    // transfer customer
                    try
                    {
                        // check if a client exists in Severa with the same name
                        Account existingClientWithSameNameInSevera = _Client.GetAccountByName(SourceCustomer.Name);

                        // A name match with a different number fails this customer before any
                        // write.
                        if (existingClientWithSameNameInSevera != null)
                        {
                            // client name exists in Severa, check if it has the same number (this can occur because something has failed when updating the transfer status)
                            if (existingClientWithSameNameInSevera.Number.ToString() != SourceCustomer.Number)
                            {
                                // customer number is not the same, there is a name in Severa that exists with a different number
                                throw new ApplicationException($"En kund med namnet {SourceCustomer.Name} finns redan i Visma Severa.");
                            }

                        }

                        // check if a client exists in Severa with the same number
                        if (customersSelectedForTransferWithSameNummerInSevera.Contains(SourceCustomer))
                        {
                            // check if bUpdateAll = true
                            if (bUpdateAll)
                            {
                                // update customer
                                UpdateAccountInSevera(SourceCustomer);

                                // Reached only after an earlier "do this for all" update choice.
                                SourceCustomer.TransferStatus = TransferStatus.Success;
                                SourceCustomer.TransferMessage = "Uppdaterad i Severa";
                            }
                            else
                            {

                                // Once skip-all is set no dialog is shown, and the else branch
                                // marks the customer excluded.
                                if (bSkipAll == false)
                                {
                                    TaskDialog dialog = new TaskDialog();
                                    dialog.WindowTitle = "Överför kunder";
                                    dialog.MainInstruction =
                                        "Kunden " + SourceCustomer.Name +
                                        " finns redan i Visma Severa med nummer " + SourceCustomer.Number;


                                    dialog.UseCommandLinks = true;
                                    // The first line of each button text is the command link title
                                    // and the text after the newline its description.
                                    TaskDialogButton btnUpdate = new TaskDialogButton(101, "Uppdatera\nUppdatera den befintliga kunden i Visma Severa med nya uppgifter från Visma Administration.");
                                    TaskDialogButton btnSkip = new TaskDialogButton(102, "Hoppa över\nUppdatera inte denna kund. Den befintliga kunden i Visma Severa kommer att vara oförändrad.");


                                    dialog.Buttons = new[] { btnUpdate, btnSkip };
                                    // Cancel comes from the dialog's common buttons and is
                                    // detected below by its DialogResult value.
                                    dialog.CommonButtons = TaskDialogCommonButtons.Cancel;
                                    countConflict--;
                                    if (countConflict > 0)
                                        dialog.VerificationText = string.Format("Gör detta för alla {0} konflikter.", countConflict);
                                    bool bAlltime = false;

                                    // Returns the ID of the pressed button and writes the checkbox
                                    // state into bAlltime through the ref argument.
                                    int intButtonId = dialog.Show(this, ref bAlltime);

                                    // Cancel ends the whole run at once: customers already handled
                                    // keep their writes and statuses, the rows stay selected, and
                                    // the last transfer date is not saved.
                                    if (intButtonId == (int)DialogResult.Cancel)
                                    {
                                        ((MainForm)ParentForm).UpdateProgress(100);
                                        return;
                                    }
                                    else if (intButtonId == btnUpdate.ButtonId)
                                    { // Update
                                        // The checkbox only shows while further conflicts remain,
                                        // so bAlltime can only be true when there is something
                                        // left to apply it to.
                                        if (bAlltime)
                                            bUpdateAll = true; // Update All

                                        // update customer
                                        UpdateAccountInSevera(SourceCustomer);

                                        // Success is set only after UpdateAccountInSevera returns;
                                        // if it throws partway, earlier writes stay and the catch
                                        // below marks the customer failed.
                                        SourceCustomer.TransferStatus = TransferStatus.Success;
                                        SourceCustomer.TransferMessage = "Uppdaterad i Severa";
                                    }
                                    else
                                    {
                                        if (bAlltime)
                                            bSkipAll = true; // Skip All

                                        // NotTransferred keeps the row black in CellFormatting,
                                        // unlike Success or Failed.
                                        SourceCustomer.TransferStatus = TransferStatus.NotTransferred;
                                        SourceCustomer.TransferMessage = "Exkluderad";
                                    }
                                }
                                else
                                {
                                    // Same result as a manual skip, without showing the dialog.
                                    SourceCustomer.TransferStatus = TransferStatus.NotTransferred;
                                    SourceCustomer.TransferMessage = "Exkluderad";
                                }
                            }




                        }
                        else
                        {
                            // Customers with no number match, including those whose number is not
                            // numeric, go down the add path; MapToAccount then throws for a
                            // non-numeric number and the customer is marked failed.
                            AddAccountInSevera(SourceCustomer);

                            SourceCustomer.TransferStatus = TransferStatus.Success;
                            SourceCustomer.TransferMessage = "Lades till Severa";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception fails only this customer and the loop goes on; client
                        // exceptions show their API description, all others their message.
                        SourceCustomer.TransferStatus = TransferStatus.Failed;
                        if (ex is Severa3ClientException)
                            SourceCustomer.TransferMessage = ((Severa3ClientException)ex).APIDescription;
                        else
                            SourceCustomer.TransferMessage = ex.Message;
                    }

                }
                ((MainForm)ParentForm).UpdateProgress(++transferCount * 100 / dataGridViewAdminCustomers.SelectedRows.Count);
            }

            // unmark all rows in list
            foreach (DataGridViewRow row in dataGridViewAdminCustomers.SelectedRows)
            {
                // After the loop the current time is saved as the last transfer date, which the
                // picker uses as its default the next time the control loads.
                row.Selected = false;
            }

            // save transfer date
            SettingsUtility.SaveSetting<DateTime>(SettingsUtility.SettingsType.LastAccountTransferDateToSevera, DateTime.Now);

            ((MainForm)ParentForm).UpdateProgress(100);
        }

        /// <summary>
        /// Looks the account up by number. Writes go in order: account, delivery addresses, the
        /// customer address, then contacts with their addresses.
        /// </summary>
        private void UpdateAccountInSevera(AdminCustomer customer)
        {
            // get current severa account and update
            Account severaAccount = _Client.GetAccountByNumber(long.Parse(customer.Number));
            // Name, VAT number and email are kept on the company rather than the account, so both
            // are fetched, mapped and sent together.
            Company severaCompany = _Client.GetCompanyByGuid(severaAccount.CompanyGUID);
            MapToAccount(customer, severaAccount, severaCompany);
            // The number parse just above succeeds because only customers with a numeric number
            // that matched an account reach this method.
            _Client.UpdateAccount(severaAccount, severaCompany);

            // get addresses and update
            List<Address> existingSeveraAddresses = _Client.GetAddressesByAccountGuid(severaAccount.GUID).ToList();

            // get contact and update
            Contact[] existingSeveraContacts = _Client.GetContactsByAccountGuid(severaAccount.GUID);


            //START ROW ADDDRESS
            List<AdminDeliveryAddress> adminDeliveryAddresses = AdminDeliveryAddress.GetDeliveryAddressesByCustomerNumber(customer.Number);
            // Each delivery address is matched by its merged address line against
            // existingSeveraAddresses, which the helper extends, so later matches in this run also
            // see addresses just added.
            foreach (AdminDeliveryAddress deliveryAddress in adminDeliveryAddresses)
            {
                // update or add customer delivery addresses
                UpdateOrAddAddress(deliveryAddress, existingSeveraAddresses, severaAccount);
            }
            //END ROW ADDDRESS

            // check if the admin customer address exists in severa
            // update or add customer addresses
            UpdateOrAddAddress(customer, existingSeveraAddresses, severaAccount);


            // Contacts sharing a name, ignoring case, are reduced to the first one, since they are
            // matched against Severa contacts by name below.
            List<AdminContact> contacts = AdminContact.GetContactsByCustomerNumber(customer.Number);
            contacts = RemoveDuplicates(contacts);
            foreach (AdminContact adminContact in contacts)
            {
                // try to get address with the same name
                string concatinatedLine = AddressUtility.MergeAddresslines(adminContact.AddressLine, adminContact.AddressLine2);
                // Matching is by merged address line only, so a contact with the same street line
                // as the customer reuses that address record and the mapping marks it as a postal
                // address as well.
                Address targetAddress = existingSeveraAddresses.FirstOrDefault(a => a.Addressline == concatinatedLine);

                Address contactAddress;
                if (targetAddress != null)
                {
                    // update address
                    MapToAddress(adminContact, severaAccount.CompanyGUID, targetAddress);
                    // The address returned by the update supplies the GUID the contact is linked
                    // to.
                    contactAddress = _Client.UpdateAddress(targetAddress);
                }
                else
                {
                    // add address
                    Address address = new Address();
                    MapToAddress(adminContact, severaAccount.CompanyGUID, address);
                    contactAddress = _Client.AddNewAddress(address);
                    // The returned address is added so a later contact with the same address line
                    // updates it instead of creating a second one.
                    existingSeveraAddresses.Add(contactAddress);
                }

                // try to get contact with the same name
                Contact targetContact = existingSeveraContacts.FirstOrDefault(c => c.FirstName == Utility.SplitName(adminContact.Name)[0] &&
                                                                                   c.LastName == Utility.SplitName(adminContact.Name)[1]);

                // Existing contacts are matched on the first and last name parts produced by
                // Utility.SplitName; a contact with no match is created.
                if (targetContact != null)
                {
                    // update contact
                    MapToContact(adminContact, severaAccount.GUID, contactAddress.GUID, targetContact);
                    _Client.UpdateContact(targetContact);
                }
                else
                {
                    // add contact
                    Contact contact = new Contact();
                    MapToContact(adminContact, severaAccount.GUID, contactAddress.GUID, contact);
                    _Client.AddNewContact(contact);
                }
            }

        }

        /// <summary>
        /// Delivery-address variant: a match by merged line is updated, otherwise a new address is
        /// created and appended to the shared list.
        /// </summary>
        private void UpdateOrAddAddress(AdminDeliveryAddress deliveryAddress, List<Address> existingSeveraAddresses, Account account)
        {
            // merge addresslines
            string concatinatedLine = AddressUtility.MergeAddresslines(deliveryAddress.AddressLine, deliveryAddress.AddressLine2);
            Address targetAddress = existingSeveraAddresses.FirstOrDefault(a => a.Addressline == concatinatedLine);

            if (targetAddress != null)
            {
                // update address
                MapToAddress(deliveryAddress, account.CompanyGUID, targetAddress);
                _Client.UpdateAddress(targetAddress);
            }
            else
            {
                // add address
                Address address = new Address();
                MapToAddress(deliveryAddress, account.CompanyGUID, address);
                _Client.AddNewAddress(address);
                existingSeveraAddresses.Add(address);
            }
        }


        /// <summary>
        /// Customer-address variant of the same match-or-add step; the mapping marks the address as
        /// a billing address.
        /// </summary>
        private void UpdateOrAddAddress(AdminCustomer customer, List<Address> existingSeveraAddresses, Account account)
        {
            // merge addresslines
            string concatinatedLine = AddressUtility.MergeAddresslines(customer.AddressLine, customer.AddressLine2);
            Address targetAddress = existingSeveraAddresses.FirstOrDefault(a => a.Addressline == concatinatedLine);

            if (targetAddress != null)
            {
                // update address
                MapToAddress(customer, account.CompanyGUID, targetAddress);
                _Client.UpdateAddress(targetAddress);
            }
            else
            {
                // add address
                Address address = new Address();
                MapToAddress(customer, account.CompanyGUID, address);
                _Client.AddNewAddress(address);
                existingSeveraAddresses.Add(address);
            }
        }


        /// <summary>
        /// Adds a new account and, under it, every delivery address, the customer address and, for
        /// each contact, a new address followed by the contact itself; nothing is matched against
        /// existing data.
        /// </summary>
        private void AddAccountInSevera(AdminCustomer customer)
        {
            Account severaAccount = new Account();
            Company severaCompany = new Company();
            MapToAccount(customer, severaAccount, severaCompany);
            // The GUID and CompanyGUID needed by the address and contact writes come from the
            // returned account, not from the local objects.
            Account newAccount = _Client.AddNewAccount(severaAccount, severaCompany);


            //START ROW ADDDRESS
            List<AdminDeliveryAddress> adminDeliveryAddresses = AdminDeliveryAddress.GetDeliveryAddressesByCustomerNumber(customer.Number);
            foreach (AdminDeliveryAddress deliveryAddress in adminDeliveryAddresses)
            {
                Address address = new Address();
                MapToAddress(deliveryAddress, newAccount.CompanyGUID, address);
                _Client.AddNewAddress(address);
            }
            //END ROW ADDDRESS

            Address severaAddress = new Address();
            MapToAddress(customer, newAccount.CompanyGUID, severaAddress);
            _Client.AddNewAddress(severaAddress);


            List<AdminContact> contacts = AdminContact.GetContactsByCustomerNumber(customer.Number);
            contacts = RemoveDuplicates(contacts);
            foreach (AdminContact adminContact in contacts)
            {
                // add contact address
                Address severaContactAddress = new Address();
                MapToAddress(adminContact, newAccount.CompanyGUID, severaContactAddress);
                // Each contact gets its own new address, and the returned GUID links the contact
                // to it.
                Address newContactAddress = _Client.AddNewAddress(severaContactAddress);

                // add contact
                Contact contact = new Contact();
                MapToContact(adminContact, newAccount.GUID, newContactAddress.GUID, contact);
                _Client.AddNewContact(contact);
            }

        }

        /// <summary>
        /// Keeps the first contact of each name, ignoring case: for "Support", "SUPPORT" and
        /// "Sales" the result is "Support" and "Sales". Order is kept, and an empty list gives an
        /// empty list.
        /// </summary>
        private List<AdminContact> RemoveDuplicates(List<AdminContact> adminContacts)
        {
            List<AdminContact> contactsWithoutDuplicates = new List<AdminContact>();

            foreach (AdminContact adminContact in adminContacts)
            {
                if (!contactsWithoutDuplicates.Exists(c => c.Name.ToLower() == adminContact.Name.ToLower()))
                    contactsWithoutDuplicates.Add(adminContact);
            }
            return contactsWithoutDuplicates;

        }


        /// <summary>
        /// Fills the account and its company from an Admin customer and is used for both add and
        /// update; a non-numeric customer number throws, which the transfer loop records as a
        /// failed customer.
        /// </summary>
        private void MapToAccount(AdminCustomer customer, Account account, Company company)
        {
            account.Name = customer.Name;
            company.Name = customer.Name;
            long customerNumber;
            if (!long.TryParse(customer.Number, out customerNumber))
            {
                throw new ApplicationException("Can't transfer customers with non-numeric customer numbers");
            }
            account.Number = customerNumber;
            // check mapping
            if (!string.IsNullOrEmpty(customer.CodeOfTermsOfPayment))
            {
                // A missing Admin code or a code with no mapping row leaves PaymentTerm as it is,
                // so an update keeps the existing Severa value.
                SettingsDataSet.TermOfPaymentMappingRow mapping = _SettingsDataSet.TermOfPaymentMapping.FirstOrDefault(t => t.Admin == customer.CodeOfTermsOfPayment);
                if (mapping != null)
                {
                    // The mapped Severa value must be an integer string; otherwise int.Parse
                    // throws and the customer is marked failed.
                    account.PaymentTerm = int.Parse(mapping.Severa);
                }

            }
            if (!string.IsNullOrEmpty(customer.CodeOfLanguage))
            {
                // Same lookup for language: an unmapped code leaves LanguageCode untouched.
                SettingsDataSet.LanguageMappingRow mapping = _SettingsDataSet.LanguageMapping.FirstOrDefault(t => t.Admin == customer.CodeOfLanguage);
                if (mapping != null)
                {
                    account.LanguageCode = mapping.Severa;
                }
            }
            // Every transferred account is set active, whatever its state was before.
            account.IsActive = true;
            account.CurrencyCode = customer.CodeOfCurrency;

            account.Notes = customer.Notes;
            account.ReverseCharge = customer.ExportReverseCharge;
            // With reverse charge the company gets the customer's VAT number; otherwise it gets
            // VatNumberOrganization.
            if (customer.ExportReverseCharge)
            {
                company.VatNumber = customer.VatNumber;
            }
            else
            {
                company.VatNumber = customer.VatNumberOrganization;
            }
            company.Email = customer.Email;
        }


        /// <summary>
        /// Maps the customer's own address; the two Admin address lines are merged into the single
        /// line that is also used to match existing addresses.
        /// </summary>
        private void MapToAddress(AdminCustomer customer, string companyGUID, Address address)
        {
            // map
            address.CompanyGUID = companyGUID;
            address.Addressline = AddressUtility.MergeAddresslines(customer.AddressLine, customer.AddressLine2);
            address.City = customer.City;
            address.PostalCode = customer.ZipCode;
            address.CountryName = customer.Country;
            address.CountryCode = customer.CountryCode;
            // Only sets the billing flag; any other flag already on a matched address is left as
            // it was.
            address.IsBillingAddress = true;
            if (!string.IsNullOrEmpty(address.CountryCode))
            {
                // The country GUID is resolved through the shared cache; if the lookup yields
                // null, CountryGUID is left unchanged.
                Country country = GetCountryByCode(address.CountryCode, SeveraCountries);
                if (country != null)
                {
                    address.CountryGUID = country.GUID;
                }
            }
            address.Phone = customer.Phone;
            address.Fax = customer.Fax;
        }


        /// <summary>
        /// Maps a delivery address and marks it as a visit address; Phone1 becomes the address
        /// phone.
        /// </summary>
        private void MapToAddress(AdminDeliveryAddress deliveryAddress, string companyGUID, Address address)
        {
            // map
            address.CompanyGUID = companyGUID;
            address.Addressline = AddressUtility.MergeAddresslines(deliveryAddress.AddressLine, deliveryAddress.AddressLine2);
            address.City = deliveryAddress.City;
            address.PostalCode = deliveryAddress.ZipCode;
            address.CountryName = deliveryAddress.Country;
            address.IsVisitAddress = true;
            if (!string.IsNullOrEmpty(address.CountryCode))
            {
                Country country = GetCountryByCode(address.CountryCode, SeveraCountries);
                if (country != null)
                {
                    address.CountryGUID = country.GUID;
                }
            }
            address.Phone = deliveryAddress.Phone1;
            address.Fax = deliveryAddress.Fax;
        }


        /// <summary>
        /// Maps a contact's address and marks it as a postal address; contacts carry no phone or
        /// fax at address level.
        /// </summary>
        private void MapToAddress(AdminContact contact, string companyGUID, Address address)
        {
            // map
            address.CompanyGUID = companyGUID;
            address.Addressline = AddressUtility.MergeAddresslines(contact.AddressLine, contact.AddressLine2);
            address.City = contact.City;
            address.PostalCode = contact.ZipCode;
            address.CountryName = contact.Country;
            address.IsPostalAddress = true;
            if (!string.IsNullOrEmpty(address.CountryCode))
            {
                Country country = GetCountryByCode(address.CountryCode, SeveraCountries);
                if (country != null)
                {
                    address.CountryGUID = country.GUID;
                }
            }

        }

        /// <summary>
        /// Links the contact to its account and address by the given GUIDs; the name is split by
        /// Utility.SplitName, part 0 becoming first name and part 1 last name.
        /// </summary>
        private void MapToContact(AdminContact adminContact, string accountGUID, string addressGUID, Contact contact)
        {
            // start map
            contact.AccountGUID = accountGUID;
            contact.AddressGUID = addressGUID;
            contact.FirstName = Utility.SplitName(adminContact.Name)[0];
            contact.LastName = Utility.SplitName(adminContact.Name)[1];
            contact.Description = adminContact.Notes;

            // need to form a communication method array for all available phone, email, mobile information
            List<Contact.CommunicationMethod> communicationMethods = new List<Contact.CommunicationMethod>();

            // add phone if one available
            if (!string.IsNullOrEmpty(adminContact.Telephone))
            {
                // Phone, email and mobile are each added only when non-empty, in that order: a
                // contact with only an email and a mobile gets two entries.
                Contact.CommunicationMethod phone = new Contact.CommunicationMethod();
                phone.Type = "Phone";
                phone.Value = adminContact.Telephone;
                communicationMethods.Add(phone);
            }
            // add email if available
            if (!string.IsNullOrEmpty(adminContact.Email))
            {
                Contact.CommunicationMethod email = new Contact.CommunicationMethod();
                email.Type = "Email";
                email.Value = adminContact.Email;
                communicationMethods.Add(email);
            }

            // add mobile if one available
            if (!string.IsNullOrEmpty(adminContact.Mobile))
            {
                Contact.CommunicationMethod mobile = new Contact.CommunicationMethod();
                mobile.Type = "Mobile";
                mobile.Value = adminContact.Mobile;
                communicationMethods.Add(mobile);
            }

            // Replaces the contact's whole communication array, so on update it holds exactly the
            // methods present in Admin.
            contact.CommunicationMethods = communicationMethods.ToArray();
            contact.IsActive = true;

        }

        /// <summary>
        /// Returns the cached country for a code, or asks the client on a miss; any lookup error
        /// yields null, and that null is cached too, so a failing code is not queried again while
        /// the control lives.
        /// </summary>
        private Country GetCountryByCode(string countryCode, Dictionary<string, Country> countryCache)
        {
            Country result = null;
            if (countryCache.ContainsKey(countryCode))
            {
                result = countryCache[countryCode];
            }
            else
            {
                try
                {
                    result = _Client.GetCountryByIsoCode2(countryCode);
                }
                catch (Exception)
                {
                    result = null;
                }
                // Reached only when the key is absent, so Add cannot hit a duplicate key.
                countryCache.Add(countryCode, result);
            }

            return result;
        }
    }
}
