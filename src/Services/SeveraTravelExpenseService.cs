/*
 * Fetches Severa travel expenses changed since fromDate and wraps each one in a
 * SeveraTravelExpense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Entities;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Services
{
    internal class SeveraTravelExpenseService : ServiceBase, ISeveraTravelExpenseService
    {
        public List<SeveraTravelExpense> GetTravelExpenses(DateTime fromDate)
        {
            var travelExpenses = _Severa3Api.GetTravelExpensesChangedSince(fromDate, 0);
            if (travelExpenses != null)
            {
                return travelExpenses.Select(x => new SeveraTravelExpense(x)).ToList();
            }
            // Returns null, not an empty list, when the client returns null, so callers have to
            // check.
            return null;
        }
    }
}
