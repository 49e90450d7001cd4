/*
 * Declares how one admin supplier invoice becomes Severa API items, given a cost percentage and
 * cost accounts to block.
 */
using System.Collections.Generic;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix
{
    interface IAdminSupplierInvoiceTransferService
    {
        List<Item> Transfer(AdminSupplierInvoice supplierInvoice, int costPercentage, IEnumerable<string> blockedCostAccounts);
    }
}
