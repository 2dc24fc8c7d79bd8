/*
 * Holds two IdMwUser values, a TipoUtente, two nullable timestamps and the three strings PrnRed,
 * PrnWhite and PrnProm. All are exposed through plain get/set properties with no checks and no
 * links between them.
 */
using System;
using Beans.Interface;


namespace Beans
{
    public class Figura
    {
        private IdMwUser _codiceUtente;
        public IdMwUser CodiceUtente
        {
            get { return _codiceUtente; }
            set { _codiceUtente = value; }
        }
        private IdMwUser _codiceMedico;
        public IdMwUser CodiceMedico
        {
            get { return _codiceMedico; }
            set { _codiceMedico = value; }
        }
        /// <summary>
        /// These three fields are declared apart from their properties, which follow TimeLast; each
        /// stays null until set.
        /// </summary>
        private string _prnRed;
        private string _prnWhite;
        private string _prnProm;
        private TipoUtente _tipoUtente;
        public TipoUtente TipoUtente
        {
            get { return _tipoUtente; }
            set { _tipoUtente = value; }
        }
        /// <summary>
        /// DataUpd and TimeLast are nullable, so null means not set, unlike a non-nullable
        /// DateTime, which would read as MinValue.
        /// </summary>
        private DateTime? _dataUpd;
        public DateTime? DataUpd
        {
            get { return _dataUpd; }
            set { _dataUpd = value; }
        }
        private DateTime? _timeLast;
        public DateTime? TimeLast
        {
            get { return _timeLast; }
            set { _timeLast = value; }
        }
        public string PrnRed
        {
            get { return _prnRed; }
            set { _prnRed = value; }
        }
        public string PrnWhite
        {
            get { return _prnWhite; }
            set { _prnWhite = value; }
        }
        public string PrnProm
        {
            get { return _prnProm; }
            set { _prnProm = value; }
        }
    }
}
