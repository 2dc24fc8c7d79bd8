/*
 * Models a patient in two layers. Asl and PazienteBase sit in the nested namespace Beans.Beans.
 * Asl is a four-string record, and PazienteBase holds two of them as the appartenenza and
 * assistenza links, alongside identity, birth, address and contact data. Paziente extends
 * PazienteBase with health-card, holder, blood, privacy and clinical-note fields. Its ValueFromKey
 * turns the record into strings addressed by key, using either flat names or backslash-separated
 * paths, and it calls ConvertToHex to produce the hex form of the patient Id.
 */
using System;

namespace Beans
{
    namespace Beans
    {
        /// <summary>
        /// A plain holder whose four fields all start as null.
        /// </summary>
        public class Asl : global::Beans.Interface.IAsl
        {
            private string codice;
            private string codiceRegione;
            private string provincia;
            private string distretto;

            public string Codice
            {
                get { return codice; }
                set { codice = value; }
            }

            public string CodiceRegione
            {
                get { return codiceRegione; }
                set { codiceRegione = value; }
            }

            public string Provincia
            {
                get { return provincia; }
                set { provincia = value; }
            }

            public string Distretto
            {
                get { return distretto; }
                set { distretto = value; }
            }

        }

        public class PazienteBase : global::Beans.Interface.IPazienteBase
        {
            #region attributi
            private string id;
            private string cognome;
            private string nome;
            private DateTime? datanascita;
            private string codicefiscale;
            /// <summary>
            /// Both addresses and both Asl links start as fresh empty objects. ValueFromKey can
            /// therefore read their members without a null check on the object itself, unless a
            /// setter has stored null.
            /// </summary>
            private IIndirizzo residenza = new Indirizzo();
            private IIndirizzo domicilio = new Indirizzo();
            private string comunenascita;
            private string provincianascita;
            private string codicecomunenascita;
            private string codicecatastalecomunenascita;
            private Sesso sesso;
            private global::Beans.Interface.IAsl appartenenza = new Asl();
            private global::Beans.Interface.IAsl assistenza = new Asl();
            private string codiceSanitario;
            /// <summary>
            /// Email and cellulare start empty, while the other strings in this class start as
            /// null.
            /// </summary>
            private string email = string.Empty;
            private string cellulare = string.Empty;
            private string telefono;
            private Lingua lingua;
            private string errormessage;
            private bool isssn;
            private DateTime? mmg_data_scelta;
            private DateTime? mmg_data_revoca;
            private string motivoRevoca;
            private string titolo;
            private string istruzione;
            private string statoCivile;
            /// <summary>
            /// Starts at the enum's zero value until it is set.
            /// </summary>
            private StatoAffiliazione statoRevoca;

            #endregion

            #region proprieta'

            public string Id
            {
                get { return id; }
                set { id = value; }
            }

            public string Cognome
            {
                get { return cognome; }
                set { cognome = value; }
            }

            public string Nome
            {
                get { return nome; }
                set { nome = value; }
            }

            public DateTime? DataNascita
            {
                get { return datanascita; }
                set { datanascita = value; }
            }

            /// <summary>
            /// Codice fiscale
            /// </summary>
            public string CodiceFiscale
            {
                get { return codicefiscale; }
                set { codicefiscale = value; }
            }

            public string ComuneNascita
            {
                get { return comunenascita; }
                set { comunenascita = value; }
            }
            public string CodiceComuneNascita
            {
                get { return codicecomunenascita; }
                set { codicecomunenascita = value; }
            }
            public string CodiceCatastaleComuneNascita
            {
                get { return codicecatastalecomunenascita; }
                set { codicecatastalecomunenascita = value; }
            }

            public string ProvinciaNascita
            {
                get { return provincianascita; }
                set { provincianascita = value; }
            }

            public IIndirizzo Residenza
            {
                get { return residenza; }
                set { residenza = value; }
            }

            public IIndirizzo Domicilio
            {
                get { return domicilio; }
                set { domicilio = value; }
            }

