/*
 * Lets the connected user pick a date range and a prescribing scope, runs several database
 * extractions of prescriptions, shows their counts and a percentage, and saves either one selected
 * list or a full report as CSV or PDF. frmReport_Shown opens the connection, either from a
 * command-line argument or through a login dialog, and then picks the region-specific CSV and PDF
 * printers. For region code 010 it also shows and sizes the extra panel. buttonEstrai_Click fills
 * the shared lists and the extracted dates, and both save handlers read them, so an extraction has
 * to succeed before saving is enabled. The scope radios set SoloMiei, which every extraction
 * receives. The result radios are kept exclusive by hand across two containers. The database is
 * disconnected when the form closes or when a device volume is removed with mask 9.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Elvetia.Common.Utilities;
using System.Windows.Forms;
using Elvetia.Sylenor.Contract;
using Elvetia.Common.CommonForms;
using DEMAT_REPORT.Resources;
using log4net;
using DEMAT_REPORT.Pdf;
using DEMAT_REPORT.Csv;
using System.Runtime.InteropServices;
using System.IO;

namespace DEMAT_REPORT
{
    public partial class frmReport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned by InitLog inside the constructor and used by every handler that catches an
        /// exception.
        /// </summary>
        ILog Logger;

        /// <summary>
        /// Stays null until frmReport_Shown copies Globals.Sylenor after a successful connection.
        /// The save handlers and GetFieldsToPrint read User through it.
        /// </summary>
        private ISylenor _mille;

        /// <summary>
        /// Holds the single command-line argument. frmReport_Shown splits it on '|' and passes the
        /// first two parts to bAccept. If the text has no '|', indexing the second part throws, and
        /// the outer catch then shows the message and closes the form.
        /// </summary>
        string _connectionParam = string.Empty;
        /// <summary>
        /// Created in _hook_sylenor_action on the form's window handle. Its removal event can end
        /// the application.
        /// </summary>
        DeviceVolumeMonitor fNative;
        /// <summary>
        /// Scope code passed to every extraction. The constructor starts it at 1 while
        /// radioButtonMie is checked. The scope radio handlers replace it with GestioneEstrazioni
        /// values.
        /// </summary>
        int SoloMiei;
        /// <summary>
        /// Scope wording that buttonEstrai_Click copies into labelTipoEstrazione. Changing the
        /// scope after an extraction leaves the label unchanged until the next extraction.
        /// </summary>
        string _tipoEstrazione;
        /// <summary>
        /// Set by GetFieldsToPrint from the selected result type. It becomes the default file name
        /// and is part of the PDF title. buttonEstrai_Click resets it to empty.
        /// </summary>
        string NomeEstrazione;
        /// <summary>
        /// These five lists are filled only by buttonEstrai_Click and stay null before the first
        /// extraction. The save buttons stay disabled until then.
        /// </summary>
        List<ImpegnativaDemat> listDematerializzate;
        List<ImpegnativaDemat> listRicetteRosse;
        List<ImpegnativaDemat> listFuoriLea;
        /// <summary>
        /// listDPC and listNonDPC are split out of the red prescriptions only for region 010. In
        /// other regions they stay the empty lists created at extraction time.
        /// </summary>
        List<ImpegnativaDemat> listDPC;
        List<ImpegnativaDemat> listNonDPC;
        /// <summary>
        /// Built in frmReport_Shown on the connected instance.
        /// </summary>
        DbExtractor extractFromDb = null;
        /// <summary>
        /// Both printers are chosen by region in frmReport_Shown: the Piemonte classes for code
        /// 010, the generic ones otherwise.
        /// </summary>
        iPrintCsv csvPrinter;
        IPrintFlussi pdfPrinter;
        /// <summary>
        /// The two dates are captured when extraction starts. Saving therefore reports the range
        /// that produced the lists, even if the pickers changed later.
        /// </summary>
        DateTime _dataDaEstratta;
        DateTime _dataAEstratta;
        /// <summary>
        /// Stays false while the constructor sets the pickers, so the date handlers do not show the
        /// ordering warning for those assignments.
        /// </summary>
        bool CanCheckData;
        internal static System.Threading.Thread t;

        [DllImport("User32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        #region Constructor/Destructor ------------------------------------------------------------------------------

        /// <summary>
        /// Reads the connection argument, builds the controls, starts logging, defaults the range
        /// to the current month so far, adds the file version to the title, and shrinks the layout
        /// for the hidden panel.
        /// </summary>
        public frmReport()
        {
            this.CanCheckData = false;
            
            // GetCommandLineArgs puts the executable path first, so a length of 2 means exactly
            // one user argument.
            var args = Environment.GetCommandLineArgs();
            if (args.Length == 2) 
            {
                _connectionParam = args[1];
            }            
            // Runs before InitLog. Nothing that fires during InitializeComponent uses Logger.
            this.InitializeComponent();
            this.InitLog();

            this.SoloMiei = 1;
            this._tipoEstrazione = "prescritte dall'utente";
            this.NomeEstrazione = "";

            // Example: if today is 15 March, the range is 1 March to 15 March.
            var dataOdierna = DateTime.Now;
            var dataDa = new DateTime(dataOdierna.Year, dataOdierna.Month, 1);
            var dateTimeMeseScorso = dataDa.AddMonths(-1);
            var dataA = dataDa.AddDays(-1);

            // Both assignments can raise ValueChanged, and CanCheckData is still false at this
            // point.
            this.dateTimeDataA.Value = dataOdierna;
            this.dateTimeDataDa.Value = dataDa;

            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            Text = Text + " [Vers. " + fileVersionInfo.FileVersion +"]";

            this.CanCheckData = true;
            
            // panelDPC starts invisible in the designer, so the form, panel1 and the results group
            // each lose the panel's height. frmReport_Shown adds the same height back for region
            // 010.
            if (!this.panelDPC.Visible) 
            {
                var panelDPCHeight = this.panelDPC.Height;
                this.Height = this.Height - panelDPCHeight;
                this.panel1.Height = this.panel1.Height - panelDPCHeight;
                this.groupBoxRisultati.Height = this.groupBoxRisultati.Height - panelDPCHeight;
            }
        }

        #endregion


        #region Device events and exit -----------------------------------------------------------------------------
        /// <summary>
        /// Called from frmReport_Load. The monitor needs a window handle, so the handle is forced
        /// to exist before the monitor is constructed. If this fails, the error is only logged and
        /// the form runs without device monitoring.
        /// </summary>
        private void _hook_sylenor_action()
        {
            try
            {
                if (!IsHandleCreated)
                    CreateHandle();

                fNative = new DeviceVolumeMonitor(Handle);

                fNative.Enabled = true;
                fNative.AsynchronousEvents = true;

                fNative.OnVolumeInserted += new DeviceVolumeAction(VolumeInserted);
                fNative.OnVolumeRemoved += new DeviceVolumeAction(VolumeRemoved);

            }
            catch (Exception Exp)
            {
                Logger.Error(this, Exp);
            }
        }

        /// <summary>
        /// Inserted volumes are subscribed but trigger nothing.
        /// </summary>
        void VolumeInserted(int aMask)
        {
        }


        /// <summary>
        /// Only a mask equal to 9 exits the application. Every other mask is ignored.
        /// </summary>
        void VolumeRemoved(int aMask)
        {
            if (aMask == 9)
                _ExitApp();
        }



        /// <summary>
        /// _close_app as written always returns true, so the disconnect is always followed by
        /// Application.Exit.
        /// </summary>
        void _ExitApp()
        {
            if (!_close_app(true, true))
                return;
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Globals.Sylenor is set to null even when Disconnetti throws. A later call, for example
        /// FormClosing after _ExitApp, therefore skips the disconnect.
        /// </summary>
        void _disconnect()
        {
            try
            {
                if (Globals.Sylenor != null)
                    Globals.Sylenor.Disconnetti();
            }
            catch (Exception Exp)
            {
                Logger.Error(this, Exp);
            }
            // Cleared outside the try, so Globals.Sylenor ends up null whether or not Disconnetti
            // succeeded.
            Globals.Sylenor = null;
        }

        /// <summary>
        /// Returns true in every case and disconnects only when disconnect_db is true.
        /// dead_notification does not affect the result.
        /// </summary>
        private bool _close_app(bool disconnect_db, bool dead_notification)
        {
            bool retvalue = true;
            if (retvalue && disconnect_db)
                _disconnect();
            return retvalue;
        }
        #endregion

        /// <summary>
        /// Opens the connection once the form is visible. An empty argument shows the login dialog;
        /// otherwise the argument's first two '|' parts go to bAccept. Any failure closes the form,
        /// which in turn runs FormClosing and its disconnect. If Sylenor is not installed, the
        /// thrown exception lands in the same catch, which logs it, shows its message and closes.
        /// </summary>
        private void frmReport_Shown(object sender, EventArgs e)
        {

            try
            {
                if (Globals.SylenorInstalled)
                {
                    var connectionParams = _connectionParam.Split('|');
                    bool bApertura_connessione = false;

                    if (string.IsNullOrEmpty(_connectionParam))
                        bApertura_connessione = DisplayLoginScreen();
                    else if (!this.bAccept(connectionParams[0], connectionParams[1]))
                        MessageBox.Show("Invalid or missing command line arguments", "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                        bApertura_connessione = true;

                    // Close is followed by return, so extractFromDb and the printers are never
                    // created for a rejected login.
                    if (!bApertura_connessione)
                    {
                        this.Close();
                        return;
                    }
                    else
                    {
                        this._mille = Globals.Sylenor;

                        this.extractFromDb = new DbExtractor(this._mille);

                        // For region 010, the DPC radios are relabelled, the hidden panel is
                        // shown, and the form, panel1 and results group grow by the panel's
                        // height. This reverses the shrink done in the constructor.
                        if (this._mille.User.CodiceRegione == "010") //Piemonte
                        {
                            this.csvPrinter = new PrintCsvPiemonte();
                            this.pdfPrinter = new PrintFlussiPiemonte();

                            this.radioButtonRosseDPC.Text = "Rosse non dematerializzabili";
                            this.radioButtonRosseNonDPC.Text = "Rosse dematerializzabili";
                            this.labelPercentualeDM.Text = "% dematerializzate / (dematerializzate + Rosse dematerializzabili)";
                            this.panelDPC.Visible = true;

                            var panelDPCHeight = this.panelDPC.Height;
                            this.Height = this.Height + panelDPCHeight;
                            this.panel1.Height = this.panel1.Height + panelDPCHeight;
                            this.groupBoxRisultati.Height = this.groupBoxRisultati.Height + panelDPCHeight;
                        }
                        else
                        {
                            this.csvPrinter = new PrintCsvGenerico();
                            this.pdfPrinter = new PrintFlussiGenerici();
                        }
                    }
                    // DoEvents handles pending window messages while the wait cursor shows; the
                    // default cursor is restored right after.
                    Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    Cursor = Cursors.Default;
                }
                else
                {
                    throw new Exception("Sylenor non risulta installato.");
                }
            }
            catch (Exception Exp)
            {
                Logger.Error(this, Exp);
                MessageBox.Show(Exp.Message, "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
        }

        /// <summary>
        /// Builds a model for the selected result radio, fills in the extracted dates and the
        /// user's identity, asks for a file name and writes with the printer that matches the
        /// chosen format. Cancelling the dialog writes nothing. A null model, when no result radio
        /// is checked, skips everything after the message already shown by GetFieldsToPrint.
        /// </summary>
        private void buttonSalva_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Must run before the dialog lines, because it sets NomeEstrazione, which becomes
                // the default file name.
                var model = this.GetFieldsToPrint();

                if (model != null)
                {
                    model.dataDa = this._dataDaEstratta;
                    model.dataA = this._dataAEstratta;
                    model.Cognome = this._mille.User.Cognome;
                    model.Nome = this._mille.User.Nome;
                    model.CodiceFiscale = this._mille.User.CodiceFiscale;

                    if (radioButtonCsv.Checked)
                    {
                        saveFileDialogExcel.FileName = this.NomeEstrazione;
                        if (saveFileDialogExcel.ShowDialog() == DialogResult.OK)
                        {
                            model.fileName = saveFileDialogExcel.FileName;
                            model.TipoDematerializzazione = labelTipoEstrazione.Text;
                            // The CSV branch takes its totals from the list counts.
                            model.TotaleDematerializzate = listDematerializzate.Count.ToString();
                            model.TotaleRosse = listRicetteRosse.Count.ToString();
                            model.NomeEstrazione = NomeEstrazione;
                            model.TotaleDPC = listDPC.Count.ToString();
                            model.TotaleNonDPC = listNonDPC.Count.ToString();
                            model.percentuale = textBoxPercentuale.Text;

                            // All three red variants go to the same red-prescription writer. The
                            // model's type value and the list it carries tell them apart.
                            if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Totali
                                || model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Dematerializzabili
                                || model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Non_Dematerializzabili)
                            {
                                csvPrinter.WriteRosseToCsvFile(model);
                            }
                            else if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Dematerializzate)
                            {
                                csvPrinter.WriteDematToCsvFile(model);
                            }
                            else if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Non_SSN)
                            {
                                csvPrinter.WriteNonSSNToCsvFile(model);
                            }
                        }
                    }
                    else if (radioButtonPdf.Checked)
                    {
                        saveFileDialogPdf.FileName = this.NomeEstrazione;

                        if (saveFileDialogPdf.ShowDialog() == DialogResult.OK)
                        {
                            // Unlike the CSV branch, the PDF branch copies its totals from the
                            // textboxes. It adds the DPC totals, percentage and label texts only
                            // for region 010.
                            model.startupPath = Application.StartupPath;
                            model.TipoDematerializzazione = this.NomeEstrazione + " - " + labelTipoEstrazione.Text;
                            model.fileName = saveFileDialogPdf.FileName;
                            model.TotaleDematerializzate = textBoxCountDemat.Text;
                            model.TotaleRosse = textBoxCountRosse.Text;

                            if (this._mille.User.CodiceRegione == "010") //Piemonte
                            {
                                model.TotaleDPC = textBoxDPC.Text;
                                model.TotaleNonDPC = textBoxNonDPC.Text;
                                model.percentuale = textBoxPercentuale.Text;
                                model.testoDPC = "Impegnative rosse non dematerializzabili: ";
                                model.TestoNonDpc = "Impegnative rosse dematerializzabili: ";
                                model.testoPercentuale = "Percentuale di dematerializzate su totale di dematerializzate + rosse dematerializzabili: ";
                            }

                            if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Totali || model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Dematerializzabili || model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Rosse_Non_Dematerializzabili)
                            {
                                pdfPrinter.PrintPdfRosse(model);
                            }
                            else if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Dematerializzate)
                            {
                                pdfPrinter.PrintPdfDemat(model);
                            }
                            else if (model.TipoDematerializzazioneSelezionata == TipoDematerializzazione.Non_SSN)
                            {
                                pdfPrinter.PrintPdfNonSSN(model);
                            }
                        }
                    }
                }

                Cursor = Cursors.Default;
            }
            catch (Exception Exp)
            {
                Cursor = Cursors.Default;
                Logger.Error(this, Exp);
                MessageBox.Show("Errore. Ripetere l'esatrazione.", "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs before Shown, so Utils and the device monitor are set up before the connection
        /// opens. The rest attaches explanatory tooltips to the scope radios and to each result
        /// radio with its count box.
        /// </summary>
        private void frmReport_Load(object sender, EventArgs e)
        {
            Utils.Init(new DAO.Sylenor.Sylenor());
            _hook_sylenor_action();

            ToolTip tooltipFirst = new ToolTip();
            tooltipFirst.SetToolTip(this.radioButtonMie, "Estrae le prestazioni effettuate su tutti i pazienti  presenti in archivio: propri e in carico ad altri medici");
            ToolTip tooltipSecond = new ToolTip();
            tooltipSecond.SetToolTip(this.radioButtonMiePazientiMiei, "Estrae le prestazioni prescritte sui soli pazienti del medico");
            ToolTip tooltipThird = new ToolTip();
            tooltipThird.SetToolTip(this.radioButtonMieiPazienti, "Estrae le prescrizioni effettuate sui pazienti in carico al medico siano esse fatte da lui o da altri medici");
            ToolTip tooltipFourth = new ToolTip();
            tooltipFourth.SetToolTip(this.radioButtonAmieiPazienti, "Estrae le prescrizioni effettuate da altri medici sui pazienti del medico");

            ToolTip tooltipFivth = new ToolTip();
            tooltipFivth.SetToolTip(this.radioButtondDematerializzate, "Numero di ricette che sono state dematerializzate (farmaci, accertamenti, richieste)");
            tooltipFivth.SetToolTip(this.textBoxCountDemat, "Numero di ricette che sono state dematerializzate (farmaci, accertamenti, richieste)");
            ToolTip tooltipSixth = new ToolTip();
            tooltipSixth.SetToolTip(this.radioButtonRosseTotali, "Numero totale di ricette rosse (farmaci DPC, etc..., ricette non dematerializzate per un qualsiasi motivo)");
            tooltipSixth.SetToolTip(this.textBoxCountRosse, "Numero totale di ricette rosse (farmaci DPC, etc..., ricette non dematerializzate per un qualsiasi motivo)");
            ToolTip tooltipSeventh = new ToolTip();
            tooltipSeventh.SetToolTip(this.radioButtonFuoriLea, "Numero ricette non SSN (farmaci fascia C, prestazioni fuori LEA)");
            tooltipSeventh.SetToolTip(this.textBoxFuoriLea, "Numero ricette non SSN (farmaci fascia C, prestazioni fuori LEA)");
            ToolTip tooltipEight = new ToolTip();
            tooltipEight.SetToolTip(this.radioButtonRosseDPC, "Numero ricette che non si possono dematerializzare per disposizioni nazionali e/o regionali");
            tooltipEight.SetToolTip(this.textBoxDPC, "Numero ricette che non si possono dematerializzare per disposizioni nazionali e/o regionali");
            ToolTip tooltipNineth = new ToolTip();
            tooltipNineth.SetToolTip(this.radioButtonRosseNonDPC, "Numero ricette che si possono dematerializzare e che per un qualsiasi motivo non è stato possibile");
            tooltipNineth.SetToolTip(this.textBoxNonDPC, "Numero ricette che si possono dematerializzare e che per un qualsiasi motivo non è stato possibile");
        }

        /// <summary>
        /// Disconnects on every close path, including the Close calls made by frmReport_Shown when
        /// login fails.
        /// </summary>
        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            _close_app(true, true);
        }

        private void buttonEstrai_Click(object sender, EventArgs e)
        {
            // Save, format and full report stay disabled until the extraction succeeds. If it
            // throws, they remain disabled, the user is told, and the results from the previous
            // extraction stay in the boxes.
            this.Cursor = Cursors.WaitCursor;
            // Cleared so that NomeEstrazione from the previous extraction cannot name a file until
            // GetFieldsToPrint sets it again.
            this.NomeEstrazione = "";
            this.buttonSalva.Enabled = false;
            this.groupBoxFormato.Enabled = false;
            this.buttonReport.Enabled = false;

            // Set before the try, so the label shows the current scope even if the extraction then
            // fails.
            labelTipoEstrazione.Text = "Impegnative " + _tipoEstrazione;

            try
            {
                // Captured before the queries; the save handlers use these values, not the
                // pickers.
                this._dataDaEstratta = dateTimeDataDa.Value;
                this._dataAEstratta = dateTimeDataA.Value;

                // Each extraction reads the picker values and the current SoloMiei. Each count box
                // is updated right after its own query, so a failure part-way leaves earlier boxes
                // new and later ones old.
                this.listDematerializzate = this.extractFromDb.EstraiDematerializzate(dateTimeDataDa.Value, dateTimeDataA.Value, SoloMiei);
                this.textBoxCountDemat.Text = this.listDematerializzate.Count.ToString();

                this.listRicetteRosse = this.extractFromDb.GetRicetteRosse(dateTimeDataDa.Value, dateTimeDataA.Value, SoloMiei);
                this.textBoxCountRosse.Text = this.listRicetteRosse.Count.ToString();

                Logger.Debug("frmReport.buttonEstrai_Click: listRicetteRosse.Count - " + this.listRicetteRosse.Count);

                this.listFuoriLea = this.extractFromDb.GetFuoriLea(dateTimeDataDa.Value, dateTimeDataA.Value, SoloMiei);
                this.textBoxFuoriLea.Text = this.listFuoriLea.Count.ToString();

                // Fresh empty lists ensure that regions other than 010 report zero DPC and zero
                // non-DPC and feed an empty list to the percentage.
                this.listDPC = new List<ImpegnativaDemat>();
				this.listNonDPC = new List<ImpegnativaDemat>();
				
				// lista delle ricette rosse che non si possono dematerializzare
				try {
					// A failure in the region 010 split only logs a warning. The fallback reports
					// zero DPC and treats every red prescription as non-DPC, with listNonDPC
					// pointing to the same list object as listRicetteRosse.
					if (this._mille.User.CodiceRegione == "010") 
					{
						extractFromDb.GetNonDematerializzabiliPiemonte(listRicetteRosse, dateTimeDataDa.Value, dateTimeDataA.Value, SoloMiei, out listDPC, out listNonDPC);
						this.textBoxDPC.Text = this.listDPC.Count.ToString();
						this.textBoxNonDPC.Text = this.listNonDPC.Count.ToString();
					}
				}
				catch (Exception errit) {
					Logger.Warn(this, errit);
					this.textBoxDPC.Text = "0";
					this.textBoxNonDPC.Text = this.textBoxCountRosse.Text;
					this.listNonDPC = this.listRicetteRosse;
				}

                // The float cast avoids integer division: 30 dematerialized and 10 non-DPC give 30
                // / 40 = 0.75, shown as 75.00 %, where pure integer division would give 0. With no
                // non-DPC, as outside region 010, any positive count gives 100.00 %. When both
                // counts are zero, the box is left empty instead of dividing by zero.
                if (listDematerializzate.Count + listNonDPC.Count > 0)
                {
                    var decPercentuale = listDematerializzate.Count / ((float)listDematerializzate.Count + listNonDPC.Count);
                    decPercentuale = decPercentuale * 100;
                    // The "n2" format gives two decimals using the current culture's separators.
                    textBoxPercentuale.Text = decPercentuale.ToString("n2") + " %";
                }
                else
                    textBoxPercentuale.Text = "";

                // Save depends on the dematerialized count. The result radios' handlers
                // re-evaluate it against their own count when the selection changes.
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxCountDemat.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                // Enabled only after every query has succeeded, so the result radios stay unusable
                // until the lists exist.
                this.groupBoxRisultati.Enabled = true;
                this.buttonReport.Enabled = true;
                this.groupBoxFormato.Enabled = true;
            }
            catch (Exception Exp)
            {
                Logger.Error(this, Exp);
                this.Cursor = Cursors.Default;
                MessageBox.Show("Errore. Ripetere l'esatrazione.", "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// CheckedChanged fires for both the radio being cleared and the one being set, so each
        /// scope handler acts only when its radio becomes checked. The four scope radios share
        /// groupBoxMie, so Windows Forms keeps them exclusive.
        /// </summary>
        private void radioButtonMie_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMie.Checked)
            {
                _tipoEstrazione = "prescritte dall'utente";
                this.SoloMiei = (int)GestioneEstrazioni.SoloMiei;
            }
        }

        private void radioButtonMieiPazienti_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMieiPazienti.Checked)
            {
                _tipoEstrazione = "prescritte sui pazienti dell'utente";
                this.SoloMiei = (int)GestioneEstrazioni.Entrambi;
            }
        }

        private void radioButtonMiePazientiMiei_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMiePazientiMiei.Checked)
            {
                _tipoEstrazione = "prescritte dall'utente solo sui suoi pazienti";
                this.SoloMiei = (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni;
            }
        }

        private void radioButtonAmieiPazienti_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonAmieiPazienti.Checked)
            {
                _tipoEstrazione = "prescritte ai pazienti dell'utente";
                this.SoloMiei = (int)GestioneEstrazioni.AMieiPazienti;
            }
        }

        /// <summary>
        /// The log configuration is read from LogCfg\DematReport_log.xml under the application base
        /// directory. It is applied only if the file exists and the log4net repository is not
        /// already configured. Either way a logger for this type is assigned, so Logger is never
        /// left null.
        /// </summary>
        void InitLog()
        {
            string config_file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "DematReport_log.xml");

            if (File.Exists(config_file))
            {
                if (!log4net.LogManager.GetRepository().Configured)
                {
                    FileInfo logCfgFile = new FileInfo(config_file);
                    log4net.Config.XmlConfigurator.Configure(logCfgFile);
                }
                Logger = log4net.LogManager.GetLogger(typeof(frmReport));
            }
            else
            {
                Logger = log4net.LogManager.GetLogger(typeof(frmReport));
            }
        }

        /// <summary>
        /// Returns true only when the login dialog closes with OK. The dialog is owned by this form
        /// and disposed after use.
        /// </summary>
        private bool DisplayLoginScreen()
        {
            bool retvalue = false;
            using (Login login = new Login())
            {
                login.Owner = this;
                retvalue = (login.ShowDialog() == System.Windows.Forms.DialogResult.OK);
            }
            return retvalue;
        }

        /// <summary>
        /// Empty credentials fail at once with their own message. Otherwise both values are
        /// converted with esa2string and checked by LoginManager on Globals.Sylenor. An exception
        /// there is logged and leaves result false, so the message box shows whatever text res
        /// held.
        /// </summary>
        private bool bAccept(string Username, string Password)
        {
            if (String.IsNullOrEmpty(Username) || String.IsNullOrEmpty(Password))
            {
                System.Windows.Forms.MessageBox.Show("Username e Password per accesso al db non ricevuti correttamente!", "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else
            {
                Username = Utility.GenericUtils.esa2string(Username);
                Password = Utility.GenericUtils.esa2string(Password);
                bool result = false;
                string res = string.Empty;
                try
                {
                    using (DAO.LoginManager manager = new DAO.LoginManager(Globals.Sylenor))
                    {
                        result = manager.bAccept(Username, Password, ref res);
                    }
                }
                catch (Exception Exp)
                {
                    Logger.Error(this, Exp);
                }

                if (!result)
                    System.Windows.Forms.MessageBox.Show(res, "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return result;
            }
        }

        /// <summary>
        /// Checks the result radios in a fixed order and the first checked one wins. It sets
        /// NomeEstrazione and the model's type and list. The two DPC branches do so only for region
        /// 010; elsewhere they return a model with no list and leave NomeEstrazione unchanged. It
        /// returns null, after a message, only when no result radio is checked.
        /// </summary>
        private FieldsToPrint GetFieldsToPrint()
        {
            var model = new FieldsToPrint();

            if (radioButtondDematerializzate.Checked)
            {
                NomeEstrazione = "Impegnative dematerializzate";
                model.impegnativeDemat = this.listDematerializzate;
                model.TipoDematerializzazioneSelezionata = TipoDematerializzazione.Dematerializzate;
            }
            else if (radioButtonFuoriLea.Checked)
            {
                NomeEstrazione = "Impegnative non SSN";
                model.TipoDematerializzazioneSelezionata = TipoDematerializzazione.Non_SSN;
                model.ImpegnativeNonSSN = this.listFuoriLea;
            }
            else if (radioButtonRosseTotali.Checked)
            {
                NomeEstrazione = "Impegnative Rosse totali";
                model.TipoDematerializzazioneSelezionata = TipoDematerializzazione.Rosse_Totali;
                model.ImpegnativeRosse = this.listRicetteRosse;
            }
            else if (radioButtonRosseDPC.Checked)
            {
                if (_mille.User.CodiceRegione == "010")    
                {
                    NomeEstrazione = "Impegnative Rosse Non Dematerializzabili";
                    model.TipoDematerializzazioneSelezionata = TipoDematerializzazione.Rosse_Non_Dematerializzabili;
                    model.impegnativeDpc = this.listDPC;
                }
            }
            else if (radioButtonRosseNonDPC.Checked)
            {
                if (_mille.User.CodiceRegione == "010")
                {
                    NomeEstrazione = "Impegnative Rosse Dematerializzabili";
                    model.TipoDematerializzazioneSelezionata = TipoDematerializzazione.Rosse_Dematerializzabili;
                    model.impegnativeRosseNonDpc = this.listNonDPC;
                }
            }
            else
            {
                MessageBox.Show("Selezionare cosa si desidera visualizzare");
                return null;
            }           
            
            return model;
        }

        /// <summary>
        /// The result radios sit in two containers, groupBoxRisultati and panelDPC, and Windows
        /// Forms keeps radios exclusive only within one container. So each result handler clears
        /// checked radios in both by hand. Save follows this radio's own count: enabled when it is
        /// above 0, disabled at 0, and enabled when the text does not parse, such as an empty box.
        /// </summary>
        private void radioButtonRosseTotali_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRosseTotali.Checked)
            {
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxCountRosse.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                // Clearing another radio raises its CheckedChanged, which returns at once because
                // that radio is now unchecked.
                foreach (Control control in this.groupBoxRisultati.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseTotali)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }

                // This loop reaches the two DPC radios, which the group loop cannot see because
                // they are inside panelDPC.
                foreach (Control control in this.panelDPC.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseTotali)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the total-red handler, with Save keyed on the non-SSN count in
        /// textBoxFuoriLea.
        /// </summary>
        private void radioButtonFuoriLea_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonFuoriLea.Checked)
            {
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxFuoriLea.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                foreach (Control control in this.groupBoxRisultati.Controls)
                {
                    if (control is RadioButton && control != radioButtonFuoriLea)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }

                foreach (Control control in this.panelDPC.Controls)
                {
                    if (control is RadioButton && control != radioButtonFuoriLea)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, keyed on textBoxCountDemat. This radio is checked in the designer, so it
        /// is the selection after the first extraction unless the user picks another.
        /// </summary>
        private void radioButtondDematerializzate_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtondDematerializzate.Checked)
            {
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxCountDemat.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                foreach (Control control in this.groupBoxRisultati.Controls)
                {
                    if (control is RadioButton && control != radioButtondDematerializzate)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }

                foreach (Control control in this.panelDPC.Controls)
                {
                    if (control is RadioButton && control != radioButtondDematerializzate)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, keyed on textBoxDPC. Here the group loop clears the main result radios and
        /// the panel loop clears radioButtonRosseNonDPC.
        /// </summary>
        private void radioButtonRosseDPC_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRosseDPC.Checked)
            {
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxDPC.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                foreach (Control control in this.groupBoxRisultati.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseDPC)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }

                foreach (Control control in this.panelDPC.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseDPC)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }
            }


        }

        /// <summary>
        /// Same pattern, keyed on textBoxNonDPC. The panel loop clears radioButtonRosseDPC.
        /// </summary>
        private void radioButtonRosseNonDPC_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRosseNonDPC.Checked)
            {
                int variabileIntegerPerCheck = -1;
                if (Int32.TryParse(textBoxNonDPC.Text, out variabileIntegerPerCheck))
                {
                    if (variabileIntegerPerCheck > 0)
                        buttonSalva.Enabled = true;
                    else
                        buttonSalva.Enabled = false;
                }
                else
                    buttonSalva.Enabled = true;

                foreach (Control control in this.groupBoxRisultati.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseNonDPC)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }

                foreach (Control control in this.panelDPC.Controls)
                {
                    if (control is RadioButton && control != radioButtonRosseNonDPC)
                    {
                        var radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                            radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one report of the last extraction, whatever result radio is selected. The CSV
        /// model carries all five lists and takes its totals from the list counts. The PDF model
        /// always carries the dematerialized and red lists with textbox totals, but no non-SSN
        /// list. It adds the DPC lists, totals and labels only for region 010. Cancelling the
        /// dialog writes nothing.
        /// </summary>
        private void buttonReport_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                var model = new FieldsToPrint();
                model.Cognome = this._mille.User.Cognome;
                model.Nome = this._mille.User.Nome;
                model.CodiceFiscale = this._mille.User.CodiceFiscale;
                model.dataDa = this._dataDaEstratta;
                model.dataA = this._dataAEstratta;

                if (radioButtonCsv.Checked)
                {

                    if (saveFileDialogReportCsv.ShowDialog() == DialogResult.OK)
                    {
                        // Set again after the dialog closes, before the writer runs.
                        this.Cursor = Cursors.WaitCursor;
                        model.fileName = saveFileDialogReportCsv.FileName;
                        model.TipoDematerializzazione = labelTipoEstrazione.Text;
                        model.TotaleDematerializzate = listDematerializzate.Count.ToString();
                        model.TotaleRosse = listRicetteRosse.Count.ToString();
                        model.TotaleDPC = listDPC.Count.ToString();
                        model.TotaleNonDPC = listNonDPC.Count.ToString();
                        model.percentuale = textBoxPercentuale.Text;
                        model.impegnativeDemat = this.listDematerializzate;
                        model.ImpegnativeRosse = this.listRicetteRosse;
                        model.ImpegnativeNonSSN = this.listFuoriLea;
                        model.impegnativeDpc = this.listDPC;
                        model.impegnativeRosseNonDpc = this.listNonDPC;

                        csvPrinter.WriteFullReportToCsvFile(model);
                        this.Cursor = Cursors.Default;
                    }
                }
                else if (radioButtonPdf.Checked)
                {
                    if (saveFileDialogReportCompleto.ShowDialog() == DialogResult.OK)
                    {
                        model.startupPath = Application.StartupPath;

                        model.TipoDematerializzazione = "Tipo di estrazione: " + labelTipoEstrazione.Text;
                        model.TotaleDematerializzate = textBoxCountDemat.Text;
                        model.TotaleRosse = textBoxCountRosse.Text;

                        model.fileName = saveFileDialogReportCompleto.FileName;
                        model.impegnativeDemat = this.listDematerializzate;
                        model.ImpegnativeRosse = this.listRicetteRosse;
                        
                        if (this._mille.User.CodiceRegione == "010") //Piemonte
                        {
                            model.TotaleDPC = textBoxDPC.Text;
                            model.TotaleNonDPC = textBoxNonDPC.Text;
                            model.percentuale = textBoxPercentuale.Text;
                            model.impegnativeRosseNonDpc = this.listNonDPC;
                            model.impegnativeDpc = this.listDPC;

                            model.testoDPC = "Impegnative rosse non dematerializzabili: ";
                            model.TestoNonDpc = "Impegnative rosse dematerializzabili: ";
                            model.testoPercentuale = "Percentuale di dematerializzate su totale di dematerializzate + rosse dematerializzabili: ";                            
                        }
                        
                        pdfPrinter.PrintPdfCompleto(model);
                    }
                }
            }
            catch (Exception Exp)
            {
                // Errors are logged and shown to the user, as in buttonSalva_Click.
                Logger.Error(this, Exp);
                MessageBox.Show("Errore. Ripetere l'esatrazione.", "Sylenor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clicking a read-only count box checks the matching result radio. Its CheckedChanged
        /// handler then updates Save and clears the other radios; each handler below does the same
        /// for its own box.
        /// </summary>
        private void textBoxCountDemat_MouseClick(object sender, MouseEventArgs e)
        {
            this.radioButtondDematerializzate.Checked = true;
        }

        private void textBoxCountRosse_MouseClick(object sender, MouseEventArgs e)
        {
            this.radioButtonRosseTotali.Checked = true;
        }

        private void textBoxFuoriLea_MouseClick(object sender, MouseEventArgs e)
        {
            this.radioButtonFuoriLea.Checked = true;
        }

        private void textBoxDPC_MouseClick(object sender, MouseEventArgs e)
        {
            this.radioButtonRosseDPC.Checked = true;
        }

        private void textBoxNonDPC_MouseClick(object sender, MouseEventArgs e)
        {
            this.radioButtonRosseNonDPC.Checked = true;
        }

        /// <summary>
        /// Compares calendar dates only, so a range that starts and ends on the same day is
        /// accepted. Example: from 10 May to 5 May shows the warning and disables Estrai. Either
        /// picker's handler re-enables Estrai once the order is valid again.
        /// </summary>
        private void dateTimeDataA_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimeDataDa.Value.Date > this.dateTimeDataA.Value.Date && this.CanCheckData)
            {
                MessageBox.Show("La data di fine estrazione deve essere successiva alla data di inizio estrazione", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.buttonEstrai.Enabled = false;
            }
            else
                this.buttonEstrai.Enabled = true;
        }

        /// <summary>
        /// Mirrors the end-date handler with a start-date message. CanCheckData keeps the
        /// constructor's assignments from showing it.
        /// </summary>
        private void dateTimeDataDa_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimeDataDa.Value.Date > this.dateTimeDataA.Value.Date && this.CanCheckData)
            {
                MessageBox.Show("La data di inizio estrazione deve essere precedente alla data di fine estrazione", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.buttonEstrai.Enabled = false;
            }
            else
                this.buttonEstrai.Enabled = true;
        }
    }
}
