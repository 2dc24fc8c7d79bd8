using Elvetia.Sylenor.Contract;

namespace Elvetia.Common.Utilities
{
    public static class Utils
    {
        /// <summary>
        /// Makes the host connection the one the program uses (Globals.Sylenor).
        /// </summary>
        public static void Init(ISylenor sylenor)
        {
            Globals.Sylenor = sylenor;
        }
    }
}
