// Stand-in for the Severa 3 client library's entity classes (namespace Severa3Api): only the
// properties the program reads and writes, plus the few the stand-in's own filters need.
using System;

namespace VismaSevera.Connector.Severa3.Severa3Api
{
    /// <summary>
    /// A customer account. Its name, VAT number and e-mail live on the Company that CompanyGUID
    /// points at.
    /// </summary>
    public class Account
    {
        public string GUID { get; set; }
        public string CompanyGUID { get; set; }
        public string Name { get; set; }
        public long? Number { get; set; }
        public string Notes { get; set; }
        public int? PaymentTerm { get; set; }
        public string LanguageCode { get; set; }
        public string CurrencyCode { get; set; }
        public bool IsActive { get; set; }
        public bool? ReverseCharge { get; set; }
        public DateTime? UpdatedTS { get; set; }
    }

    /// <summary>
    /// The company behind an account; HeadOfficeAddressGUID names the account's main address.
    /// </summary>
    public class Company
    {
        public string GUID { get; set; }
        public string Name { get; set; }
        public string VatNumber { get; set; }
        public string Email { get; set; }
        public string HeadOfficeAddressGUID { get; set; }
    }

    /// <summary>
    /// An address of a company; Addressline holds both address lines joined with ", ".
    /// </summary>
    public class Address
    {
        public string GUID { get; set; }
        public string CompanyGUID { get; set; }
        public string Addressline { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string CountryGUID { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public bool IsBillingAddress { get; set; }
        public bool IsVisitAddress { get; set; }
        public bool IsPostalAddress { get; set; }
    }

    /// <summary>
    /// A contact person of an account.
    /// </summary>
    public class Contact
    {
        public string GUID { get; set; }
        public string AccountGUID { get; set; }
        public string AddressGUID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public CommunicationMethod[] CommunicationMethods { get; set; } = new CommunicationMethod[0];

        /// <summary>
        /// A phone number or e-mail address; Type is "Phone", "Mobile" or "Email".
        /// </summary>
        public class CommunicationMethod
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }
    }

    /// <summary>
    /// A case (project). UpdatedTs is the time of the last change; IsWon is the won flag that
    /// the won-only filters use.
    /// </summary>
    public class Case
    {
        public string GUID { get; set; }
        public long? CaseNumber { get; set; }
        public string Name { get; set; }
        public long? AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string CurrencyShortform { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? DeadlineDate { get; set; }
        public DateTime? ClosedDate { get; set; }
        public bool IsClosed { get; set; }
        public bool IsWon { get; set; }
        public DateTime? UpdatedTs { get; set; }
    }

    /// <summary>
    /// A cost item on a case; CaseNumber is filled from the case when the item is added.
    /// </summary>
    public class Item
    {
        public string GUID { get; set; }
        public string CaseGUID { get; set; }
        public long? CaseNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ProductCode { get; set; }
        public string ProductType { get; set; }
        public DateTime EventDate { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal UnitCost { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// A currency and its rate against the home currency.
    /// </summary>
    public class Currency
    {
        public string IsoCode { get; set; }
        public decimal Rate { get; set; }
    }

    public class Country
    {
        public string GUID { get; set; }
        public string IsoCode2 { get; set; }
    }

    /// <summary>
    /// An invoice. Status is one of the service's invoice status names.
    /// </summary>
    public class Invoice
    {
        public string GUID { get; set; }
        public int? Number { get; set; }
        public long? AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string BusinessUnitCode { get; set; }
        public string Notes { get; set; }
        public DateTime Date { get; set; }
        public DateTime DueDate { get; set; }
        public string Status { get; set; }
        public DateTime? PaymentDate { get; set; }
        public InvoiceDetails InvoiceDetails { get; set; } = new InvoiceDetails();
    }

    public class InvoiceDetails
    {
        public decimal invoiceTotalVatExcludedAmount { get; set; }
        public decimal invoiceTotalVatIncludedAmount { get; set; }
    }

    public class Product
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string MeasurementUnit { get; set; }
        public DateTime? UpdatedTs { get; set; }
    }

    public class TravelExpense
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string MeasurementUnit { get; set; }
        public DateTime? UpdatedTs { get; set; }
    }

    public class WorkType
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
