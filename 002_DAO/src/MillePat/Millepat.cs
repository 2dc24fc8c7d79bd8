/*
 * Wraps a late-bound COM server as string-in, string-out calls. Each call goes through
 * Type.InvokeMember by method name. Init creates the instance by ProgID and calls its new method,
 * Connetti logs in and keeps the credentials, and Disconnetti tears the instance down. Most
 * wrappers first call RiconnettiSeServe, which probes the server with get_error; if the probe
 * throws, it rebuilds the instance and logs in again with the saved credentials. Server-side
 * objects are referred to by string handles from new_object and are driven through call_method or
 * call_method_pipe. LeggiDataTable and TabelleGetResultsetPerRicerca turn those results into
 * DataTables with string columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.IO;


namespace DAO.MillePat
{
    /// <summary>
    /// Holds one COM instance at a time in ole_millepat, and every wrapper reads that field, so
    /// Init must have succeeded before any other call is made.
    /// </summary>
    internal class Millepat
    {
        /// <summary>
        /// Runtime type of the COM instance. Every server call is InvokeMember on this type by
        /// method name, so a misspelt or unknown name fails only when it is called, as an exception
        /// from InvokeMember.
        /// </summary>
        private System.Type ole_millepatType = null;
        private object ole_millepat = null;
        /// <summary>
        /// Disconnetti sends disconnetti only when isConnected and isLogged are both true. Init
        /// with force_connection sets both without any login, Connetti sets only isConnected, and
        /// the IsLogged setter is the only other way to set isLogged.
        /// </summary>
        private bool isConnected = false;
        private bool isLogged = false;
        /// <summary>
        /// Handle returned by new_object for i_professionista, taken right after a successful login
        /// in Connetti.
        /// </summary>
        private string hl_prof;
        /// <summary>
        /// These four are saved by Connetti and Init so that Start can rebuild the session without
        /// the caller supplying them again.
        /// </summary>
        private string mwUsername;
        private string mwPassword;
        private string mwSwChiamante;
        private string mwIdApplicazione;

        private bool debug = false;
        /// <summary>
        /// This is a relative path, so it resolves against the process's current directory.
        /// AppendAllText does not create the log folder, and the exception it raises is swallowed
        /// by log.
        /// </summary>
        private string logFile = "log\\DAO.Millepat.log";

        public bool IsLogged
        {
            set { isLogged = value; }
        }
        public bool IsConnected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// Appends the message exactly as given and adds no newline, so messages without a trailing
        /// \n run on into the next entry. It does nothing unless the constructor set debug, and it
        /// ignores any I/O error so that tracing cannot break a COM call.
        /// </summary>
        private void log(string message)
        {
            if (debug)
            {
                try
                {
                    System.IO.File.AppendAllText(logFile, message);
                }
                catch (System.Exception)
                {
                }
            }
        }
        /// <summary>
        /// Called once by the constructor; its result decides whether log writes anything for the
        /// whole life of the instance, so changing the registry value needs a new Millepat.
        /// </summary>
        private bool isDebug()
        {
            RegistryKey LM = Registry.LocalMachine;

            try
            {
                // A missing key makes myKey null, and a missing value makes GetValue return null;
                // either throws and is caught as "not debug". Only the exact string "yes" turns
                // logging on. The key is closed in every case.
                using (RegistryKey myKey = LM.OpenSubKey("SOFTWARE\\Elvetia-Teltaza"))
                    if (myKey.GetValue("debug").Equals("yes"))
                        return true;
            }
            catch (System.Exception)
            {
                // La chiave non esiste
            }
            return false;
        }

        public Millepat()
        {
            debug = isDebug();
            log("##########################################################");
        }
        /// <summary>
        /// Creates a fresh COM instance by ProgID and calls its new method, returning false if
        /// either step throws. If only new fails, ole_millepat is already set to the new object.
        /// With force_connection the flags report connected and logged in although no login took
        /// place, which makes a later Disconnetti send disconnetti.
        /// </summary>
        public bool Init(string swChiamante, string idApplicazione, bool force_connection)
        {
            // Stored before the COM object is created, so Start can re-run Init with the same
            // values even after an earlier attempt failed.
            mwIdApplicazione = idApplicazione;
            mwSwChiamante = swChiamante;

            try
            {
                // CreateObject throws when the ProgID is not registered, and that is reported as
                // a false return.
                ole_millepat = Microsoft.VisualBasic.Interaction.CreateObject("Sylenor.Server");
                ole_millepatType = ole_millepat.GetType();
                log("\'ole_millepat instance: " + ole_millepat.ToString() + '\n');

                // The object's own new method must run right after creation; it is invoked with no
                // arguments.
                ole_millepatType.InvokeMember("new", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);
            }
            catch (System.Exception ex)
            {
                log("new \'Exception: " + ex.Message + "\n");
                return false;
            }

            log("new \'OK\n");

            if (force_connection)
            {
                isConnected = true;
                isLogged = true;
            }
            return true;
        }

        /// <summary>
        /// Logs in through the server's connetti. An empty or null result means success; any other
        /// text is the server's error, which is thrown as the exception message after isConnected
        /// is cleared. The credentials are saved before the call, so even a rejected pair is what
        /// Start will retry later.
        /// </summary>
        public void Connetti(string username, string password)
        {
            mwUsername = username;
            mwPassword = password;
            object[] param = { username, password };

            // Needs Init to have succeeded; while ole_millepatType is still null, this line throws
            // NullReferenceException.
            string result = (string)ole_millepatType.InvokeMember("connetti", BindingFlags.InvokeMethod, null, ole_millepat, param);

            // The password is replaced by *** in the trace; the user name is written as is.
            log(String.Format("connetti {0},{1} \'{2}\n", username, "***", result));

            if (string.IsNullOrEmpty(result))
                isConnected = true;
            else
            {
                isConnected = false;
                throw new System.Exception(result);
            }

            // Reached only after a successful login. NewObject first probes with get_error, and if
            // that probe fails it calls Start, which calls Connetti again.
            hl_prof = NewObject("i_professionista", "");
        }

        /// <summary>
        /// Tears down the COM instance and swallows any exception on the way. Whatever fails, the
        /// finally block resets ole_millepat and both flags, so the object is left disconnected.
        /// </summary>
        public void Disconnetti()
        {
            try
            {
                if (isConnected && isLogged)
                {
                    log(String.Format("disconnetti\n"));
                    // A failed disconnetti, as on a dropped link, still lets destroy and free run.
                    try { ole_millepatType.InvokeMember("disconnetti", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null); } catch { }

                    log(String.Format("destroy\n"));
                    ole_millepatType.InvokeMember("destroy", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);

                    log(String.Format("free\n"));
                    ole_millepatType.InvokeMember("free", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);

                    // ReleaseComObject takes the field by ref and sets it to null, so the block
                    // below is skipped after this one runs. That block covers an instance that
                    // exists while the flags are not both true, such as after Connetti with
                    // isLogged never set.
                    ReleaseComObject(ref ole_millepat);
                }

                if (ole_millepat != null)
                {
                    log(String.Format("destroy\n"));
                    ole_millepatType.InvokeMember("destroy", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);

                    log(String.Format("free\n"));
                    ole_millepatType.InvokeMember("free", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);

                    ReleaseComObject(ref ole_millepat);
                }

            }
            catch
            {
            }
            finally
            {
                ole_millepat = null;
                isConnected = false;
                isLogged = false;
            }
        }
        /// <summary>
        /// Calls Marshal.ReleaseComObject until the wrapper's reference count reaches zero, so the
        /// COM object is released now rather than at garbage collection. Errors, such as passing an
        /// object that is not a COM object, are ignored. The caller's variable is set to null in
        /// every case.
        /// </summary>
        private void ReleaseComObject(ref Object Reference)
        {
            if (Reference == null) return;

            try
            {
                try
                {
                    // Each call returns the count that remains; for example, counts of 2, then 1,
                    // then 0 end the loop after three calls.
                    while (Marshal.ReleaseComObject(Reference) > 0)
                    { }
                }
                catch
                {
                }
            }
            finally
            {
                Reference = null;
            }
        }
        /// <summary>
        /// Treats a throw from get_error as the sign of a lost session, and ignores the value
        /// get_error returns. Any exception gives false, including the one raised when Init has not
        /// set the instance.
        /// </summary>
        private bool VerificaSeConnesso()
        {
            try
            {
                // non si puo' utilizzare connesso in quanto gestito
                // con logiche differenti
                // nella connetti

                log(String.Format("verifica_connessione ( -> get_error() )\n"));
                ole_millepatType.InvokeMember("get_error", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, null);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Passes the eight values in this order to the server's carica_nuovo and returns its text
        /// unchanged. When debug is on, all eight values are written to the trace.
        /// </summary>
        public string carica_nuovo(String smedicotitolare, String scognome, String snome, String ssesso, String snascita,
                 String sconvenzione, String scodicefiscale, String scodicesanitario)
        {
            // The reconnect outcome is not checked; the InvokeMember below is attempted whether or
            // not the session could be restored.
            RiconnettiSeServe();
            object[] param = { smedicotitolare, scognome, snome, ssesso, snascita,
                                 sconvenzione, scodicefiscale, scodicesanitario};

            log(String.Format("carica_nuovo {0},{1},{2},{3},{4},{5},{6},{7}\n", smedicotitolare, scognome, snome, ssesso, snascita,
                                 sconvenzione, scodicefiscale, scodicesanitario));

            string result = (string)ole_millepatType.InvokeMember("carica_nuovo", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);

            log(String.Format("\'carica_nuovo return: {0}\n", result));

            return result;
        }

        /// <summary>
        /// Rebuilds the COM instance and logs in again with the credentials from the last Connetti.
        /// Empty credentials, or credentials that were never set, stop it.
        /// </summary>
        private bool Start()
        {
            // When no credentials were saved, for example when the session came only from Init
            // with force_connection, no reconnect is attempted.
            if (String.IsNullOrEmpty(mwUsername) || String.IsNullOrEmpty(mwPassword))
            {
                isConnected = false;         
                return false;
            }

            // Init with force_connection false leaves the flags alone, so isConnected is then
            // decided by Connetti alone.
            if (!Init(mwSwChiamante, mwIdApplicazione, false))
            {
                isConnected = false;
                return false;
            }

            // Connetti throws on a rejected login, so Start can raise an exception through
            // RiconnettiSeServe into whichever wrapper called it.
            Connetti(mwUsername, mwPassword);

            return isConnected;
        }
        /// <summary>
        /// Returns true when the probe succeeds or Start restores the session. Every caller in this
        /// class ignores the value and goes on to make its COM call.
        /// </summary>
        private bool RiconnettiSeServe()
        {
            bool ret = true;
            if (!VerificaSeConnesso())
            {
                if (!Start())
                {
                    ret = false;
                }
            }

            return ret;
        }
        /// <summary>
        /// Calls leggi_attributo with only the attribute name and no handle. The two-argument
        /// overload instead goes through call_method on a handle.
        /// </summary>
        public string LeggiAttributo(string attributo)
        {
            RiconnettiSeServe();
            log(String.Format("leggi_attributo {0}\n", attributo));
            object[] param = { attributo };
            string result = (string)ole_millepatType.InvokeMember("leggi_attributo", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'leggi_attributo return: {0}\n", result));
            return result;
        }
        /// <summary>
        /// Same pattern as LeggiAttributo, but calls utente_leggi_attributo.
        /// </summary>
        public string UtenteLeggiAttributo(string attributo)
        {
            RiconnettiSeServe();
            object[] param = { attributo };
            log(String.Format("utente_leggi_attributo {0}\n", attributo));
            string result = (string)ole_millepatType.InvokeMember("utente_leggi_attributo", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'utente_leggi_attributo return: {0}\n", result));
            return result;
        }
        /// <summary>
        /// Creates a server-side object of the given class and returns its string handle. That
        /// handle is later passed to call_method, call_method_pipe and destroy_object;
        /// LeggiDataTable passes the table name as parametro.
        /// </summary>
        public string NewObject(string classe, string parametro)
        {
            RiconnettiSeServe();
            object[] param = { classe, parametro };
            log(String.Format("new_object {0}, {1}\n", classe, parametro));
            string result = (string)ole_millepatType.InvokeMember("new_object", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'new_object return {0}\n", result));
            return result;
        }
        /// <summary>
        /// Calls skip with the constant string "false" as its only argument; nothing is returned.
        /// </summary>
        public void Skip()
        {
            RiconnettiSeServe();
            object[] param = { "false" };
            log(String.Format("skip\n"));
            ole_millepatType.InvokeMember("skip", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }
        public string GetDettaglioFarmaco(string tipo_dettaglio, string minsan)
        {
            RiconnettiSeServe();
            object[] param = { tipo_dettaglio, minsan };
            log(String.Format("get_dettaglio_farmaci {0},{1}\n", tipo_dettaglio, minsan));
            string result = (string)ole_millepatType.InvokeMember("get_dettaglio_farmaci", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'get_dettaglio_farmaci return: {0}\n", result));
            return result;
        }
        public string GetOpzione(string oggetto, string opzione)
        {
            RiconnettiSeServe();
            object[] param = { oggetto, opzione };
            log(String.Format("get_opzione {0},{1}\n", oggetto, opzione));
            string result = (string)ole_millepatType.InvokeMember("get_opzione", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'get_opzione return: {0}\n", result));
            return result;
        }
        public string GetOpzionePerAssociante(string codiceFiscaleUtente, string opzione)
        {
            RiconnettiSeServe();
            object[] param = { codiceFiscaleUtente, opzione };
            log(String.Format("get_opzione_per_associante {0},{1}\n", codiceFiscaleUtente, opzione));
            string result = (string)ole_millepatType.InvokeMember("get_opzione_per_associante", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'get_opzione_per_associante return: {0}\n", result));
            return result;
        }
        /// <summary>
        /// Returns the server's text as an int. A null result becomes 0, and non-numeric text
        /// throws FormatException.
        /// </summary>
        public int Carica(string parametri, string ordinamento)
        {
            RiconnettiSeServe();
            object[] param = { parametri, ordinamento };
            log(String.Format("carica {0},{1}\n", parametri, ordinamento));
            string result = (string)ole_millepatType.InvokeMember("carica", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'carica return: {0}\n", result));
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// Goes through call_method_pipe on the given handle with only Parametri; ordinamento is
        /// accepted but not sent.
        /// </summary>
        public string Carica(string Handle, string Parametri, string ordinamento)
        {
            string Result = CallMethodPipe(Handle, "carica", Parametri);
            return Result;
        }
        public string CaricaNuovo(string Handle, string Parametri)
        {
            string Result = CallMethodPipe(Handle, "carica_nuovo", Parametri);
            return Result;
        }
        /// <summary>
        /// Sends the id to select_single; any value the server returns is discarded.
        /// </summary>
        public void SelectSingle(string id)
        {
            RiconnettiSeServe();
            object[] param = { id };
            log(String.Format("select_single {0}\n", id));
            ole_millepatType.InvokeMember("select_single", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }

        /// <summary>
        /// Asks for one field of a table row by giving another field's name and value; the server's
        /// text is returned unchanged.
        /// </summary>
        public string TabelleLeggiAttributoGenericoPlus(string tabella, string campoRichiesto, string campoConosciuto, string valore)
        {
            RiconnettiSeServe();
            object[] param = { tabella, campoRichiesto, campoConosciuto, valore };
            log(String.Format("tabelle_leggi_attributo_generico_plus {0},{1},{2},{3}\n", tabella,campoRichiesto, campoConosciuto, valore));
            string result = (string)ole_millepatType.InvokeMember("tabelle_leggi_attributo_generico_plus", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'tabelle_leggi_attributo_generico_plus return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Raw call used twice by TabelleGetResultsetPerRicerca, which parses its result as
        /// tab-separated fields on CRLF-separated lines.
        /// </summary>
        private string InternalTabelleGetResultsetPerRicerca(string tabella, string modalita, string valore)
        {
            RiconnettiSeServe();
            object[] param = { tabella, modalita, valore };
            log(String.Format("tabelle_get_resultset_per_ricerca {0},{1},{2}", tabella, modalita, valore));
            string result = (string)ole_millepatType.InvokeMember("tabelle_get_resultset_per_ricerca", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'tabelle_get_resultset_per_ricerca return {0}", result));
            return result;
        }
       
        /// <summary>
        /// Unlike most wrappers, it does not call RiconnettiSeServe, so it runs against whatever
        /// instance is current. Only the first three values appear in the trace.
        /// </summary>
        public string AzioneIstantanea(string idApplicazione, string mittente, string idAzione, string parametriAzione, string eventualiMessaggiDiAbilitazione)
        {
            object[] param = { idApplicazione, mittente, idAzione, parametriAzione, eventualiMessaggiDiAbilitazione };
            log(String.Format("azione_istantanea {0},{1},{2}", idApplicazione, mittente, idAzione, parametriAzione, eventualiMessaggiDiAbilitazione));
            string result = (string)ole_millepatType.InvokeMember("azione_istantanea", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'azione_istantanea return {0}", result));
            return result;
        }
        /// <summary>
        /// Makes two server round trips: the first, with "?header?" as the value, returns the
        /// column names, and the second returns the data rows. For example, the header
        /// "\"COD\"\t\"DESCR\"\r\n" gives columns COD and DESCR, and the line "\"A1\"\t\"Test\""
        /// gives a row with A1 and Test. All columns are strings.
        /// </summary>
        public System.Data.DataTable TabelleGetResultsetPerRicerca(string tabella, string modalita, string valore)
        {
            string campiresultset = InternalTabelleGetResultsetPerRicerca(tabella, modalita, "?header?");
            // Every CRLF is removed before splitting, so a header spread over several lines merges
            // into one list. A repeated field name makes Columns.Add throw DuplicateNameException.
            string[] Campi = System.Text.RegularExpressions.Regex.Split(campiresultset.Replace("\r\n", ""), "\t");

            DataTable reg = new DataTable(tabella);
            //aggiungiamo delle colonne alla tabella
            foreach (string Campo in Campi)
            {
                // Quotes are stripped from column names here and from every data field below,
                // including quotes that sit inside values.
                reg.Columns.Add(Campo.Replace("\"",""), typeof(string));
            }

            string resultset = InternalTabelleGetResultsetPerRicerca(tabella, modalita, valore);
            // Empty lines, as in an empty resultset or after a final newline, are no rows. A row
            // with more fields than there are columns makes Rows.Add throw.
            string[] righe = resultset.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach(string riga in  righe)
            {
                // If a line has fewer fields than there are columns, Rows.Add gives the remaining
                // cells their default value, which is DBNull here.
                string[] dati = System.Text.RegularExpressions.Regex.Split(riga.Replace("\"", ""), "\t");
                reg.Rows.Add(dati);
            }
            return reg;
        }
        

        /// <summary>
        /// Fills a string DataTable with the given fields for every row of a server dataset. It
        /// creates an i_hl_dataset object named nome, loads it with filtro, then walks rows 1 to
        /// rowcount, selecting each with setrow and reading each field with leggi_attributo. For
        /// 100 rows of 5 fields that is 600 call_method calls, each preceded by a get_error probe.
        /// </summary>
        public DataTable LeggiDataTable(string nome, string filtro, string[] campi)
        {
            DataTable reg = new DataTable(nome);
            // Column names come straight from campi, so a repeated name throws
            // DuplicateNameException.
            foreach(string campo in campi)
            {
                reg.Columns.Add(campo, typeof(string));
            }
            
            string h_set = NewObject("i_hl_dataset", nome);
            CallMethodPipe(h_set, "carica", filtro);

            int righe = RowCount(h_set);
            // Rows are numbered from 1. A rowcount of 0, or a null result that converts to 0,
            // gives an empty table.
            for (int i = 1; i <= righe; i++)
            {
                SetRow(h_set, i.ToString());
                DataRow nuova = reg.NewRow();
                foreach (string campo in campi)
                {
                    string temp = CallMethod(h_set, "leggi_attributo", campo);
                    // Empty or null values are not written, so those cells stay DBNull instead of
                    // holding empty strings.
                    if (!String.IsNullOrEmpty(temp))
                    {
                        nuova[campo] = temp;
                    }
                }
                reg.Rows.Add(nuova);
            }
            // Releases the server-side dataset; this line is reached only when no call above
            // threw.
            DestroyObject(h_set);
            return reg;
        }

        /// <summary>
        /// Works like the three-argument overload but drops rows that fail per-field checks.
        /// post_filtro names fields, and post_filtro_valore holds the required value at the same
        /// index; a name prefixed with | accepts any of several |-separated values. For example,
        /// {"STATO","|SESSO"} with {"A","M|F"} keeps a row only if STATO is A and SESSO is M or F.
        /// Checking stops at the first field that fails.
        /// </summary>
        public DataTable LeggiDataTable(string nome, string filtro, string[] campi, string[] post_filtro, string[] post_filtro_valore)
        {
            DataTable reg = new DataTable(nome);
            foreach (string campo in campi)
            {
                reg.Columns.Add(campo, typeof(string));
            }

            // crea copie dei parametri

            string[] post_filtro_duplicate = new string[post_filtro.Length];
            post_filtro.CopyTo(post_filtro_duplicate, 0);

            // Both copies are sized by post_filtro.Length. A longer post_filtro_valore makes
            // CopyTo throw ArgumentException, and a shorter one fails later when it is indexed, so
            // the two arrays must have equal length.
            string[] post_filtro_valore_duplicate = new string[post_filtro.Length];
            post_filtro_valore.CopyTo(post_filtro_valore_duplicate, 0);

            string h_set = NewObject("i_hl_dataset", nome);
            CallMethodPipe(h_set, "carica", filtro);

            int righe = RowCount(h_set);
            for (int i = 1; i <= righe; i++)
            {
                SetRow(h_set, i.ToString());

                // questa parte del codice effettua un controllo su di  un campo 
                // e se non rispetta il valore richiesto
                // , attraverso la variabile skip, la riga verra' saltata

                // feature che gestisce più valori nel filtraggio
                // anteponendo | al nome del parametro, vengono cercati più valori, per cui 
                // veranno acettati i pazienti con valori del campo richiesto pari a M o pari a F


                bool skip = false;
                for (int post_filtro_attuale = 0; post_filtro_attuale < post_filtro.Length; post_filtro_attuale++)
                {
                    // The | mark is removed only to read the field; post_filtro itself keeps it.
                    string post_filtro_campo_parsificato = post_filtro[post_filtro_attuale].StartsWith("|") ? post_filtro[post_filtro_attuale].Substring(1) : post_filtro[post_filtro_attuale];
                    string leggi_campo_post_filtro = CallMethod(h_set, "leggi_attributo", post_filtro_campo_parsificato);

                    // Plain entries need an exact, case-sensitive match between the required value
                    // and the value read.
                    if (!post_filtro[post_filtro_attuale].StartsWith("|"))
                    {
                        // non si aspetta piu' campi del filtro
                        if (!post_filtro_valore[post_filtro_attuale].Equals(leggi_campo_post_filtro))
                        {
                            skip = true;
                            break;
                        }
                    }
                    else
                    {
                        // skippa i paziente non M o F (per esempio) se sono
                        // richiesti M e F
                        // e la seguente stringa ritorna un valore
                        // diverso dal filtro richiesto 
                        // es femminile = false maschile = true
                        // effettuiamo lo skip
                        string[] postfiltrovalori = post_filtro_valore[post_filtro_attuale].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        // Empty parts are dropped, so "M||F" behaves like "M|F", and an empty or
                        // null field value can never match.
                        if (Array.IndexOf(postfiltrovalori, leggi_campo_post_filtro) == -1)
                        {
                            skip = true;
                            break;
                        }
                        // modifica le stringhe del
                        // post filtro per rispecchiare il valore del paziente
                        post_filtro_duplicate[post_filtro_attuale] = post_filtro[post_filtro_attuale].Substring(1);
                        // The copy at this index now holds the value just read, and
                        // post_filtro_duplicate loses the | mark. Both are overwritten on every
                        // row that passes this check.
                        post_filtro_valore_duplicate[post_filtro_attuale] = leggi_campo_post_filtro;
                    }
                }

                if (skip)
                    continue;


                DataRow nuova = reg.NewRow();

                foreach (string campo in campi)
                {
                    string temp = string.Empty;
                    // The lookup searches post_filtro as given, so only plain entries can match a
                    // field name; their copy holds the required value, which equals the value
                    // read. A |-prefixed entry such as |SESSO never equals SESSO, so that field is
                    // read from the server again.
                    int usato_prima = Array.IndexOf(post_filtro, campo);
                    if (usato_prima > -1)
                    {
                        temp = post_filtro_valore_duplicate[usato_prima];
                    }else
                    temp = CallMethod(h_set, "leggi_attributo", campo);

                    if (!String.IsNullOrEmpty(temp))
                    {
                        nuova[campo] = temp;
                    }
                }
                reg.Rows.Add(nuova);
            }
            DestroyObject(h_set);
            return reg;
        }

        /// <summary>
        /// Generic call on a server object, sending the handle, the method name and one argument
        /// and returning text. Used here for leggi_attributo, rowcount and setrow.
        /// </summary>
        private string CallMethod(string Handle, string Metodo, string Parametro1)
        {
            RiconnettiSeServe();
            object[] param = { Handle, Metodo, Parametro1 };
            log(String.Format("call_method {0},{1},{2}", Handle, Metodo, Parametro1));
            string result = (string)ole_millepatType.InvokeMember("call_method", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format(" \'return: {0}", result));
            return result;
        }
        /// <summary>
        /// Four-argument form, used by ScriviAttributo to pass a name and a value; only the first
        /// three values appear in the trace.
        /// </summary>
        private string CallMethod(string Handle, string Metodo, string Parametro1, string Parametro2)
        {
            RiconnettiSeServe();
            object[] param = { Handle, Metodo, Parametro1, Parametro2 };
            log(String.Format("call_method {0},{1},{2}", Handle, Metodo, Parametro1, Parametro2));
            string result = (string)ole_millepatType.InvokeMember("call_method", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format(" \'return: {0}\n", result));
            return result;
        }
        /// <summary>
        /// Same shape as CallMethod but goes to call_method_pipe, with all parameters in a single
        /// string. The Obsolete attribute points callers to CallMethod.
        /// </summary>
        [Obsolete("Utilizzare CallMethod")]
        private string CallMethodPipe(string handle, string metodo, string parametri)
        {
            RiconnettiSeServe();
            object[] param = {handle, metodo, parametri};
            log(String.Format("call_method_pipe {0},{1},{2} \'", handle, metodo, parametri));
            string result = (string) ole_millepatType.InvokeMember("call_method_pipe", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format(" \'return: {0}\n", result));
            return result;
        }
        public void SetOpzione(string oggetto, string opzione, string valore)
        {
            RiconnettiSeServe();
            object[] param = { oggetto, opzione, valore };
            log(String.Format("set_opzione {0},{1},{2} \'", oggetto, opzione, valore));
            ole_millepatType.InvokeMember("set_opzione", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }
        public string InserisciCertificatoConAllegato(string Titolo, string Codice, string Testo, string Files)
        {
            RiconnettiSeServe();
            object[] param = { Titolo, Codice, Testo, Files};
            log(String.Format("inserisci_certificato_con_allegato {0},{1},{2},{3} ", Titolo, Codice, Testo, Files));
            string result = (string)ole_millepatType.InvokeMember("inserisci_certificato_con_allegato", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format(" \'return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Returns nothing; any text that scrivi_attributo returns is discarded.
        /// </summary>
        public void ScriviAttributo(string Handle, string Nome, string Valore)
        {
            CallMethod(Handle, "scrivi_attributo", Nome, Valore);
        }
        /// <summary>
        /// Calls aggiorna on the handle through call_method_pipe, with an empty parameter string.
        /// </summary>
        public void Aggiorna(string Handle)
        {
            // handle call
            CallMethodPipe(Handle, "aggiorna", "");
            
        }
        /// <summary>
        /// Passes type, parameter and file name to genera_xml; nothing is returned or traced.
        /// </summary>
        public void GeneraXml(string Tipo, string Parametro, string Filename)
        {
            RiconnettiSeServe();
            object[] param = { Tipo, Parametro, Filename };
            ole_millepatType.InvokeMember("genera_xml", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }

        /// <summary>
        /// Calls genera_xml_extract32k with an empty third argument where GeneraXml passes a file
        /// name, and returns the text directly without tracing it.
        /// </summary>
        public string GeneraXmlString(string Tipo, string Parametro)
        {
            RiconnettiSeServe();
            object[] param = { Tipo, Parametro, "" };
            return (string) ole_millepatType.InvokeMember("genera_xml_extract32k", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);

        }

        /// <summary>
        /// Returns genera_publ_impegnativa's text for the given patient code and row id.
        /// </summary>
        public string GeneraPublImpegnativaString(string codicePaziente, string rowidImpegnativa)
        {
            RiconnettiSeServe();
            object[] param = { codicePaziente, rowidImpegnativa };

            return (string)ole_millepatType.InvokeMember("genera_publ_impegnativa", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            
        }


        /// <summary>
        /// Same as GeneraPublImpegnativaString, plus a third argument passed to
        /// genera_publ_impegnativa_light.
        /// </summary>
        public string GeneraPublImpegnativaStringLight(string codicePaziente, string rowidImpegnativa, string userid_medico_inviante_per_intestazione)
        {
            RiconnettiSeServe();
            object[] param = { codicePaziente, rowidImpegnativa, userid_medico_inviante_per_intestazione };
            return (string)ole_millepatType.InvokeMember("genera_publ_impegnativa_light", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }
        
        /// <summary>
        /// Handle-based overload, distinct from LeggiAttributo(attributo), which calls the server's
        /// leggi_attributo without a handle.
        /// </summary>
        public string LeggiAttributo(string Handle, string Nome)
        {
            return CallMethod(Handle, "leggi_attributo", Nome);
        }

        /// <summary>
        /// Releases a server-side object whose handle came from NewObject, as LeggiDataTable does
        /// after reading.
        /// </summary>
        public void DestroyObject(string Handle)
        {
            RiconnettiSeServe();
            object[] param = { Handle };
            log(String.Format("destroy_object {0} /n/n/n", Handle));
            ole_millepatType.InvokeMember("destroy_object", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);

        }

        public void ImpostaIdentificativoPrivatoFonte(string IdFonte)
        {
            RiconnettiSeServe();
            object[] param = { IdFonte };
            ole_millepatType.InvokeMember("imposta_identificativo_privato_fonte", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }
        /// <summary>
        /// Passes the certificate string and the SQL text unchanged to sql_dump_string and returns
        /// its text; nothing is traced.
        /// </summary>
        public string SqlDumpString(string Certificato, string Sql)
        {
            RiconnettiSeServe();
            object[] param = { Certificato, Sql };
            string result = (string)ole_millepatType.InvokeMember("sql_dump_string", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            return result;
        }
        /// <summary>
        /// Sends the four values to set_extended_per_impegnativa and returns the server's text.
        /// </summary>
        public string SetExtendedImpegnativa(string scodice, string srowid, string tipo_ext, string valore)
        {
            RiconnettiSeServe();
            object[] param = { scodice, srowid, tipo_ext, valore };
            string result = (string)ole_millepatType.InvokeMember("set_extended_per_impegnativa", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            return result;
        }
        public string GetExtendedImpegnativa(string scodice, string srowid, string tipo_ext)
        {
            RiconnettiSeServe();
            object[] param = { scodice, srowid, tipo_ext };
            string result = (string)ole_millepatType.InvokeMember("get_extended_per_impegnativa", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            return result;
        }
        /// <summary>
        /// Same pattern as SqlDumpString, but calls sql_exec.
        /// </summary>
        public string SqlExec(string Certificato, string Sql)
        {
            RiconnettiSeServe();
            object[] param = { Certificato, Sql };
            string result = (string)ole_millepatType.InvokeMember("sql_exec", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            return result;
        }

        /// <summary>
        /// A null result from the server converts to 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public int RowCount(string handle)
        {
            string result = CallMethod(handle, "rowcount", "");
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// The row index is passed as text; LeggiDataTable sends 1-based indexes.
        /// </summary>
        public void SetRow(string handle, string p)
        {
            CallMethod(handle, "setrow", p);
        }

        public void AbortImpegnativa(string codicePaziente, string rowidImpegnativa)
        {
            RiconnettiSeServe();
            object[] param = { codicePaziente, rowidImpegnativa};
            ole_millepatType.InvokeMember("abort_impegnativa", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);

        }

        /// <summary>
        /// Sent through esegui_comando with inserisci_avviso as the method name.
        /// </summary>
        public void InserisciAvviso(string Avviso)
        {            
            EseguiComando("inserisci_avviso", Avviso);
        }

        /// <summary>
        /// Fetches a large dump in parts. sql_dump_large_string_h returns a handle, then
        /// sql_dump_large_string_get is called with that handle until it returns empty or null, and
        /// each part is appended. For example, parts "ab", "cd" and "" give "abcd" after three get
        /// calls. There is no reconnect probe here.
        /// </summary>
        public string sql_dump_large_string(string certificato, string Sql)
        {
            string handle = string.Empty;
            string ret = string.Empty;
            string partial = string.Empty;
            
            object[] param = { certificato, Sql };
            handle = (string)ole_millepatType.InvokeMember("sql_dump_large_string_h", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            do
            {
                object[] temp = { handle };
                partial = (string)ole_millepatType.InvokeMember("sql_dump_large_string_get", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, temp);
                ret += partial;
            } while (!String.IsNullOrEmpty(partial));
            return ret;
        }

        /// <summary>
        /// Always sends "true" as the first argument, ahead of the method name and the value.
        /// </summary>
        public void EseguiComando(string metodo, string valore)
        {
            RiconnettiSeServe();
            object[] param = { "true", metodo, valore };
            ole_millepatType.InvokeMember("esegui_comando", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
        }

        /// <summary>
        /// Passes the patient codes and the text to inserisci_avviso_per_codice_pazienti and
        /// returns the server's text.
        /// </summary>
        public string InserisciAvvisoPerCodicePazienti(string codici, string testo)
        {
            RiconnettiSeServe();
            string result = string.Empty;
            object[] param = { codici, testo };
            result = (string)ole_millepatType.InvokeMember("inserisci_avviso_per_codice_pazienti", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);

            return result;
        }

        /// <summary>
        /// Sends aggiungi_richiesta_accertamento with the service and problem codes and traces both
        /// the call and its result.
        /// </summary>
        public string AggiungiAccertamento(string codice_prestazione, string codice_problema)
        {
            RiconnettiSeServe();
            object[] param = { codice_prestazione, codice_problema};
            log(String.Format("aggiungi_richiesta_accertamento {0},{1}\n", codice_prestazione, codice_problema));
            string result = (string)ole_millepatType.InvokeMember("aggiungi_richiesta_accertamento", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'aggiungi_richiesta_accertamento return: {0}\n", result));
            return result;
        }
        
        /// <summary>
        /// Sends the file name, table, row id and note to aggiungi_allegato and returns its text.
        /// </summary>
        public string AggiungiAllegato(string filename, string tabella, string rowid, string nota)
        {
            RiconnettiSeServe();
            object[] param = { filename, tabella, rowid, nota };
            log(String.Format("aggiungi_allegato {0},{1},{2},{3}\n", filename, tabella, rowid, nota));
            string result = (string)ole_millepatType.InvokeMember("aggiungi_allegato", System.Reflection.BindingFlags.InvokeMethod, null, ole_millepat, param);
            log(String.Format("\'aggiungi_allegato return: {0}\n", result));
            return result;
        }
    }
}
