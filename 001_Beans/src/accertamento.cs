/*
 * Holds one requested examination as a mutable record of strings, counters, nullable dates and
 * nullable flags, with links to an Esenzione and an IdMwUser. Besides the plain properties, Load
 * and SetValuey fill a fixed set of eleven fields from string key/value pairs, and ValueFromKey
 * reads the same eleven keys back as strings. The two switches must therefore be kept in step
 * whenever a key is added or renamed. Dates are written out as yyyy-MM-dd text and read back in
 * with a parse that depends on the current culture.
 */
using System;
using System.Collections.Generic;

namespace Beans
{
    public class Accertamento
    {
        /// <summary>
        /// Neither constructor sets this field, so it stays empty until the Id setter is called.
        /// </summary>
        private string _id = string.Empty;
        private string _riga_id = string.Empty;
        private string _nome = string.Empty;
        private string _cod_ese = string.Empty;
        private string _sigla_ese = string.Empty;
        private string _acc_code = string.Empty;
        private string _acc_nt_code = string.Empty;
        private string _codice_mw_fuori_norma = string.Empty;
        private string _branca_iniziale = string.Empty;
        private string _branca_finale = string.Empty;
        /// <summary>
        /// The prn constructor argument is stored here, and it is exposed as Associabilita.
        /// </summary>
        private string _prn = string.Empty; //associability
        private string _id_problema_mw = string.Empty;
        private string _codice_icd9 = string.Empty;
        private string _codice_icd9_sub = string.Empty;
        private int _quantita = 0;        
        private int _max_ciclo = 0;
        private string _ciclo_o_gruppo = string.Empty;
        private string _nota = string.Empty;
        private int _num_prestazioni = 0;
        /// <summary>
        /// The 20-argument constructor adds BrancaIniziale to this list as its first item, while
        /// the parameterless one leaves it empty. ListaBranche returns this same list object, so a
        /// caller who adds to it changes this instance.
        /// </summary>
        private List<string> _lista_branche = new List<string>();
        private string _prezzo = string.Empty;
        private string _origine_spesa = string.Empty;
        /// <summary>
        /// These three dates start as null. ValueFromKey reads a null date back as an empty string.
        /// </summary>
        private DateTime? _data_richiesta;
        private DateTime? _data_esecuzione;
        private DateTime? _data_esecuzione_presunta;
        private string _risultato = string.Empty;
        private string _valore_breve = string.Empty;
        private string _ac_um = string.Empty;
        private string _codiceEsterno = string.Empty;
        private string _codiceProblemaEsterno = string.Empty;
        /// <summary>
        /// This flag and the other nullable flags below start as null, which is a third state kept
        /// apart from false.
        /// </summary>
        private bool? _codificato;
        private DateTime? dataRegistrazione;
        private DateTime? dataAggiornamento;
        private string _valore_normale = string.Empty;
        private Esenzione _esenzione;
        private IdMwUser _idMedico;
        /// <summary>
        /// Unlike most string fields above, this field and the ones for IdAccertamentoPadre and
        /// RowidEsterno start as null rather than empty, so code that reads them must handle null.
        /// </summary>
        private string _idPaziente;
        private string _idAccertamentoPadre;
        private bool? inEvidenza;
        private bool? _stampato, _pagato;
        private string _rowidEsterno;

        

        public Accertamento()
        {
        }

        /// <summary>
        /// Each argument is copied straight into its field with no checks, so a null passed in is
        /// kept. code_ese goes to CodiceEsenzione and sigla_ese goes to SiglaEsenzione. Id, the
        /// dates, the results, the flags and the links stay at their defaults.
        /// </summary>
        public Accertamento(string riga_id, string nome, string code_ese, string sigla_ese,
                            string acc_code, string acc_nt_code, string branca_iniziale,
                            string branca_finale, string prn, string id_problema_mw, string codice_icd9, 
                            string codice_icd9_sub, int quantita, int max_ciclo, string ciclo_o_gruppo, string nota,
                            int num_prestazioni, string prezzo, string origine_spesa, string ac_um)
        {
            _riga_id = riga_id;
            _nome = nome;
            _cod_ese = code_ese;
            _sigla_ese = sigla_ese;
            _acc_code = acc_code;
            _acc_nt_code = acc_nt_code;
            _branca_iniziale = branca_iniziale;
            _branca_finale = branca_finale;
            _prn = prn;
            _id_problema_mw = id_problema_mw;
            _codice_icd9 = codice_icd9;
            _codice_icd9_sub = codice_icd9_sub;
            _quantita = quantita;
            _max_ciclo = max_ciclo;
            _ciclo_o_gruppo = ciclo_o_gruppo;
            _nota = nota;
            _num_prestazioni = num_prestazioni;
            _prezzo = prezzo;
            _origine_spesa = origine_spesa;
            _ac_um = ac_um;

            // Seeds the branch list with the starting branch. If branca_iniziale is null, the list
            // gets a null item.
            _lista_branche.Add(_branca_iniziale);
        }

