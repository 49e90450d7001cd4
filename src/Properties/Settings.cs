/*
 * Declares the user-scoped settings the program reads and writes. Each is a typed property over
 * the ApplicationSettingsBase indexer, keyed by its own name. Default is a single synchronized
 * instance shared by the dialogs and controls, and Save stores all of them for the user. The dates
 * default to 0001-01-01, which is DateTime.MinValue; the supplier invoice screen treats that value
 * as never transferred and uses the current time instead.
 */
using System;
using System.Configuration;

namespace DorvoTix.Properties
{
    /// <summary>
    /// The user's settings; SettingsUtility finds the dates by name among PropertyValues.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a thread-safe wrapper, and every caller goes through this one
        /// instance.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Mono writes a setting that still holds its default as an empty value, which reads back
        /// as empty; giving each setting its own value again first saves it as it is.
        /// </summary>
        public override void Save()
        {
            // Assigns every value, including settings the user never touched, before the base
            // class writes them.
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        /// <summary>
        /// The accounting company's data file that the program opens at start.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("stubs/example/company.xml")]
        public string CompanyFile
        {
            // The indexer key must equal the property name. nameof keeps the two in step when a
            // property is renamed.
            get { return (string)this[nameof(CompanyFile)]; }
            set { this[nameof(CompanyFile)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("stubs/example/severa.xml")]
        public string SeveraAPIUrl
        {
            get { return (string)this[nameof(SeveraAPIUrl)]; }
            set { this[nameof(SeveraAPIUrl)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SeveraAPIKey
        {
            get { return (string)this[nameof(SeveraAPIKey)]; }
            set { this[nameof(SeveraAPIKey)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DefaultProductCode
        {
            get { return (string)this[nameof(DefaultProductCode)]; }
            set { this[nameof(DefaultProductCode)] = value; }
        }

        /// <summary>
        /// The percentage of a supplier invoice row's price that its item in Severa is priced at.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("100")]
        public int CostPercentage
        {
            // The settings dialog limits this to 0–1000, and the supplier invoice screen passes it
            // unchanged to the transfer service.
            get { return (int)this[nameof(CostPercentage)]; }
            set { this[nameof(CostPercentage)] = value; }
        }

        /// <summary>
        /// Cost accounts, comma-separated, whose supplier invoice rows are not sent to Severa.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string BlockedCostAccounts
        {
            // The supplier invoice screen splits this on commas, trims each part and drops blank
            // ones before the transfer.
            get { return (string)this[nameof(BlockedCostAccounts)]; }
            set { this[nameof(BlockedCostAccounts)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool TransferOnlyAccountFromWon
        {
            get { return (bool)this[nameof(TransferOnlyAccountFromWon)]; }
            set { this[nameof(TransferOnlyAccountFromWon)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool TransferOnlyCaseFromWon
        {
            get { return (bool)this[nameof(TransferOnlyCaseFromWon)]; }
            set { this[nameof(TransferOnlyCaseFromWon)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastInvoiceStatusForPaid
        {
            // TransferInvoice preselects this status and overwrites it when OK is pressed with a
            // status selected.
            get { return (string)this[nameof(LastInvoiceStatusForPaid)]; }
            set { this[nameof(LastInvoiceStatusForPaid)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastAccountTransferDateToAdmin
        {
            // The default string parses to DateTime.MinValue, which callers can test for.
            get { return (DateTime)this[nameof(LastAccountTransferDateToAdmin)]; }
            set { this[nameof(LastAccountTransferDateToAdmin)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastAccountTransferDateToSevera
        {
            get { return (DateTime)this[nameof(LastAccountTransferDateToSevera)]; }
            set { this[nameof(LastAccountTransferDateToSevera)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastCaseTransferDateToAdmin
        {
            get { return (DateTime)this[nameof(LastCaseTransferDateToAdmin)]; }
            set { this[nameof(LastCaseTransferDateToAdmin)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastSupplierInvoiceTransferDateToSevera
        {
            // Read by the supplier invoice screen on load as its from date. It is overwritten with
            // the current time after every transfer click.
            get { return (DateTime)this[nameof(LastSupplierInvoiceTransferDateToSevera)]; }
            set { this[nameof(LastSupplierInvoiceTransferDateToSevera)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastArticleTransferDateToAdmin
        {
            get { return (DateTime)this[nameof(LastArticleTransferDateToAdmin)]; }
            set { this[nameof(LastArticleTransferDateToAdmin)] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastPaymentLogTransferDateToSevera
        {
            get { return (DateTime)this[nameof(LastPaymentLogTransferDateToSevera)]; }
            set { this[nameof(LastPaymentLogTransferDateToSevera)] = value; }
        }
    }
}
