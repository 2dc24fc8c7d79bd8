/*
 * Wraps one automation-server connection. Connetti initialises it, logs in and copies the user's
 * attributes into a User that later callers read through the User property. Option reads and
 * writes pass the option kind as its enum name. Queries return raw text that ExecuteSelectLarge
 * splits into rows and GetDataTableFromListofString turns into a table of string columns. Project
 * lookups open their own short-lived project catalogue for each call, and LoginManager reaches the
 * underlying server through the internal Millepat property for its licence query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Beans;
using Beans.Notifiche;
using DAO.MillePat;
using DAO.ProjectsManager;
using Elvetia.Queue.Consumer;
using Elvetia.Sylenor.Contract;

namespace DAO.Sylenor
{
    /// <summary>
    /// The host connection: queries and options through the host's automation server (Millepat),
    /// projects through its project catalogue (GestoreProgetti).
    /// </summary>
    public class Sylenor : ISylenor
    {
        /// <summary>
        /// Rows in a query result are separated by CR LF. ExecuteSelectLarge also drops a single
        /// trailing one so that the last row is not followed by an empty entry.
        /// </summary>
        private const string ROW_SEPARATOR = "\r\n";

        /// <summary>
        /// One server instance serves the object's whole life. Init, the login, option access and
        /// queries all go through it, so every Connetti call initialises this same instance again.
        /// </summary>
        private readonly Millepat millepat = new Millepat();
        /// <summary>
        /// Null until the first Connetti succeeds. It is replaced only after the host has accepted
        /// the login, so a refused login leaves the previous user in place.
        /// </summary>
        private User user;

        /// <summary>
        /// Internal so that LoginManager.ControlloLicenza can cast its ISylenor to this class and
        /// send the licence query through the same connected server. Any other ISylenor gives it no
        /// server, and the check then answers false.
        /// </summary>
        internal Millepat Millepat
        {
            get { return millepat; }
        }

        /// <summary>
        /// LoginManager.bAccept reads this right after Connetti returns to build its ACNUser.
        /// Before any successful connection it returns null.
        /// </summary>
        public IUser User
        {
            get { return user; }
        }

        /// <summary>
        /// Connects to the host and reads the connected user's attributes; a refusal throws with
        /// the host's message.
        /// </summary>
        public void Connetti(String swChiamante, String idApplicazione, String username, String password)
        {
            // Init comes first because both the login and the attribute reads need an initialised
            // server. When it reports false, the method throws before any login is tried, and
            // LoginManager shows the exception's message.
            if (!millepat.Init(swChiamante, idApplicazione, false))
                throw new Exception("Sylenor non risulta installato.");
            // The remaining steps run only if this call returns, so IsLogged is set and the user
            // replaced only after a successful login.
            millepat.Connetti(username, password);
            millepat.IsLogged = true;

            // A fresh User is made for each connection, so no value from an earlier login
            // survives. Each attribute is read by its host name, one call each.
            user = new User();
            user.Username = username;
            user.Password = password;
            user.IdMw = new IdMwUser(millepat.UtenteLeggiAttributo("userid"));
            user.Nome = millepat.UtenteLeggiAttributo("nomeuser");
            user.Cognome = millepat.UtenteLeggiAttributo("cognomeuser");
            user.CodiceFiscale = millepat.UtenteLeggiAttributo("codice_fiscale");
            user.CodiceRegione = millepat.UtenteLeggiAttributo("codice_regione");
            user.CodiceAsl = millepat.UtenteLeggiAttributo("codice_asl");
            user.CodiceRegionale = millepat.UtenteLeggiAttributo("codice_regionale");
            user.Email = millepat.UtenteLeggiAttributo("email");
            user.Tipo = Beans.Utils.StringToTipoUtente(millepat.UtenteLeggiAttributo("tipo"));
        }

        /// <summary>
        /// Only closes the server session; the User property keeps returning the last connected
        /// user afterwards.
        /// </summary>
        public void Disconnetti()
        {
            millepat.Disconnetti();
        }

        /// <summary>
        /// The kind is passed as its enum member name, so TipoOpzione.Paziente is sent as the text
        /// Paziente. LoginManager reads its certificate counters this way and parses the answer
        /// with int.TryParse, so an empty or non-numeric value gives 0.
        /// </summary>
        public string GetOpzione(TipoOpzione tipo, string nome)
        {
            return millepat.GetOpzione(tipo.ToString(), nome);
        }

        /// <summary>
        /// Values are stored as text. For example, LoginManager.UpdateIllnessCertificateCount
        /// writes a count of 7 as the text 7, and GetOpzione reads it back at the next login.
        /// </summary>
        public void SetOpzione(TipoOpzione tipo, string nome, string valore)
        {
            millepat.SetOpzione(tipo.ToString(), nome, valore);
        }

        /// <summary>
        /// Each project call opens its own GestoreProgetti, and the using block disposes of it
        /// whether the call returns or throws. The result is taken from the call before disposal.
        /// </summary>
        public List<string> GetListaProgetti(String codicefiscale)
        {
            using (GestoreProgetti gestore = new GestoreProgetti())
                return gestore.GetListaProgetti(string.Empty, codicefiscale);
        }

        /// <summary>
        /// Passes the given string through unchanged as the second argument; this method does no
        /// splitting or checking of it.
        /// </summary>
        public List<string> GetListaProgettiAttivi(String elencoCodiciFiscali)
        {
            using (GestoreProgetti gestore = new GestoreProgetti())
                return gestore.GetListaProgettiAttivi(string.Empty, elencoCodiciFiscali);
        }

        /// <summary>
        /// Follows the same open-and-dispose pattern to read one attribute of one named project.
        /// </summary>
        public string GetInfoProgettoWrap(String nomeprogetto, String nomeattributo)
        {
            using (GestoreProgetti gestore = new GestoreProgetti())
                return gestore.GetInfoProgettoWrap(nomeprogetto, nomeattributo);
        }

        /// <summary>
        /// Runs the query on the host; one string a row, in the host's text format.
        /// </summary>
        public List<string> ExecuteSelectLarge(string Query)
        {
            // The whole result arrives from the server as a single string.
            string result = millepat.sql_dump_large_string(string.Empty, Query);
            // Only one trailing CR LF is removed: r1 CR LF r2 CR LF becomes r1 CR LF r2 and then
            // the list r1, r2. Without this step the split would add an empty last row.
            if (result.EndsWith(ROW_SEPARATOR))
                result = result.Substring(0, result.Length - ROW_SEPARATOR.Length);
            // Splitting an empty string would give one empty entry, which
            // GetDataTableFromListofString would turn into a row with every column null. An empty
            // result returns no rows instead.
            if (result.Length == 0)
                return new List<string>();
            // StringSplitOptions.None keeps empty lines between rows, so each one becomes an entry
            // and later a row with every column null.
            return new List<string>(result.Split(new string[] { ROW_SEPARATOR }, StringSplitOptions.None));
        }

        /// <summary>
        /// Reads rows of the host's text format (fields in double quotes, a doubled quote inside,
        /// separated by commas, NULL as an empty unquoted field) into string columns named Campi.
        /// </summary>
        public DataTable GetDataTableFromListofString(List<String> resArray, string[] Campi)
        {
            // Columns are created in Campi order and are all typed as string. A field's position
            // in the row picks its column, so the query's field order must match Campi.
            DataTable table = new DataTable();
            foreach (string campo in Campi)
                table.Columns.Add(campo, typeof(string));

            // Each text row gives one DataRow. A row with fewer fields than Campi leaves the
            // remaining columns DBNull, and one with more fails when colonna passes the last
            // column.
            foreach (string riga in resArray)
            {
                // NewRow sets every column to DBNull until a field is assigned, which is what
                // leaves missing trailing fields null.
                DataRow row = table.NewRow();
                int colonna = 0;
                int i = 0;
                // The loop runs while i <= riga.Length, one past the last character, so a field
                // after a final comma is still read: "a", gives a and then a null. An empty line
                // gives a single null field.
                while (i <= riga.Length)
                {
                    // A position that is not an opening quote, such as a comma right after another
                    // comma or the end of the line, yields DBNull for that field.
                    object valore = DBNull.Value;
                    // Quoted field: i starts on the opening quote, and the for loop begins one
                    // position past it.
                    if (i < riga.Length && riga[i] == '"')
                    {
                        StringBuilder testo = new StringBuilder();
                        for (i++; i < riga.Length; i++)
                        {
                            // A quote ends the field unless another quote follows it. At the last
                            // character a quote always ends the field, and the bounds check keeps
                            // riga[i + 1] from reading past the end.
                            if (riga[i] == '"' && (i + 1 >= riga.Length || riga[i + 1] != '"'))
                                break;
                            // For a doubled quote, the first one is skipped and the second
                            // appended, so b""c yields b"c.
                            if (riga[i] == '"')
                                i++;
                            testo.Append(riga[i]);
                        }
                        // If the line ends without a closing quote, the collected text is still
                        // kept as the field.
                        valore = testo.ToString();
                        // Moves past the closing quote so that the i++ below can step over the
                        // comma.
                        i++;
                    }
                    // Worked through for the row "a",,"b""c" with three columns: column 0 gets a;
                    // column 1 gets DBNull because position 4 is the second comma; column 2 gets
                    // b"c. The index i ends at 12, past the length of 11.
                    row[colonna++] = valore;
                    // Steps over the separating comma, or past the end of the line to stop the
                    // loop.
                    i++;
                }
                table.Rows.Add(row);
            }
            // Rows come out in the same order as resArray.
            return table;
        }

        #region Members nothing in the project calls
        public string UltimoUtente => throw new NotImplementedException();
        public string Url { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ConnectedMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool MillenetActive { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Dictionary<string, QueueParameter> Dparameters { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public void Connetti(String swChiamante, String idApplicazione, IUser user, DBConnectionParams backEnd) => throw new NotImplementedException();
        public void SelectSingle(string idPaziente) => throw new NotImplementedException();
        public string LeggiAttributo(string attributo) => throw new NotImplementedException();
        public DataTable LeggiDataTable(string dataset, string filtro, string[] arrayAttributi) => throw new NotImplementedException();
        public String CreaPaziente(string user_id, Paziente paziente) => throw new NotImplementedException();
        public void AggiuntiUtenteinUt_Story(String user_id, String nome_utente) => throw new NotImplementedException();
        public List<Paziente> GetListaPazienti(string cognome, string nome, int maxRows) => throw new NotImplementedException();
        public List<Paziente> GetListaPazienti(string cognome, string nome, Boolean includiRevocati, Boolean includiDeceduti, int maxRows) => throw new NotImplementedException();
        public List<Paziente> GetListaPazientiPropri(string cognome, string nome, int maxRows, IdMwUser userIdMw) => throw new NotImplementedException();
        public Paziente GetPaziente(string id) => throw new NotImplementedException();
        public string RiprescriviTerapia(string descrizione, string minsan, string idprescrizione, string idPaziente, int qta) => throw new NotImplementedException();
        public PazienteMW GetPazienteExtended(string id) => throw new NotImplementedException();
        public User GetProfessionista(IdMwUser idMw) => throw new NotImplementedException();
        public User GetProfessionistaByCf(String cfProfessionista) => throw new NotImplementedException();
        public Beans.IdMwUser GetIdMwProfessionistaByCodiceFiscale(string cfProfessionista) => throw new NotImplementedException();
        public string GetIdTitolareFromIdPaziente(string idPaziente) => throw new NotImplementedException();
        public String RefreshOpzioni() => throw new NotImplementedException();
        public List<Nosologico> GetNosologici(string filtro) => throw new NotImplementedException();
        public List<SOVP> GetSOVP(string IdPaziente, string codiceProblema, string idMedico) => throw new NotImplementedException();
        public List<Nosologico> GetProblemiPaziente(string IdPaziente) => throw new NotImplementedException();
        public List<PianoTerapeutico> GetPianiTerapeutici(string IdPaziente) => throw new NotImplementedException();
        public string GetOpzionePerAssociante(string codiceFiscaleUtente, string nome) => throw new NotImplementedException();
        public string GetNomeOpzioneEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione) => throw new NotImplementedException();
        public string GetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione, TipoOpzione tipo) => throw new NotImplementedException();
        public bool SetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione, TipoOpzione tipo, string valore) => throw new NotImplementedException();
        public void InserisciIupNre(string idPaziente, string idImpegnativa, string iup, string nre) => throw new NotImplementedException();
        public List<Comune> GetComuni(string nome) => throw new NotImplementedException();
        public List<User> GetListaUtenti() => throw new NotImplementedException();
        public List<Figura> GetListaFigure() => throw new NotImplementedException();
        public Paziente GetUltimoPazienteSelezionato() => throw new NotImplementedException();
        public String GetIdMacchinaDaCambiatoPaziente() => throw new NotImplementedException();
        public Paziente GetUltimoPazienteSelezionatoLight() => throw new NotImplementedException();
        public ITransCod GetTransCod(String TranscodFile) => throw new NotImplementedException();
        public void SalvaEsenzione(Esenzione currEse) => throw new NotImplementedException();
        public string GetIdPazienteByCodiceFiscale(string CodiceFiscale) => throw new NotImplementedException();
        public string GetNominativoPazienteByCodiceFiscale(string CodiceFiscale) => throw new NotImplementedException();
        public string GetCommentoImpegnativaById(string idPaziente, string IdRicetta) => throw new NotImplementedException();
        public void SalvaCommentoImpegnativaById(string idPaziente, string IdRicetta, string commento) => throw new NotImplementedException();
        public void SalvaCommentoImpegnativa(string IdPaziente, string IdImpegnativa, string commento) => throw new NotImplementedException();
        public void DisattivaPPIP(string IdPaziente, string IdIprestazione, string commento) => throw new NotImplementedException();
        public void InserisciCertificatoConAllegato(string IdPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string CodiceDiagnosi) => throw new NotImplementedException();
        public List<Visita> GetListaVisite(DateTime DataDa, DateTime DataA) => throw new NotImplementedException();
        public List<Ricovero> GetListaRicoveri(DateTime DataDa, DateTime DataA) => throw new NotImplementedException();
        public List<Visita> GetListaPPIPAdiADp(DateTime DataDa, DateTime DataA) => throw new NotImplementedException();
        public List<Visita> GetListaVisite(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw) => throw new NotImplementedException();
        public List<Ricovero> GetListaRicoveri(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw) => throw new NotImplementedException();
        public List<Visita> GetListaPPIPAdiADp(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw) => throw new NotImplementedException();
        public List<Visita> GetListaPPIPAdiADpAttive(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw, int extract_opt) => throw new NotImplementedException();
        public List<Esenzione> GetListaEsenzioni(String p) => throw new NotImplementedException();
        public List<Problema> GetListaProblemi(string IdPaziente, Boolean soloEvidenze) => throw new NotImplementedException();
        public List<Allergia> GetListaAllergie(string IdPaziente, Boolean soloEvidenze) => throw new NotImplementedException();
        public List<Vaccino> GetListaVaccinazioni(string IdPaziente) => throw new NotImplementedException();
        public List<Vaccino> GetListaVaccinazioni(string IdPaziente, Boolean Eseguite) => throw new NotImplementedException();
        public List<MisurePressione> GetListaRilevamentiPressione(string IdPaziente) => throw new NotImplementedException();
        public List<BMI> GetListaBMI(string IdPaziente) => throw new NotImplementedException();
        public List<Peso> GetListaRilevazioniPeso(string IdPaziente) => throw new NotImplementedException();
        public List<Altezza> GetListaRilevazioniAltezza(string IdPaziente) => throw new NotImplementedException();
        public List<Glicemia> GetListaRilevamentiGlicemia(string IdPaziente) => throw new NotImplementedException();
        public List<cart_immagini> GetCartImmagini(Beans.IdMwUser user_id) => throw new NotImplementedException();
        public bool UpdateCartImmagini(cart_immagini img) => throw new NotImplementedException();
        public Boolean ExecuteCommand(string Query) => throw new NotImplementedException();
        public List<string> ExecuteSelect(string Query) => throw new NotImplementedException();
        public string GetIstatFromDenominazione(string denominazione) => throw new NotImplementedException();
        public List<Impegnativa> GetImpegnative(DateTime DataInizio, DateTime DataFine, Boolean SoloPrescrScan) => throw new NotImplementedException();
        public List<Impegnativa> GetImpegnative(String IdPaziente, String IdImpegnativa) => throw new NotImplementedException();
        public string GetIdPrivatoMedTrackPaziente(String p, String idAssistito) => throw new NotImplementedException();
        public void GeneraXmlImpegnativa(String IdPaziente, String IdImpegnativa, String filexml) => throw new NotImplementedException();
        public string DecodificaCatastaleDaComune(string p) => throw new NotImplementedException();
        public bool EsisteImpegnativa(string IdPaziente, string IdRicetta) => throw new NotImplementedException();
        public List<Terapia> GetTerapiePaziente(string IdPaziente, Boolean SoloContinuativi) => throw new NotImplementedException();
        public List<Terapia> GetTerapiePaziente(string IdPaziente, Boolean SoloContinuativi, Boolean SoloOdierni) => throw new NotImplementedException();
        public List<Accertamento> GetAccertamentiPaziente(string IdPaziente, Boolean SoloOdierni, Boolean escludi_acc_figli, String codice_accertamento) => throw new NotImplementedException();
        public Paziente GetPazientePerFlussi(string id) => throw new NotImplementedException();
        public string GetDettaglioFarmaco(DettaglioFarmaco tipo_dettaglio, String minsan) => throw new NotImplementedException();
        public string GetGruppoFarmacoSostituibile(string minsan) => throw new NotImplementedException();
        public string GeneraXmlString(string tipoXml, String IdPaziente, String filtro) => throw new NotImplementedException();
        public string GeneraXmlImpegnativaString(string IdPaziente, string IdImpegnativa) => throw new NotImplementedException();
        public string GeneraXmlAnagraficaString(string IdPaziente) => throw new NotImplementedException();
        public string GeneraPublImpegnativaString(string idPaziente, string idImpegnativa) => throw new NotImplementedException();
        public string GeneraPublImpegnativaStringLight(String idPaziente, String idImpegnativa, string userid_medico_inviante_per_intestazione) => throw new NotImplementedException();
        public string GetExtendedImpegnativa(String scodice, String srowid, String tipo_ext) => throw new NotImplementedException();
        public bool IsRrsSyncInProgress() => throw new NotImplementedException();
        public List<Impegnativa> GetImpegnativeByPrescriptorId(DateTime DataInizio, DateTime DataFine, bool CommentoNonNullo) => throw new NotImplementedException();
        public Impegnativa GetImpegnativaFromIdImp(string IdPrescrizione) => throw new NotImplementedException();
        public string GetIdImpegnativaFromCommento(string Commento) => throw new NotImplementedException();
        public string GetIdPazienteByCodiceFiscaleAndTitolare(string CodiceFiscale, IdMwUser IdTitolare) => throw new NotImplementedException();
        public List<User> GetListaAssocianti(IdMwUser id) => throw new NotImplementedException();
        public string SetExtendedImpegnativa(string scodice, string srowid, string tipo_ext, string valore) => throw new NotImplementedException();
        public void AbortImpegnativa(String codicePaziente, String rowidImpegnativa) => throw new NotImplementedException();
        public User GetIntestatarioCertificatoByUserAndTitolare(User user, User titolare) => throw new NotImplementedException();
        public void InserisciAvviso(string IdPaziente, string Avviso) => throw new NotImplementedException();
        public bool EsisteBarCodeInDB(string BarCode) => throw new NotImplementedException();
        public int SetCurrentPatient(string idPaziente) => throw new NotImplementedException();
        public int ProcessaFileDaGestoreRicezione() => throw new NotImplementedException();
        public List<PazienteIdentificaPazientiResponse> IdentificaPazienti(List<PazienteIdentificaPazientiRequest> request) => throw new NotImplementedException();
        public string ElencoCodiciPazienti() => throw new NotImplementedException();
        public List<PazienteAggiungiPazientiResponse> AggiungiPazienti(List<PazienteAggiungiPazientiRequest> request) => throw new NotImplementedException();
        public void AzzeraRegistroAutorizzazioni() => throw new NotImplementedException();
        public string GetMillexmlListaElementi(string integrazione, string tag) => throw new NotImplementedException();
        public string ScriviPazienti(string xmlrequest) => throw new NotImplementedException();
        public string IdentificaPaziente(List<PazienteIdentificaPazientiRequest> request) => throw new NotImplementedException();
        public string GetListaPazientiConEsenzioniAttive(String user_id, String listaEsenzioni) => throw new NotImplementedException();
        public string CaricaListaPazienti(string xmlrequest) => throw new NotImplementedException();
        public List<Paziente> GetListaPazientiConAccertamento(String user_id, String ac_code, String paziente_id) => throw new NotImplementedException();
        public List<Esenzione> GetListaEsenzioniSuPazientiPerUtente(String user_id) => throw new NotImplementedException();
        public bool InserisciAvvisoSuiPazienti(List<String> idPazienti, String messaggio) => throw new NotImplementedException();
        public bool DisattivaEsenzioni(String user_id, List<Esenzione> listaEsenzioni) => throw new NotImplementedException();
        public string GetInfoEssenziali(String idPaziente) => throw new NotImplementedException();
        public List<String> GetListaCodiciFiscaliPazientiDaNonModificarePerUtente(String user_id) => throw new NotImplementedException();
        public void AggiornaRao(String IdPaziente, String IdIprestazione, String rao) => throw new NotImplementedException();
        public void AggiornaAccertamentoValore(String IdPaziente, String IdIprestazione, String valore, String evidenza) => throw new NotImplementedException();
        public void AggiornaAccertamentoItem(String IdPaziente, String IdIprestazione, String alias, String valore_alias) => throw new NotImplementedException();
        public string GetIdImpegnativaFromIdAccertamento(String id_accert) => throw new NotImplementedException();
        public string GetAccMemFromAccertamento(string codice, string rowid) => throw new NotImplementedException();
        public string AggiungiAccertamento(String codice_prestazione, string codice_problema) => throw new NotImplementedException();
        public List<Accertamento> GetAccertamentiPaziente(string IdPaziente, Boolean SoloOdierni, Boolean escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? data_filtro) => throw new NotImplementedException();
        public string DecodificaComuneDaCatastale(string CodiceCatastale) => throw new NotImplementedException();
        public string DecodificaCatastaleDaIstat(string CodiceIstat) => throw new NotImplementedException();
        public string AggiungiFarmaco(string idPaziente, Terapia ter, DateTime? dataFine) => throw new NotImplementedException();
        public string FixContinuativi(String minsan, string idPaziente, string idMedico) => throw new NotImplementedException();
        public bool SetFarmacoStampato(string rowid, bool setStampato) => throw new NotImplementedException();
        public string AggiungiPressione(string idPaziente, MisurePressione press) => throw new NotImplementedException();
        public void AggiungiAllegato(string idPaziente, string filename, string nota) => throw new NotImplementedException();
        public string idPazienteFromCambiatoPaziente() => throw new NotImplementedException();
        #endregion
    }
}