        /// <summary>
        /// Pairs keys[c] with values[c] by index and applies each pair through SetValuey. values
        /// must be at least as long as keys, or an IndexOutOfRangeException is thrown once c passes
        /// its end. Extra values are ignored. If a key appears twice, the later pair wins because
        /// it overwrites the first.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {            
            for (int c = 0; c < keys.Length; c++)
            {
                this.SetValuey(keys[c], values[c]);
            }
        }

        /// <summary>
        /// Handles only eleven keys. Any other key falls through the switch and changes nothing,
        /// with no error. Most fields can be set only through their properties.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            switch (key_name)
            {
                // The key name does not match the field it writes: this key sets BrancaFinale.
                case "codice_mw_tipo_prescrizione":
                    _branca_finale = value;
                    break;
                case "nome_prescrizione":
                    _nome = value;
                    break;
                // Parses with the current culture. If parsing fails, for example on the empty
                // string ValueFromKey gives for an unset date, the date is left null.
                case "data_richiesta":

                    DateTime dt_a1;
                    _data_richiesta = DateTime.TryParse(value, out dt_a1) ? dt_a1 : (DateTime?)null;
                    break;
                case "data_esecuzione":

                    // Same parsing rule as data_richiesta: unparsable text becomes null.
                    DateTime dt_a2;
                    _data_esecuzione = DateTime.TryParse(value, out dt_a2) ? dt_a2 : (DateTime?)null;
                    break;
                case "data_esecuzione_presunta":

                    // Same parsing rule: unparsable text becomes null.
                    DateTime dt_a3;
                    _data_esecuzione_presunta = DateTime.TryParse(value, out dt_a3) ? dt_a3 : (DateTime?)null;
                    break;
                // This key writes SiglaEsenzione, not CodiceEsenzione.
                case "codice_mw_tipo_esenzione":
                    _sigla_ese = value;
                    break;
                case "codice_mw_fuori_norma":
                    _codice_mw_fuori_norma = value;
                    break;
                // This key writes CodiceAccertamentoNomenclatore.
                case "codice_nomenclatore_tariffario":
                    _acc_nt_code = value;
                    break;
                case "risultato_referto":
                     _risultato = value;
                    break;
                case "risultato_valore_breve":
                     _valore_breve = value;
                    break;
                case "ac_um":
                     _ac_um = value;
                    break;
            }
        }

        /// <summary>
        /// Reverses SetValuey for the same eleven keys, and an unknown key yields an empty string.
        /// String fields come back exactly as stored, so a field that was set to null returns null
        /// rather than empty.
        /// </summary>
        public string ValueFromKey(string key_name)
        {
            string str_data = string.Empty;

            switch (key_name)
            {
                case "codice_mw_tipo_prescrizione":
                    str_data = _branca_finale;
                    break;
                case "nome_prescrizione":
                    str_data = _nome;
                    break;
                case "data_richiesta":
                     // Only the date part is written. A round trip through SetValuey therefore
                     // drops the time of day: a value at 14:30 comes back at midnight.
                     if (_data_richiesta != null){
                         str_data = _data_richiesta.Value.ToString("yyyy-MM-dd");
                     }
                     break;
                case "data_esecuzione":
                     if (_data_esecuzione != null)
                     {
                         str_data = _data_esecuzione.Value.ToString("yyyy-MM-dd");
                     }
                    break;
                case "data_esecuzione_presunta":
                     if (_data_esecuzione_presunta != null)
                     {
                         str_data = _data_esecuzione_presunta.Value.ToString("yyyy-MM-dd");
                     }
                    break;
                // Reads SiglaEsenzione, matching the field that SetValuey writes for this key.
                case "codice_mw_tipo_esenzione":
                    str_data = _sigla_ese;
                    break;
                case "codice_mw_fuori_norma":
                    str_data = _codice_mw_fuori_norma;
                    break;
                case "codice_nomenclatore_tariffario":
                    str_data = _acc_nt_code;
                    break;
                case "risultato_referto":
                    str_data = _risultato;
                    break;
                case "risultato_valore_breve":
                    str_data = _valore_breve;
                    break;
                case "ac_um":
                    str_data = _ac_um;
                    break;
            }
            return str_data;
        }
        
        public int MaxCiclo
        {
            get { return _max_ciclo; }
            set { _max_ciclo = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string RigaId
        {
            get { return _riga_id; }
            set { _riga_id = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string CodiceEsenzione
        {
            get { return _cod_ese; }
            set { _cod_ese = value; }
        }

        public string SiglaEsenzione
        {
            get { return _sigla_ese; }
            set { _sigla_ese = value; }
        }

        public string CodiceAccertamento
        {
            get { return _acc_code; }
            set { _acc_code = value; }
        }

        public string CodiceAccertamentoNomenclatore
        {
            get { return _acc_nt_code; }
            set { _acc_nt_code = value; }
        }

        public string BrancaIniziale
        {
            get { return _branca_iniziale; }
            set { _branca_iniziale = value; }
        }

        public string BrancaFinale
        {
            get { return _branca_finale; }
            set { _branca_finale = value; }
        }

        public string Associabilita
        {
            get { return _prn; }
            set { _prn = value; }
        }

        public string IdProblema
        {
            get { return _id_problema_mw; }
            set { _id_problema_mw = value; }
        }

        public string CodiceIcd9
        {
            get { return _codice_icd9; }
            set { _codice_icd9 = value; }
        }

        public string CodiceIcd9sub
        {
            get { return _codice_icd9_sub; }
            set { _codice_icd9_sub = value; }
        }

        public int Quantita
        {
            get { return _quantita; }
            set { _quantita = value; }
        }

        public string CicloGruppo
        {
            get { return _ciclo_o_gruppo; }
            set { _ciclo_o_gruppo = value; }
        }

        public string Nota
        {
            get { return _nota; }
            set { _nota = value; }
        }

        public int NumPrestazioni
        {
            get { return _num_prestazioni; }
            set { _num_prestazioni = value; }
        }

        /// <summary>
        /// The setter replaces the whole list, including with null, and the constructor's seeded
        /// item goes with it.
        /// </summary>
        public List<string> ListaBranche
        {
            get { return _lista_branche; }
            set { _lista_branche = value; }
        }

        public string Prezzo
        {
            get { return _prezzo; }
            set { _prezzo = value; }
        }

        public string AcUm
        {
            get { return _ac_um; }
            set { _ac_um = value; }
        }

        public string OrigineSpesa
        {
            get { return _origine_spesa; }
            set { _origine_spesa = value; }
        }

        public DateTime? DataRichiesta
        {
            get { return this._data_richiesta; }
            set { this._data_richiesta = value; }
        }
        public DateTime? DataEsecuzione
        {
            get { return this._data_esecuzione; }
            set { this._data_esecuzione = value; }
        }
        public DateTime? DataEsecuzionePresunta
        {
            get { return this._data_esecuzione_presunta; }
            set { this._data_esecuzione_presunta = value; }
        }

        public string Risultato
        {
            get { return _risultato; }
            set { _risultato = value; }
        }

        public string ValoreBreve
        {
            get { return _valore_breve; }
            set { _valore_breve = value; }
        }

        public string CodiceMwRisultatoFuoriNorma
        {
            get { return _codice_mw_fuori_norma; }
            set { _codice_mw_fuori_norma = value; }
        }

        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }

        public string CodiceProblemaEsterno
        {
            get { return _codiceProblemaEsterno; }
            set { _codiceProblemaEsterno = value; }
        }

        public bool? Codificato
        {
            get { return this._codificato; }
            set { this._codificato = value; }
        }

        public DateTime? DataRegistrazione
        {
            get { return dataRegistrazione; }
            set { dataRegistrazione = value; }
        }

        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }

        /// <summary>
        /// A linked object, not copied. It starts as null and no method in this class sets it.
        /// </summary>
        public Esenzione EsenzioneApplicata
        {
            get { return this._esenzione; }
            set { this._esenzione = value; }
        }

        public string IdAccertamentoPadre
        {
            get { return this._idAccertamentoPadre; }
            set { this._idAccertamentoPadre = value; }
        }

        public IdMwUser IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
        }

        public string IdPaziente
        {
            get { return _idPaziente; }
            set { _idPaziente = value; }
        }

        public bool? InEvidenza
        {
            get { return inEvidenza; }
            set { inEvidenza = value; }
        }

        public bool? Stampato
        {
            get { return _stampato; }
            set { _stampato = value; }
        }

        public bool? Pagato
        {
            get { return _pagato; }
            set { _pagato = value; }
        }

        public string RowidEsterno
        {
            get { return _rowidEsterno; }
            set { _rowidEsterno = value; }
        }

        public string ValoreNormale
        {
            get { return _valore_normale; }
            set { _valore_normale = value; }
        }
    }
}
