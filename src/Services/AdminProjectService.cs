/*
 * Finds an Adk project row by project id and returns an AdminProject tied to that table, or null
 * when Find2 finds nothing.
 */
using AdkNet4Wrapper;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    internal class AdminProjectService : IAdminProjectService
    {
        public AdminProject GetByNumber(long? number)
        {
            AdminProject adminProject = null;
            var dbProject = new AdminTable((int)AdminRegisterId.Project);
            // A null number gives an empty id string.
            dbProject.SetStr((int)AdminProjectCol.ProjectId, number.ToString());
            if (dbProject.Find2())
            {
                adminProject = new AdminProject(dbProject);
            }
            return adminProject;
        }
    }
}
