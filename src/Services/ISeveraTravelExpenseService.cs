/*
 * Declares retrieval of Severa travel expenses from a given start date onward.
 */
using DorvoTix.Entities;
using System;
using System.Collections.Generic;

namespace DorvoTix.Services
{
    interface ISeveraTravelExpenseService
    {
        List<SeveraTravelExpense> GetTravelExpenses(DateTime fromDate);
    }
}
