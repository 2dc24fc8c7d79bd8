using DAO;
using Elvetia.Sylenor.Contract;

namespace Utility
{
    public static class GenericUtils
    {
        public const string OPZIONE_DEMAT_ATTIVA = "OPZIONI\\demat_attiva";

        /// <summary>
        /// Whether dematerialised prescribing is on, from the host's option; off when unknown.
        /// </summary>
        public static bool isDematAttiva()
        {
            return Utils.StrToYesNo(Globals.Sylenor.GetOpzione(TipoOpzione.Paziente, OPZIONE_DEMAT_ATTIVA), false);
        }

        /// <summary>
        /// Decodes text given as hex digits, two a character.
        /// </summary>
        public static string esa2string(string value)
        {
            return Beans.Utils.ConvertHexToString(value);
        }
    }
}
