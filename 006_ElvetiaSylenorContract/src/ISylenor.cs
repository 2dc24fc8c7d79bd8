using System;
using System.Collections.Generic;
using System.Data;
using Beans;
using Elvetia.Queue.Consumer;
using Utility;
using Beans.Notifiche;

using Elvetia.Sylenor.Contract;
using System.Collections.Generic;
using System.Data;
using Beans;

namespace Elvetia.Sylenor.Contract
{
    /// <summary>
    /// Contract for the clinical records back end; all members act on one connection, so Connetti
    /// must succeed before any query and Disconnetti ends it.
    /// </summary>
    public interface ISylenor
    {
        /// <summary>
        /// Credential overload; the other overload takes an already built user and explicit
        /// database parameters instead of a username and password.
        /// </summary>
        void Connetti(String swChiamante, String idApplicazione, String username, String password);

        void Connetti(String swChiamante, String idApplicazione, IUser user, DBConnectionParams backEnd);

        /// <summary>
        /// After this call User and any query on the session have no live connection to work on.
        /// </summary>
        void Disconnetti();

        IUser User { get; }

        string UltimoUtente { get; }

        string Url { get; set; }

        bool ConnectedMode { get; set; }

        bool MillenetActive { get; set; }

        /// <summary>
        /// Queue parameters keyed by name; setting replaces the whole dictionary rather than
        /// merging entries.
        /// </summary>
        Dictionary<string, QueueParameter> Dparameters
        {
            get;
            set;
        }

        /// <summary>
        /// Selects the patient that later LeggiAttributo and LeggiDataTable calls read from, so it
        /// must run first.
        /// </summary>
        void SelectSingle(string idPaziente);

        string LeggiAttributo(string attributo);

        /// <summary>
        /// Reads a dataset filtered by filtro and returns only the columns named in arrayAttributi.
        /// </summary>
        DataTable LeggiDataTable(string dataset, string filtro, string[] arrayAttributi);

        String CreaPaziente(string user_id, Paziente paziente);

        /// <summary>
        /// Inserisce in lu la tbl_ut_story mano a mano che le righe sono create, così
        /// il nome del professionista in Rpt_Clinica risulta corretto.
        /// </summary>
        /// <param name="user_id">id del professionista (tessera san.)</param>
        void AggiuntiUtenteinUt_Story(String user_id, String nome_utente);

        /// <summary>
        /// Overload without the revoked and deceased flags; maxRows caps the number of rows
        /// returned.
        /// </summary>
        List<Paziente> GetListaPazienti(string cognome, string nome, int maxRows);

        /// <summary>
        /// Devo conoscere se visualizzare anche quelli revocati o deceduti
        /// Inserisco due parametri in più booleani: includiRevocati e includiDeceduti
        /// Chiamata sempre per ViPe 
        /// </summary>
        /// <param name="cognome"></param>
        /// <param name="nome"></param>
        /// <param name="maxRows"></param>
        /// <param name="includiRevocati"></param>
        /// <param name="includiDeceduti"></param>
        /// <returns></returns>
        List<Paziente> GetListaPazienti(string cognome, string nome, Boolean includiRevocati, Boolean includiDeceduti, int maxRows);

        /// <summary>
        /// Restricts the search to patients belonging to the given user.
        /// </summary>
        List<Paziente> GetListaPazientiPropri(string cognome, string nome, int maxRows, IdMwUser userIdMw);

        Paziente GetPaziente(string id);

        /// <summary>
        /// Re-prescribes an existing therapy identified by idprescrizione for the patient, with qta
        /// as quantity.
        /// </summary>
        string RiprescriviTerapia(string descrizione, string minsan, string idprescrizione,
                                                            string idPaziente, int qta);

        /// <summary>
        /// Returns the extended patient type rather than the plain Paziente.
        /// </summary>
        PazienteMW GetPazienteExtended(string id);

        User GetProfessionista(IdMwUser idMw);

        User GetProfessionistaByCf(String cfProfessionista);

        /// <summary>
        /// Maps a professional's fiscal code to the internal user id used by the IdMwUser
        /// overloads.
        /// </summary>
        Beans.IdMwUser  GetIdMwProfessionistaByCodiceFiscale(string cfProfessionista);

