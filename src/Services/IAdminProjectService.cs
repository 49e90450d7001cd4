/*
 * Declares lookup of one admin project by a nullable long number.
 */
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface IAdminProjectService
    {
        AdminProject GetByNumber(long? number);
    }
}
