/*
 * Names the accounting system's table ids and the field positions inside each table as integers.
 * Readers cast a member to int and pass it to the table cursor as a table id or as a field index.
 */
namespace DorvoTix
{
    /// <summary>
    /// The accounting system's tables, by the ADK table id.
    /// </summary>
    public enum AdkTable
    {
        Customer = 24,
        Article = 22,
        Invoice = 30,
        DeliveryAddress = 57,
        Contact = 69
    }

    public enum AdminRegisterId
    {
        Project = 10
    }

    /// <summary>
    /// These are the field indexes of the customer table. AdminCustomer.LoadNext reads every one of
    /// them by casting it to int.
    /// </summary>
    public enum AdkCustomer
    {
        CustomerNumber = 0,
        Name = 1,
        Address1 = 2,
        Address2 = 3,
        PostCode = 4,
        City = 5,
        Country = 6,
        CountryCode = 7,
        Phone = 8,
        FAX = 9,
        InvoiceEmail = 10,
        OrganizationNumber = 11,
        VatNumber = 12,
        TermsOfPayment = 13,
        LanguageCode = 14,
        CurrencyCode = 15,
        Note = 16,
        ReverseCharge = 17,
        Inactive = 18,
        Timestamp = 19
    }

    public enum AdkArticle
    {
        ArticleNumber = 0,
        Description = 1,
        UnitCode = 2
    }

    /// <summary>
    /// The indexes skip 7 and 8. ChangedOn is 9 because the number is the field's position in the
    /// table, not its place in this list.
    /// </summary>
    public enum AdkInvoice
    {
        InvoiceNumber = 0,
        InvoiceDate = 1,
        CustomerNumber = 2,
        CustomerName1 = 3,
        PaymentDate = 4,
        VoucherType = 5,
        VoucherTypeDescription = 6,
        ChangedOn = 9,
        RemainingInHomeCurrency = 10,
        Cancelled = 11
    }

    /// <summary>
    /// The values are field positions with gaps, not a running sequence. Changing a number makes
    /// the reader read a different field.
    /// </summary>
    public enum AdkContact
    {
        Name = 2,
        CustomerNumber = 3,
        TypeOfContact = 4,
        Phone1 = 6,
        Phone2 = 7,
        Mobile = 8,
        Email = 9,
        Address1 = 11,
        Address2 = 12,
        PostCode = 14,
        City = 15,
        CountryCode = 16,
        Country = 17,
        Notes = 18,
        SortByCustomerNumber = 191
    }

    public enum AdkDeliveryAddress
    {
        CustomerNumber = 0,
        Name = 1,
        Address1 = 2,
        Address2 = 3,
        PostCode = 6,
        City = 7,
        CountryCode = 8,
        Country = 9,
        Phone = 10,
        FAX = 13,
        SortByCustomerNumber = 154
    }

    /// <summary>
    /// These are column positions in the project register, numbered from 0 in the order listed.
    /// </summary>
    public enum AdminProjectCol
    {
        ProjectId = 0,
        ProjectName = 1,
        CustomerName = 2,
        OwnerId = 3,
        StartDate = 4,
        EndDate = 5,
        ClosedDate = 6,
        ProjectClosed = 7
    }
}
