/*
 * Declares retrieval of Severa products from a given start date onward.
 */
using System;
using System.Collections.Generic;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface ISeveraProductService
    {
        List<SeveraProduct> GetProducts(DateTime fromDate);
    }
}
