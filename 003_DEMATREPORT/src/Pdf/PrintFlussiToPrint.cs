/*
 * Draws landscape A4 PDF reports for the SSN flow. The summary shows the dematerialised count, the
 * red Dpc and Non Dpc counts, their slash-joined pair and percentuale. Each public method builds
 * its own PDFLibrary from the DLL in campi.startupPath, unlocks it and draws the summary. It then
 * draws a table of one list with iT as the running y position, saves to campi.fileName and opens
 * the file. The heading helpers draw column titles and return the first row's y, and tables
 * continue on new pages once iT passes iH - 20. PrintPdfCompleto puts the Dpc, Non Dpc and
 * dematerialised lists on their own pages after the summary page.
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
    /// Classe che contiene i metodi per stampare le impegnative flussi ssn
    /// </summary>
    public class PrintFlussiToPrint : IPrintFlussi
    {
        # region PDF
        /// <summary>
        /// Draws the dematerialised list under the five-line SSN summary. It throws when the DLL
        /// cannot be loaded, the key is rejected or the save fails.
        /// </summary>
        public void PrintPdfDemat(FieldsToPrint campi)
        {
            // The DLL path is built from campi.startupPath, which must be set beforehand.
            PDFLibrary objPdfLibrary = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            // When LibraryLoaded is false, the method throws before any drawing.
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

            // The report is drawn only when Unlocked returns 1.
            if (objPdfLibrary.Unlocked() == 1)
            {
                /* Select the PDF page size */
                objPdfLibrary.SetPageSize("A4 Landscape");

                // y values in this class grow down the page; SetOrigin(1) is set again on every
                // new page.
                objPdfLibrary.SetOrigin(1);

                double iW = objPdfLibrary.PageWidth();
                double iH = objPdfLibrary.PageHeight();

                // iT is the running y position and iL the left margin; rules end at iW - iL * 2.
                double iT = 20;
                double iL = 10;

                // Centres the title at half of the width left after the text width.
                objPdfLibrary.DrawText((iW - objPdfLibrary.GetTextWidth("Report di dematerializzazione")) / 2, iT, "Report di dematerializzazione");
                // Steps of 15 place the period at 35, the person at 50 and the type at 65. A blank
                // step follows, then the five counts at 95, 110, 125, 140 and 155.
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") + "] -- [" + campi.dataA.ToString("dd-MM-yyyy") + "]");
                iT = iT + 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                objPdfLibrary.DrawText(iL, iT, testo);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, campi.TipoDematerializzazione);
                iT = iT + 15;
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette dematerializzate S.S.N.: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Dpc: " + campi.TotaleDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Non Dpc: " + campi.TotaleNonDPC);
                iT = iT + 15;
                // The value after the colon is the two counts joined by a slash, not their sum;
                // for example, "2" and "5" print 2/5.
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "): " + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse non dematerializzabili: " + campi.percentuale);
                // iT is 170 after the last summary line, and the rule is drawn 7 above it, at 163.
                iT = iT + 15;
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                // From 170, the heading helper puts the titles at 200 and returns 215, where the
                // first row is drawn.
                iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                // The helper leaves size 8, so rows are reset to 7.
                objPdfLibrary.SetTextSize(7);
                foreach (ImpegnativaDemat i in campi.impegnativeDemat)
                {
                    // x positions 15, 90, 200, 275, 395, 535, 605 and 715 match the column titles.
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
                    // Once iT passes iH - 20 after a row, a rule closes the page at iH - 20 and a
                    // new page starts with repeated titles, so the rows resume at 65.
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
                // Any SaveToFile result other than 1 throws, and the file is not opened.
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                // Process.Start receives the saved path so the report opens right after writing.
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Uses the same five-count summary and layout as PrintPdfDemat, with rows from
        /// ImpegnativeNonSSN.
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
                objPdfLibrary.DrawText(iL, iT, "N. ricette dematerializzate S.S.N.: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Dpc: " + campi.TotaleDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Non Dpc: " + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "): " + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse non dematerializzabili: " + campi.percentuale);
                iT = iT + 15;
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                // The first row again falls at 215, below the longer summary.
                iT = PrintIntestazioneDemat(objPdfLibrary, iW, iT, iL);
                objPdfLibrary.SetTextSize(7);
                // Non-SSN rows fill columns four and five from Protocollo and NRE.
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
                    // Follows the same page-break rule as PrintPdfDemat.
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
        /// Uses the same summary as PrintPdfDemat, but the table uses the red titles and the
        /// XdImpegnativa and Blocchetto values.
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
                objPdfLibrary.DrawText(iL, iT, "N. ricette dematerializzate S.S.N.: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Dpc: " + campi.TotaleDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Non Dpc: " + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "): " + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse non dematerializzabili: " + campi.percentuale);
                iT = iT + 15;
                objPdfLibrary.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

                // PrintIntestazioneRosse uses the same spacing as the Demat helper, so rows start
                // at 215 here too.
                iT = PrintIntestazioneRosse(objPdfLibrary, iW, iT, iL);
                objPdfLibrary.SetTextSize(7);
                // Rows come from the combined ImpegnativeRosse list, not the Dpc/Non Dpc split
                // used by PrintPdfCompleto.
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
                    // Page breaks follow the same rule, and repeated titles come from
                    // PrintIntestazioneRosse.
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
        /// Puts the summary alone on the first page and each chosen list on pages of its own, in
        /// the order Dpc, Non Dpc, dematerialised.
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
                // Unlike the single-list methods, there is no blank step and no rule: the counts
                // sit at 80 through 140, and the lists begin on later pages.
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette dematerializzate S.S.N.: " + campi.TotaleDematerializzate);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Dpc: " + campi.TotaleDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzate S.S.N. Non Dpc: " + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "): " + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
                iT = iT + 15;
                objPdfLibrary.DrawText(iL, iT, "N. ricette rosse non dematerializzabili: " + campi.percentuale);
                iT = iT + 15;

                // The Dpc list gets its own page only when TotaleDematerializzate is "0". For
                // example, TotaleDPC "3" with TotaleDematerializzate "0" prints the Dpc page,
                // while TotaleDPC "3" with TotaleDematerializzate "5" does not.
                if (campi.TotaleDPC != "0" && campi.TotaleDematerializzate == "0") 
                    PrintSingolaPaginaRosse(objPdfLibrary, "Impegnative rosse dematerializzate Dpc",
                    campi.impegnativeDpc, iL, iH, iW);

                // The Non Dpc page depends only on TotaleNonDPC being something other than "0".
                if(campi.TotaleNonDPC != "0" )
                    PrintSingolaPaginaRosse(objPdfLibrary, "Impegnative rosse dematerializzate Non Dpc",
                        campi.impegnativeRosseNonDpc, iL, iH, iW);

                // When both the Dpc and dematerialised counts are nonzero, impegnativeDemat is
                // printed under a title naming both kinds, and impegnativeDpc is not read.
                if (campi.TotaleDPC != "0" && campi.TotaleDematerializzate != "0")
                    PrintSingolaPaginaDemat(objPdfLibrary, "Impegnative dematerializzate e rosse dematerializzate Dpc",
                        campi.impegnativeDemat, iL, iH, iW);
                else if (campi.impegnativeDemat.Count > 0)
                    PrintSingolaPaginaDemat(objPdfLibrary, "Impegnative dematerializzate",
                        campi.impegnativeDemat, iL, iH, iW);

                // The save result is checked once, after every page is drawn.
                if (objPdfLibrary.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Starts a fresh page. From iT 20, the section title sits at 20, the rule at 28 and the
        /// column titles at 65, and rows begin at 80.
        /// </summary>
        private static void PrintSingolaPaginaDemat(PDFLibrary qp, string tipoImpegnativa, List<ImpegnativaDemat> impegnative, double iL, double iH, double iW)
        {
            qp.SelectPage(qp.NewPage());
            qp.SetOrigin(1);

            double iT = 20;

            qp.DrawText(iL, iT, tipoImpegnativa);
            iT = iT + 15;
            qp.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);

            iT = PrintIntestazioneDemat(qp, iW, iT, iL);
            qp.SetTextSize(7);


            foreach (ImpegnativaDemat i in impegnative)
            {
                // The page test comes before each row, so a new page is opened only when a row
                // still needs space. The closing rule is drawn at the current iT.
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
                // Each row advances 10.
                iT = iT + 10;

            }
        }

        /// <summary>
        /// Same page flow as PrintSingolaPaginaDemat, but with red titles and the XdImpegnativa and
        /// Blocchetto values in columns four and five.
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

            // An empty list leaves the page with only the section title and column titles.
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
        /// Writes the Autenticazione/NRE column titles and returns the first row's y. From an input
        /// iT, the underline goes at iT + 32, the titles at iT + 30, and the result is iT + 45.
        /// </summary>
        private static double PrintIntestazioneDemat(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT = iT + 10;
            // Size 15 is replaced by 8 before anything is drawn, so the titles appear at 8, and
            // callers set size 7 for rows.
            qp.SetTextSize(15);
            iT = iT + 12;
            qp.SetTextSize(8);
            qp.DrawLine(iL, iT+10, iW - iL * 2, iT+10);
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
        /// Uses the same spacing as PrintIntestazioneDemat, with Protocollo SAC and N. Blocchetto
        /// as the fourth and fifth titles.
        /// </summary>
        private static double PrintIntestazioneRosse(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT = iT + 10;
            qp.SetTextSize(15);
            iT = iT + 12;
            qp.SetTextSize(8);
            qp.DrawLine(iL, iT+10, iW - iL * 2, iT + 10);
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
