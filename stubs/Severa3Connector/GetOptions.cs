// Stand-in for the Severa 3 client library's option enums for the "changed since" look-ups.
using System;

namespace VismaSevera.Connector.Severa3
{
    /// <summary>
    /// Options for GetCasesChangedSince. Without IncludeClosed closed cases are left out;
    /// ExcludeWithNoWonCases leaves out cases that are not won; IncludeMeta changes nothing here.
    /// </summary>
    [Flags]
    public enum CaseGetOptions
    {
        None = 0,
        IncludeClosed = 1,
        IncludeMeta = 2,
        ExcludeWithNoWonCases = 4
    }

    /// <summary>
    /// Options for GetAccountsChangedSince. Won gives only accounts that have at least one won case.
    /// </summary>
    public enum AccountGetOptions
    {
        Default = 0,
        Won = 1
    }
}
