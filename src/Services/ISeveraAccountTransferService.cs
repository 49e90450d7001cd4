/*
 * Declares conversion of one Severa account into a result of type T, chosen by the implementer.
 */
namespace DorvoTix.Services
{
    interface ISeveraAccountTransferService<T>
    {
        T Transfer(SeveraAccount account);
    }
}
