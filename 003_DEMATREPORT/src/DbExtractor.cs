/*
 * Reads prescription records from the database behind an ISylenor handle and turns them into
 * ImpegnativaDemat objects for a dematerialization report. The public extraction methods build SQL
 * text from a start date, an optional end date and an ownership mode, run it through
 * ExecuteSelectLarge, and wrap the result in a DataTable with fixed header names.
 * DataRowToImpegnativa maps each row and parses the marker-delimited commento column into NRE,
 * protocol, SAC protocol and status label. GetRosseDPC and GetNonDematerializzabiliPiemonte take a
 * list already built by GetRicetteRosse and split it by RowId against rowid sets returned by
 * further queries. The only instance state is the handle passed to the constructor; its current
 * user supplies the id, region and ASL code used in every query.
 */
using System;
using System.Collections.Generic;
using Elvetia.Sylenor.Contract;
using Utility;
using log4net;
using System.Data;
using DEMAT_REPORT.Resources;
using Beans;


namespace DEMAT_REPORT

{
    public class DbExtractor
    {
        /// <summary>
        /// Handle used for all queries (ExecuteSelectLarge), for turning result strings into
        /// DataTables (GetDataTableFromListofString) and for reading the current user's id, region
        /// and ASL code; it is set once in the constructor and never replaced.
        /// </summary>
        ISylenor mille;
        public DbExtractor(ISylenor m) 	
        {
			mille = m;
        }
      
