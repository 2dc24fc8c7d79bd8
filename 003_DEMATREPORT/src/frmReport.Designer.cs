namespace DEMAT_REPORT
{
    partial class frmReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.dateTimeDataDa = new System.Windows.Forms.DateTimePicker();
            this.dateTimeDataA = new System.Windows.Forms.DateTimePicker();
            this.labelDaData = new System.Windows.Forms.Label();
            this.labelAData = new System.Windows.Forms.Label();
            this.textBoxCountDemat = new System.Windows.Forms.TextBox();
            this.buttonSalva = new System.Windows.Forms.Button();
            this.saveFileDialogExcel = new System.Windows.Forms.SaveFileDialog();
            this.textBoxCountRosse = new System.Windows.Forms.TextBox();
            this.textBoxFuoriLea = new System.Windows.Forms.TextBox();
            this.buttonEstrai = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonReport = new System.Windows.Forms.Button();
            this.groupBoxFormato = new System.Windows.Forms.GroupBox();
            this.radioButtonPdf = new System.Windows.Forms.RadioButton();
            this.radioButtonCsv = new System.Windows.Forms.RadioButton();
            this.groupBoxRisultati = new System.Windows.Forms.GroupBox();
            this.panelDPC = new System.Windows.Forms.Panel();
            this.radioButtonRosseDPC = new System.Windows.Forms.RadioButton();
            this.radioButtonRosseNonDPC = new System.Windows.Forms.RadioButton();
            this.labelPercentualeDM = new System.Windows.Forms.Label();
            this.textBoxPercentuale = new System.Windows.Forms.TextBox();
            this.textBoxDPC = new System.Windows.Forms.TextBox();
            this.textBoxNonDPC = new System.Windows.Forms.TextBox();
            this.labelTipoEstrazione = new System.Windows.Forms.Label();
            this.radioButtonRosseTotali = new System.Windows.Forms.RadioButton();
            this.radioButtonFuoriLea = new System.Windows.Forms.RadioButton();
            this.radioButtondDematerializzate = new System.Windows.Forms.RadioButton();
            this.groupBoxMie = new System.Windows.Forms.GroupBox();
            this.radioButtonAmieiPazienti = new System.Windows.Forms.RadioButton();
            this.radioButtonMiePazientiMiei = new System.Windows.Forms.RadioButton();
            this.radioButtonMieiPazienti = new System.Windows.Forms.RadioButton();
            this.radioButtonMie = new System.Windows.Forms.RadioButton();
            this.saveFileDialogPdf = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogReportCompleto = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogReportCsv = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.groupBoxFormato.SuspendLayout();
            this.groupBoxRisultati.SuspendLayout();
            this.panelDPC.SuspendLayout();
            this.groupBoxMie.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimeDataDa
            // 
            this.dateTimeDataDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimeDataDa.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeDataDa.Location = new System.Drawing.Point(111, 18);
            this.dateTimeDataDa.Name = "dateTimeDataDa";
            this.dateTimeDataDa.Size = new System.Drawing.Size(105, 23);
            this.dateTimeDataDa.TabIndex = 2;
            this.dateTimeDataDa.ValueChanged += new System.EventHandler(this.dateTimeDataDa_ValueChanged);
            // 
            // dateTimeDataA
            // 
            this.dateTimeDataA.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimeDataA.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeDataA.Location = new System.Drawing.Point(351, 18);
            this.dateTimeDataA.Name = "dateTimeDataA";
            this.dateTimeDataA.Size = new System.Drawing.Size(105, 23);
            this.dateTimeDataA.TabIndex = 4;
            this.dateTimeDataA.ValueChanged += new System.EventHandler(this.dateTimeDataA_ValueChanged);
            // 
            // labelDaData
            // 
            this.labelDaData.AutoSize = true;
            this.labelDaData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDaData.Location = new System.Drawing.Point(30, 19);
            this.labelDaData.Name = "labelDaData";
            this.labelDaData.Size = new System.Drawing.Size(64, 17);
            this.labelDaData.TabIndex = 1;
            this.labelDaData.Text = "Da Data:";
            // 
            // labelAData
            // 
            this.labelAData.AutoSize = true;
            this.labelAData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAData.Location = new System.Drawing.Point(269, 21);
            this.labelAData.Name = "labelAData";
            this.labelAData.Size = new System.Drawing.Size(55, 17);
            this.labelAData.TabIndex = 3;
            this.labelAData.Text = "A Data:";
            // 
            // textBoxCountDemat
            // 
            this.textBoxCountDemat.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCountDemat.Location = new System.Drawing.Point(282, 42);
            this.textBoxCountDemat.Name = "textBoxCountDemat";
            this.textBoxCountDemat.ReadOnly = true;
            this.textBoxCountDemat.Size = new System.Drawing.Size(182, 23);
            this.textBoxCountDemat.TabIndex = 5;
            this.textBoxCountDemat.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxCountDemat_MouseClick);
            // 
            // buttonSalva
            // 
            this.buttonSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSalva.Enabled = false;
            this.buttonSalva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSalva.Location = new System.Drawing.Point(162, 291);
            this.buttonSalva.Name = "buttonSalva";
            this.buttonSalva.Size = new System.Drawing.Size(160, 41);
            this.buttonSalva.TabIndex = 7;
            this.buttonSalva.Text = "Salva report selezionato";
            this.buttonSalva.UseVisualStyleBackColor = true;
            this.buttonSalva.Click += new System.EventHandler(this.buttonSalva_Click);
            // 
            // saveFileDialogExcel
            // 
            this.saveFileDialogExcel.DefaultExt = "csv";
            this.saveFileDialogExcel.FileName = "Ricette_dematerializzate";
            this.saveFileDialogExcel.Filter = "CSV files|*.csv";
            this.saveFileDialogExcel.Title = "Save Csv File";
            // 
            // textBoxCountRosse
            // 
            this.textBoxCountRosse.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCountRosse.Location = new System.Drawing.Point(282, 80);
            this.textBoxCountRosse.Name = "textBoxCountRosse";
            this.textBoxCountRosse.ReadOnly = true;
            this.textBoxCountRosse.Size = new System.Drawing.Size(182, 23);
            this.textBoxCountRosse.TabIndex = 10;
            this.textBoxCountRosse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxCountRosse_MouseClick);
            // 
            // textBoxFuoriLea
            // 
            this.textBoxFuoriLea.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxFuoriLea.Location = new System.Drawing.Point(282, 119);
            this.textBoxFuoriLea.Name = "textBoxFuoriLea";
            this.textBoxFuoriLea.ReadOnly = true;
            this.textBoxFuoriLea.Size = new System.Drawing.Size(182, 23);
            this.textBoxFuoriLea.TabIndex = 12;
            this.textBoxFuoriLea.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxFuoriLea_MouseClick);
            // 
            // buttonEstrai
            // 
            this.buttonEstrai.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEstrai.Location = new System.Drawing.Point(389, 165);
            this.buttonEstrai.Name = "buttonEstrai";
            this.buttonEstrai.Size = new System.Drawing.Size(99, 41);
            this.buttonEstrai.TabIndex = 9;
            this.buttonEstrai.Text = "Estrai";
            this.buttonEstrai.UseVisualStyleBackColor = true;
            this.buttonEstrai.Click += new System.EventHandler(this.buttonEstrai_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buttonReport);
            this.panel1.Controls.Add(this.groupBoxFormato);
            this.panel1.Controls.Add(this.groupBoxRisultati);
            this.panel1.Controls.Add(this.buttonSalva);
            this.panel1.Location = new System.Drawing.Point(1, 214);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(508, 343);
            this.panel1.TabIndex = 10;
            // 
            // buttonReport
            // 
            this.buttonReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReport.Enabled = false;
            this.buttonReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReport.Location = new System.Drawing.Point(338, 291);
            this.buttonReport.Name = "buttonReport";
            this.buttonReport.Size = new System.Drawing.Size(160, 41);
            this.buttonReport.TabIndex = 22;
            this.buttonReport.Text = "Salva report completo";
            this.buttonReport.UseVisualStyleBackColor = true;
            this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
            // 
            // groupBoxFormato
            // 
            this.groupBoxFormato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFormato.Controls.Add(this.radioButtonPdf);
            this.groupBoxFormato.Controls.Add(this.radioButtonCsv);
            this.groupBoxFormato.Enabled = false;
            this.groupBoxFormato.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFormato.Location = new System.Drawing.Point(10, 281);
            this.groupBoxFormato.Name = "groupBoxFormato";
            this.groupBoxFormato.Size = new System.Drawing.Size(138, 51);
            this.groupBoxFormato.TabIndex = 21;
            this.groupBoxFormato.TabStop = false;
            this.groupBoxFormato.Text = "Formato";
            // 
            // radioButtonPdf
            // 
            this.radioButtonPdf.AutoSize = true;
            this.radioButtonPdf.Location = new System.Drawing.Point(74, 21);
            this.radioButtonPdf.Name = "radioButtonPdf";
            this.radioButtonPdf.Size = new System.Drawing.Size(50, 21);
            this.radioButtonPdf.TabIndex = 1;
            this.radioButtonPdf.Text = ".pdf";
            this.radioButtonPdf.UseVisualStyleBackColor = true;
            // 
            // radioButtonCsv
            // 
            this.radioButtonCsv.AutoSize = true;
            this.radioButtonCsv.Checked = true;
            this.radioButtonCsv.Location = new System.Drawing.Point(15, 21);
            this.radioButtonCsv.Name = "radioButtonCsv";
            this.radioButtonCsv.Size = new System.Drawing.Size(51, 21);
            this.radioButtonCsv.TabIndex = 0;
            this.radioButtonCsv.TabStop = true;
            this.radioButtonCsv.Text = ".csv";
            this.radioButtonCsv.UseVisualStyleBackColor = true;
            // 
            // groupBoxRisultati
            // 
            this.groupBoxRisultati.Controls.Add(this.panelDPC);
            this.groupBoxRisultati.Controls.Add(this.labelTipoEstrazione);
            this.groupBoxRisultati.Controls.Add(this.radioButtonRosseTotali);
            this.groupBoxRisultati.Controls.Add(this.radioButtonFuoriLea);
            this.groupBoxRisultati.Controls.Add(this.radioButtondDematerializzate);
            this.groupBoxRisultati.Controls.Add(this.textBoxCountRosse);
            this.groupBoxRisultati.Controls.Add(this.textBoxCountDemat);
            this.groupBoxRisultati.Controls.Add(this.textBoxFuoriLea);
            this.groupBoxRisultati.Enabled = false;
            this.groupBoxRisultati.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxRisultati.Location = new System.Drawing.Point(10, 3);
            this.groupBoxRisultati.Name = "groupBoxRisultati";
            this.groupBoxRisultati.Size = new System.Drawing.Size(488, 272);
            this.groupBoxRisultati.TabIndex = 10;
            this.groupBoxRisultati.TabStop = false;
            this.groupBoxRisultati.Text = "Risultati";
            // 
            // panelDPC
            // 
            this.panelDPC.Controls.Add(this.radioButtonRosseDPC);
            this.panelDPC.Controls.Add(this.radioButtonRosseNonDPC);
            this.panelDPC.Controls.Add(this.labelPercentualeDM);
            this.panelDPC.Controls.Add(this.textBoxPercentuale);
            this.panelDPC.Controls.Add(this.textBoxDPC);
            this.panelDPC.Controls.Add(this.textBoxNonDPC);
            this.panelDPC.Location = new System.Drawing.Point(6, 159);
            this.panelDPC.Name = "panelDPC";
            this.panelDPC.Size = new System.Drawing.Size(476, 107);
            this.panelDPC.TabIndex = 22;
            this.panelDPC.Visible = false;
            // 
            // radioButtonRosseDPC
            // 
            this.radioButtonRosseDPC.AutoSize = true;
            this.radioButtonRosseDPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRosseDPC.Location = new System.Drawing.Point(9, 4);
            this.radioButtonRosseDPC.Name = "radioButtonRosseDPC";
            this.radioButtonRosseDPC.Size = new System.Drawing.Size(98, 21);
            this.radioButtonRosseDPC.TabIndex = 14;
            this.radioButtonRosseDPC.Text = "Rosse DPC";
            this.radioButtonRosseDPC.UseVisualStyleBackColor = true;
            this.radioButtonRosseDPC.CheckedChanged += new System.EventHandler(this.radioButtonRosseDPC_CheckedChanged);
            // 
            // radioButtonRosseNonDPC
            // 
            this.radioButtonRosseNonDPC.AutoSize = true;
            this.radioButtonRosseNonDPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRosseNonDPC.Location = new System.Drawing.Point(9, 42);
            this.radioButtonRosseNonDPC.Name = "radioButtonRosseNonDPC";
            this.radioButtonRosseNonDPC.Size = new System.Drawing.Size(126, 21);
            this.radioButtonRosseNonDPC.TabIndex = 15;
            this.radioButtonRosseNonDPC.Text = "Rosse non DPC";
            this.radioButtonRosseNonDPC.UseVisualStyleBackColor = true;
            this.radioButtonRosseNonDPC.CheckedChanged += new System.EventHandler(this.radioButtonRosseNonDPC_CheckedChanged);
            // 
            // labelPercentualeDM
            // 
            this.labelPercentualeDM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPercentualeDM.AutoSize = true;
            this.labelPercentualeDM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPercentualeDM.Location = new System.Drawing.Point(6, 79);
            this.labelPercentualeDM.Name = "labelPercentualeDM";
            this.labelPercentualeDM.Size = new System.Drawing.Size(320, 15);
            this.labelPercentualeDM.TabIndex = 19;
            this.labelPercentualeDM.Text = "% dematerializzate / (dematerializzate + Rosse non DPC)";
            // 
            // textBoxPercentuale
            // 
            this.textBoxPercentuale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxPercentuale.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPercentuale.Location = new System.Drawing.Point(390, 76);
            this.textBoxPercentuale.Name = "textBoxPercentuale";
            this.textBoxPercentuale.ReadOnly = true;
            this.textBoxPercentuale.Size = new System.Drawing.Size(68, 23);
            this.textBoxPercentuale.TabIndex = 20;
            // 
            // textBoxDPC
            // 
            this.textBoxDPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDPC.Location = new System.Drawing.Point(276, 2);
            this.textBoxDPC.Name = "textBoxDPC";
            this.textBoxDPC.ReadOnly = true;
            this.textBoxDPC.Size = new System.Drawing.Size(182, 23);
            this.textBoxDPC.TabIndex = 14;
            this.textBoxDPC.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxDPC_MouseClick);
            // 
            // textBoxNonDPC
            // 
            this.textBoxNonDPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNonDPC.Location = new System.Drawing.Point(276, 41);
            this.textBoxNonDPC.Name = "textBoxNonDPC";
            this.textBoxNonDPC.ReadOnly = true;
            this.textBoxNonDPC.Size = new System.Drawing.Size(182, 23);
            this.textBoxNonDPC.TabIndex = 16;
            this.textBoxNonDPC.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxNonDPC_MouseClick);
            // 
            // labelTipoEstrazione
            // 
            this.labelTipoEstrazione.AutoSize = true;
            this.labelTipoEstrazione.Location = new System.Drawing.Point(75, 16);
            this.labelTipoEstrazione.Name = "labelTipoEstrazione";
            this.labelTipoEstrazione.Size = new System.Drawing.Size(0, 17);
            this.labelTipoEstrazione.TabIndex = 21;
            // 
            // radioButtonRosseTotali
            // 
            this.radioButtonRosseTotali.AutoSize = true;
            this.radioButtonRosseTotali.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRosseTotali.Location = new System.Drawing.Point(15, 82);
            this.radioButtonRosseTotali.Name = "radioButtonRosseTotali";
            this.radioButtonRosseTotali.Size = new System.Drawing.Size(148, 21);
            this.radioButtonRosseTotali.TabIndex = 12;
            this.radioButtonRosseTotali.Text = "Totale ricette rosse";
            this.radioButtonRosseTotali.UseVisualStyleBackColor = true;
            this.radioButtonRosseTotali.CheckedChanged += new System.EventHandler(this.radioButtonRosseTotali_CheckedChanged);
            // 
            // radioButtonFuoriLea
            // 
            this.radioButtonFuoriLea.AutoSize = true;
            this.radioButtonFuoriLea.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonFuoriLea.Location = new System.Drawing.Point(15, 120);
            this.radioButtonFuoriLea.Name = "radioButtonFuoriLea";
            this.radioButtonFuoriLea.Size = new System.Drawing.Size(130, 21);
            this.radioButtonFuoriLea.TabIndex = 13;
            this.radioButtonFuoriLea.Text = "Ricette non SSN";
            this.radioButtonFuoriLea.UseVisualStyleBackColor = true;
            this.radioButtonFuoriLea.CheckedChanged += new System.EventHandler(this.radioButtonFuoriLea_CheckedChanged);
            // 
            // radioButtondDematerializzate
            // 
            this.radioButtondDematerializzate.AutoSize = true;
            this.radioButtondDematerializzate.Checked = true;
            this.radioButtondDematerializzate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtondDematerializzate.Location = new System.Drawing.Point(15, 43);
            this.radioButtondDematerializzate.Name = "radioButtondDematerializzate";
            this.radioButtondDematerializzate.Size = new System.Drawing.Size(177, 21);
            this.radioButtondDematerializzate.TabIndex = 11;
            this.radioButtondDematerializzate.TabStop = true;
            this.radioButtondDematerializzate.Text = "Ricette dematerializzate";
            this.radioButtondDematerializzate.UseVisualStyleBackColor = true;
            this.radioButtondDematerializzate.CheckedChanged += new System.EventHandler(this.radioButtondDematerializzate_CheckedChanged);
            // 
            // groupBoxMie
            // 
            this.groupBoxMie.Controls.Add(this.radioButtonAmieiPazienti);
            this.groupBoxMie.Controls.Add(this.radioButtonMiePazientiMiei);
            this.groupBoxMie.Controls.Add(this.radioButtonMieiPazienti);
            this.groupBoxMie.Controls.Add(this.radioButtonMie);
            this.groupBoxMie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxMie.Location = new System.Drawing.Point(15, 53);
            this.groupBoxMie.Name = "groupBoxMie";
            this.groupBoxMie.Size = new System.Drawing.Size(337, 153);
            this.groupBoxMie.TabIndex = 5;
            this.groupBoxMie.TabStop = false;
            this.groupBoxMie.Text = "Tipologia di estrazione";
            // 
            // radioButtonAmieiPazienti
            // 
            this.radioButtonAmieiPazienti.AutoSize = true;
            this.radioButtonAmieiPazienti.Location = new System.Drawing.Point(27, 117);
            this.radioButtonAmieiPazienti.Name = "radioButtonAmieiPazienti";
            this.radioButtonAmieiPazienti.Size = new System.Drawing.Size(183, 21);
            this.radioButtonAmieiPazienti.TabIndex = 8;
            this.radioButtonAmieiPazienti.TabStop = true;
            this.radioButtonAmieiPazienti.Text = "Prescritto ai miei pazienti";
            this.radioButtonAmieiPazienti.UseVisualStyleBackColor = true;
            this.radioButtonAmieiPazienti.CheckedChanged += new System.EventHandler(this.radioButtonAmieiPazienti_CheckedChanged);
            // 
            // radioButtonMiePazientiMiei
            // 
            this.radioButtonMiePazientiMiei.AutoSize = true;
            this.radioButtonMiePazientiMiei.Location = new System.Drawing.Point(27, 56);
            this.radioButtonMiePazientiMiei.Name = "radioButtonMiePazientiMiei";
            this.radioButtonMiePazientiMiei.Size = new System.Drawing.Size(263, 21);
            this.radioButtonMiePazientiMiei.TabIndex = 6;
            this.radioButtonMiePazientiMiei.TabStop = true;
            this.radioButtonMiePazientiMiei.Text = "Prescritto da me solo sui miei pazienti";
            this.radioButtonMiePazientiMiei.UseVisualStyleBackColor = true;
            this.radioButtonMiePazientiMiei.CheckedChanged += new System.EventHandler(this.radioButtonMiePazientiMiei_CheckedChanged);
            // 
            // radioButtonMieiPazienti
            // 
            this.radioButtonMieiPazienti.AutoSize = true;
            this.radioButtonMieiPazienti.Location = new System.Drawing.Point(27, 86);
            this.radioButtonMieiPazienti.Name = "radioButtonMieiPazienti";
            this.radioButtonMieiPazienti.Size = new System.Drawing.Size(190, 21);
            this.radioButtonMieiPazienti.TabIndex = 7;
            this.radioButtonMieiPazienti.Text = "Prescritto sui miei pazienti";
            this.radioButtonMieiPazienti.UseVisualStyleBackColor = true;
            this.radioButtonMieiPazienti.CheckedChanged += new System.EventHandler(this.radioButtonMieiPazienti_CheckedChanged);
            // 
            // radioButtonMie
            // 
            this.radioButtonMie.AutoSize = true;
            this.radioButtonMie.Checked = true;
            this.radioButtonMie.Location = new System.Drawing.Point(27, 26);
            this.radioButtonMie.Name = "radioButtonMie";
            this.radioButtonMie.Size = new System.Drawing.Size(129, 21);
            this.radioButtonMie.TabIndex = 5;
            this.radioButtonMie.TabStop = true;
            this.radioButtonMie.Text = "Prescritto da me";
            this.radioButtonMie.UseVisualStyleBackColor = true;
            this.radioButtonMie.CheckedChanged += new System.EventHandler(this.radioButtonMie_CheckedChanged);
            // 
            // saveFileDialogPdf
            // 
            this.saveFileDialogPdf.FileName = "Ricette_dematerializzate";
            this.saveFileDialogPdf.Filter = "PDF files|*.pdf";
            this.saveFileDialogPdf.Title = "Save pdf file";
            // 
            // saveFileDialogReportCompleto
            // 
            this.saveFileDialogReportCompleto.FileName = "Report_completo";
            this.saveFileDialogReportCompleto.Filter = "PDF files|*.pdf";
            this.saveFileDialogReportCompleto.Title = "Save PDF File";
            // 
            // saveFileDialogReportCsv
            // 
            this.saveFileDialogReportCsv.FileName = "Report_completo";
            this.saveFileDialogReportCsv.Filter = "CSV files|*.csv";
            this.saveFileDialogReportCsv.Title = "Save CSV File";
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 557);
            this.Controls.Add(this.groupBoxMie);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonEstrai);
            this.Controls.Add(this.labelAData);
            this.Controls.Add(this.labelDaData);
            this.Controls.Add(this.dateTimeDataA);
            this.Controls.Add(this.dateTimeDataDa);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1062, 2355);
            this.Name = "frmReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Impegnative";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReport_FormClosing);
            this.Load += new System.EventHandler(this.frmReport_Load);
            this.Shown += new System.EventHandler(this.frmReport_Shown);
            this.panel1.ResumeLayout(false);
            this.groupBoxFormato.ResumeLayout(false);
            this.groupBoxFormato.PerformLayout();
            this.groupBoxRisultati.ResumeLayout(false);
            this.groupBoxRisultati.PerformLayout();
            this.panelDPC.ResumeLayout(false);
            this.panelDPC.PerformLayout();
            this.groupBoxMie.ResumeLayout(false);
            this.groupBoxMie.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateTimeDataDa;
        private System.Windows.Forms.DateTimePicker dateTimeDataA;
        private System.Windows.Forms.Label labelDaData;
        private System.Windows.Forms.Label labelAData;
        private System.Windows.Forms.TextBox textBoxCountDemat;
        private System.Windows.Forms.Button buttonSalva;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExcel;
        private System.Windows.Forms.TextBox textBoxCountRosse;
        private System.Windows.Forms.TextBox textBoxFuoriLea;
        private System.Windows.Forms.Button buttonEstrai;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxMie;
        private System.Windows.Forms.RadioButton radioButtonMieiPazienti;
        private System.Windows.Forms.RadioButton radioButtonMie;
        private System.Windows.Forms.RadioButton radioButtonMiePazientiMiei;
        private System.Windows.Forms.RadioButton radioButtonAmieiPazienti;
        private System.Windows.Forms.TextBox textBoxNonDPC;
        private System.Windows.Forms.TextBox textBoxDPC;
        private System.Windows.Forms.GroupBox groupBoxRisultati;
        private System.Windows.Forms.TextBox textBoxPercentuale;
        private System.Windows.Forms.GroupBox groupBoxFormato;
        private System.Windows.Forms.RadioButton radioButtonPdf;
        private System.Windows.Forms.RadioButton radioButtonCsv;
        private System.Windows.Forms.SaveFileDialog saveFileDialogPdf;
        private System.Windows.Forms.Button buttonReport;
        private System.Windows.Forms.SaveFileDialog saveFileDialogReportCompleto;
        private System.Windows.Forms.SaveFileDialog saveFileDialogReportCsv;
        private System.Windows.Forms.Label labelTipoEstrazione;
        private System.Windows.Forms.RadioButton radioButtonRosseTotali;
        private System.Windows.Forms.RadioButton radioButtonRosseNonDPC;
        private System.Windows.Forms.Label labelPercentualeDM;
        private System.Windows.Forms.RadioButton radioButtonRosseDPC;
        private System.Windows.Forms.RadioButton radioButtonFuoriLea;
        private System.Windows.Forms.RadioButton radioButtondDematerializzate;
        private System.Windows.Forms.Panel panelDPC;
    }
}