            public Sesso Sesso
            {
                get { return sesso; }
                set { sesso = value; }
            }

            public global::Beans.Interface.IAsl Appartenenza
            {
                get { return appartenenza; }
                set { appartenenza = value; }
            }

            public global::Beans.Interface.IAsl Assistenza
            {
                get { return assistenza; }
                set { assistenza = value; }
            }

            public string CodiceSanitario
            {
                get { return codiceSanitario; }
                set { codiceSanitario = value; }
            }

            public string Email
            {
                get { return email; }
                set { email = value; }
            }

            public string Cellulare
            {
                get { return cellulare; }
                set { cellulare = value; }
            }

            public string Telefono
            {
                get { return telefono; }
                set { telefono = value; }
            }

            public Lingua Lingua
            {
                get { return lingua; }
                set { lingua = value; }
            }

            public string ErrorMessage
            {
                get { return errormessage; }
                set { errormessage = value; }
            }

            public bool IsSSN
            {
                get { return isssn; }
                set { isssn = value; }
            }

            public DateTime? MmgDataScelta
            {
                get { return mmg_data_scelta; }
                set { mmg_data_scelta = value; }
            }

            public DateTime? MmgDataRevoca
            {
                get { return mmg_data_revoca; }
                set { mmg_data_revoca = value; }
            }

            public StatoAffiliazione StatoRevoca
            {
                get { return statoRevoca; }
                set { statoRevoca = value; }
            }

            public string MotivoRevoca
            {
                get { return motivoRevoca; }
                set { motivoRevoca = value; }
            }

            public string Titolo
            {
                get { return titolo; }
                set { titolo = value; }
            }

            public string Istruzione
            {
                get { return istruzione; }
                set { istruzione = value; }
            }

            public string StatoCivile
            {
                get { return statoCivile; }
                set { statoCivile = value; }
            }

            #endregion

            #region Overrides

            /// <summary>
            /// A null Cognome or Nome concatenates as an empty string, so if both are null the
            /// result is a single space.
            /// </summary>
            public override string ToString()
            {
                return Cognome + " " + Nome;
            }
            #endregion
        }
    }

    /// <summary>
    /// Lists IPazienteBase again even though PazienteBase already implements it. When an interface
    /// is re-listed, C# maps its members afresh, so any member that Paziente redeclares is the one
    /// interface callers get.
    /// </summary>
    public class Paziente : global::Beans.Beans.PazienteBase, IPaziente, global::Beans.Interface.IPazienteBase
    {
        #region proprieta'
        /// <summary>
        /// Starts empty, unlike most of the other fields in this class.
        /// </summary>
        private string codicetesserasanitaria = string.Empty;
        public string CodiceTesseraSanitaria
        {
            get { return codicetesserasanitaria; }
            set { codicetesserasanitaria = value; }
        }

        private IdMwUser idtitolare;
        public IdMwUser IDTitolare
        {
            get { return idtitolare; }
            set { idtitolare = value; }
        }
        private string cftitolare;
        public string CFTitolare
        {
            get { return cftitolare; }
            set { cftitolare = value; }
        }
        private string crtitolare;
        public string CodiceRegionaleTitolare
        {
            get { return this.crtitolare; }
            set { this.crtitolare = value; }
        }

        /// <summary>
        /// The matching property is declared in the methods region below. ValueFromKey reads this
        /// field directly.
        /// </summary>
        private LivelloPrivacy livelloprivacy;

        private string gruppo_sanguigno;
        public string GruppoSanguigno
        {
            get { return gruppo_sanguigno; }
            set { gruppo_sanguigno = value; }
        }

        private string rh;
        public string Rh
        {
            get { return rh; }
            set { rh = value; }
        }

        private Morte decesso;
        public Morte Decesso
        {
            get { return decesso; }
            set { decesso = value; }
        }

