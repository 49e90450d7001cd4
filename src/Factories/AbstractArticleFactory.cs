/*
 * Base for factories that turn one source entity of type T into a SeveraArticle.
 */
using DorvoTix.Entities;

namespace DorvoTix.Factories
{
    public abstract class AbstractArticleFactory<T>
    {
        public abstract SeveraArticle CreateArticle(T entity);
    }
}
