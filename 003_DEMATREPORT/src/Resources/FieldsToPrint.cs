using System;
using System.Collections.Generic;

namespace DEMAT_REPORT.Resources
{
    /// <summary>
    /// Campi dei file csv e pdf che devono essere stampati nelle stampe
    /// </summary>
    public class FieldsToPrint
    {
        // Valori campi per stampa
        private string _startupPath;
        /// <summary>
        /// The CSV writers create or truncate this path. The PDF printers save to it and then open
        /// it with the associated program.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Both dates are only formatted as two-digit day, two-digit month and four-digit year,
        /// dash separated. Neither is checked against the other, and an unset one prints
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _dataDa;
        private DateTime _dataA;
        private string _messageTipoDemat;
        private string _nomeEstrazione;
        private string _nDemat;
        /// <summary>
        /// Counts are kept as text. Printers skip a section only when the text is exactly "0", so
        /// null, empty or "00" still print it.
        /// </summary>
        private List<ImpegnativaDemat> _impegnativeDemat;
        /// <summary>
        /// List fields start as null. Every printer except WriteCampo enumerates them directly, so
        /// each list a chosen report reads must be assigned, even if empty.
        /// </summary>
        private string _nNonDPC;
        private List<ImpegnativaDemat> _impegnativeRosseNonDpc;
        private string _TestoNonDpc;
        private string _nDPC;
        private List<ImpegnativaDemat> _impegnativeDpc;
        private string _testoDPC;
        private string _testoPercentuale;
        /// <summary>
        /// Printed as-is after the "non dematerializzabili" label; the printers add no formatting.
        /// </summary>
        private string _percentuale;
        private string _cognome;
        private string _nome;
        private string _codiceFiscale;
        private List<ImpegnativaDemat> _impegnativeNonSSN ;

        private string _nRosse;
        private List<ImpegnativaDemat> _impegnativeRosse;

        // Tipo di generazione estrazione selezionata, da utente, da utente suoi, sui suoi
        private TipoEstrazione tipoEstrazioneDaDb;
        // Tipo di dematerializzazione selezionata.
        private TipoDematerializzazione tipoDematerializzazioneSelezionata;

        /// <summary>
        /// Tipo di generazione del documento da db.
        /// </summary>
        public TipoEstrazione TipoEstrazioneDaDb
        {
            get { return tipoEstrazioneDaDb; }
            set { tipoEstrazioneDaDb = value; }
        }

        /// <summary>
        /// Tipo della dematerializzazione selezionata/da generare.
        /// </summary>
        public TipoDematerializzazione TipoDematerializzazioneSelezionata
        {
            get { return tipoDematerializzazioneSelezionata; }
            set { tipoDematerializzazioneSelezionata = value; }
        }

        /// <summary>
        /// Percorso di esecuzione dell'applicazione
        /// </summary>
        public string startupPath
        {
            get
            {
                return _startupPath;
            }
            set
            {
                _startupPath = value;
            }
        }

        /// <summary>
        /// Data di inizio del periodo di estrazione
        /// </summary>
        public DateTime dataDa
        {
            get
            {
                return _dataDa;
            }
            set
            {
                _dataDa = value;
            }
        }

        /// <summary>
        /// Fine del periodo di estrazione
        /// </summary>
        public DateTime dataA
        {
            get
            {
                return _dataA;
            }
            set
            {
                _dataA = value;
            }
        }

        /// <summary>
        /// Tipo di dematerializzazione
        /// </summary>
        public string TipoDematerializzazione
        {
            get
            {
                return _messageTipoDemat;
            }
            set
            {
                _messageTipoDemat = value;
            }
        }
        /// <summary>
        /// Totale di ricette dematerializzate nel periodo
        /// </summary>
        public string TotaleDematerializzate
        {
            get
            {
                return _nDemat;
            }
            set
            {
                _nDemat = value;
            }
        }
        /// <summary>
        /// Totale di ricette rosse nel periodo
        /// </summary>
        public string TotaleRosse
        {
            get
            {
                return _nRosse;
            }
            set
            {
                _nRosse = value;
            }
        }

