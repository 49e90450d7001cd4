/*
 * Declares fetching Severa cases from a start date, with a flag about won cases, plus a generic
 * per-case transfer contract.
 */
using System;
using System.Collections.Generic;

namespace DorvoTix
{
    interface ISeveraCaseService
    {
        List<SeveraCase> GetCases(DateTime fromDate, bool excludeWithNoWonCases);
    }

    interface ISeveraCaseTransferService<T>
    {
        T Transfer(SeveraCase @case);
    }
}
