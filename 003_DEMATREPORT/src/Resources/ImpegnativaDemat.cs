/*
 * Holds one dematerialised prescription record as plain get/set properties and renders it as a
 * report line of eight double-quoted fields separated by semicolons. ToString and ToRosse use the
 * same layout except for two columns: ToString writes Protocollo and NRE, while ToRosse writes
 * XdImpegnativa and Blocchetto. Both join patient and prescriber names surname first into single
 * fields and print the date as day-month-year.
 */
namespace DEMAT_REPORT.Resources
{
    using System;

    public class ImpegnativaDemat
    {
        private string _blocchetto;
        private string _cfPaziente;
        private string _cognomePaziente;
        private string _cognomePrescrittore;
        /// <summary>
        /// Until set, this holds default(DateTime), so both output methods would print 01-01-0001.
        /// </summary>
        private DateTime _dataDematerializzazione;
        private string _NRE;
        private string _nomePaziente;
        private string _nomePrescrittore;
        private string _protocollo;
        private string _rowid;
        private string _tipoDemat;
        private string _tipoRicetta;
        private string _xdImpegnativa;

        public string Blocchetto
        {
            get { return this._blocchetto; }
            set { this._blocchetto = value; }
        }

        public string CfPaziente
        {
            get { return this._cfPaziente; }
            set { this._cfPaziente = value; }
        }

        public string CognomePaziente
        {
            get { return this._cognomePaziente; }
            set { this._cognomePaziente = value; }
        }

        public string CognomePrescrittore
        {
            get { return this._cognomePrescrittore; }
            set { this._cognomePrescrittore = value; }
        }

        public DateTime DataDematerializzazione
        {
            get { return this._dataDematerializzazione; }
            set { this._dataDematerializzazione = value; }
        }

        public string NRE
        {
            get { return this._NRE; }
            set { this._NRE = value; }
        }

        public string NomePaziente
        {
            get { return this._nomePaziente; }
            set { this._nomePaziente = value; }
        }

        public string NomePrescrittore
        {
            get { return this._nomePrescrittore; }
            set { this._nomePrescrittore = value; }
        }

        public string Protocollo
        {
            get { return this._protocollo; }
            set { this._protocollo = value; }
        }

        public string RowId
        {
            get { return this._rowid; }
            set { this._rowid = value; }
        }

        public string TipoDemat
        {
            get { return this._tipoDemat; }
            set { this._tipoDemat = value; }
        }

        public string TipoRicetta
        {
            get { return this._tipoRicetta; }
            set { this._tipoRicetta = value; }
        }

        public string XdImpegnativa
        {
            get { return this._xdImpegnativa; }
            set { this._xdImpegnativa = value; }
        }

        /// <summary>
        /// Column order: recipe type, patient name, tax code, protocol, NRE, date, demat type,
        /// prescriber name. A null string concatenates as empty, so a missing first name leaves a
        /// trailing space in the name field. The protocol sits inside single quotes within its
        /// double quotes, e.g. "'00123'".
        /// </summary>
        public override string ToString()
        {
            return ("\"" + this._tipoRicetta + "\";\"" + this._cognomePaziente + " " + this._nomePaziente + "\";\"" + this._cfPaziente + "\";\"'" + this._protocollo + "'\";\"" + this._NRE + "\";\"" + this._dataDematerializzazione.ToString("dd-MM-yyyy") + "\";\"" + this._tipoDemat + "\";\"" + this._cognomePrescrittore + " " + this._nomePrescrittore + "\"");
        }

        /// <summary>
        /// Same eight columns as ToString, except columns four and five hold XdImpegnativa and
        /// Blocchetto, each single-quoted, in place of Protocollo and NRE.
        /// </summary>
        public string ToRosse()
        {
            return ("\"" + this._tipoRicetta + "\";\"" + this._cognomePaziente + " " + this._nomePaziente + "\";\"" + this._cfPaziente + "\";\"'" + this._xdImpegnativa + "'\";\"'" + this._blocchetto + "'\";\"" + this._dataDematerializzazione.ToString("dd-MM-yyyy") + "\";\"" + this._tipoDemat + "\";\"" + this._cognomePrescrittore + " " + this._nomePrescrittore + "\"");
        }
    }
}