        /// <summary>
        /// Totale di rosse Dpc dematerializzate in periodo
        /// </summary>
        public string TotaleDPC
        {
            get
            {
                return _nDPC;
            }
            set
            {
                _nDPC = value;
            }
        }

        /// <summary>
        /// Totale rosse non Dpc dematerializzate nel periodo
        /// </summary>
        public string TotaleNonDPC
        {
            get
            {
                return _nNonDPC;
            }
            set
            {
                _nNonDPC = value;
            }
        }

        /// <summary>
        /// Percentuale di ricette rosse non Dematerializzabili nel periodo in argomento
        /// </summary>
        public string percentuale
        {
            get
            {
                return _percentuale;
            }
            set
            {
                _percentuale = value;
            }
        }

        /// <summary>
        /// Nome del file generato
        /// </summary>
        public string fileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        /// <summary>
        /// Lista delle impegnative dematerializzate
        /// </summary>
        public List<ImpegnativaDemat> impegnativeDemat
        {
            set
            {
                _impegnativeDemat = value;
            }
            get
            {
                return _impegnativeDemat;
            }
        }

        /// <summary>
        /// Lista di impegnative rosse non Dpc
        /// </summary>
        public List<ImpegnativaDemat> impegnativeRosseNonDpc
        {
            get
            {
                return _impegnativeRosseNonDpc;
            }
            set
            {
                _impegnativeRosseNonDpc = value;
            }
        }

        /// <summary>
        /// Lista di impegnative dematerializzate Dpc
        /// </summary>
        public List<ImpegnativaDemat> impegnativeDpc
        {
            set
            {
                _impegnativeDpc = value;
            }
            get
            {
                return _impegnativeDpc;
            }
        }

        /// <summary>
        /// Testo di dpc dematerializzate
        /// </summary>
        public string testoDPC
        {
            get
            {
                return _testoDPC;
            }
            set
            {
                _testoDPC = value;
            }
        }

        /// <summary>
        /// Testo di rosse non dematerializzate
        /// </summary>
        public string TestoNonDpc
        {
            get
            {
                return _TestoNonDpc;
            }
            set
            {
                _TestoNonDpc = value;
            }
        }

        /// <summary>
        /// Testo di ricette rosse non dematerializzabili nel periodo di estrazione
        /// </summary>
        public string testoPercentuale
        {
            get
            {
                return _testoPercentuale;
            }
            set
            {
                _testoPercentuale = value;
            }
        }

        // Paziente Cognome
        public string Cognome
        {
            get
            {
                return _cognome;
            }
            set
            {
                _cognome = value;
            }
        }

        // Paziente Nome
        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        // Paziente CF
        public string CodiceFiscale
        {
            get
            {
                return _codiceFiscale;
            }
            set
            {
                _codiceFiscale = value;
            }
        }


        /// <summary>
        /// Nome estrazione = opzione rapida impostata, non è un parametro di estrazione
        /// </summary>
        public string NomeEstrazione
        {
            set
            {
                _nomeEstrazione = value;
            }
            get
            {
                return _nomeEstrazione;
            }
        }
        /// <summary>
        /// Impegnative di uha tipologia non Ssn
        /// </summary>
        public List<ImpegnativaDemat> ImpegnativeNonSSN
        {
            get
            {
                return _impegnativeNonSSN;
            }
            set
            {
                _impegnativeNonSSN = value;
            }
        }
        /// <summary>
        /// Impegnative rosse tutte dematerializzate e non
        /// </summary>
        public List<ImpegnativaDemat> ImpegnativeRosse
        {
            get
            {
                return _impegnativeRosse;
            }
            set
            {
                _impegnativeRosse = value;
            }
        }

    }
}
