/*
 * Common article shape that the factories build from Severa products, travel expenses and work
 * types, and that the article transfer service writes to Adk.
 */
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Entities
{
    public class SeveraArticle : TransferEntity
    {
        public string ArticleType { get; set; }
        public string ArticleName { get; set; }
        public string ArticleUnitCode { get; set; }
        public string ArticleNumber { get; set; }

        /// <summary>
        /// Reading this property has a side effect: with a null or empty article number it stores a
        /// Swedish message in TransferMessage and returns false.
        /// </summary>
        public bool CanTransfer
        {
            get
            {
                if (string.IsNullOrEmpty(ArticleNumber))
                {
                    TransferMessage = "Kan inte överföra artikel utan artikelnummer";
                    return false;
                }
                return true;
            }
        }
    }
}
