/*
 * Holds one SOVP record as a mutable set of pass-through properties, each reading and writing its
 * own private field with no validation or side effects. Callers can set and read values in any
 * order, and no property here depends on another.
 */
using System;

namespace Beans
{
    public class SOVP
    {
        /// <summary>
        /// Starts as an empty string rather than null, so Id reads as empty on a fresh instance,
        /// while UserId, CodicePaziente, CodiceProblema and Descrizione start as null.
        /// </summary>
        private string id = string.Empty;
        /// <summary>
        /// Nullable so that an unset date reads as null instead of DateTime.MinValue; Tipo and
        /// DataAggiornamento work the same way.
        /// </summary>
        private DateTime? _dataOpen;
        private string _userId;
        private string _codicePaziente;
        private string _codiceProblema;
        private string _descrizione;
        private SOVPType? _tipo;
        /// <summary>
        /// Like id, this defaults to an empty string rather than null.
        /// </summary>
        private string _codiceEsterno = string.Empty;
        private DateTime? dataAggiornamento;

        public DateTime? DataOpen
        {
            get
            {
                return _dataOpen;
            }

            set
            {
                _dataOpen = value;
            }
        }

        public string UserId
        {
            get
            {
                return _userId;
            }

            set
            {
                _userId = value;
            }
        }

        public string CodicePaziente
        {
            get
            {
                return _codicePaziente;
            }

            set
            {
                _codicePaziente = value;
            }
        }

        public string CodiceProblema
        {
            get
            {
                return _codiceProblema;
            }

            set
            {
                _codiceProblema = value;
            }
        }

        public string Descrizione
        {
            get
            {
                return _descrizione;
            }

            set
            {
                _descrizione = value;
            }
        }

        public SOVPType? Tipo
        {
            get
            {
                return _tipo;
            }

            set
            {
                _tipo = value;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public DateTime? DataAggiornamento
        {
            get
            {
                return dataAggiornamento;
            }

            set
            {
                dataAggiornamento = value;
            }
        }

        public string CodiceEsterno
        {
            get
            {
                return _codiceEsterno;
            }

            set
            {
                _codiceEsterno = value;
            }
        }
    }
}