        /// <summary>
        /// Ritorna l'id_titolare dell'assistito
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        string GetIdTitolareFromIdPaziente(string idPaziente);

        /// <summary>
        /// Reloads the options so that later GetOpzione calls see current values.
        /// </summary>
        String RefreshOpzioni();

        List<Nosologico> GetNosologici(string filtro);

        /// <summary>
        /// Filters by patient, problem code and doctor together.
        /// </summary>
        List<SOVP> GetSOVP(string IdPaziente, string codiceProblema, string idMedico);

        List<Nosologico> GetProblemiPaziente(string IdPaziente);

        List<PianoTerapeutico> GetPianiTerapeutici(string IdPaziente);

        /// <summary>
        /// Restituisce l'opzione "Generica"
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="nome"></param>
        /// <returns></returns>
        string GetOpzione(TipoOpzione tipo, string nome);

        /// <summary>
        /// Restituisce l'opzione per l'Associante corrente in base al CF del Professionita'
        /// Se non disponibile GetOpzione ... ovvero quella "Generica"
        /// </summary>
        /// <param name="codiceFiscaleUtente"></param>
        /// <param name="nome"></param>
        /// <returns></returns>
        string GetOpzionePerAssociante(string codiceFiscaleUtente, string nome);

        /// <summary>
        /// Restituisce il nome eventualmente preceduto da codiceFiscale_
        /// tipo Opzione e DP restano invariati
        /// </summary>
        /// <param name="professionista"></param>
        /// <param name="nome_opzione"></param>
        /// <returns></returns>
        string GetNomeOpzioneEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione);
       
