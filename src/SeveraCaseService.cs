/*
 * Fetches every Severa case changed on or after the given day, including closed cases and their
 * metadata, and wraps each as a SeveraCase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Services;

namespace DorvoTix
{
    internal class SeveraCaseService : ServiceBase, ISeveraCaseService
    {
        public List<SeveraCase> GetCases(DateTime fromDate, bool excludeWithNoWonCases)
        {
            // Passing 0 leaves the ExcludeWithNoWonCases option out; Date drops the time, so 14:30
            // queries from midnight.
            return _Severa3Api.GetCasesChangedSince(fromDate.Date, VismaSevera.Connector.Severa3.CaseGetOptions.IncludeClosed | VismaSevera.Connector.Severa3.CaseGetOptions.IncludeMeta | (excludeWithNoWonCases ? VismaSevera.Connector.Severa3.CaseGetOptions.ExcludeWithNoWonCases : 0)).Select(x => new SeveraCase(x)).ToList();
        }
    }
}