        /// <summary>
        /// Typed as the base interface, so any IPazienteBase can be stored here, including a plain
        /// PazienteBase.
        /// </summary>
        private global::Beans.Interface.IPazienteBase referente;
        public global::Beans.Interface.IPazienteBase Referente
        {
            get { return referente; }
            set { referente = value; }
        }

        /// <summary>
        /// This field and property hide PazienteBase.Lingua, which is not virtual. Code that holds
        /// a PazienteBase reference reads and writes the base class's separate field, so the two
        /// values can differ.
        /// </summary>
        private Lingua lingua;
        public Lingua Lingua
        {
            get { return lingua; }
            set { lingua = value; }
        }

        string noteEmergenza;
        public string NoteEmergenza
        {
            get { return noteEmergenza; }
            set { noteEmergenza = value; }
        }

        string flash;
        public string Flash
        {
            get { return flash; }
            set { flash = value; }
        }

        string storiaClinica;
        public string StoriaClinica
        {
            get { return storiaClinica; }
            set { storiaClinica = value; }
        }

        /// <summary>
        /// Both donor flags are plain bools, so unset reads as false.
        /// </summary>
        bool isDonatore;
        public bool IsDonatore
        {
            get { return isDonatore; }
            set { isDonatore = value; }
        }

        bool isDonatoreOrgani;
        public bool IsDonatoreOrgani
        {
            get { return isDonatoreOrgani; }
            set { isDonatoreOrgani = value; }
        }

        string notaPrivacy;
        public string NotaPrivacy
        {
            get { return notaPrivacy; }
            set { notaPrivacy = value; }
        }

        string etnicita;
        public string Etnicita
        {
            get { return etnicita; }
            set { etnicita = value; }
        }

        string servizioMilitare;
        public string ServizioMilitare
        {
            get { return servizioMilitare; }
            set { servizioMilitare = value; }
        }

        #endregion

        #region metodi
        public LivelloPrivacy LivelloPrivacy
        {
            get { return this.livelloprivacy; }
            set { this.livelloprivacy = value; }
        }

        /// <summary>
        /// Converts each char to its numeric code, formats that code as hex with at least two
        /// digits, and upper-cases the result. For example, "A1" gives 41 and 31, so the output is
        /// "4131". Codes above 255 take more digits: U+20AC gives "20AC", so the output is not
        /// always twice the input length. A null input throws inside the try and is caught,
        /// returning string.Empty. An empty input also returns an empty string.
        /// </summary>
        private static string ConvertToHex(string asciiString)
        {
            string hex = "";
            try
            {
                foreach (char c in asciiString)
                {
                    int tmp = c;
                    // The char code is turned into decimal text and parsed back to an unsigned
                    // integer before formatting. For 'A' that is 65, which formats as "41".
                    hex += String.Format("{0:x2}", (uint)System.Convert.ToUInt32(tmp.ToString()));
                }
            }
            catch
            {
                return string.Empty;
            }
            return hex.ToUpper();
        }

        /// <summary>
        /// Matches key_name exactly and case-sensitively; the verbatim strings keep the backslashes
        /// literal. An unknown key returns an empty string. The plain string cases return the
        /// stored value as it is, so a null field comes back as null rather than empty.
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            string str_data = string.Empty;

