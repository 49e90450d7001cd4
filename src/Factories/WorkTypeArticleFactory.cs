/*
 * Maps a work type to a SeveraArticle. Every work type gets the fixed unit "tim" and the Swedish
 * work-type label, since no unit is read from the entity.
 */
using DorvoTix.Entities;

namespace DorvoTix.Factories
{
    internal class WorkTypeArticleFactory : AbstractArticleFactory<SeveraWorkType>
    {
        public override SeveraArticle CreateArticle(SeveraWorkType entity)
        {
            return new SeveraArticle
            {
                ArticleName = entity.Name,
                ArticleNumber = entity.Code,
                ArticleUnitCode = "tim",
                ArticleType = "Arbetstyp"
            };
        }
    }
}