        /// <summary>
        /// Restituisce l'opzione con nome eventualmente preceduto da codiceFiscale_
        /// </summary>
        /// <param name="professionista"></param>
        /// <param name="nome_opzione"></param>
        /// <param name="tipo"></param>
        /// <returns></returns>
        string GetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione , TipoOpzione tipo);

        /// <summary>
        ///  Setta il valore Generico o preceduto da codiceFiscale_
        /// </summary>
        /// <param name="professionista"></param>
        /// <param name="nome_opzione"></param>
        /// <param name="tipo"></param>
        /// <param name="valore"></param>
        bool SetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista,string nome_opzione ,TipoOpzione tipo,string valore);
        
        /// <summary>
        /// Setta il valore Generico
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="nome"></param>
        /// <param name="valore"></param>
        void SetOpzione(TipoOpzione tipo, string nome, string valore);
    
        /// <summary>
        /// Links the IUP and NRE identifiers to an existing referral of the patient.
        /// </summary>
        void InserisciIupNre(string idPaziente, string idImpegnativa, string iup, string nre);

        List<Comune> GetComuni(string nome);

        List<string> GetListaProgetti(String codicefiscale);

        /// <summary>
        /// Takes several fiscal codes packed in one string, unlike GetListaProgetti which takes a
        /// single one.
        /// </summary>
        List<string> GetListaProgettiAttivi(String elencoCodiciFiscali);

        string GetInfoProgettoWrap(String nomeprogetto, String nomeattributo);

        List<User> GetListaUtenti();

        List<Figura> GetListaFigure();

        /// <summary>
        /// Puo tornare null se utente non ha selezionato nessun paziente
        /// (l'ultimo risulta selezionato di default)
        /// </summary>
        /// <returns></returns>
        Paziente GetUltimoPazienteSelezionato();

        /// <summary>
        /// Pairs with idPazienteFromCambiatoPaziente: both read the patient change notice, this one
        /// the machine id.
        /// </summary>
        String GetIdMacchinaDaCambiatoPaziente();
        
        /// <summary>
        /// Puo tornare null se utente non ha selezionato nessun paziente
        /// (l'ultimo risulta selezionato di default)
        /// La versione Light non torna informazioni supplementari per evitare appe su Teamsystem che probabilmente non servono
        /// </summary>
        /// <returns></returns>
        Paziente GetUltimoPazienteSelezionatoLight();

        /// <summary>
        /// The returned object is IDisposable and holds the translation file open until disposed.
        /// </summary>
        ITransCod GetTransCod(String TranscodFile);

        /// <summary>
        /// Se il tipo di esenzione e' rara vengono salvati anche l'id_malattia_rara e gli id_invalidante
        /// da associare a esenzione
        /// </summary>
        /// <param name="currEse"></param>
        void SalvaEsenzione(Esenzione currEse);

        /// <summary>
        /// Looks up by fiscal code alone; use GetIdPazienteByCodiceFiscaleAndTitolare when the same
        /// code may belong to several holders.
        /// </summary>
        string GetIdPazienteByCodiceFiscale(string CodiceFiscale);

        /// <summary>
        /// Restituisce il nominativo corrispondente al codice fiscale
        /// </summary>
        /// <param name="CodiceFiscale"></param>
        /// <returns></returns>
        string GetNominativoPazienteByCodiceFiscale(string CodiceFiscale);

        /// <summary>
        /// Read side of SalvaCommentoImpegnativaById, keyed by patient and prescription id.
        /// </summary>
        string GetCommentoImpegnativaById(string idPaziente, string IdRicetta);

        void SalvaCommentoImpegnativaById(string idPaziente, string IdRicetta, string commento);

        void SalvaCommentoImpegnativa(string IdPaziente, string IdImpegnativa, string commento);

        /// <summary>
        /// Servizio ADR
        /// Permette di disattivare i PPIP  per ADP
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <param name="IdIprestazione"></param>
        /// <param name="commento"></param>
        void DisattivaPPIP(string IdPaziente, string IdIprestazione, string commento);

        /// <summary>
        /// Servizio UFSA
        /// Permette di inserire il certificato su lu per stampa e invio CertAPI
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <param name="titolo"></param>
        /// <param name="codice"></param>
        /// <param name="testo"></param>
        /// <param name="files"></param>
        /// <param name="dataRegistrazione"></param>
        /// <param name="dataInizio"></param>
        /// <param name="ggPrognosi"></param>
        /// <param name="CodiceDiagnosi"></param>
        void InserisciCertificatoConAllegato(string IdPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string CodiceDiagnosi);

        /// <summary>
        /// Poco performante, ma, nel caso di specie, 1tab raramente visualizzato
        /// Ottimizzo dalle 7.15 alle 0.8 sec per 15 giorni con 1000 eventi
        /// </summary>
        /// <returns></returns>
        List<Visita> GetListaVisite(DateTime DataDa, DateTime DataA);

        /// <summary>
        /// Same date range semantics as GetListaVisite.
        /// </summary>
        List<Ricovero> GetListaRicoveri(DateTime DataDa, DateTime DataA);

        /// <summary>
        /// Overload without a user filter; the IdMwUser overloads narrow the result to one
        /// professional.
        /// </summary>
        List<Visita> GetListaPPIPAdiADp(DateTime DataDa, DateTime DataA);

        /// <summary>
        /// ADPEXTCERT
        /// </summary>
        /// <returns></returns>
        List<Visita> GetListaVisite(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw);

        /// <summary>
        /// ADPEXTCERT
        /// </summary>
        /// <returns></returns>
        List<Ricovero> GetListaRicoveri(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw);
        
        /// <summary>
        /// Same as the two-date overload but limited to the given user.
        /// </summary>
        List<Visita> GetListaPPIPAdiADp(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw);

        /// <summary>
        /// DataDa e DataA sono le date entro le quali devono rientrare i servizi da Estrarre.
        /// UserIdMW se != null seleziona responsabile oppure prescrittore (Quale prescrittore di una impFS?)
        /// extract_opt: 0 tutte le visite, ...
        /// </summary>
        /// <param name="DataDa"></param>
        /// <param name="DataA"></param>
        /// <param name="UserIdMw"></param>
        /// <param name="extract_opt"></param>
        /// <returns></returns>
        List<Visita> GetListaPPIPAdiADpAttive(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw, int extract_opt);


        /// <summary>
        /// Restituisce la lista delle esenzioni in base al filtro, l'id dell'uutente corrente
        /// viene recuperato dalle preferenze
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        List<Esenzione> GetListaEsenzioni(String p);

        /// <summary>
        /// Parametro boolean 
        /// Se true -> include solo i problemi con evidenza "Valido";
        /// Se false->  include anche quelli con evidenza "Non Valido" 
        /// (tol. modifica SR013088 + SR014065 +SR014581 + SR013929)
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <returns></returns>
        List<Problema> GetListaProblemi(string IdPaziente, Boolean soloEvidenze);

        /// <summary>
        /// Parametro boolean 
        /// Se true -> include solo le allergie con evidenza "Valido";
        /// Se false->  include anche quelli con evidenza "Non Valido" 
        /// (tol. modifica SR013088 + SR014065 +SR014581 + SR013929)
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <returns></returns>
        List<Allergia> GetListaAllergie(string IdPaziente, Boolean soloEvidenze);

        /// <summary>
        /// Returns all vaccinations; the overload with Eseguite filters by whether they were
        /// performed.
        /// </summary>
        List<Vaccino> GetListaVaccinazioni(string IdPaziente);

        List<Vaccino> GetListaVaccinazioni(string IdPaziente, Boolean Eseguite);

        List<MisurePressione> GetListaRilevamentiPressione(string IdPaziente);
        
        List<BMI> GetListaBMI(string IdPaziente);

        List<Peso> GetListaRilevazioniPeso(string IdPaziente);

        List<Altezza> GetListaRilevazioniAltezza(string IdPaziente);

        List<Glicemia> GetListaRilevamentiGlicemia(string IdPaziente);

        List<cart_immagini> GetCartImmagini(Beans.IdMwUser user_id);

        bool UpdateCartImmagini(cart_immagini img);

        /// <summary>
        /// Runs raw SQL text as given; the caller builds the whole statement.
        /// </summary>
        Boolean ExecuteCommand(string Query);

        /// <summary>
        /// Each returned string is one result row; GetDataTableFromListofString turns such a list
        /// into a table.
        /// </summary>
        List<string> ExecuteSelect(string Query);

        /// <summary>
        /// Variant of ExecuteSelect for result sets too big for it.
        /// </summary>
        List<string> ExecuteSelectLarge(string Query);

        /// <summary>
        /// Campi gives the column names in the order the values appear in each row string.
        /// </summary>
        DataTable GetDataTableFromListofString(List<String> resArray, string[] Campi);

        string GetIstatFromDenominazione(string denominazione);

        /// <summary>
        /// SoloPrescrScan restricts the result to scanned prescriptions.
        /// </summary>
        List<Impegnativa> GetImpegnative(DateTime DataInizio, DateTime DataFine, Boolean SoloPrescrScan);

        List<Impegnativa> GetImpegnative(String IdPaziente, String IdImpegnativa);

        string GetIdPrivatoMedTrackPaziente(String p, String idAssistito);

        /// <summary>
        /// Writes to a file; GeneraPublImpegnativaString returns the content as a string instead.
        /// </summary>
        [Obsolete("Utilizzare GeneraPublImpegnativaString")]
        void GeneraXmlImpegnativa(String IdPaziente, String IdImpegnativa, String filexml);

        string DecodificaCatastaleDaComune(string p);

        /// <summary>
        /// Check this before SalvaCommentoImpegnativaById or other calls that assume the
        /// prescription exists.
        /// </summary>
        bool EsisteImpegnativa(string IdPaziente, string IdRicetta);

        List<Terapia> GetTerapiePaziente(string IdPaziente, Boolean SoloContinuativi);

        /// <summary>
        /// SoloOdierni further limits the result to therapies dated today.
        /// </summary>
        List<Terapia> GetTerapiePaziente(string IdPaziente, Boolean SoloContinuativi, Boolean SoloOdierni);

        /// <summary>
        /// codice_accertamento narrows to one test code; escludi_acc_figli drops child tests.
        /// </summary>
        List<Accertamento> GetAccertamentiPaziente(string IdPaziente, Boolean SoloOdierni, Boolean escludi_acc_figli, String codice_accertamento);

        Paziente GetPazientePerFlussi(string id);

        string GetDettaglioFarmaco(DettaglioFarmaco tipo_dettaglio, String minsan);

        string GetGruppoFarmacoSostituibile(string minsan);

        /// <summary>
        /// tipoXml selects which document is produced and filtro narrows its content.
        /// </summary>
        string GeneraXmlString(string tipoXml, String IdPaziente, String filtro);

        string GeneraXmlImpegnativaString(string IdPaziente, string IdImpegnativa);

        string GeneraXmlAnagraficaString(string IdPaziente);

        string GeneraPublImpegnativaString(string idPaziente, string idImpegnativa);

        /// <summary>
        /// The light variant takes the sending doctor's user id, used for the document header.
        /// </summary>
        string GeneraPublImpegnativaStringLight(String idPaziente, String idImpegnativa,string userid_medico_inviante_per_intestazione);

        /// <summary>
        /// Reads an extension value keyed by code, row id and extension type;
        /// SetExtendedImpegnativa writes the same key.
        /// </summary>
        string GetExtendedImpegnativa(String scodice, String srowid, String tipo_ext);

        /// <summary>
        /// Lets callers avoid work on prescriptions while a synchronisation is running.
        /// </summary>
        bool IsRrsSyncInProgress();

        /// <summary>
        /// CommentoNonNullo restricts the result to prescriptions that carry a comment.
        /// </summary>
        List<Impegnativa> GetImpegnativeByPrescriptorId(DateTime DataInizio, DateTime DataFine, bool CommentoNonNullo);

        /// <summary>
        /// Ottieni impegnativa  dall'id
        /// </summary>
        /// <param name="IdPrescrizione"></param>
        /// <returns></returns>
        Impegnativa GetImpegnativaFromIdImp(string IdPrescrizione);

        /// <summary>
        /// Reverse lookup: the prescription id is found from its comment text.
        /// </summary>
        string GetIdImpegnativaFromCommento(string Commento);

        /// <summary>
        /// Ottieni l'idpaziente da codice fiscale e id titolare
        /// </summary>
        /// <param name="CodiceFiscale"></param>
        /// <param name="IdTitolare"></param>
        /// <returns></returns>
        string GetIdPazienteByCodiceFiscaleAndTitolare(string CodiceFiscale, IdMwUser IdTitolare);

        /// <summary>
        /// Ottieni la lista degli associanti per un titolare
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<User> GetListaAssocianti(IdMwUser id);

        string SetExtendedImpegnativa(string scodice, string srowid, string tipo_ext, string valore);

        /// <summary>
        /// ADR: interrompi ricetta
        /// </summary>
        /// <param name="codicePaziente"></param>
        /// <param name="rowidImpegnativa"></param>
        void AbortImpegnativa(String codicePaziente, String rowidImpegnativa);

        /// <summary>
        /// Torna i dati dell'intestatario del certificato in base a utente e titolare
        /// </summary>
        /// <param name="user"></param>
        /// <param name="titolare"></param>
        /// <returns></returns>
        User GetIntestatarioCertificatoByUserAndTitolare(User user, User titolare);

        /// <summary>
        /// Inserisco un avviso sul paziente
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <param name="Avviso"></param>
        void InserisciAvviso(string IdPaziente,string Avviso);

        /// <summary>
        /// Lets a caller detect a duplicate barcode before inserting.
        /// </summary>
        bool EsisteBarCodeInDB(string BarCode);

        /// <summary>
        /// Torna impostata[0]/diverso(>0)
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        int SetCurrentPatient(string idPaziente);

        /// <summary>
        /// Returns an int count or status of the processed files.
        /// </summary>
        int ProcessaFileDaGestoreRicezione();

        /// <summary>
        /// Torna la lista dei codici fiscali che sono stati validati con errore dalla PD
        /// </summary>
        List<PazienteIdentificaPazientiResponse> IdentificaPazienti(List<PazienteIdentificaPazientiRequest> request);

        /// <summary>
        /// Ritorna la lista usata in Identifica Pazienti concatenata e separata da ;
        /// </summary>
        /// <returns></returns>
        string ElencoCodiciPazienti();

        /// <summary>
        /// Aggiunge pazienti e ritorna l'esito dell'operazione sotto forma di una lista di PazienteAggiungiPazientiResponse 
        /// </summary>
        List<PazienteAggiungiPazientiResponse> AggiungiPazienti(List<PazienteAggiungiPazientiRequest> request);

        /// <summary>
        /// Azzera gli inserimenti sulla clinica
        /// </summary>
        void AzzeraRegistroAutorizzazioni();

        /// <summary>
        /// Returns the list of elements for one integration and tag as text.
        /// </summary>
        string GetMillexmlListaElementi(string integrazione, string tag);

        /// <summary>
        /// Torna una lista xml dei pazienti con esito dell'inserimento
        /// </summary>
        /// <param name="xmlrequest"></param>
        /// <returns></returns>
        string ScriviPazienti(string xmlrequest);

        /// <summary>
        /// Single-string counterpart of IdentificaPazienti returning the outcome as text.
        /// </summary>
        string IdentificaPaziente(List<PazienteIdentificaPazientiRequest> request);

        /// <summary>
        /// listaEsenzioni carries several exemption codes in one string.
        /// </summary>
        string GetListaPazientiConEsenzioniAttive(String user_id, String listaEsenzioni);

        /// <summary>
        /// Takes an xml request like ScriviPazienti and returns text.
        /// </summary>
        string CaricaListaPazienti(string xmlrequest);

        /// <summary>
        /// Torna la lista dei pazienti con un accertamento attivo e di stampa di un determinato medico(in base a paziente_id Se non nullo)
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="ac_code"></param>
        /// <param name="paziente_id"></param>
        /// <returns></returns>
        List<Paziente> GetListaPazientiConAccertamento(String user_id, String ac_code, String paziente_id);
       
        /// <summary>
        /// Torna la lista delle esenzioni con data che scade nel giro dei 60 gg
        /// </summary>
        /// <param name="user_id"></param>
        /// <returns></returns>
        List<Esenzione> GetListaEsenzioniSuPazientiPerUtente(String user_id);

        /// <summary>
        /// Inserisce l'avviso su un elenco di pazienti
        /// </summary>
        /// <param name="idPazienti"></param>
        /// <param name="messaggio"></param>
        /// <returns></returns>
        bool InserisciAvvisoSuiPazienti(List<String> idPazienti, String messaggio);

        /// <summary>
        /// Disattiva esenzioni passate in lista
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="listaEsenzioni"></param>
        /// <returns></returns>
        bool DisattivaEsenzioni(String user_id, List<Esenzione> listaEsenzioni);

        /// <summary>
        /// Returns the patient's essential data as one string.
        /// </summary>
        string GetInfoEssenziali(String idPaziente);

        /// <summary>
        /// Patients listed here are ones that must not be modified for this user.
        /// </summary>
        List<String> GetListaCodiciFiscaliPazientiDaNonModificarePerUtente(String user_id);

        void AggiornaRao(String IdPaziente, String IdIprestazione, String rao);

        void AggiornaAccertamentoValore(String IdPaziente, String IdIprestazione, String valore, String evidenza);

        void AggiornaAccertamentoItem(String IdPaziente, String IdIprestazione, String alias, String valore_alias);

        /// <summary>
        /// Gives the prescription that contains the given test.
        /// </summary>
        string GetIdImpegnativaFromIdAccertamento(String id_accert);

        string GetAccMemFromAccertamento(string codice, string rowid);

        /// <summary>
        /// Returns the id of the test created for the prestazione and problem codes.
        /// </summary>
        string AggiungiAccertamento(String codice_prestazione, string codice_problema);

        /// <summary>
        /// stampabili and data_filtro add printable and date filters; a null date applies no date
        /// filter.
        /// </summary>
        List<Accertamento> GetAccertamentiPaziente(string IdPaziente, Boolean SoloOdierni, Boolean escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? data_filtro);

        /// <summary>
        /// Inverse of DecodificaCatastaleDaComune.
        /// </summary>
        string DecodificaComuneDaCatastale(string CodiceCatastale);
        string DecodificaCatastaleDaIstat(string CodiceIstat);

        /// <summary>
        /// A null dataFine adds the drug with no end date.
        /// </summary>
        string AggiungiFarmaco(string idPaziente, Terapia ter, DateTime? dataFine);

        /// <summary>
        /// Acts on the continuous therapies of the given drug for patient and doctor.
        /// </summary>
        string FixContinuativi(String minsan, string idPaziente, string idMedico);


        /// <summary>
        /// setStampato false clears the printed flag; the bool result reports success.
        /// </summary>
        bool SetFarmacoStampato(string rowid, bool setStampato);

        /// <summary>
        /// Returns the id of the stored blood pressure record.
        /// </summary>
        string AggiungiPressione(string idPaziente, MisurePressione press);

        void AggiungiAllegato(string idPaziente, string filename, string nota);

        /// <summary>
        /// Reads the patient id from the same change notice as GetIdMacchinaDaCambiatoPaziente.
        /// </summary>
        string idPazienteFromCambiatoPaziente();
    }
}
