/*
 * Splits a pipe-delimited tag into three read-only parts (service, function and action), but only
 * when the constructor receives exactly three segments.
 */
using System;

namespace Beans
{
    public class EventToken
    {
        private string _service = string.Empty;
        public string service { get { return _service; } }
        private string _function = string.Empty;
        public string function { get { return _function; } }
        private string _action = string.Empty;
        public string action { get { return _action; } }
        private bool isValid = false;

        public EventToken(string TAG)
        {
            try
            {
                // For example "a|b|c" gives service a, function b and action c. Both "a|b" and
                // "a|b|c|d" leave all three parts empty. A null tag throws inside the try, is
                // swallowed and gives the same empty result.
                var _splitted = TAG.Split(new char[] { '|' });
                if (_splitted.Length != 3)
                    return;
                _service = _splitted[0];
                _function = _splitted[1];
                _action = _splitted[2];
                isValid = true;
            }
            catch { }
        }
    }
}
