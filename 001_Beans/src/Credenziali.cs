/*
 * Holds a set of account, proxy and preference values as plain get/set properties: twelve strings,
 * eight flags and one integer. Every setter stores its value unchanged and every getter returns
 * it, so nothing is validated, trimmed or converted. Until a value is assigned, strings read as
 * null, flags as false and MaxDayPrognosi as 0. The object is a value holder only; whatever reads
 * it decides how the values combine.
 */
namespace Beans {
    public class Credenziali {
        /// <summary>
        /// Date and day-count values are held as strings with no format rule, so a caller reading
        /// DataRinnovo or GiorniAllaScadenza must parse them and handle null or non-numeric text
        /// itself.
        /// </summary>
        private string username, password, pincode, datarinnovo, giorniAllaScadenza;
        /// <summary>
        /// The proxy values are independent of ProxyEnabled: turning the flag on does not require
        /// ProxyServer to be set, and turning it off does not clear the server or its credentials.
        /// </summary>
        private string proxyserver, proxyusername, proxypassword;
        private bool proxyenabled;
        private string numeroIscrizioneOrdine, ultimoLuogoFirma;
        private string provinciaIscrizioneAlbo;
        private string codiceSpecializzazione;
        private bool useSmartCard, askMailSmsInfo;
        private int maxDayPrognosi;
        private bool collabSendPrescr;
        /// <summary>
        /// Several flags share one declaration, and their names differ from their properties'
        /// names; for example StampaFasciaCRossa is backed by stampa_fasciac_rossa, so searching
        /// for the property name will not find its field.
        /// </summary>
        private bool riproponiInps, stampa_fasciac_rossa, stampa_barcode, disabilitaInvioMef;

        public string Username {
            get {
                return username;
            }
            set {
                username = value;
            }
        }
        public string Password {
            get {
                return password;
            }
            set {
                password = value;
            }
        }
        public string Pincode {
            get {
                return pincode;
            }
            set {
                pincode = value;
            }
        }
        public string DataRinnovo {
            get {
                return datarinnovo;
            }
            set {
                datarinnovo = value;
            }
        }
        public string GiorniAllaScadenza {
            get {
                return giorniAllaScadenza;
            }
            set {
                giorniAllaScadenza = value;
            }
        }
        public string ProxyServer {
            get {
                return proxyserver;
            }
            set {
                proxyserver = value;
            }
        }
        public string ProxyUsername {
            get {
                return proxyusername;
            }
            set {
                proxyusername = value;
            }
        }
        public string ProxyPassword {
            get {
                return proxypassword;
            }
            set {
                proxypassword = value;
            }
        }
        public bool ProxyEnabled {
            get {
                return proxyenabled;
            }
            set {
                proxyenabled = value;
            }
        }
        public string NumeroIscrizioneOrdine {
            get {
                return numeroIscrizioneOrdine;
            }
            set {
                numeroIscrizioneOrdine = value;
            }
        }
        public string UltimoLuogoFirma {
            get {
                return ultimoLuogoFirma;
            }
            set {
                ultimoLuogoFirma = value;
            }
        }
        public string ProvinciaIscrizioneAlbo {
            get {
                return provinciaIscrizioneAlbo;
            }
            set {
                provinciaIscrizioneAlbo = value;
            }
        }
        public string CodiceSpecializzazione {
            get {
                return codiceSpecializzazione;
            }
            set {
                codiceSpecializzazione = value;
            }
        }
        public bool UseSmartCard {
            get {
                return useSmartCard;
            }
            set {
                useSmartCard = value;
            }
        }
        public bool AskMailSmsInfo {
            get {
                return askMailSmsInfo;
            }
            set {
                askMailSmsInfo = value;
            }
        }
        /// <summary>
        /// Plain int with no range check, so a zero or negative value is stored as given; 0 is also
        /// what an instance reports before anything is assigned.
        /// </summary>
        public int MaxDayPrognosi {
            get {
                return maxDayPrognosi;
            }
            set {
                maxDayPrognosi = value;
            }
        }
        public bool CollabSendPrescr {
            get {
                return collabSendPrescr;
            }
            set {
                collabSendPrescr = value;
            }
        }
        public bool RiproponiInps {
            get {
                return riproponiInps;
            }
            set {
                riproponiInps = value;
            }
        }
        public bool DisabilitaInvioMef {
            get {
                return disabilitaInvioMef;
            }
            set {
                disabilitaInvioMef = value;
            }
        }
        /// <summary>
        /// The property name and its backing field name differ in spelling, so a rename must change
        /// both the field and every use of the property.
        /// </summary>
        public bool StampaFasciaCRossa {
            get {
                return stampa_fasciac_rossa;
            }
            set {
                stampa_fasciac_rossa = value;
            }
        }
        public bool StampaBarcode {
            get {
                return stampa_barcode;
            }
            set {
                stampa_barcode = value;
            }
        }
    }
}
