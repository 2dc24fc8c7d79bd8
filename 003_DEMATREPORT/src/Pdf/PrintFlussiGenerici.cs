/*
 * Draws landscape A4 PDF reports of the generic prescriptions with the PDF library whose DLL is in
 * campi.startupPath, saves them to campi.fileName and opens the saved file. Each public method
 * loads and unlocks its own PDFLibrary, draws a title block and two totals, then draws a table of
 * one list. The running vertical position iT grows down the page. PrintIntestazioneDemat and
 * PrintIntestazioneRosse draw column titles and return the y of the first row, and tables continue
 * on a new page with repeated titles once iT passes iH - 20. PrintPdfCompleto keeps the first page
 * for the summary and puts each nonzero list on fresh pages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using log4net;
using log4net.Config;
using System.Data.SqlClient;

using DebenuPDFLibraryDLL1014;

using DAO;
using Beans;
using Utility;
using DEMAT_REPORT.Resources;

namespace DEMAT_REPORT.Pdf
{
    /// <summary>
    /// Classe che contiene i metodi per stampare le impegnative dematerializzate 
    /// generiche(tutti i tipi di impegnativa)
    /// </summary>
    public class PrintFlussiGenerici : IPrintFlussi
    {
        # region PDF
        /// <summary>
        /// Draws the dematerialised list. It throws when the DLL cannot be loaded, when the unlock
        /// is rejected, or when SaveToFile does not return 1.
        /// </summary>
        public void PrintPdfDemat(FieldsToPrint campi)
        {
            // The DLL is loaded from the startup folder, so campi.startupPath must be set before
            // calling.
            PDFLibrary objPdfLibrary = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            // When LibraryLoaded is false, the method throws before anything is drawn.
            if (objPdfLibrary.LibraryLoaded())
            {
                objPdfLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");

                // A return of 0 from Unlocked after UnlockKey makes the method throw.
                if (objPdfLibrary.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            // Drawing takes place only when Unlocked returns 1.
            if (objPdfLibrary.Unlocked() == 1)
            {
                /* Select the PDF page size */
                objPdfLibrary.SetPageSize("A4 Landscape");

                // SetOrigin(1) is applied here and again after each NewPage. All y values in this
                // class increase down the page, from 20 at the top to the break limit iH - 20.
                objPdfLibrary.SetOrigin(1);

                double iW = objPdfLibrary.PageWidth();
                double iH = objPdfLibrary.PageHeight();

                // iT is the running y position and iL the left margin. Horizontal rules run from
                // iL to iW - iL * 2, that is, from 10 to 20 short of the right edge.
                double iT = 20;
                double iL = 10;

                // Centres the title by placing it at half of the width left over after the text's
                // own width.
                objPdfLibrary.DrawText((iW - objPdfLibrary.GetTextWidth("Report di dematerializzazione")) / 2, iT, "Report di dematerializzazione");
                // Each summary line steps 15 down: title at 20, period at 35, person at 50 and
                // type at 65. An extra step then moves to 95 for the first total and 110 for the
                // second.
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") + "] -- [" + campi.dataA.ToString("dd-MM-yyyy") + "]");
                iT = iT + 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                objPdfLibrary.DrawText(iL, iT, testo);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, campi.TipoDematerializzazione);
                iT = iT + 15;
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);
                iT = iT + 15;
                // iT is 125 here, so the rule under the totals is drawn 7 above it, at 118.
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                // Starting from 125, the heading helper writes the titles at 155 and returns 170,
                // the y of the first row.
                iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                // The helper leaves the text size at 8, so rows are set back to 7.
                objPdfLibrary.SetTextSize(7);

                foreach (ImpegnativaDemat i in campi.impegnativeDemat)
                {
                    // These x positions match the titles in PrintIntestazioneDemat, so each value
                    // sits under its heading.
                    objPdfLibrary.DrawText(15, iT, i.TipoRicetta);
                    objPdfLibrary.DrawText(90, iT, i.CognomePaziente + " " + i.NomePaziente);
                    objPdfLibrary.DrawText(200, iT, i.CfPaziente);
                    objPdfLibrary.DrawText(275, iT, i.Protocollo);
                    objPdfLibrary.DrawText(395, iT, i.NRE);
                    objPdfLibrary.DrawText(535, iT, i.DataDematerializzazione.ToString("dd-MM-yyyy"));
                    objPdfLibrary.DrawText(605, iT, i.TipoDemat);
                    objPdfLibrary.DrawText(715, iT, i.CognomePrescrittore + " " + i.NomePrescrittore);
                    // Rows are spaced 10 apart.
                    iT = iT + 10;

                    // After each row, once iT passes iH - 20, a closing rule is drawn at iH - 20
                    // and a new page starts. Its titles again start from 20, so the rows resume at
                    // 65 (20 + 10 + 12 + 8 + 15).
                    if (iT > iH - 20)
                    {
                        objPdfLibrary.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                        // SelectPage(NewPage()) makes the added page current for the draws that
                        // follow.
                        objPdfLibrary.SelectPage(objPdfLibrary.NewPage());
                        objPdfLibrary.SetOrigin(1);
                        iT = 20;
                        iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                        objPdfLibrary.SetTextSize(7);
                    }
                }

                // SaveToFile must return 1; any other result throws, and the file is not opened.
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                // The saved path is handed to Process.Start so the report opens as soon as it is
                // written.
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Uses the same layout as PrintPdfDemat but reads ImpegnativeNonSSN; the summary still
        /// shows the dematerialised and red totals.
        /// </summary>
        public void PrintPdfNonSSN(FieldsToPrint campi)
        {
            PDFLibrary objPdfLibrary = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (objPdfLibrary.LibraryLoaded())
            {
                objPdfLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");

                if (objPdfLibrary.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            if (objPdfLibrary.Unlocked() == 1)
            {
                /* Select the PDF page size */
                objPdfLibrary.SetPageSize("A4 Landscape");

                objPdfLibrary.SetOrigin(1);

                double iW = objPdfLibrary.PageWidth();
                double iH = objPdfLibrary.PageHeight();

                double iT = 20;
                double iL = 10;

                objPdfLibrary.DrawText((iW - objPdfLibrary.GetTextWidth("Report di dematerializzazione")) / 2, iT, "Report di dematerializzazione");
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") + "] -- [" + campi.dataA.ToString("dd-MM-yyyy") + "]");
                iT = iT + 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                objPdfLibrary.DrawText(iL, iT, testo);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, campi.TipoDematerializzazione);
                iT = iT + 15;
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);
                iT = iT + 15;
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                objPdfLibrary.SetTextSize(7);

                // Non-SSN rows use the Protocollo and NRE columns under the Autenticazione and NRE
                // titles.
                foreach (ImpegnativaDemat i in campi.ImpegnativeNonSSN)
                {
                    objPdfLibrary.DrawText(15, iT, i.TipoRicetta);
                    objPdfLibrary.DrawText(90, iT, i.CognomePaziente + " " + i.NomePaziente);
                    objPdfLibrary.DrawText(200, iT, i.CfPaziente);
                    objPdfLibrary.DrawText(275, iT, i.Protocollo);
                    objPdfLibrary.DrawText(395, iT, i.NRE);
                    objPdfLibrary.DrawText(535, iT, i.DataDematerializzazione.ToString("dd-MM-yyyy"));
                    objPdfLibrary.DrawText(605, iT, i.TipoDemat);
                    objPdfLibrary.DrawText(715, iT, i.CognomePrescrittore + " " + i.NomePrescrittore);
                    iT = iT + 10;

                    // Uses the same page-break rule as PrintPdfDemat: a rule at iH - 20, a fresh
                    // page, and rows resuming at 65.
                    if (iT > iH - 20)
                    {
                        objPdfLibrary.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                        objPdfLibrary.SelectPage(objPdfLibrary.NewPage());
                        objPdfLibrary.SetOrigin(1);
                        iT = 20;
                        iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                        objPdfLibrary.SetTextSize(7);
                    }
                }
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Works like PrintPdfDemat, but with the Protocollo SAC and N. Blocchetto titles from
        /// PrintIntestazioneRosse.
        /// </summary>
        public void PrintPdfRosse(FieldsToPrint campi)
        {
            PDFLibrary objPdfLibrary = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (objPdfLibrary.LibraryLoaded())
            {
                objPdfLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");

                if (objPdfLibrary.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            if (objPdfLibrary.Unlocked() == 1)
            {
                /* Select the PDF page size */
                objPdfLibrary.SetPageSize("A4 Landscape");

                objPdfLibrary.SetOrigin(1);

                double iW = objPdfLibrary.PageWidth();
                double iH = objPdfLibrary.PageHeight();

                double iT = 20;
                double iL = 10;

                objPdfLibrary.DrawText((iW - objPdfLibrary.GetTextWidth("Report di dematerializzazione")) / 2, iT, "Report di dematerializzazione");
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") + "] -- [" + campi.dataA.ToString("dd-MM-yyyy") + "]");
                iT = iT + 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                objPdfLibrary.DrawText(iL, iT, testo);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, campi.TipoDematerializzazione);
                iT = iT + 15;
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);
                iT = iT + 15;
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                // The red heading helper follows the same spacing, so the first row again falls at
                // 170.
                iT = PrintIntestazioneRosse(objPdfLibrary, iW, iT, iL);
                objPdfLibrary.SetTextSize(7);

                // Rows come from ImpegnativeRosse; XdImpegnativa and Blocchetto fill columns four
                // and five.
                foreach (ImpegnativaDemat i in campi.ImpegnativeRosse)
                {
                    objPdfLibrary.DrawText(15, iT, i.TipoRicetta);
                    objPdfLibrary.DrawText(90, iT, i.CognomePaziente + " " + i.NomePaziente);
                    objPdfLibrary.DrawText(200, iT, i.CfPaziente);
                    objPdfLibrary.DrawText(275, iT, i.XdImpegnativa);
                    objPdfLibrary.DrawText(395, iT, i.Blocchetto);
                    objPdfLibrary.DrawText(535, iT, i.DataDematerializzazione.ToString("dd-MM-yyyy"));
                    objPdfLibrary.DrawText(605, iT, i.TipoDemat);
                    objPdfLibrary.DrawText(715, iT, i.CognomePrescrittore + " " + i.NomePrescrittore);
                    iT = iT + 10;

                    if (iT > iH - 20)
                    {
                        objPdfLibrary.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                        objPdfLibrary.SelectPage(objPdfLibrary.NewPage());
                        objPdfLibrary.SetOrigin(1);
                        iT = 20;
                        iT = PrintIntestazioneRosse(objPdfLibrary, iW, iT, iL);
                        objPdfLibrary.SetTextSize(7);
                    }
                }
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Builds a multi-page report: the summary on the first page, then each list whose total is
        /// not "0" starting on a new page.
        /// </summary>
        public void PrintPdfCompleto(FieldsToPrint campi)
        {
            PDFLibrary objPdfLibrary = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (objPdfLibrary.LibraryLoaded())
            {
                objPdfLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");

                if (objPdfLibrary.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            if (objPdfLibrary.Unlocked() == 1)
            {
                /* Select the PDF page size */
                objPdfLibrary.SetPageSize("A4 Landscape");

                objPdfLibrary.SetOrigin(1);

                double iW = objPdfLibrary.PageWidth();
                double iH = objPdfLibrary.PageHeight();

                double iT = 20;
                double iL = 10;

                objPdfLibrary.DrawText((iW - objPdfLibrary.GetTextWidth("Report di dematerializzazione")) / 2, iT, "Report di dematerializzazione");
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") + "] -- [" + campi.dataA.ToString("dd-MM-yyyy") + "]");
                iT = iT + 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                objPdfLibrary.DrawText(iL, iT, testo);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, campi.TipoDematerializzazione);
                // Unlike the single-list methods, there is no blank step before the totals and no
                // rule under them, because the lists begin on later pages.
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);
                iT = iT + 15;

                // A list is printed only when its total is not the exact string "0". For example,
                // TotaleDematerializzate "4" and TotaleRosse "0" give the summary page plus pages
                // for the dematerialised list only.
                if (campi.TotaleDematerializzate != "0")
                    PrintSingolaPaginaDemat(objPdfLibrary, "Impegnative dematerializzate",
                        campi.impegnativeDemat, iL, iH, iW);
                if (campi.TotaleRosse != "0")
                    PrintSingolaPaginaRosse(objPdfLibrary, "Impegnative rosse",
                        campi.ImpegnativeRosse, iL, iH, iW);

                // Success is checked once, after all pages are drawn.
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Always begins on a new page. From iT 20, the section title sits at 20, the rule at 28
        /// and the column titles at 65, and rows start at 80.
        /// </summary>
        private static void PrintSingolaPaginaDemat(PDFLibrary qp, string tipoImpegnativa, List<ImpegnativaDemat> impegnative, double iL, double iH, double iW)
        {
            qp.SelectPage(qp.NewPage());
            qp.SetOrigin(1);

            double iT = 20;

            // tipoImpegnativa is drawn at the size left by the previous draw; the table below is
            // drawn at 7.
            qp.DrawText(iL, iT, tipoImpegnativa);
            iT = iT + 15;
            qp.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

            iT = PrintIntestazioneDemat(qp, iW, iT, iL);
            qp.SetTextSize(7);


            foreach (ImpegnativaDemat i in impegnative)
            {
                // Here the page test runs before a row is drawn, so a new page is added only when
                // another row is waiting. The closing rule is drawn at the current iT rather than
                // at iH - 20.
                if (iT > iH - 20)
                {
                    qp.DrawLine(iL, iT, iW - iL * 2, iT);
                    qp.SelectPage(qp.NewPage());
                    qp.SetOrigin(1);
                    iT = 20;
                    iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                    qp.SetTextSize(7);
                }

                qp.DrawText(15, iT, i.TipoRicetta);
                qp.DrawText(90, iT, i.CognomePaziente + " " + i.NomePaziente);
                qp.DrawText(200, iT, i.CfPaziente);
                qp.DrawText(270, iT, i.Protocollo);
                qp.DrawText(390, iT, i.NRE);
                qp.DrawText(530, iT, i.DataDematerializzazione.ToString("dd-MM-yyyy"));
                qp.DrawText(600, iT, i.TipoDemat);
                qp.DrawText(710, iT, i.CognomePrescrittore + " " + i.NomePrescrittore);
                // Rows are spaced 10 apart, as in the single-list methods.
                iT = iT + 10;

            }
        }

        /// <summary>
        /// Same page flow as PrintSingolaPaginaDemat, using red titles and the XdImpegnativa and
        /// Blocchetto values.
        /// </summary>
        private static void PrintSingolaPaginaRosse(PDFLibrary qp, string tipoImpegnativa, List<ImpegnativaDemat> impegnative, double iL, double iH, double iW)
        {
            qp.SelectPage(qp.NewPage());
            qp.SetOrigin(1);

            double iT = 20;

            qp.DrawText(iL, iT, tipoImpegnativa);
            iT = iT + 15;
            qp.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

            iT = PrintIntestazioneRosse(qp, iW, iT, iL);
            qp.SetTextSize(7);

            // An empty list leaves just the section title and column titles on the page.
            foreach (ImpegnativaDemat i in impegnative)
            {
                if (iT > iH - 20)
                {
                    qp.DrawLine(iL, iT, iW - iL * 2, iT);
                    qp.SelectPage(qp.NewPage());
                    qp.SetOrigin(1);
                    iT = 20;
                    iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                    qp.SetTextSize(7);
                }

                qp.DrawText(15, iT, i.TipoRicetta);
                qp.DrawText(90, iT, i.CognomePaziente + " " + i.NomePaziente);
                qp.DrawText(200, iT, i.CfPaziente);
                qp.DrawText(270, iT, i.XdImpegnativa);
                qp.DrawText(390, iT, i.Blocchetto);
                qp.DrawText(530, iT, i.DataDematerializzazione.ToString("dd-MM-yyyy"));
                qp.DrawText(600, iT, i.TipoDemat);
                qp.DrawText(710, iT, i.CognomePrescrittore + " " + i.NomePrescrittore);
                iT = iT + 10;

            }
        }

        /// <summary>
        /// Draws the eight column titles for lists keyed by Protocollo and NRE and returns the y
        /// for the first row. From an input iT, it draws the underline at iT + 32 and the titles at
        /// iT + 30, then returns iT + 45.
        /// </summary>
        private static double PrintIntestazioneDemat(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT = iT + 10;
            // Size 15 is immediately replaced by 8 with nothing drawn in between, so the titles
            // appear at size 8, and callers must set the row size themselves.
            qp.SetTextSize(15);   
            iT = iT + 12;
            qp.SetTextSize(8);
            qp.DrawLine(iL, iT + 10, iW - iL * 2, iT + 10);
            iT = iT + 8;
            

            qp.DrawText(15, iT, "Tipo Prescrizione");
            qp.DrawText(90, iT, "Nominativo Paziente");
            qp.DrawText(200, iT, "CF paziente");
            qp.DrawText(275, iT, "Autenticazione");
            qp.DrawText(395, iT, "NRE");
            qp.DrawText(535, iT, "Data Prescrizione");
            qp.DrawText(605, iT, "Tipo Dematerializzazione");
            qp.DrawText(715, iT, "Prescrittore");

            iT = iT + 15;
            return iT;
        }

        /// <summary>
        /// Uses the same spacing as PrintIntestazioneDemat (titles at iT + 30, return iT + 45),
        /// with Protocollo SAC and N. Blocchetto as the fourth and fifth titles.
        /// </summary>
        private static double PrintIntestazioneRosse(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT = iT + 10;
            qp.SetTextSize(15);   
            iT = iT + 12;
            qp.SetTextSize(8);
            qp.DrawLine(iL, iT + 10, iW - iL * 2, iT + 10);
            iT = iT + 8;

            qp.DrawText(15, iT, "Tipo Prescrizione");
            qp.DrawText(90, iT, "Nominativo Paziente");
            qp.DrawText(200, iT, "CF paziente");
            qp.DrawText(275, iT, "Protocollo SAC");
            qp.DrawText(395, iT, "N. Blocchetto");
            qp.DrawText(535, iT, "Data Prescrizione");
            qp.DrawText(605, iT, "Tipo Dematerializzazione");
            qp.DrawText(715, iT, "Prescrittore");

            iT = iT + 15;
            return iT;
        }
        #endregion

    }
}
