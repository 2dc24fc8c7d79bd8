/*
 * Describes an application user as a property bag. User implements IUser and IPdsUser and carries
 * identity, contract, ASL, printer, credential and contact settings. ACNUser adds four boolean
 * flags and two integer counters on top of User. It is built from any IUser by copying a fixed
 * subset of that user's properties in its constructor. Every property not copied starts at its
 * default and must be filled in afterwards.
 */
using System.Collections.Generic;

namespace Beans
{
    public class User : IUser, IPdsUser
    {
        #region Membri privati
        private string username;
        private IdMwUser idMw;
        private string cognome;
        private string nome;
        private TipoUtente tipo;
        private TipoContratto contratto;
        private bool sonoOspite;
        private string codiceStrutturaSanitaria;
        private string codiceRegionale;
        private string codiceRegione;
        private string codiceFiscale;
        private string partitaIva;
        private string codiceAsl;
        private string codiceDistretto;
        /// <summary>
        /// Starts as an empty list. The setter can replace it with any list, including null.
        /// </summary>
        private IList<string> titolariAssociati = new List<string>();
        private string password;
        private string email;
        private Timbro timbro;
        private IdMwUser _sostitutoAttualeIdMw;
        /// <summary>
        /// An int rather than a bool, starting at 0.
        /// </summary>
        private int _stampaDiretta;
        private string _defaultPrinter;
        private string _defaultPrinterNoSSN;
        private string _defaultPrinterDemat;
        private string _defaultPrinterDematColl;
        private Indirizzo domicilio;
        private string telefono;
        private string cellulare;
        private string rrsnetUsername;
        private string rrsnetPassword;
        private string qualifica;
        private string codiceEsterno;
        private bool _isSostitutoCensitoAsl;
        #endregion

        #region Membri pubblici privati

        public string RrsnetUsername
        {
            get { return rrsnetUsername; }
            set { rrsnetUsername = value; }
        }