            switch (key_name)
            {
                case "nome":
                    str_data = this.Nome;
                    break;
                case "cognome":
                    str_data = this.Cognome;
                    break;                    
                case "codice_fiscale":
                    str_data = this.CodiceFiscale;
                    break;
                // A null birth date gives an empty string. A set date is written as yyyy-MM-dd.
                case "data_nascita":
                    if (this.DataNascita == null) break;
                    str_data = this.DataNascita.Value.ToString("yyyy-MM-dd");
                    break;
                case "privacy_autorizzazione":
                    // Writes the enum's underlying integer in decimal, not its name.
                    str_data = ((int)this.livelloprivacy).ToString();
                    break;
                case "id_titolare":
                    // Dereferences IDTitolare, which starts as null. The holder must be set before
                    // this key is requested, or a NullReferenceException is thrown.
                    str_data = this.IDTitolare.IdEsa;
                    break;
                case "hex_id_paziente_mw":
                    str_data = ConvertToHex(this.Id);
                    break;
                case "sesso":
                    // Any value other than Sesso.Maschile gives "F".
                    string sesso = (this.Sesso == Sesso.Maschile) ? "M" : "F";
                    str_data = sesso;
                    break;
                case "domicilio_comune":
                    // Domicilio starts as a new object, but its Comune is dereferenced here
                    // without a check. The same holds for every case below that reads Comune.
                    str_data = this.Domicilio.Comune.Nome;
                    break;
                case "domicilio_provincia":
                    str_data = this.Domicilio.Comune.Provincia;
                    break;
                case "domicilio_indirizzo":
                    // Joins the via and the number with one space, so an empty number leaves a
                    // trailing space.
                    str_data = this.Domicilio.Via + " " + this.Domicilio.Numero;
                    break;
                // Path-style keys start here. Several of them repeat flat keys above with the same
                // result: for example, domicilio_comune and persona\domicilio\indirizzo\comune
                // both return Domicilio.Comune.Nome.
                case @"persona\nascita\comune":
                    str_data = this.ComuneNascita;
                    break;
                case @"persona\nascita\sigla_provincia":
                    str_data = this.ProvinciaNascita;
                    break;
                case @"persona\domicilio\indirizzo\via_piazza":
                    str_data = this.Domicilio.Via;
                    break;
                case @"persona\domicilio\indirizzo\numero_civico":
                    str_data = this.Domicilio.Numero;
                    break;
                case @"persona\domicilio\indirizzo\comune":
                    str_data = this.Domicilio.Comune.Nome;
                    break;
                case @"persona\domicilio\indirizzo\sigla_provincia":
                    str_data = this.Domicilio.Comune.Provincia;
                    break;
                case @"persona\domicilio\indirizzo\cap":
                    str_data = this.Domicilio.Comune.Cap;
                    break;
                case @"persona\residenza\indirizzo\via_piazza":
                    str_data = this.Residenza.Via;
                    break;
                case @"persona\residenza\indirizzo\numero_civico":
                    str_data = this.Residenza.Numero;
                    break;
                case @"persona\residenza\indirizzo\comune":
                    str_data = this.Residenza.Comune.Nome;
                    break;
                case @"persona\residenza\indirizzo\sigla_provincia":
                    str_data = this.Residenza.Comune.Provincia;
                    break;
                case @"persona\residenza\indirizzo\cap":
                    str_data = this.Residenza.Comune.Cap;
                    break;
                case @"persona\telefono\numero_telefono":
                    str_data = this.Telefono;
                    break;
                case @"asl_di_appartenenza\asl\codice_asl":
                    // Appartenenza starts as a new Asl, so this reads null rather than throwing
                    // until Codice is set.
                    str_data = this.Appartenenza.Codice;
                    break;
                case @"asl_di_assistenza\asl\codice_asl":
                    str_data = this.Assistenza.Codice;
                    break;
                case @"gruppo_sanguigno":
                    // This case and the next read the fields directly rather than the properties.
                    // The result is the same, because those properties only store and return the
                    // value.
                    str_data = this.gruppo_sanguigno;
                    break;
                case @"attributi_paziente\rh":
                    str_data = this.rh;
                    break;
                // A null choice date gives an empty string. A set date is written as yyyy-MM-dd.
                case "mmg_data_scelta":
                    if (this.MmgDataScelta == null) break;
                    str_data = this.MmgDataScelta.Value.ToString("yyyy-MM-dd");
                    break;
                // A null revocation date, as for patients who were never revoked, gives an empty
                // string.
                case "mmg_data_revoca":
                    if (this.MmgDataRevoca == null) break;
                    str_data = this.MmgDataRevoca.Value.ToString("yyyy-MM-dd");
                    break;
                
            }
            return str_data;

        }        
        #endregion
    }
}
