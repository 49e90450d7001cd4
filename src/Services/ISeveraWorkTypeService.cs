/*
 * Declares retrieval of Severa work types as a list, taking no filter parameters.
 */
using System.Collections.Generic;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface ISeveraWorkTypeService
    {
        List<SeveraWorkType> GetWorkTypes();
    }
}
