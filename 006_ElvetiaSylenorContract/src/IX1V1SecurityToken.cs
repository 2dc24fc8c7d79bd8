/*
 * Declares a token's user, creation and expiry times, assertion, value type and request context.
 */
using System;

namespace Elvetia.Sylenor.Contract
{
    [Obsolete("")]
    public interface IX1V1SecurityToken
    {
        string Username { get; set; }

        DateTime Created { get; set; }

        DateTime Expires { get; set; }

        string Assertion { get; set; }

        string ValueType { get; set; }

        string RequestContext { get; set; }

        /// <summary>
        /// Callers pass the reference time in, so a validity check need not read the clock.
        /// </summary>
        bool isValid(string context, DateTime now);
    }
}
