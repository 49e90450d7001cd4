/*
 * Fetches Severa products changed since fromDate and wraps each one in a SeveraProduct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Entities;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Services
{
    internal class SeveraProductService : ServiceBase, ISeveraProductService
    {
        public List<SeveraProduct> GetProducts(DateTime fromDate)
        {
            var products = _Severa3Api.GetProductsChangedSince(fromDate, 0);
            if (products != null)
            {
                return products.Select(x => new SeveraProduct(x)).ToList();
            }
            // Returns null, not an empty list, when the client returns null, so callers have to
            // check.
            return null;
        }
    }
}