        public string RrsnetPassword
        {
            get { return rrsnetPassword; }
            set { rrsnetPassword = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public IdMwUser IdMw
        {
            get { return idMw; }
            set { idMw = value; }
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

        public TipoUtente Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public TipoContratto Contratto
        {
            get { return contratto; }
            set { contratto = value; }
        }

        public bool SonoOspite
        {
            get { return sonoOspite; }
            set { sonoOspite = value; }
        }

        public string CodiceStrutturaSanitaria
        {
            get { return codiceStrutturaSanitaria; }
            set { codiceStrutturaSanitaria = value; }
        }

        public string CodiceRegionale
        {
            get { return codiceRegionale; }
            set { codiceRegionale = value; }
        }

        public string CodiceRegione
        {
            get { return codiceRegione; }
            set { codiceRegione = value; }
        }

        public string CodiceFiscale
        {
            get { return codiceFiscale; }
            set { codiceFiscale = value; }
        }

        public string PartitaIva
        {
            get { return partitaIva; }
            set { partitaIva = value; }
        }

        public string CodiceAsl
        {
            get { return codiceAsl; }
            set { codiceAsl = value; }
        }

        public string CodiceDistretto
        {
            get { return codiceDistretto; }
            set { codiceDistretto = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public Timbro TimbroRicetta
        {
            get { return timbro; }
            set { timbro = value; }
        }

        public IList<string> TitolariAssociati
        {
            get { return titolariAssociati; }
            set { titolariAssociati = value; }
        }

        public IdMwUser SostitutoAttualeIdMw
        {
            get { return _sostitutoAttualeIdMw; }
            set { _sostitutoAttualeIdMw = value; }
        }

        public int StampaDiretta
        {
            get { return _stampaDiretta; }
            set { _stampaDiretta = value; }
        }

        public string DefaultPrinter
        {
            get { return this._defaultPrinter; }
            set { this._defaultPrinter = value; }
        }

        public string DefaultPrinterNoSSN
        {
            get { return this._defaultPrinterNoSSN; }
            set { this._defaultPrinterNoSSN = value; }
        }

        public string DefaultPrinterDemat
        {
            get { return this._defaultPrinterDemat; }
            set { this._defaultPrinterDemat = value; }
        }

        public string DefaultPrinterDematColl
        {
            get { return this._defaultPrinterDematColl; }
            set { this._defaultPrinterDematColl = value; }
        }

        public bool IsSostitutoCensitoAsl
        {
            get { return _isSostitutoCensitoAsl; }
            set { _isSostitutoCensitoAsl = value; }
        }

        public Indirizzo Domicilio
        {
            get { return domicilio; }
            set { domicilio = value; }
        }

        public string Telefono
        {
            get { return telefono; }
            set { telefono = value; }
        }

        public string Cellulare
        {
            get { return cellulare; }
            set { cellulare = value; }
        }

        public string Qualifica
        {
            get { return qualifica; }
            set { qualifica = value; }
        }

        public string CodiceEsterno
        {
            get { return codiceEsterno; }
            set { codiceEsterno = value; }
        }        

        #endregion

        #region Overrides

        /// <summary>
        /// A null Cognome or Nome concatenates as an empty string, so if both are null the result
        /// is a single space.
        /// </summary>
        public override string ToString()
        {
            return Cognome + " " + Nome;
        }
        #endregion
    }

    /// <summary>
    /// Has no parameterless constructor, so an IUser must always be supplied.
    /// </summary>
    public class ACNUser : User
    {
        #region private attributes
        private bool halicenza;
        private bool halicenza_solo_inps;
        private bool halicenza_solo_mef;
        private bool puoentrare;
        private int progressivoinviocertmalattia;
        private int progressivoinviocertinvalidita;
        #endregion

        /// <summary>
        /// If mwUser is null, a NullReferenceException is thrown on the first line. Not copied:
        /// PartitaIva, TimbroRicetta, SostitutoAttualeIdMw, StampaDiretta, the four printer names,
        /// Domicilio, Telefono, Cellulare, the two Rrsnet credentials, Qualifica and CodiceEsterno.
        /// These keep their default values of null or 0.
        /// </summary>
        public ACNUser(IUser mwUser)
        {
            this.Password = mwUser.Password;
            this.Username = mwUser.Username;
            this.IdMw = mwUser.IdMw;
            this.Cognome = mwUser.Cognome;
            this.Nome = mwUser.Nome;
            this.Tipo = mwUser.Tipo;
            this.Contratto = mwUser.Contratto;
            this.SonoOspite = mwUser.SonoOspite;
            this.CodiceStrutturaSanitaria = mwUser.CodiceStrutturaSanitaria;
            this.CodiceRegionale = mwUser.CodiceRegionale;
            this.CodiceRegione = mwUser.CodiceRegione;
            this.CodiceFiscale = mwUser.CodiceFiscale;
            this.CodiceAsl = mwUser.CodiceAsl;
            this.CodiceDistretto = mwUser.CodiceDistretto;
            // Stores the list object that mwUser hands back rather than copying its items.
            this.TitolariAssociati = mwUser.TitolariAssociati;
            this.Email = mwUser.Email;
            this.IsSostitutoCensitoAsl = mwUser.IsSostitutoCensitoAsl;
        }

        #region public attributes
        /// <summary>
        /// This flag and the other three below start as false. The constructor does not set them,
        /// so the caller must set them afterwards.
        /// </summary>
        public bool HaLicenza
        {
            get { return this.halicenza; }
            set { this.halicenza = value; }
        }

        public bool HaLicenza_solo_inps
        {
            get { return this.halicenza_solo_inps; }
            set { this.halicenza_solo_inps = value; }
        }

        public bool HaLicenza_solo_mef
        {
            get { return this.halicenza_solo_mef; }
            set { this.halicenza_solo_mef = value; }
        }

        public bool PuoEntrare
        {
            get { return this.puoentrare; }
            set { this.puoentrare = value; }
        }

        /// <summary>
        /// Both counters start at 0, and nothing in this class increments them.
        /// </summary>
        public int ProgressivoInvioCertMalattia
        {
            get { return this.progressivoinviocertmalattia; }
            set { this.progressivoinviocertmalattia = value; }
        }

        public int ProgressivoInvioCertInvalidita
        {
            get { return this.progressivoinviocertinvalidita; }
            set { this.progressivoinviocertinvalidita = value; }
        }
        #endregion
    }
}
