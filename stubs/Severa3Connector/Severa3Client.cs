// Stand-in for the Severa 3 client library's Severa3Client, the program's only way to the web
// service. It answers from a SeveraStore, the XML file that the url names.
using System;
using System.Collections.Generic;
using System.Linq;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace VismaSevera.Connector.Severa3
{
    /// <summary>
    /// Every entity handed in or out is a copy: a caller's change reaches the store only through
    /// an add or update. Look-ups that find nothing return null, list look-ups an empty array.
    /// Names are compared without regard to case. Adds and updates set the changed-time to now,
    /// and each write saves the file. The "changed since" look-ups give what changed at or after
    /// the given time; their int options argument, like GetInvoiceByNumber's second one, changes
    /// nothing.
    /// </summary>
    public class Severa3Client
    {
        private readonly SeveraStore _Store;

        /// <summary>
        /// url is the data file's path or file: URL (an empty one keeps the data in memory only);
        /// the API key is accepted and not checked.
        /// </summary>
        public Severa3Client(string url, string apiKey)
        {
            _Store = SeveraStore.Open(url);
        }

        #region - Accounts -

        /// <summary>
        /// Stores the company and the account linked to it; the new GUIDs are set on the given
        /// objects too. An account number already in use is refused.
        /// </summary>
        public Account AddNewAccount(Account account, Company company)
        {
            return Write(() =>
            {
                CheckNumberFree(account);
                company = company ?? new Company { Name = account.Name };
                company.GUID = NewGuid();
                account.GUID = NewGuid();
                account.CompanyGUID = company.GUID;
                account.UpdatedTS = Now();
                _Store.Companies.Add(SeveraStore.Copy(company));
                return Add(_Store.Accounts, account);
            });
        }

        /// <summary>
        /// Writes the account, and the company when one is given, over the stored ones with the
        /// same GUIDs.
        /// </summary>
        public void UpdateAccount(Account account, Company company)
        {
            Write(() =>
            {
                int index = IndexOf(_Store.Accounts, a => a.GUID == account.GUID, "Kunden", account.GUID);
                CheckNumberFree(account);
                if (company != null)
                {
                    Replace(_Store.Companies, c => c.GUID == company.GUID, "Företaget", company.GUID, company);
                }
                account.UpdatedTS = Now();
                return _Store.Accounts[index] = SeveraStore.Copy(account);
            });
        }

        public Account GetAccountByName(string name)
        {
            return Find(_Store.Accounts, a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public Account GetAccountByNumber(long? number)
        {
            return number.HasValue ? Find(_Store.Accounts, a => a.Number == number) : null;
        }

        /// <summary>
        /// With Won only accounts that have a won case.
        /// </summary>
        public Account[] GetAccountsChangedSince(DateTime since, AccountGetOptions options)
        {
            return FindAll(_Store.Accounts, a => a.UpdatedTS >= since &&
                (options != AccountGetOptions.Won || _Store.Cases.Any(c => c.IsWon && c.AccountNumber.HasValue && c.AccountNumber == a.Number)));
        }

        public Company GetCompanyByGuid(string companyGuid)
        {
            return Find(_Store.Companies, c => c.GUID == companyGuid);
        }

        #endregion

        #region - Addresses and contacts -

        public Address[] GetAddressesByAccountGuid(string accountGuid)
        {
            string companyGuid = GetCompanyGuid(accountGuid);
            return FindAll(_Store.Addresses, a => companyGuid != null && a.CompanyGUID == companyGuid);
        }

        /// <summary>
        /// The first address added for a company becomes its head office address; a billing
        /// address added later takes the place of a head office address that is not one.
        /// </summary>
        public Address AddNewAddress(Address address)
        {
            return Write(() =>
            {
                int companyIndex = IndexOf(_Store.Companies, c => c.GUID == address.CompanyGUID, "Företaget", address.CompanyGUID);
                Company company = _Store.Companies[companyIndex];
                Address headOffice = _Store.Addresses.FirstOrDefault(a => a.GUID == company.HeadOfficeAddressGUID);
                address.GUID = NewGuid();
                if (headOffice == null || (address.IsBillingAddress && !headOffice.IsBillingAddress))
                {
                    company.HeadOfficeAddressGUID = address.GUID;
                }
                return Add(_Store.Addresses, address);
            });
        }

        public Address UpdateAddress(Address address)
        {
            return Write(() => Replace(_Store.Addresses, a => a.GUID == address.GUID, "Adressen", address.GUID, address));
        }

        public Contact[] GetContactsByAccountGuid(string accountGuid)
        {
            return FindAll(_Store.Contacts, c => accountGuid != null && c.AccountGUID == accountGuid);
        }

        public Contact AddNewContact(Contact contact)
        {
            return Write(() =>
            {
                IndexOf(_Store.Accounts, a => a.GUID == contact.AccountGUID, "Kunden", contact.AccountGUID);
                contact.GUID = NewGuid();
                return Add(_Store.Contacts, contact);
            });
        }

        public Contact UpdateContact(Contact contact)
        {
            return Write(() => Replace(_Store.Contacts, c => c.GUID == contact.GUID, "Kontaktpersonen", contact.GUID, contact));
        }

        public Country GetCountryByIsoCode2(string isoCode)
        {
            return Find(_Store.Countries, c => string.Equals(c.IsoCode2, isoCode, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region - Invoices -

        public Invoice GetInvoiceByNumber(int number, string options = "")
        {
            return Find(_Store.Invoices, i => i.Number == number);
        }

        public string[] GetInvoiceStatuses()
        {
            lock (_Store.SyncRoot)
            {
                return _Store.InvoiceStatuses.ToArray();
            }
        }

        /// <summary>
        /// status is one of GetInvoiceStatuses' names.
        /// </summary>
        public void SetInvoiceStatus(string invoiceGuid, string status)
        {
            Write(() =>
            {
                Invoice invoice = _Store.Invoices[IndexOf(_Store.Invoices, i => i.GUID == invoiceGuid, "Fakturan", invoiceGuid)];
                invoice.Status = _Store.InvoiceStatuses.FirstOrDefault(s => string.Equals(s, status, StringComparison.OrdinalIgnoreCase))
                    ?? throw new Severa3ClientException($"Fakturastatusen {status} finns inte.");
                return invoice;
            });
        }

        public void SetInvoicePaymentDate(string invoiceGuid, DateTime paymentDate)
        {
            Write(() => _Store.Invoices[IndexOf(_Store.Invoices, i => i.GUID == invoiceGuid, "Fakturan", invoiceGuid)].PaymentDate = paymentDate);
        }

        #endregion

        #region - Cases, items and currencies -

        /// <summary>
        /// Closed cases only with IncludeClosed; with ExcludeWithNoWonCases only won cases.
        /// </summary>
        public Case[] GetCasesChangedSince(DateTime since, CaseGetOptions options)
        {
            bool includeClosed = options.HasFlag(CaseGetOptions.IncludeClosed);
            bool wonOnly = options.HasFlag(CaseGetOptions.ExcludeWithNoWonCases);
            return FindAll(_Store.Cases, c => c.UpdatedTs >= since && (includeClosed || !c.IsClosed) && (!wonOnly || c.IsWon));
        }

        public Case GetCaseByGuid(string caseGuid)
        {
            return Find(_Store.Cases, c => c.GUID == caseGuid);
        }

        public Case GetCaseByNumber(long caseNumber)
        {
            return Find(_Store.Cases, c => c.CaseNumber == caseNumber);
        }

        public Item[] GetItemsByCaseGuid(string caseGuid)
        {
            return FindAll(_Store.Items, i => caseGuid != null && i.CaseGUID == caseGuid);
        }

        /// <summary>
        /// Adds a cost item to an existing case; the item gets the case's number.
        /// </summary>
        public Item AddNewItem(Item item)
        {
            return Write(() =>
            {
                int caseIndex = IndexOf(_Store.Cases, c => c.GUID == item.CaseGUID, "Projektet", item.CaseGUID);
                item.GUID = NewGuid();
                item.CaseNumber = _Store.Cases[caseIndex].CaseNumber;
                return Add(_Store.Items, item);
            });
        }

        public Currency[] GetCurrencies()
        {
            return FindAll(_Store.Currencies, c => true);
        }

        #endregion

        #region - Products, travel expenses and work types -

        public Product GetProductByCode(string code)
        {
            return string.IsNullOrEmpty(code) ? null : Find(_Store.Products, p => p.Code == code);
        }

        public Product[] GetProductsChangedSince(DateTime since, int options)
        {
            return FindAll(_Store.Products, p => p.UpdatedTs >= since);
        }

        public TravelExpense[] GetTravelExpensesChangedSince(DateTime since, int options)
        {
            return FindAll(_Store.TravelExpenses, t => t.UpdatedTs >= since);
        }

        public WorkType[] GetAllWorkTypes()
        {
            return FindAll(_Store.WorkTypes, w => true);
        }

        #endregion

        #region - Helpers -

        private T Find<T>(List<T> list, Func<T, bool> match) where T : class
        {
            lock (_Store.SyncRoot)
            {
                return SeveraStore.Copy(list.FirstOrDefault(match));
            }
        }

        private T[] FindAll<T>(List<T> list, Func<T, bool> match) where T : class
        {
            lock (_Store.SyncRoot)
            {
                return list.Where(match).Select(SeveraStore.Copy).ToArray();
            }
        }

        private string GetCompanyGuid(string accountGuid)
        {
            lock (_Store.SyncRoot)
            {
                return _Store.Accounts.FirstOrDefault(a => a.GUID == accountGuid)?.CompanyGUID;
            }
        }

        /// <summary>
        /// Runs a change under the store's lock and saves the file when it succeeds.
        /// </summary>
        private T Write<T>(Func<T> change)
        {
            lock (_Store.SyncRoot)
            {
                T result = change();
                _Store.Save();
                return result;
            }
        }

        private static T Add<T>(List<T> list, T entity) where T : class
        {
            list.Add(SeveraStore.Copy(entity));
            return SeveraStore.Copy(entity);
        }

        private static T Replace<T>(List<T> list, Predicate<T> match, string what, string guid, T entity) where T : class
        {
            list[IndexOf(list, match, what, guid)] = SeveraStore.Copy(entity);
            return SeveraStore.Copy(entity);
        }

        /// <summary>
        /// The index of the stored entity that matches; an unknown GUID is the service's error.
        /// </summary>
        private static int IndexOf<T>(List<T> list, Predicate<T> match, string what, string guid)
        {
            int index = string.IsNullOrEmpty(guid) ? -1 : list.FindIndex(match);
            if (index < 0)
            {
                throw new Severa3ClientException($"{what} med GUID '{guid}' finns inte.");
            }
            return index;
        }

        private void CheckNumberFree(Account account)
        {
            if (account.Number.HasValue && _Store.Accounts.Any(a => a.Number == account.Number && a.GUID != account.GUID))
            {
                throw new Severa3ClientException($"Det finns redan en kund med nummer {account.Number}.");
            }
        }

        private static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        private static DateTime Now()
        {
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        #endregion
    }
}
