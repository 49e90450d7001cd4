/*
 * Copies the row the Adk article table currently points at into a transfer entity holding the
 * description, unit code and article number.
 */
using AdkNet4Wrapper;


namespace DorvoTix.Entities
{
    class AdminArticle : TransferEntity
    {
        public string Name { get; set; }
        public string UnitCode { get; set; }
        public string Number { get; set; }

        public AdminArticle(AdminTable dbArticle)
        {
            LoadNext(dbArticle);
        }

        /// <summary>
        /// Reads only the current row, so the object's values change only when this is called
        /// again.
        /// </summary>
        public void LoadNext(AdminTable dbArticle)
        {
            Name = dbArticle.GetStr((int)AdkArticle.Description);
            UnitCode = dbArticle.GetStr((int)AdkArticle.UnitCode);
            Number = dbArticle.GetStr((int)AdkArticle.ArticleNumber);
        }
    }
}
