/*
 * Declares lookup of one admin customer by a nullable long number.
 */
namespace DorvoTix.Services
{
    public interface IAdminCustomerService
    {
        AdminCustomer GetByNumber(long? number);
    }
}