        /// <summary>
        /// Il protocollo dovrebbe essere composto solo da numeri
        /// Dopo alcune dematerializzazioni dovrebbe gia essere composto da 30 caratteri
        /// </summary>
        /// <param name="protocollo">protocollo per SAC</param>
        /// <returns></returns>
        private bool isProtocolloValido(string protocollo)
        {
            // Null and empty input are rejected before any length check, so the 30-character rule
            // below is never reached for them.
            if (string.IsNullOrEmpty(protocollo))
                return false;

            try
            {
                // Only a string of exactly 30 characters can pass; 29 or 31 digits both return
                // false without looking at the characters.
                if (protocollo.Length == 30)
                {
                    foreach (char c in protocollo)
                    {
                        int t;
                        // Each character is parsed on its own, so a single non-digit such as a
                        // space or a letter anywhere in the 30 rejects the whole protocol;
                        // "123...0" made of 30 digits returns true.
                        if (!int.TryParse(c.ToString(), out t))
                            return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                return false;
            }
        }

        private string DecodificaTipo(string tipo)
        {
            // Maps the three operation codes stored in tipo_operaz to readable labels for the
            // report.
            switch (tipo)
            {
                case "ACC":
                    return "Accertamento";
                case "TER":
                    return "Terapia";
                case "RIA":
                    return "Richiesta";
                // Any other code, including an empty string, is returned unchanged rather than
                // replaced with a label.
                default:
                    return tipo;
            }
        }

        /// <summary>
        /// Ricerca nel commento il protocollo per SAC
        /// </summary>
        /// <param name="commento">commento in cui cercare</param>
        /// <param name="startindex">indice a cui iniziare la ricerca</param>
        /// <returns>Il protocollo per SAC</returns>
        private string GetProtocollo(string commento, int startindex)
        {
            // The result stays empty unless both markers are found, so callers get an empty string
            // rather than null when there is no protocol.
            string protocollo = string.Empty;
            if (string.IsNullOrEmpty(commento))
                return string.Empty;
            try
            {
                // When startindex is at or past the end of commento nothing is searched; this
                // check also ends the recursion below, because each recursive call starts at least
                // one character further on.
                if (commento.Length > startindex)
                {
                    string temp = commento.Substring(startindex);
                    // The protocol opens with the two-character marker "@?"; only the first
                    // occurrence after startindex is used in this round.
                    int index1 = temp.IndexOf("@?");
                    if (index1 >= 0)
                    {
                        // The closing "@" is searched from just past the opening marker, so it is
                        // always at index 2 or later and the > 0 test only rules out the not-found
                        // case.
                        int index2 = temp.IndexOf("@", index1 + 2);
                        if (index2 > 0)
                        {
                            // Worked example: in "ab@?1234@x" the marker is at 2, the closing "@"
                            // at 8, and Substring(4, 4) gives "1234".
                            protocollo = temp.Substring(index1 + 2, index2 - index1 - 2);
                            // A token containing '#' is discarded, and the search runs again on
                            // commento from one character past the "@?" position found. When no
                            // later token is found, the result is empty.
                            if (protocollo.Contains("#"))   //controllo se è un protocollo della CTR
                                protocollo = GetProtocollo(commento, startindex + index1 + 1);
                        }
                    }
                            
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return protocollo;
        }

        /// <summary>
        /// Ricerca nel commento il protocollo per SAC
        /// </summary>
        /// <param name="commento">commento in cui cercare</param>
        /// <param name="startindex">indice a cui iniziare la ricerca</param>
        /// <returns>Il protocollo per SAC</returns>
        private string GetSACprotocol(string commento, int startindex)
        {
            string protocollo = string.Empty;
            if (string.IsNullOrEmpty(commento))
                return string.Empty;
            try
            {
                // As in GetProtocollo, a startindex at or beyond the end of the comment yields an
                // empty result.
                if (commento.Length > startindex)
                {
                    string temp = commento.Substring(startindex);
                    // Unlike GetProtocollo, the same two-character marker "#@" both opens and
                    // closes the value; for "x#@AB12#@y" the markers sit at 1 and 7 and the result
                    // is "AB12".
                    int index1 = temp.IndexOf("#@");
                    if (index1 >= 0)
                    {
                        // The second "#@" is searched after the opening one, so text with a single
                        // "#@" yields an empty string.
                        int index2 = temp.IndexOf("#@", index1 + 2);
                        if (index2 > 0)
                        {
                            protocollo = temp.Substring(index1 + 2, index2 - index1 - 2);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return protocollo;
        }

        /// <summary>
        /// Estrae il tipo della dematerializzazione dal commento
        /// </summary>
        /// <param name="commento">commento in cui cercare</param>
        /// <returns>Tipo dematerializzazione</returns>
        private string GetTipo(string commento)
        {
            // Holds the raw status code found in the comment; it stays null when the "#?" marker
            // or its closing "@" is missing, which leads to the empty return at the end without a
            // warning.
            string stato;
            if (string.IsNullOrEmpty(commento))
                return string.Empty;
            try
            {
                stato = null;
                // The search always covers the whole comment and uses only the first "#?" in it.
                int index1 = commento.IndexOf("#?");
                if (index1 >= 0)
                {
                    // The code runs from just after "#?" up to the next "@", so "...#?22@..."
                    // yields "22".
                    int index2 = commento.IndexOf("@", index1 + 2);
                    if (index2 > 0)
                    {
                        stato = commento.Substring(index1 + 2, index2 - index1 - 2);
                    }
                }
                // Each recognised code maps to a fixed label; for instance "22" becomes "Non
                // stampata" and "25" becomes "Inviata a dematerializzazione".
                if(stato == "20")
                    return "Promemoria";
                if (stato == "21")
                    return "Solo codice autenticazione";
                if (stato == "22")
                    return "Non stampata";
                if (stato == "23")
                    return "Inviata email";
                if (stato == "24")
                    return "Inviata a Millebook";
                if (stato == "25")
                    return "Inviata a dematerializzazione";
                // Both the two-digit and the dotted spelling of the same code are accepted, so
                // "01" and "0.1" give the same label.
                if (stato == "00" || stato == "01" || stato == "02" || stato == "0.0" || stato == "0.1" || stato == "0.2")
                    return "Rossa non inviata";
                if (stato == "03" || stato == "0.3")
                    return "Stampa promemoria dematerializzata";
                // Codes "10" and "11" share one label.
                if (stato == "10" || stato == "11")
                    return "Rossa e inviata";
                // A code that was found but matched none of the cases above is logged as a warning
                // and mapped to an empty label; DataRowToImpegnativa then logs the full comment at
                // debug level.
                if (!string.IsNullOrEmpty(stato))
                {
                    Logger.Warn("DbExtractor.GetTipo Tipo non gestito: " + stato);
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Ricerca nel commento il NRE
        /// </summary>
        /// <param name="commento">commento in cui cercare</param>
        /// <returns>Il NRE</returns>
        private string GetNRE(string commento)
        {
            // Null or empty comments short-circuit to an empty NRE.
            if (string.IsNullOrEmpty(commento))
                return string.Empty;
            try
            {
                // The NRE opens with the three-character marker "*@#".
                int index1 = commento.IndexOf("*@#");
                if (index1 >= 0)
                {
                    // The closing "@#" is searched from after the whole opening marker, so the
                    // "@#" inside "*@#" itself is skipped; "*@#ABC@#" gives Substring(3, 3) =
                    // "ABC".
                    int index2 = commento.IndexOf("@#", index1 + 3);
                    if (index2 > 0)
                    {
                        return commento.Substring(index1 + 3, index2 - index1 - 3);

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Ricerca nel commento il numero del bar1 e del bar2
        /// </summary>
        /// <param name="commento">commento in cui cercare</param>
        /// <param name="startindex">indice a cui iniziare la ricerca</param>
        /// <returns>Il bar1 concatenato con bar2</returns>

        [Obsolete]
        private string GetBar1Bar2(string commento, int startindex)
        {
            // Returns the text between two "@#" markers, stepping over an NRE block first when the
            // comment starts that way.
            string bar = string.Empty;
            if (string.IsNullOrEmpty(commento))
                return string.Empty;
            try
            {
                // A startindex at or past the end of the comment gives an empty result.
                if (commento.Length > startindex)
                {
                    string temp = commento.Substring(startindex);
                    int index1 = temp.IndexOf("@#");
                    // index1 must be at least 1 here, because the test below compares it with the
                    // position of a preceding "*".
                    if (index1 > 0)
                    {
                        int index3 = temp.IndexOf("*@#");
                        // When the first "@#" is the tail of a "*@#" marker, it belongs to an NRE
                        // block; worked example with "*@#NRE@#@#BAR@#": index1 = 1, index3 = 0,
                        // index4 = 6, and the search restarts at 8 on "@#BAR@#".
                        if (index3 == index1 - 1)
                        {
                            int index4 = temp.IndexOf("@#", index1 + 2);
                            if (index4 > 0)
                            {
                                //in questo caso ritorna il bar1 e bar2
                                //vuol dire che non sono stati fatti manualmente ma è stato eseguito il reset
                                return GetBar1Bar2(commento, index4 + 2);
                            }
                        }
                    }
                    // Plain case, also reached in the restarted search above: with temp "@#BAR@#"
                    // index1 = 0, index2 = 5 and the result is "BAR".
                    if (index1 >= 0)
                    {
                        int index2 = temp.IndexOf("@#", index1 + 2);
                        if (index2 > 0)
                        {
                            bar = temp.Substring(index1 + 2, index2 - index1 - 2);                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return bar;
        }

        /// <summary>
        /// Conversione di un datarow di una impegnativa in una struct di tipo impegnativa
        /// </summary>
        /// <param name="riga">riga da convertire</param>
        private DEMAT_REPORT.Resources.ImpegnativaDemat DataRowToImpegnativa(DataRow riga, bool checkProtocollo)
        {
            try
            {
                // A new object is filled column by column; a null column leaves the matching
                // property at its default.
                DEMAT_REPORT.Resources.ImpegnativaDemat imp = new DEMAT_REPORT.Resources.ImpegnativaDemat();

                if (!riga.IsNull("codice_fiscale"))
                {
                    // The direct cast throws if the column does not hold a string; the outer catch
                    // then logs the error and the whole row is dropped by returning null.
                    imp.CfPaziente = (string)riga["codice_fiscale"];
                }

                if (!riga.IsNull("nomePaziente"))
                {
                    imp.NomePaziente = (string)riga["nomePaziente"];
                }

                if (!riga.IsNull("cognomePaziente"))
                {
                    imp.CognomePaziente = (string)riga["cognomePaziente"];
                }

                if (!riga.IsNull("data_esecuzione"))
                {
                    DateTime d;
                    // The extraction queries format data_open with the yyyymmdd pattern of the SQL
                    // dialect, which matches the .NET "yyyyMMdd" pattern used here; a value that
                    // does not parse leaves DataDematerializzazione unset instead of failing the
                    // row.
                    bool valid = DateTime.TryParseExact(riga["data_esecuzione"].ToString(), "yyyyMMdd",
                                           System.Globalization.CultureInfo.InvariantCulture,
                                           System.Globalization.DateTimeStyles.None,
                                           out d);

                    if (valid)
                        imp.DataDematerializzazione = d;
                }

                if (!riga.IsNull("tipo_operazione"))
                {
                    // The raw operation code is replaced by its label, or kept as is when
                    // DecodificaTipo does not know it.
                    imp.TipoRicetta = DecodificaTipo((string)riga["tipo_operazione"]);
                }

                if (!riga.IsNull("commento"))
                {
                    string commento = string.Empty;
                    // Parsing errors in the comment are caught here, so a bad comment only leaves
                    // the parsed fields empty while the rest of the row is still returned.
                    try
                    {
                        commento = riga["commento"].ToString();
                        imp.NRE = GetNRE(commento);
                        // Both protocol searches start at the beginning of the comment;
                        // GetProtocollo may move further on by itself when it meets a token
                        // containing '#'.
                        imp.Protocollo = GetProtocollo(commento, 0);
                        imp.XdImpegnativa = GetSACprotocol(commento, 0);
                        // An empty status label triggers a debug dump of the comment, which covers
                        // both a missing "#?" marker and an unhandled code.
                        imp.TipoDemat = GetTipo(commento);
                        if (string.IsNullOrEmpty(imp.TipoDemat))
                            Logger.Debug($"DbExtractor.DataRowToImpegnativa - Commento: {commento}");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(this, ex);
                    }

                }
                if (!riga.IsNull("nomePrescrittore"))
                {
                    imp.NomePrescrittore = (string)riga["nomePrescrittore"];
                }

                if (!riga.IsNull("cognomePrescrittore"))
                {
                    imp.CognomePrescrittore = (string)riga["cognomePrescrittore"];
                }

                // RowId is the key that GetRosseDPC and GetNonDematerializzabiliPiemonte later
                // compare with the rowid lists returned by the classification queries.
                if (!riga.IsNull("rowid"))
                {
                    imp.RowId = (string)riga["rowid"];
                }

                // The header array in the extraction methods puts "blocchetto" in the tenth
                // position, which lines up with i.id_imp in the select list.
                if (!riga.IsNull("blocchetto"))
                {
                    imp.Blocchetto = (string)riga["blocchetto"];
                }

                // With checkProtocollo set, a row whose protocol is not exactly 30 digits is
                // discarded by returning null; without it every row that converted without an
                // exception is returned.
                if (checkProtocollo)
                {
                    if (isProtocolloValido(imp.Protocollo))
                        return imp;
                }
                else return imp;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            // Reached on a failed protocol check or on any exception; callers test for null and
            // skip the row.
            return null;
        }

        /// <summary>
        /// Estrae tutte le dematerializzare indipendentemente che p di regione o meno
        /// </summary>
        /// <param name="dataDa">Data da</param>
        /// <param name="dataA">Data a</param>
        /// <param name="soloMiei">0 solo mie, 1 escluse mie, 2 tutte</param>
        /// <returns></returns>
        public List<DEMAT_REPORT.Resources.ImpegnativaDemat> EstraiDematerializzate(DateTime dataDa, DateTime dataA, int soloMiei)
        {
            // The current user's id drives the ownership filter in the query.
            DataTable listDematerializzate = EstraiImpegnativeDematerializzate(mille.User.IdMw.IdStr, dataDa, dataA, soloMiei);

            Logger.Debug($"{nameof(DbExtractor)}.{nameof(EstraiDematerializzate)} - listDematerializzate {listDematerializzate.Rows.Count}");
            List<DEMAT_REPORT.Resources.ImpegnativaDemat> listDemat = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            foreach (DataRow riga in listDematerializzate.Rows)
            {
                // Only dematerialized rows are checked for a valid 30-digit protocol; rows that
                // fail are left out of the result.
                DEMAT_REPORT.Resources.ImpegnativaDemat imp = DataRowToImpegnativa(riga, true);
                if (imp != null)
                    listDemat.Add(imp);
            }
            return listDemat;
        }

        /// <summary>
        /// Restituisce tutte le impegnative rosse
        /// </summary>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 - Solo mie; 1 - Escludi mie; 2 - TUTTE</param>
        /// <returns>Lista con tutte le impenativeRosse</returns>
        public List<DEMAT_REPORT.Resources.ImpegnativaDemat> GetRicetteRosse(DateTime dataDa, DateTime dataA, int SoloMiei)
        {
            List<DEMAT_REPORT.Resources.ImpegnativaDemat> listImpRosse = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            // Red prescriptions are converted without the protocol check, because they are
            // selected by the absence of the dematerialization markers.
            DataTable listRosse = EstraiImpegnativeRosse(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetRicetteRosse)} - RicetteRosse {listRosse.Rows.Count}");
            foreach (DataRow riga in listRosse.Rows)
            {
                // False means every convertible row is kept regardless of its protocol.
                DEMAT_REPORT.Resources.ImpegnativaDemat imp = DataRowToImpegnativa(riga, false);
                if (imp != null)
                    listImpRosse.Add(imp);
            }
            return listImpRosse;
        }

        /// <summary>
        /// Restituisce tutte le fuori lea
        /// </summary>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 - Solo mie; 1 - Escludi mie; 2 - TUTTE</param>
        /// <returns>Lista con tutte le fuori lea</returns>
        public List<DEMAT_REPORT.Resources.ImpegnativaDemat> GetFuoriLea(DateTime dataDa, DateTime dataA, int SoloMiei)
        {
            List<DEMAT_REPORT.Resources.ImpegnativaDemat> listFuoriLea = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            // Uses the same conversion as GetRicetteRosse; the query differs only in selecting
            // rows whose concessi_ssn is like 'N'.
            DataTable listFuori = EstraiImpegnativeFuoriLea(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetFuoriLea)} - FuoriLea {listFuori.Rows.Count}");
            foreach (DataRow riga in listFuori.Rows)
            {
                DEMAT_REPORT.Resources.ImpegnativaDemat imp = DataRowToImpegnativa(riga, false);
                if (imp != null)
                    listFuoriLea.Add(imp);
            }
            return listFuoriLea;
        }

        /// <summary>
        /// Dalla lista delle impenative rosse seleziona quelle che sono in DPC
        /// </summary>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0-Solo mie; 1-Escludi mie; 2-Tutte</param>
        /// <param name="listRosseDPC">Lista esterna riempita con le rosse in DPC</param>
        /// <param name="listRosseNonDPC">Lista esterna riempita con le rosse Non in DPC</param>
        public void GetRosseDPC(List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosse, DateTime dataDa, DateTime dataA, int SoloMiei, out List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosseDPC, out List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosseNonDPC)
        {
            // Both output lists are created before anything else, so they are assigned even when
            // the method throws below.
            listRosseDPC = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            listRosseNonDPC = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            // The user object is cast to IPdsUser to read region and ASL codes; the cast throws if
            // the current user does not implement that interface.
            List<string> listDPC = GetDPCRegionASL(((IPdsUser)mille.User).CodiceRegione, ((IPdsUser)mille.User).CodiceAsl);
            if (listDPC != null && listDPC.Count > 0)
            {
                // The query returns the rowids of therapy prescriptions that contain at least one
                // product whose code is in the DPC list.
                List<string> listRosseDPCRowId = EstraiImpegnativeRosseDPC(mille.User.IdMw.IdStr, listDPC, dataDa, dataA, SoloMiei);
                Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetRosseDPC)} - RosseDPC {listRosseDPCRowId.Count}");
                foreach (DEMAT_REPORT.Resources.ImpegnativaDemat imp in listRosse)
                {
                    // Each input item goes to exactly one of the two lists, in input order; items
                    // of listRosse whose RowId was not returned by the query all end up in the
                    // non-DPC list.
                    if (listRosseDPCRowId.Contains(imp.RowId))
                        listRosseDPC.Add(imp);
                    else
                        listRosseNonDPC.Add(imp);
                }
            }
            else
            {
                // Unlike GetNonDematerializzabiliPiemonte, a missing or empty DPC code list is an
                // error here rather than an empty category.
                throw new Exception("Impossibile recuperare i codici minsan DPC");
            }
        }

        /// <summary>
        /// Dalla lista delle impenative rosse seleziona quelle che sono Non dematerializzabili Piemonte
        /// </summary>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0-Solo mie; 1-Escludi mie; 2-Tutte</param>
        /// <param name="listRosseDPC">Lista esterna riempita con le rosse in DPC</param>
        /// <param name="listRosseNonDPC">Lista esterna riempita con le rosse Non in DPC</param>        
        public void GetNonDematerializzabiliPiemonte(List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosse, DateTime dataDa, DateTime dataA, int SoloMiei, out List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosseDPC, out List<DEMAT_REPORT.Resources.ImpegnativaDemat> listRosseNonDPC)
        {
            // Collects the rowids of every red prescription that falls into at least one exclusion
            // category; a rowid may appear more than once when it matches several categories.
            List<string> listInDaEscludere = new List<string>();

            listRosseDPC = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();
            listRosseNonDPC = new List<DEMAT_REPORT.Resources.ImpegnativaDemat>();

            // The DPC lookup may return null or an empty list; in that case the DPC category is
            // simply skipped and the other categories are still applied.
            List<string> listDPC = GetDPCRegionASL(((IPdsUser)mille.User).CodiceRegione, ((IPdsUser)mille.User).CodiceAsl);
            //------------------------------
            //RICETTE IN DPC
            //------------------------------
            if (listDPC != null && listDPC.Count > 0)
            {
                // Same query as GetRosseDPC, so DPC prescriptions are one of the exclusion
                // categories here.
                List<string> listRosseDPCRowId = EstraiImpegnativeRosseDPC(mille.User.IdMw.IdStr, listDPC, dataDa, dataA, SoloMiei);
                Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - RosseDPC {listRosseDPCRowId.Count}");
                listInDaEscludere.AddRange(listRosseDPCRowId);
            }

            //------------------------------
            //RICETTE CHE CONTENGONO PSICOTROPI
            //------------------------------
            List<string> listPsicotropi = GetImpegnativeRossePsicotropi(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            // Every category query below uses the same date range and ownership mode as the DPC
            // query, so the combined rowid set refers to the same population as listRosse.
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Psicotropi {listPsicotropi.Count}");
            listInDaEscludere.AddRange(listPsicotropi);

            //------------------------------
            //RICETTE CHE CONTENGONO OSSIGENO LIQUIDO
            //------------------------------
            List<string> listOssigeno = GetImpegnativeRosseOssigeno(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Ossigeno {listOssigeno.Count}");
            listInDaEscludere.AddRange(listOssigeno);

            //------------------------------
            //RICETTE CHE CONTENGONO FARMACEUTICA PRESIDI
            //------------------------------
            List<string> listFarmaceuticaPresidi = GetImpegnativeRosseFarmaceuticaPresidi(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Farmaceutica presidi {listFarmaceuticaPresidi.Count}");
            listInDaEscludere.AddRange(listFarmaceuticaPresidi);

            //------------------------------
            //RICETTE CHE CONTENGONO EPARINE
            //------------------------------
            List<string> listEparine = GetImpegnativeRosseFarmaceuticaEparine(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Farmaceutica eparine {listEparine.Count}");
            listInDaEscludere.AddRange(listEparine);

            //------------------------------
            //RICETTE CHE SERVONO PER FARE ANCHE UNA RICHIESTA O ACCERTAMENTO
            //------------------------------
            List<string> listRichieste = GetImpegnativeRosseAccertamentiRichieste(mille.User.IdMw.IdStr, dataDa, dataA, SoloMiei);
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Accertamenti e richieste {listRichieste.Count}");
            listInDaEscludere.AddRange(listRichieste);

            // The count includes duplicates from overlapping categories, so it can exceed the
            // number of distinct excluded prescriptions.
            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetNonDematerializzabiliPiemonte)} - Trovate Non dematerializzabili: {listInDaEscludere.Count}");
            foreach (DEMAT_REPORT.Resources.ImpegnativaDemat imp in listRosse)
            {
                // Despite the parameter names, listRosseDPC receives every prescription in any
                // exclusion category and listRosseNonDPC receives the rest; duplicates in the
                // rowid list do not change the outcome.
                if (listInDaEscludere.Contains(imp.RowId))
                    listRosseDPC.Add(imp);
                else
                    listRosseNonDPC.Add(imp);
            }
        }
        protected string Quote(string Value)
        {
            // Wraps the value in single quotes and doubles any embedded quote, so O'Neil becomes
            // 'O''Neil'; a null value throws on Replace.
            return "'" + Value.Replace("'", "''") + "'";
        }

        private List<string> GetDPCRegion(string codiceRegione)
        {
            // The region is required here because this method is the final fallback of
            // GetDPCRegionASL.
            if (string.IsNullOrEmpty(codiceRegione))
                throw new Exception("Inserire la regione di appartenenza");

            // Codes beginning with the region code followed by "000" are treated as the
            // region-wide DPC rows; for region "010" the pattern is '010000%'.
            string sql = "Select estesa from mn_v_tbl_generica where codice like " + Quote(codiceRegione + "000%") + " and tipo = 'DPC' order by codice ";

            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetDPCRegion)} - {sql}");
            // Each returned string is split into individual product codes below.
            List<string> listResult = mille.ExecuteSelectLarge(sql);
            if (listResult.Count > 0)
            {
                List<string> listDPC = new List<string>();

                foreach (string result in listResult)
                {
                    // Double quotes and line breaks are removed before splitting on commas; a
                    // hypothetical row "\"111,222\"\r\n" yields 111 and 222, and empty pieces from
                    // trailing commas are dropped.
                    string temp = result.Replace("\"", "");
                    temp = temp.Replace("\n", "");
                    temp = temp.Replace("\r", "");
                    string[] row = temp.Split(',');
                    foreach (string value in row)
                    {
                        if (!string.IsNullOrEmpty(value))
                            listDPC.Add(value);
                    }
                }
                return listDPC;
            }
            // Null, not an empty list, signals that no DPC row exists for the region; both callers
            // test for null.
            return null;
        }

        private List<string> GetDPCRegionASL(string codiceRegione, string codiceASL)
        {
            // Without an ASL code the lookup falls back to the region-wide rows.
            if (string.IsNullOrEmpty(codiceASL))
                return GetDPCRegion(codiceRegione);

            // The pattern is built from the current user's region code rather than the
            // codiceRegione parameter, followed by the ASL code and a wildcard.
            string sql = "Select estesa from mn_v_tbl_generica where codice like  " + Quote(((IPdsUser)mille.User).CodiceRegione + codiceASL + "%") + " and tipo = 'DPC' order by codice";

            Logger.Debug($"{nameof(DbExtractor)}.{nameof(GetDPCRegionASL)}" + sql);
            List<string> listResult = mille.ExecuteSelectLarge(sql);
            // An ASL with no DPC rows falls back to the region-wide lookup, which may itself
            // return null.
            if (listResult.Count == 0)
                return GetDPCRegion(codiceRegione);

            List<string> listDPC = new List<string>();
     
            foreach (string result in listResult)
            {
                // Quotes and line breaks are stripped before splitting on commas, and empty values
                // are dropped, as in GetDPCRegion.
                string[] row = result.Replace("\"", "").Replace("\n", "").Replace("\r", "").Split(',');
                foreach (string value in row)
                    if (!string.IsNullOrEmpty(value))
                        listDPC.Add(value);
            }
            return listDPC;           
        }
        
        /// <summary>
        /// Estrar le impegnative contenenti ricetti eDIr.
        /// </summary>
        /// <param name="codiceUser"> id dell'utente</param>
        /// <param name="dataDa"> data da cui estrarre</param>
        /// <param name="dataA"> data fino a cui estrarre</param>
        /// <param name="soloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>tabella con le impegnative</returns>
        public DataTable EstraiImpegnativeDematerializzate(string codiceUser, DateTime dataDa, DateTime? dataA, int soloMiei)
        {
            // An empty user id returns null instead of a table; this check is not present in the
            // other extraction methods.
            if (string.IsNullOrEmpty(codiceUser))
                return null;

            // Selects prescriptions whose comment contains "#?" followed by "2" and any single
            // character and then "@", or the codes "03" or "0.3"; the lower date bound is
            // inclusive and formatted as yyyy-MM-dd.
            string sql = "select p.nome, p.cognome, p.codice_fiscale, dateformat(i.data_open, 'yyyymmdd'), i.tipo_operaz, i.commento, u.nomeuser, u.cognomeuser, i.rowid, i.id_imp from cart_impegnative i join pazienti p on p.codice = i.codice join users u on u.userid = i.prescrittore_id where (commento like '%#?2_@%' OR i.commento like '%#?03@%' OR i.commento like '%#?0.3@%')and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' ";
            
            // Without an end date there is no upper bound on data_open.
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";

            // The four ownership modes filter on prescrittore_id, titolare_id or both; any other
            // value of soloMiei adds no ownership filter at all.
            if (soloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (soloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else 
                if (soloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (soloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            // Only this extraction sorts its rows, newest data_open first.
            sql += "order by i.data_open desc";

            // The header names are positional and must stay aligned with the ten selected columns,
            // since DataRowToImpegnativa reads the values by these names.
            string[] headerNames = { "nomePaziente", "cognomePaziente", "codice_fiscale", "data_esecuzione", "tipo_operazione", "commento", "nomePrescrittore", "cognomePrescrittore", "rowid", "blocchetto" };

            return mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse non dematerializzate
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse</returns>
        public DataTable EstraiImpegnativeRosse(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            // Red prescriptions are those with concessi_ssn not like 'N' whose comment carries
            // none of the three dematerialization markers matched by
            // EstraiImpegnativeDematerializzate.
            string sql = "select p.nome, p.cognome, p.codice_fiscale, dateformat(i.data_open, 'yyyymmdd'), i.tipo_operaz, i.commento, u.nomeuser, u.cognomeuser, i.rowid, i.id_imp from cart_impegnative i join pazienti p on p.codice = i.codice join users u on u.userid = i.prescrittore_id where i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";

            // The end date, when given, is inclusive, as in every extraction here.
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";
            // Same ownership chain as EstraiImpegnativeDematerializzate; an unknown mode leaves
            // the query unfiltered by user.
            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            // Same ten positional headers as the dematerialized query, so both tables go through
            // the same row conversion.
            string[] headerNames = { "nomePaziente", "cognomePaziente", "codice_fiscale", "data_esecuzione", "tipo_operazione", "commento", "nomePrescrittore", "cognomePrescrittore", "rowid", "blocchetto" };

            return mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse in DPC
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="codiciMinsan">Codiche minsan che sono in DPC</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse in DPC</returns>
        public List<string> EstraiImpegnativeRosseDPC(string codiceUser, List<string> codiciMinsan, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosseDPC = new List<string>();

            // Joins each prescription of type 'TER' to its rows and therapies so it can be matched
            // on the product code co_codifa; DISTINCT returns each prescription once even when
            // several of its products are in the list.
            string sql = "select distinct i.codice, i.rowid from cart_impegnative i join cart_righe_impegnative r on i.codice = r.codice and r.rowid_imp = i.rowid and i.tipo_operaz = 'TER' join cart_terap t on t.codice=i.codice and t.rowid = r.rowid_tar where t.co_codifa in (";
            foreach (string minsan in codiciMinsan)
            {
                // Each code is quoted and followed by ", " so that the last separator can be cut
                // off below.
                sql += Quote(minsan) + ", ";
            }
            // Removes the final ", "; the list must be non-empty, which both callers ensure by
            // checking Count > 0 first.
            sql = sql.Remove(sql.Length - 2);
            // Applies the same red-prescription conditions as EstraiImpegnativeRosse, so the
            // rowids returned here can be matched against that list.
            sql += ") and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";

            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "codice", "rowid" };

            // Only rowid is kept from the two selected columns; codice is read from the query but
            // not returned.
            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
            
            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosseDPC.Add((string)riga["rowid"]);
                }
            }

            return listRosseDPC;
        }

        /// <summary>
        /// Estrae tutte le Ricette fuori lea
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette fuori lea</returns>
        public DataTable EstraiImpegnativeFuoriLea(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            // Selects rows with concessi_ssn like 'N', which the red queries exclude; no
            // dematerialization-marker filter is applied here.
            string sql = "select p.nome, p.cognome, p.codice_fiscale, dateformat(i.data_open, 'yyyymmdd'), i.tipo_operaz, i.commento, u.nomeuser, u.cognomeuser, i.rowid, i.id_imp from cart_impegnative i join pazienti p on p.codice = i.codice join users u on u.userid = i.prescrittore_id where concessi_ssn like 'N' and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";

            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "nomePaziente", "cognomePaziente", "codice_fiscale", "data_esecuzione", "tipo_operazione", "commento", "nomePrescrittore", "cognomePrescrittore", "rowid", "blocchetto" };

            return mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse che contengono psicotropi
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse che contengono psicotropi</returns>
        public List<string> GetImpegnativeRossePsicotropi(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosse = new List<string>();

            // A therapy prescription qualifies when any of its products meets at least one of
            // three conditions: stupef in a fixed code list, prescriv equal to a fixed value, or
            // co_attivo in a fixed code list.
            string sql = "select distinct i.codice, i.rowid from cart_impegnative i join cart_righe_impegnative r on i.codice = r.codice and r.rowid_imp = i.rowid and i.tipo_operaz = 'TER' join cart_terap t on t.codice=i.codice and t.rowid = r.rowid_tar join mn_v_prodotti p on p.codice_prodotto = t.co_codifa join mn_prodotti_fast f on p.codice_prodotto = f.codice_prodotto where (p.stupef IN ('36','37','38','39','40','22','23','24') OR f.prescriv = '74' OR p.co_attivo in ( '230001','248100','46801','748100','240001')) and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";

            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "codice", "rowid" };

            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
            
            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosse.Add((string)riga["rowid"]);
                }
            }

            return listRosse;
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse che contengono ossigeno liquido
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse che contengono ossigeno liquido</returns>
        public List<string> GetImpegnativeRosseOssigeno(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosseOssigeno = new List<string>();

            // A therapy prescription qualifies when any of its products has the single fixed
            // co_attivo value checked in the subquery.
            string sql = "select distinct i.codice, i.rowid from cart_impegnative i join cart_righe_impegnative r on i.codice = r.codice and r.rowid_imp = i.rowid and i.tipo_operaz = 'TER' join cart_terap t on t.codice=i.codice and t.rowid = r.rowid_tar where t.co_codifa in ( Select p.codice_prodotto from mn_v_prodotti p where p.co_attivo = '279900') and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";
            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "codice", "rowid" };

            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
            
            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosseOssigeno.Add((string)riga["rowid"]);
                }
            }

            return listRosseOssigeno;
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse che contengono farmaceutica presidi
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse che contengono farmaceutica di presidi</returns>
        public List<string> GetImpegnativeRosseFarmaceuticaPresidi(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosse = new List<string>();

            // A product qualifies when the first character of its codice_atc sorts before 'A', for
            // instance a leading digit.
            string sql = "select distinct i.codice, i.rowid from cart_impegnative i join cart_righe_impegnative r on i.codice = r.codice and r.rowid_imp = i.rowid and i.tipo_operaz = 'TER' join cart_terap t on t.codice=i.codice and t.rowid = r.rowid_tar where t.co_codifa in ( Select p.codice_prodotto from mn_v_prodotti p where substr(p.codice_atc, 1, 1) < 'A') and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";
            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "codice", "rowid" };

            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
            
            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosse.Add((string)riga["rowid"]);
                }
            }

            return listRosse;
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse che contengono eparine
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse che contengono eparine</returns>
        public List<string> GetImpegnativeRosseFarmaceuticaEparine(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosse = new List<string>();

            // A product qualifies when its codice_atc starts with the prefix 'B01AB'.
            string sql = "select distinct i.codice, i.rowid from cart_impegnative i join cart_righe_impegnative r on i.codice = r.codice and r.rowid_imp = i.rowid and i.tipo_operaz = 'TER' join cart_terap t on t.codice=i.codice and t.rowid = r.rowid_tar where t.co_codifa in ( Select p.codice_prodotto from mn_v_prodotti p where codice_atc like 'B01AB%')and i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";
            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            string[] headerNames = { "codice", "rowid" };

            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);

            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosse.Add((string)riga["rowid"]);
                }
            }

            return listRosse;
        }

        /// <summary>
        /// Estrae tutte le Ricette Rosse che contengono anche uno o piu accertamenti o richieste
        /// </summary>
        /// <param name="codiceUser">Id utente</param>
        /// <param name="dataDa">Data inizio estrazione</param>
        /// <param name="dataA">Data fine estrazione</param>
        /// <param name="SoloMiei">0 visualizza solo le mie, 1 visulizza come tutte ma escludendo le mie, 2 visualizza tutte</param>
        /// <returns>Tutte le ricette rosse che contengono accertamenti o richieste</returns>
        public List<string> GetImpegnativeRosseAccertamentiRichieste(string codiceUser, DateTime dataDa, DateTime? dataA, int SoloMiei)
        {
            List<string> listRosse = new List<string>();

            // Joins patients and users so the selection matches the rows of
            // EstraiImpegnativeRosse, and returns only the rowid.
            string sql = "select i.rowid from cart_impegnative i join pazienti p on p.codice = i.codice join users u on u.userid = i.prescrittore_id where i.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' and (concessi_ssn not like 'N' and (i.commento NOT like '%#?2_@%' AND i.commento NOT like '%#?03@%' AND i.commento NOT like '%#?0.3@%')) ";
            if (dataA != null)
                sql += "and i.data_open <= '" + dataA.Value.ToString("yyyy-MM-dd") + "' ";
            if (SoloMiei == (int)GestioneEstrazioni.SoloMiei)
                sql += "AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.Entrambi)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)
                sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id = " + Quote(codiceUser) + " ";
            else
                if (SoloMiei == (int)GestioneEstrazioni.AMieiPazienti)
                    sql += "AND i.titolare_id = " + Quote(codiceUser) + " AND i.prescrittore_id != " + Quote(codiceUser) + " ";

            // This condition is appended after the ownership filter, so every returned rowid
            // belongs to an operation other than 'TER'.
            sql += "AND i.tipo_operaz <> 'TER' ";

            // A single header because the query selects only the rowid column.
            string[] headerNames = { "rowid" };

            DataTable temp = mille.GetDataTableFromListofString(mille.ExecuteSelectLarge(sql), headerNames);
            
            foreach (DataRow riga in temp.Rows)
            {
                if (!riga.IsNull("rowid"))
                {
                    listRosse.Add((string)riga["rowid"]);
                }
            }

            return listRosse;
        }

        /// <summary>
        /// Shared log4net logger for the class, created once when the type is initialised and used
        /// by every method, including for errors swallowed while parsing.
        /// </summary>
        static private ILog Logger = LogManager.GetLogger(typeof(DbExtractor));
    }
}
