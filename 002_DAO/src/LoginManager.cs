using System;
using Beans;
using DAO.MillePat;
using Elvetia.Sylenor.Contract;

namespace DAO
{
    /// <summary>
    /// Logs the user in through the host and asks the host for the user's licences.
    /// </summary>
    public class LoginManager : IDisposable
    {
        public const string LICENSE_NAME = "integrazione_sogei";
        public const string LICENSE_NAME_ONLY_INPS = "integrazione_sogei_inps";

        private const string SW_CHIAMANTE = "DEMAT_REPORT";
        private const string ID_APPLICAZIONE = "DEMAT_REPORT";
        private const string AZIONE_CONTROLLO_LICENZA = "controllo_licenza";
        private const string OPZIONE_CERT_MALATTIA = "_progressivo_invio_cert_malattia";
        private const string OPZIONE_CERT_INVALIDITA = "_progressivo_invio_cert_invalidita";

        private ISylenor sylenor;

        public LoginManager(ISylenor sylenor)
        {
            this.sylenor = sylenor;
        }

        /// <summary>
        /// Connects to the host with the credentials and fills Globals.User; on refusal message
        /// holds the host's answer.
        /// </summary>
        public bool bAccept(string username, string password, ref string message)
        {
            try
            {
                sylenor.Connetti(SW_CHIAMANTE, ID_APPLICAZIONE, username, password);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }

            ACNUser user = new ACNUser(sylenor.User);
            user.HaLicenza = ControlloLicenza(user.CodiceFiscale, LICENSE_NAME);
            user.HaLicenza_solo_inps = ControlloLicenza(user.CodiceFiscale, LICENSE_NAME_ONLY_INPS);
            // The host let the doctor in; what the licences allow is in the flags above.
            user.PuoEntrare = true;
            user.ProgressivoInvioCertMalattia = LeggiContatore(user.CodiceFiscale + OPZIONE_CERT_MALATTIA);
            user.ProgressivoInvioCertInvalidita = LeggiContatore(user.CodiceFiscale + OPZIONE_CERT_INVALIDITA);
            Globals.User = user;
            return true;
        }

        /// <summary>
        /// Asks the host whether the doctor holds the named licence.
        /// </summary>
        public bool ControlloLicenza(string codiceFiscale, string nomeLicenza)
        {
            Millepat millepat = (sylenor as Sylenor.Sylenor)?.Millepat;
            if (millepat == null)
                return false;
            string risposta = millepat.AzioneIstantanea(ID_APPLICAZIONE, codiceFiscale, AZIONE_CONTROLLO_LICENZA, nomeLicenza, string.Empty);
            return Utils.StrToYesNo(risposta, false);
        }

        /// <summary>
        /// Stores the doctor's certificate counter in the host, read back at the next login.
        /// </summary>
        public void UpdateIllnessCertificateCount(int count)
        {
            sylenor.SetOpzione(TipoOpzione.Paziente, Globals.User.CodiceFiscale + OPZIONE_CERT_MALATTIA, count.ToString());
        }

        private int LeggiContatore(string opzione)
        {
            int valore;
            int.TryParse(sylenor.GetOpzione(TipoOpzione.Paziente, opzione), out valore);
            return valore;
        }

        public void Dispose()
        {
        }
    }
}
