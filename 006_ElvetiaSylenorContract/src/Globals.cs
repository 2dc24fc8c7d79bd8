using Beans;
using Microsoft.VisualBasic;

namespace Elvetia.Sylenor.Contract
{
    /// <summary>
    /// Process-wide state: the connection to the host and the logged-in user.
    /// </summary>
    public static class Globals
    {
        public const string SYLENOR_PROGID = "Sylenor.Server";

        public static ISylenor Sylenor { get; set; }

        public static ACNUser User { get; set; }

        /// <summary>
        /// True when the host's automation server can be created on this machine.
        /// </summary>
        public static bool SylenorInstalled
        {
            get
            {
                try
                {
                    return Interaction.CreateObject(SYLENOR_PROGID) != null;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
