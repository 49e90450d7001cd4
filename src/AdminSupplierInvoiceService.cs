/*
 * Reads supplier invoices dated within a range from the Admin database, together with their lines
 * and project name. GetSupplierInvoices walks the invoice table from First to the end with Next.
 * For each record in range, it copies the header fields, looks up the project name with a second
 * cursor on the project table, and reads the nested lines by index through AdkGetData. A failed
 * line fetch throws, so one unreadable line aborts the whole call.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using AdkNet4Wrapper;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    class AdminSupplierInvoiceService : IAdminSupplierInvoiceService
    {
        public List<AdminSupplierInvoice> GetSupplierInvoices(DateTime fromDate, DateTime toDate)
        {
            List<AdminSupplierInvoice> supplierInvoices = new List<AdminSupplierInvoice>();
            AdminTable dbSupplierInvoice = new AdminTable(8);
            // One project cursor is reused for every invoice; each lookup overwrites its search
            // key.
            AdminTable dbProject = new AdminTable((int)AdminRegisterId.Project);

            bool exist = dbSupplierInvoice.First();
            while (exist == true)
            {
                AdminSupplierInvoice supplierInvoice = new AdminSupplierInvoice();

                supplierInvoice.Date = dbSupplierInvoice.GetDate(8);
                // Only the date part of the bounds is used, and both ends are inclusive: a range
                // of 1 to 31 March keeps invoices dated on either day.
                if (supplierInvoice.Date >= fromDate.Date && supplierInvoice.Date <= toDate.Date)
                {
                    supplierInvoice.Id = dbSupplierInvoice.GetDouble(0).ToString();
                    supplierInvoice.ProjectId = dbSupplierInvoice.GetStr(21);
                    supplierInvoice.Name = dbSupplierInvoice.GetStr(6);
                    supplierInvoice.Price = dbSupplierInvoice.GetDouble(13);
                    supplierInvoice.Cost = supplierInvoice.Price - dbSupplierInvoice.GetDouble(16);
                    supplierInvoice.CurrencyCode = dbSupplierInvoice.GetStr(10);

                    #region Project name

                    // The project name lookup runs only when a project id exists; on no match the
                    // name stays empty.
                    if (supplierInvoice.ProjectId != string.Empty)
                    {
                        dbProject.SetStr((int)AdminProjectCol.ProjectId, supplierInvoice.ProjectId);
                        if (dbProject.Find())
                            supplierInvoice.ProjectName = dbProject.GetStr((int)AdminProjectCol.ProjectName);
                    }

                    #endregion

                    // An invoice of type "K" is flagged as a credit note and its price is made
                    // negative whatever its stored sign, so 250 and -250 both become -250. Cost
                    // was computed above from the price as read.
                    if (dbSupplierInvoice.GetStr(12) == "K")
                    {
                        supplierInvoice.IsCreditNote = true;
                        supplierInvoice.Price = Math.Abs(supplierInvoice.Price) * -1;
                    }

                    // The invoice is added to the result before its lines are read; the lines fill
                    // the same object through Rows.
                    supplierInvoices.Add(supplierInvoice);

                    #region Rows

                    double rowCount = 0;
                    int rowDataId = 0;
                    AdminRow dbSupplierInvoiceRow = null;

                    // The line count is read as a double straight through the API instead of
                    // GetDouble, so no exception is raised here; the loop compares the int index
                    // against it.
                    Api.AdkGetDouble(dbSupplierInvoice.DataId(), 37, ref rowCount);

                    for (int i = 0; i < rowCount; i++)
                    {
                        // Each line handle is fetched by its index and wrapped in an AdminRow for
                        // typed reads.
                        if (Api.AdkGetData(dbSupplierInvoice.DataId(), 36, i, ref rowDataId).lRc == 0)
                        {
                            dbSupplierInvoiceRow = new AdminRow(rowDataId);

                            AdminSupplierInvoiceRow supplierInvoiceRow = new AdminSupplierInvoiceRow();

                            supplierInvoiceRow.Price = dbSupplierInvoiceRow.GetDouble(10);
                            supplierInvoiceRow.Name = dbSupplierInvoiceRow.GetStr(14);
                            supplierInvoiceRow.ProjectId = dbSupplierInvoiceRow.GetStr(13);
                            supplierInvoiceRow.CostAccountNumber = dbSupplierInvoiceRow.GetStr(11);

                            supplierInvoice.Rows.Add(supplierInvoiceRow);
                        }
                        else
                        {
                            throw new InvalidOperationException(String.Format("Failed to fetch row for supplier invoice:{0}", supplierInvoice.Id));
                        }
                    }

                    #endregion
                }

                exist = dbSupplierInvoice.Next();
            }

            return supplierInvoices;
        }
    }
}
