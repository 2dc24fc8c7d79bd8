/*
 * Declares reading and writing of resources grouped by subKey at three scopes: nation, region, and
 * ASL, which also needs a region. Each method has an overload that takes an extra prefix string.
 */
using System.Collections.Generic;

namespace Elvetia.Sylenor.Contract
{
    public interface IPropertiesManager
    {
        /// <summary>
        /// Returns every entry under subKey for one region and ASL as a dictionary, rather than the
        /// value of a single key.
        /// </summary>
        Dictionary<string, object> getResource(string subKey, string region, string asl, string prefix);

        Dictionary<string, object> getResource(string subKey, string region, string asl);

        /// <summary>
        /// Single-key reads return object, so callers must cast to the expected type.
        /// </summary>
        object getResourceForASL(string subKey, string key, string region, string asl, string prefix);

        object getResourceForASL(string subKey, string key, string region, string asl);

        object getResourceForRegion(string subKey, string key, string region);

        object getResourceForRegion(string subKey, string key, string region, string prefix);

        object getResourceForNation(string subKey, string key, string prefix);

        object getResourceForNation(string subKey, string key);

        /// <summary>
        /// Each setter reports its outcome as a bool.
        /// </summary>
        bool setResourceForNation(string subKey, string key, object value, string prefix);

        bool setResourceForNation(string subKey, string key, object value);

        bool setResourceForRegion(string subKey, string key, string region, object value, string prefix);

        bool setResourceForRegion(string subKey, string key, string region, object value);

        bool setResourceForASL(string subKey, string key, string region, string asl, object value, string prefix);

        bool setResourceForASL(string subKey, string key, string region, string asl, object value);
    }
}
