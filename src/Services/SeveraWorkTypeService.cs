/*
 * Fetches all Severa work types, with no date filter, and wraps each one in a SeveraWorkType.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Entities;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Services
{
    internal class SeveraWorkTypeService : ServiceBase, ISeveraWorkTypeService
    {
        public List<SeveraWorkType> GetWorkTypes()
        {
            var workTypes = _Severa3Api.GetAllWorkTypes();
            if (workTypes != null)
            {
                return workTypes.Select(x => new SeveraWorkType(x)).ToList();
            }
            // Returns null rather than an empty list when the client returns null.
            return null;
        }
    }
}
