/*
 * Holds a response made of header values (codes, an error code and description, a doctor's fiscal
 * code and a user id) and a list of PazienteEsenteReddito entries. Each entry is plain data whose
 * ToString gives Cognome, a space, then Nome. CompareTo and SortByNameAscending compare entries by
 * that string, so List.Sort with no comparer orders entries by Cognome and then by Nome.
 */
using System;
using System.Collections.Generic;

namespace Beans
{
    public class ListaPazientiPerRedditoResponse
    {
        /// <summary>
        /// Starts as an empty list, so a new response has no entries instead of null. The setter
        /// can replace it.
        /// </summary>
        private List<PazienteEsenteReddito> assistiti = new List<PazienteEsenteReddito>();
        private String codiceasl;
        /// <summary>
        /// CodiceErrore and DescrizioneErrore are stored as given, and nothing here reacts to them.
        /// </summary>
        private String codiceerrore;
        private String codiceregione;
        private String descrizioneerrore;
        private String codicefiscalemedico;
        private String userid;

        public String CodiceAsl
        {
            get
            {
                return codiceasl;
            }
            set
            {
                this.codiceasl = value;
            }
        }

        public String CodiceErrore
        {
            get
            {
                return codiceerrore;
            }
            set
            {
                this.codiceerrore = value;
            }
        }

        public String CodiceRegione
        {
            get
            {
                return codiceregione;
            }
            set
            {
                this.codiceregione = value;
            }
        }

        public String DescrizioneErrore
        {
            get
            {
                return descrizioneerrore;
            }
            set
            {
                this.descrizioneerrore = value;
            }
        }

        public String CodiceFiscaleMedico
        {
            get
            {
                return codicefiscalemedico;
            }
            set
            {
                this.codicefiscalemedico = value;
            }
        }

        public String UserId
        {
            get
            {
                return userid;
            }
            set
            {
                this.userid = value;
            }
        }

        public List<PazienteEsenteReddito> Assistiti
        {
            get
            {
                return assistiti;
            }
            set
            {
                this.assistiti = value;
            }
        }
    }
    /// <summary>
    /// Implementing IComparable lets List.Sort and Array.Sort order entries without a comparer.
    /// </summary>
    public class PazienteEsenteReddito : IComparable<PazienteEsenteReddito>
    {
        private String idpaziente;
        private String codiceasl;
        private String codiceesenzione;
        private String codicefiscale;
        private String codiceregione;
        private String cognome;
        /// <summary>
        /// DataA and DataDa are non-nullable, so an unset date reads as DateTime.MinValue. Nothing
        /// checks their order.
        /// </summary>
        private DateTime dataa;
        private DateTime datada;
        private String nome;

        public String IdPaziente
        {
            get
            {
                return idpaziente;
            }
            set
            {
                this.idpaziente = value;
            }
        }

        public String CodiceAsl
        {
            get
            {
                return codiceasl;
            }
            set
            {
                this.codiceasl = value;
            }
        }

        public String CodiceEsenzione
        {
            get
            {
                return codiceesenzione;
            }
            set
            {
                this.codiceesenzione = value;
            }
        }

        public String CodiceFiscale
        {
            get
            {
                return codicefiscale;
            }
            set
            {
                this.codicefiscale = value;
            }
        }

        public String CodiceRegione
        {
            get
            {
                return codiceregione;
            }
            set
            {
                this.codiceregione = value;
            }
        }

        public String Cognome
        {
            get
            {
                return cognome;
            }
            set
            {
                this.cognome = value;
            }
        }

        public DateTime DataA
        {
            get
            {
                return dataa;
            }
            set
            {
                this.dataa = value;
            }
        }

        public DateTime DataDa
        {
            get
            {
                return datada;
            }
            set
            {
                this.datada = value;
            }

        }

        public String Nome
        {
            get
            {
                return nome;
            }
            set
            {
                this.nome = value;
            }
        }

        public override string ToString()
        {
            // A null Cognome or Nome concatenates as an empty string, so Cognome "X" with no Nome
            // gives "X " with a trailing space.
            return Cognome + " " + Nome;
        }

        public int SortByNameAscending(PazienteEsenteReddito paziente)
        {
            // Uses the same comparison as CompareTo but without the null check, so a null argument
            // throws NullReferenceException.
            return this.ToString().CompareTo(paziente.ToString());
        }

        /// <summary>
        /// A null argument returns 1, so non-null entries sort after nulls. Otherwise
        /// string.CompareTo compares using the current culture. For example, Cognome "A" with Nome
        /// "B" gives "A B", which sorts before "A C", so entries with equal Cognome are ordered by
        /// Nome.
        /// </summary>
        public int CompareTo(PazienteEsenteReddito paziente)
        {
            if (paziente == null) return 1;
            else
                return this.ToString().CompareTo(paziente.ToString());
        }

    }
}
