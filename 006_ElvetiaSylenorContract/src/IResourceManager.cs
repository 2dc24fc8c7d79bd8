/*
 * Declares a string key-value store with lookup, removal and add; replace defaults to false.
 */
using System;

namespace Elvetia.Sylenor.Contract
{
    public interface IResourceManager
    {
        string getResource(string key);

        bool remove(String key);
        
        bool add(string key, string value, bool replace = false);

    }
}
