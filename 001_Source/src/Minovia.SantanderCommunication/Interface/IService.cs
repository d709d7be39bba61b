/*
 * Contract for talking to the bank: a connection test, a token for an amount and order, and a
 * result looked up by token.
 */
using Minovia.SantanderCommunication.Models;

namespace Minovia.SantanderCommunication.Interface
{
    public interface IService
    {
        CreditInformation TestConnection(string orderNumber);

        string GetToken(decimal purchaseAmount, string orderNumber);

        CreditInformation GetResult(string tokenId);
    }
}
