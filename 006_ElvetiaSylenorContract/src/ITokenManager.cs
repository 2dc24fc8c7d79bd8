/*
 * Declares storage of typed tokens keyed by name and cf, each put with an expiry.
 */
using System;

namespace Elvetia.Sylenor.Contract
{
    public interface ITokenManager
    {
        T GetToken<T>(String tokenName, string cf);

        bool PutToken<T>(T token, String tokenName, string cf, DateTime Expires);

        bool RemoveToken(String tokenName, string cf);
    }
}
