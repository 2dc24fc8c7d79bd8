/*
 * Maps user-type and SOVP enum values to and from one-letter codes, and converts text to and from
 * uppercase hexadecimal. Enum-to-code methods fall back to "UNKNOWN" for unlisted values, while
 * code-to-enum methods throw.
 */
using System;

namespace Beans
{
    public class Utils
    {
        public static string TipoUtenteToString(TipoUtente tipoUtente)
        {
            switch (tipoUtente)
            {
                case TipoUtente.Amministratore:
                    return "X";

                case TipoUtente.Collaboratore:
                    return "C";

                case TipoUtente.Sostituto:
                    return "S";

                case TipoUtente.Titolare:
                    return "T";
            }

            return "UNKNOWN";
        }

        public static TipoUtente StringToTipoUtente(string tipoUtente)
        {
            switch (tipoUtente)
            {
                case "X":
                    return TipoUtente.Amministratore;

                case "C":
                    return TipoUtente.Collaboratore;

                case "S":
                    return TipoUtente.Sostituto;

                case "T":
                    return TipoUtente.Titolare;
            }

            // Matching is exact and case-sensitive, so lowercase letters, null or empty input all
            // throw.
            throw new Exception(string.Format("Tipo Utente {0} non riconosciuto", tipoUtente));
        }

		/// <summary>
		/// Most letters differ from the values' initials, so keep this table and StringToSovpType
		/// inverse when editing either.
		/// </summary>
		public static string SOVPTypeToString(SOVPType tipoSOVP)
		{
			switch (tipoSOVP)
			{
				case SOVPType.Oggettivita:
					return "O";

				case SOVPType.Piano:
					return "R";

				case SOVPType.Soggettivita:
					return "N";

				case SOVPType.Valutazione:
					return "S";

				case SOVPType.SeguitoDa:
					return "A";
			}

			return "UNKNOWN";
		}

		public static SOVPType StringToSovpType(string tipoSOVP)
		{
			switch (tipoSOVP)
			{
				case "O":
					return SOVPType.Oggettivita;

				case "R":
					return SOVPType.Piano;

				case "N":
					return SOVPType.Soggettivita;

				case "S":
					return SOVPType.Valutazione;
					
				case "A":
					return SOVPType.SeguitoDa;
			}

			throw new Exception(string.Format("Tipo SOVP {0} non riconosciuto", tipoSOVP));
		}

        /// <summary>
        /// Writes each character code in hex, e.g. "AB" has codes 65 and 66 and gives "4142"; codes
        /// above 255 take more than two digits.
        /// </summary>
        public static string ConvertToHex(string asciiString)
        {
            string hex = "";
            try {
                foreach (char c in asciiString) {
                    int tmp = c;
                    hex += String.Format("{0:x2}", Convert.ToUInt32(tmp.ToString()));
                }
            }
            catch
            {
                // Any exception, such as one from null input, yields an empty string instead of
                // partial output.
                return string.Empty;
            }
            return hex.ToUpper();
        }

        /// <summary>
        /// Turns each pair of hex digits into one character, so "4142" gives "AB" and empty input
        /// gives empty output; odd length, non-hex pairs or null throw.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }
    }
}
