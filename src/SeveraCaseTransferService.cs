/*
 * Copies one Severa case into the Admin project register. The project is looked up by case number,
 * every mapped column is overwritten from the case, and the row is then updated or added. Before a
 * new project is added, a customer that does not exist in Admin is fetched from Severa and
 * transferred first. Any failure surfaces as a plain Exception whose message wraps the inner one.
 */
using System;
using AdkNet4Wrapper;
using DorvoTix.Services;
using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    /// <summary>
    /// Class for transfering severa case to AD
    /// </summary>
    public class SeveraCaseTransferService : ISeveraCaseTransferService<SeveraCaseTransferService.TransferOutput>
    {
        /// <summary>
        /// values for severa case transfer action
        /// </summary>
        public enum TransferOutput
        {
            /// <summary>
            /// Case is transferred to companies case register.
            /// </summary>
            Inserted,
            /// <summary>
            /// Case exists in ad, case is updated with eventual changes.
            /// </summary>
            Updated
        }

        /// <summary>
        /// Used only when a new project's customer is missing in Admin.
        /// </summary>
        readonly SeveraAccountTransferService _SeveraAccountTransferService;
        readonly IAdminCustomerService _AdminCustomerService;
        readonly Severa3Client _SeveraClient;

        /// <summary>
        /// Initializes a new instance of the SeveraCaseTransferService class
        /// </summary>
        /// <param name="severaAccountTransferService">Service for transfering unexisting case customers</param>
        public SeveraCaseTransferService(SeveraAccountTransferService severaAccountTransferService, IAdminCustomerService adminCustomerService, Severa3Client severaClient)
        {
            _SeveraAccountTransferService = severaAccountTransferService;
            _AdminCustomerService = adminCustomerService;
            _SeveraClient = severaClient;
        }

        /// <summary>
        /// Transfers a Severa case to AD
        /// </summary>
        /// <param name="case">The Severa case</param>
        /// <returns>Result of the transfer (inserted or updated)</returns>
        public TransferOutput Transfer(SeveraCase @case)
        {
            try
            {
                // The project number is set first because Find2 looks up on it.
                AdminTable adminProject = new AdminTable((int)AdminRegisterId.Project);
                adminProject.SetStr((int)AdminProjectCol.ProjectId, @case.CaseNumber.Value.ToString());

                var exists = adminProject.Find2();
                if (exists)
                {
                    // A record is accepted only if its project id equals the case number;
                    // otherwise the case is treated as new.
                    if (adminProject.GetStr((int)AdminProjectCol.ProjectId) != @case.CaseNumber.Value.ToString())
                        exists = false;
                }

                adminProject.SetSortOrder(ADK_SORT_ORDER.ADK_SORT_ORDER_UNDEFINED);
                adminProject.SetStr((int)AdminProjectCol.ProjectName, @case.CaseName);
                adminProject.SetStr((int)AdminProjectCol.CustomerName, @case.AccountName);
                // Reading Value on a case without an account or case number throws, and the outer
                // catch wraps that error.
                adminProject.SetStr((int)AdminProjectCol.OwnerId, @case.AccountNumber.Value.ToString());
                adminProject.SetStr((int)AdminProjectCol.ProjectId, @case.CaseNumber.Value.ToString());
                adminProject.SetDate((int)AdminProjectCol.StartDate, @case.StartDate);
                // A case without an end date gets a fixed far-future date.
                if(@case.EndDate.HasValue)
                {
                    adminProject.SetDate((int)AdminProjectCol.EndDate, @case.EndDate.Value);
                } 
                else
                {
                    adminProject.SetDate((int)AdminProjectCol.EndDate, new DateTime(2099, 12, 13));
                }
                // A case reopened in Severa clears the closed date and flag.
                if (@case.ClosedDate.HasValue)
                {
                    // A closed date in Severa both sets the date and marks the project closed;
                    // without one, the date is reset to MinValue and the flag to false.
                    adminProject.SetDate((int)AdminProjectCol.ClosedDate, @case.ClosedDate.Value);
                    adminProject.SetBool((int)AdminProjectCol.ProjectClosed, true);
                }
                else
                {
                    adminProject.SetDate((int)AdminProjectCol.ClosedDate, DateTime.MinValue);
                    adminProject.SetBool((int)AdminProjectCol.ProjectClosed, false);
                }

                if (!exists)
                {
                    // A customer is looked up only for new projects; updates assume the owner
                    // already exists.
                    var customer = _AdminCustomerService.GetByNumber(@case.AccountNumber);
                    if (customer == null)
                    {
                        try
                        {
                            var account = new SeveraAccount(_SeveraClient.GetAccountByNumber(@case.AccountNumber));
                            _SeveraAccountTransferService.Transfer(account);
                        }
                        catch (Exception ex)
                        {
                            // The account transfer error is wrapped here and wrapped again by the
                            // outer catch, so the final message nests both texts.
                            throw new Exception($"Kand inte lägga till kund: {ex.Message}");
                        }
                    }

                    // Add runs after the customer transfer so the project's owner is in Admin
                    // first.
                    adminProject.Add();

                    return TransferOutput.Inserted;
                }

                adminProject.Update();

                return TransferOutput.Updated;
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception is not attached as the inner
                // exception.
                throw new Exception($"Kan inte lägga till projekt: {ex.Message}");
            }
        }
    }
}
