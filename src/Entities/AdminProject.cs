/*
 * Wraps a project row, keeping the table object in Entity alongside the copied name and number.
 */
using AdkNet4Wrapper;

namespace DorvoTix.Entities
{
    class AdminProject : TransferEntity<AdminTable>
    {
        public string Name { get; set; }
        public string Number { get; set; }

        public AdminProject(AdminTable dbProjekt)
        {
            Entity = dbProjekt;
            LoadNext(dbProjekt);
        }

        public void LoadNext(AdminTable dbProjekt)
        {
            // Entity keeps a reference to the table object itself, so later use of it sees
            // whatever row the cursor then points at.
            Entity = dbProjekt;
            Name = dbProjekt.GetStr((int)AdminProjectCol.ProjectName);
            Number = dbProjekt.GetStr((int)AdminProjectCol.ProjectId);
        }
    }
}
