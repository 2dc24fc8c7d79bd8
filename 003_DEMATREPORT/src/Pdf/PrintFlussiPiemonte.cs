/*
 * Builds landscape A4 PDF reports from a FieldsToPrint object, saves them to campi.fileName and
 * opens the saved file with Process.Start. Each public method loads the PDF library from
 * campi.startupPath, unlocks it, and draws a summary block of period, person, type and totals. It
 * then draws a table of ImpegnativaDemat rows and breaks to a new page near the bottom margin. The
 * two PrintIntestazione helpers draw the column headings and return the y position of the first
 * data row. PrintPdfCompleto instead gives each non-empty list its own run of pages through the
 * PrintSingolaPagina helpers.
 */
using System;
using System.Collections.Generic;
using DEMAT_REPORT.Resources;
using DebenuPDFLibraryDLL1014;
using System.Diagnostics;
using System.Windows.Forms;
using log4net;
using System.IO;

namespace DEMAT_REPORT.Pdf
{
    /// <summary>
    /// Stateless: every public call creates its own PDFLibrary, so nothing is shared between
    /// reports and the methods can be called in any order.
    /// </summary>
    public class PrintFlussiPiemonte : IPrintFlussi
    {

        /// <summary>
        /// Prints the summary and then one table of campi.impegnativeDemat, using the demat column
        /// set (Protocollo and NRE).
        /// </summary>
        public void PrintPdfDemat(FieldsToPrint campi)
        {
            // The library is loaded from the application's startup folder, so the DLL must sit
            // next to the executable or loading fails.
            PDFLibrary qp = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            // Failing to load or to unlock the library throws before any drawing, so no partial
            // file is written.
            if (qp.LibraryLoaded())
            {
                qp.UnlockKey("YOUR_LICENSE_KEY");
                if (qp.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }
            // The drawing body runs only when Unlocked reports 1; for any other non-zero value the
            // method returns without saving or opening anything.
            if (qp.Unlocked() == 1)
            {
                qp.SetPageSize("A4 Landscape");
                // All y values below grow downward from the top of the page (iT starts at 20 and
                // the bottom test is iH - 20), so the origin chosen here must be the top of the
                // page.
                qp.SetOrigin(1);

                double iW = qp.PageWidth();
                double iH = qp.PageHeight();

                // iT is the running y of the next line and iL the left margin; both are in the
                // library's page units, the same as PageWidth and PageHeight.
                double iT = 20;
                double iL = 10;

                // Centres the title by giving half the free width to each side: x = (page width -
                // text width) / 2.
                qp.DrawText((iW - qp.GetTextWidth("Report di dematerializzazione"))/2, iT, "Report di dematerializzazione");

                iT += 15;
                // Both dates use dd-MM-yyyy, the same format as the row dates in the table.
                qp.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") +"] -- [" + campi.dataA.ToString("dd-MM-yyyy")   + "]");

                iT += 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                qp.DrawText(iL, iT, testo);

                iT += 15;
                qp.DrawText(iL, iT, campi.TipoDematerializzazione);
                
                // Two 15-unit steps leave a blank line between the person block and the totals.
                // Trace: title 20, period 35, name 50, type 65, first total 95.
                iT += 15;
                iT += 15;
                qp.DrawText(iL, iT,"Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT += 15;
                qp.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);

                iT += 15;
                // Label text and total are joined with no separator, so any spacing or colon has
                // to be part of testoDPC (likewise TestoNonDpc and testoPercentuale below).
                qp.DrawText(iL, iT, "Totale " + campi.testoDPC + campi.TotaleDPC);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.TestoNonDpc + campi.TotaleNonDPC);

                iT += 15;
                qp.DrawText(iL, iT, campi.testoPercentuale  + campi.percentuale);
                iT += 15;
                // Draws the rule 7 units above the current iT, between the summary and the table.
                // Its right end is at iW - 20, so the right margin is twice the 10-unit left
                // margin; every rule in the file uses the same ends.
                qp.DrawLine(iL, iT -7, iW - iL *2, iT - 7);
                // Trace: the percentage line is at 155, so iT enters as 170 and the rule lies at
                // 163. The heading returns 215, the y of the first data row.
                iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                // The heading leaves the size at 8, so the rows must reset it to 7 here and after
                // every page break.
                qp.SetTextSize(7);

                foreach (ImpegnativaDemat imp in campi.impegnativeDemat)
                {
                    // Column x positions (15, 90, 200, 275, 395, 535, 605, 715) match the heading
                    // labels one for one; moving a column means changing both places.
                    qp.DrawText(15, iT, imp.TipoRicetta);
                    qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                    qp.DrawText(200, iT, imp.CfPaziente);
                    qp.DrawText(275, iT, imp.Protocollo);
                    qp.DrawText(395, iT, imp.NRE);
                    qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                    qp.DrawText(605, iT, imp.TipoDemat);
                    qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                    // Rows are 10 units apart. The bottom test runs after each row, so a row that
                    // reaches past iH - 20 causes a closing rule at iH - 20 and a fresh page whose
                    // heading starts again at 20 (first row at 65).
                    iT += 10;
                    if (iT > (iH - 20))
                    {
                        qp.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                        // NewPage returns the new page's number and SelectPage makes it the target
                        // of later drawing; the origin is set again for that page.
                        qp.SelectPage(qp.NewPage());
                        qp.SetOrigin(1);
                        iT = 20;
                        iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                        qp.SetTextSize(7);
                    }
                }
                // SaveToFile signals success with 1; any other result throws, and the file is then
                // not opened.
                if (qp.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                // Opens the saved PDF with the shell's default handler for the file type.
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Same layout as PrintPdfDemat, with the rows taken from campi.ImpegnativeNonSSN.
        /// </summary>
        public void PrintPdfNonSSN(FieldsToPrint campi)
        {
            PDFLibrary qp = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (qp.LibraryLoaded())
            {
                qp.UnlockKey("YOUR_LICENSE_KEY");
                if (qp.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }
            if (qp.Unlocked() == 1)
            {
                qp.SetPageSize("A4 Landscape");
                qp.SetOrigin(1);

                double iW = qp.PageWidth();
                double iH = qp.PageHeight();

                double iT = 20;
                double iL = 10;

                qp.DrawText((iW - qp.GetTextWidth("Report di dematerializzazione"))/2, iT, "Report di dematerializzazione");

                iT += 15;
                qp.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") +"] -- [" + campi.dataA.ToString("dd-MM-yyyy")   + "]");

                iT += 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                qp.DrawText(iL, iT, testo);

                iT += 15;
                qp.DrawText(iL, iT, campi.TipoDematerializzazione);
                
                iT += 15;
                iT += 15;
                qp.DrawText(iL, iT,"Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT += 15;
                qp.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.testoDPC + campi.TotaleDPC);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.TestoNonDpc + campi.TotaleNonDPC);

                iT += 15;
                qp.DrawText(iL, iT, campi.testoPercentuale  + campi.percentuale);
                iT += 15;
                qp.DrawLine(iL, iT -7, iW - iL *2, iT - 7);
                iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                qp.SetTextSize(7);

                foreach (ImpegnativaDemat imp in campi.ImpegnativeNonSSN)
                {
                    qp.DrawText(15, iT, imp.TipoRicetta);
                    qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                    qp.DrawText(200, iT, imp.CfPaziente);
                    qp.DrawText(275, iT, imp.Protocollo);
                    qp.DrawText(395, iT, imp.NRE);
                    qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                    qp.DrawText(605, iT, imp.TipoDemat);
                    qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                    iT += 10;
                    if (iT > (iH - 20))
                    {
                        qp.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                        qp.SelectPage(qp.NewPage());
                        qp.SetOrigin(1);
                        iT = 20;
                        iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                        qp.SetTextSize(7);
                    }
                }
                if (qp.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Prints the summary and then a table in the red-prescription column set (XdImpegnativa
        /// and Blocchetto), taking the rows from the list that matches
        /// TipoDematerializzazioneSelezionata.
        /// </summary>
        public void PrintPdfRosse(FieldsToPrint campi)
        {
            PDFLibrary qp = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (qp.LibraryLoaded())
            {
                qp.UnlockKey("YOUR_LICENSE_KEY");
                if (qp.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }
            if (qp.Unlocked() == 1)
            {
                qp.SetPageSize("A4 Landscape");
                qp.SetOrigin(1);

                double iW = qp.PageWidth();
                double iH = qp.PageHeight();

                double iT = 20;
                double iL = 10;

                qp.DrawText((iW - qp.GetTextWidth("Report di dematerializzazione"))/2, iT, "Report di dematerializzazione");

                iT += 15;
                qp.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") +"] -- [" + campi.dataA.ToString("dd-MM-yyyy")   + "]");

                iT += 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                qp.DrawText(iL, iT, testo);

                iT += 15;
                qp.DrawText(iL, iT, campi.TipoDematerializzazione);
                
                iT += 15;
                iT += 15;
                qp.DrawText(iL, iT,"Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT += 15;
                qp.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.testoDPC + campi.TotaleDPC);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.TestoNonDpc + campi.TotaleNonDPC);

                iT += 15;
                qp.DrawText(iL, iT, campi.testoPercentuale  + campi.percentuale);
                iT += 15;
                qp.DrawLine(iL, iT -7, iW - iL *2, iT - 7);
                // Uses the red-prescription heading, whose third and fourth labels differ from the
                // demat heading.
                iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                qp.SetTextSize(7);
                // Rosse_Totali prints ImpegnativeRosse, Rosse_Non_Dematerializzabili prints
                // impegnativeDpc and Rosse_Dematerializzabili prints impegnativeRosseNonDpc. Any
                // other selection leaves the table with a heading and no rows, and the file is
                // still saved.
                if (campi.TipoDematerializzazioneSelezionata == Resources.TipoDematerializzazione.Rosse_Totali)
                {
                    foreach (ImpegnativaDemat imp in campi.ImpegnativeRosse)
                    {
                        qp.DrawText(15, iT, imp.TipoRicetta);
                        qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                        qp.DrawText(200, iT, imp.CfPaziente);
                        // XdImpegnativa goes under the Protocollo SAC heading and Blocchetto under
                        // N. Blocchetto.
                        qp.DrawText(275, iT, imp.XdImpegnativa);
                        qp.DrawText(395, iT, imp.Blocchetto);
                        qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                        qp.DrawText(605, iT, imp.TipoDemat);
                        qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                        iT += 10;
                        if (iT > (iH - 20))
                        {
                            qp.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                            qp.SelectPage(qp.NewPage());
                            qp.SetOrigin(1);
                            iT = 20;
                            iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                            qp.SetTextSize(7);
                        }
                    }
                }
                else if (campi.TipoDematerializzazioneSelezionata == Resources.TipoDematerializzazione.Rosse_Non_Dematerializzabili)
                {
                    foreach (ImpegnativaDemat imp in campi.impegnativeDpc)
                    {
                        qp.DrawText(15, iT, imp.TipoRicetta);
                        qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                        qp.DrawText(200, iT, imp.CfPaziente);
                        qp.DrawText(275, iT, imp.XdImpegnativa);
                        qp.DrawText(395, iT, imp.Blocchetto);
                        qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                        qp.DrawText(605, iT, imp.TipoDemat);
                        qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                        iT += 10;
                        if (iT > (iH - 20))
                        {
                            qp.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                            qp.SelectPage(qp.NewPage());
                            qp.SetOrigin(1);
                            iT = 20;
                            iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                            qp.SetTextSize(7);
                        }
                    }
                }
                else if (campi.TipoDematerializzazioneSelezionata == Resources.TipoDematerializzazione.Rosse_Dematerializzabili)
                {
                    foreach (ImpegnativaDemat imp in campi.impegnativeRosseNonDpc )
                    {
                        qp.DrawText(15, iT, imp.TipoRicetta);
                        qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                        qp.DrawText(200, iT, imp.CfPaziente);
                        qp.DrawText(275, iT, imp.XdImpegnativa);
                        qp.DrawText(395, iT, imp.Blocchetto);
                        qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                        qp.DrawText(605, iT, imp.TipoDemat);
                        qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                        iT += 10;
                        if (iT > (iH - 20))
                        {
                            qp.DrawLine(iL, iH - 20, iW - iL * 2, iH - 20);
                            qp.SelectPage(qp.NewPage());
                            qp.SetOrigin(1);
                            iT = 20;
                            iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                            qp.SetTextSize(7);
                        }
                    }
                }
                
                if (qp.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }
        /// <summary>
        /// Puts only the summary on the first page and no table. Each non-empty category then goes
        /// on its own pages, in the order demat, non-DPC red, DPC red.
        /// </summary>
        public void PrintPdfCompleto(FieldsToPrint campi)
        {
            PDFLibrary qp = new PDFLibrary(Path.Combine(campi.startupPath, "DebenuPDFLibraryDLL1014.dll"));

            if (qp.LibraryLoaded())
            {
                qp.UnlockKey("YOUR_LICENSE_KEY");
                if (qp.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            }
            else
            {
                throw new Exception("Could not locate the Debenu PDF Library DLL, please check the path");
            }
            if (qp.Unlocked() == 1)
            {
                qp.SetPageSize("A4 Landscape");
                qp.SetOrigin(1);

                double iW = qp.PageWidth();
                double iH = qp.PageHeight();

                double iT = 20;
                double iL = 10;

                qp.DrawText((iW - qp.GetTextWidth("Report di dematerializzazione"))/2, iT, "Report di dematerializzazione");

                iT += 15;
                qp.DrawText(iL, iT, "Periodo di riferimento: [" + campi.dataDa.ToString("dd-MM-yyyy") +"] -- [" + campi.dataA.ToString("dd-MM-yyyy")   + "]");

                iT += 15;
                string testo = campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale;
                qp.DrawText(iL, iT, testo);

                iT += 15;
                qp.DrawText(iL, iT, campi.TipoDematerializzazione);
                
                // Unlike the other report methods there is a single 15-unit step here, so no blank
                // line comes before the totals.
                iT += 15;
                qp.DrawText(iL, iT,"Totale ricette dematerializzate: " + campi.TotaleDematerializzate);
                iT += 15;
                qp.DrawText(iL, iT, "Totale ricette rosse: " + campi.TotaleRosse);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.testoDPC + campi.TotaleDPC);

                iT += 15;
                qp.DrawText(iL, iT, "Totale " + campi.TestoNonDpc + campi.TotaleNonDPC);

                iT += 15;
                qp.DrawText(iL, iT, campi.testoPercentuale  + campi.percentuale);

                // Totals are strings, and a section is skipped only when its total is exactly "0".
                // Any other text, including an empty one, still prints a section, even if the list
                // is empty.
                if(campi.TotaleDematerializzate!="0")
                    PrintSingolaPaginaReportDemat(qp, "Impegnative dematerializzate", campi.impegnativeDemat, iL, iH, iW);

                // The non-DPC section takes its title from TestoNonDpc and its rows from
                // impegnativeRosseNonDpc; the DPC section below pairs testoDPC with
                // impegnativeDpc.
                if (campi.TotaleNonDPC != "0")
                    PrintSingolaPaginaReportRosse(qp, campi.TestoNonDpc, campi.impegnativeRosseNonDpc , iL, iH, iW);

                if (campi.TotaleDPC != "0")
                    PrintSingolaPaginaReportRosse(qp, campi.testoDPC,campi.impegnativeDpc, iL, iH, iW);

                if (qp.SaveToFile(campi.fileName) != 1)
                    throw new Exception("Could not save " + campi.fileName);
                Process.Start(campi.fileName);
            }
        }

        /// <summary>
        /// Always starts a new page, titles it with tipoImpegnativa, draws a rule and the demat
        /// heading, then writes the rows. It relies on the caller's page size, since each new page
        /// is expected to keep it.
        /// </summary>
        private static void PrintSingolaPaginaReportDemat(PDFLibrary qp, string tipoImpegnativa,List<ImpegnativaDemat> impegnative, double iL, double iH, double iW)
        {
            qp.SelectPage(qp.NewPage());
            qp.SetOrigin(1);

            // Trace: title at 20, iT 35, rule at 28, heading from 35 returns 80 for the first row.
            double iT = 20;
            qp.DrawText(iL, iT, tipoImpegnativa);
            iT += 15;
            qp.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);
            iT = PrintIntestazioneDemat(qp, iW, iT, iL);
            qp.SetTextSize(7);

            foreach (ImpegnativaDemat imp in impegnative)
            {
                // The bottom test runs before each row, so a page break happens only when another
                // row is still to be written. The closing rule is drawn at the current iT, which
                // is already past iH - 20.
                if (iT > (iH - 20))
                {
                    qp.DrawLine(iL, iT, iW - iL * 2, iT);
                    qp.SelectPage(qp.NewPage());
                    qp.SetOrigin(1);
                    iT = 20;
                    iT = PrintIntestazioneDemat(qp, iW, iT, iL);
                    qp.SetTextSize(7);
                }
                qp.DrawText(15, iT, imp.TipoRicetta);
                qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                qp.DrawText(200, iT, imp.CfPaziente);
                qp.DrawText(275, iT, imp.Protocollo);
                qp.DrawText(395, iT, imp.NRE);
                qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                qp.DrawText(605, iT, imp.TipoDemat);
                qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                iT += 10;
            }
        }

        /// <summary>
        /// Same flow as PrintSingolaPaginaReportDemat, using the red-prescription heading and the
        /// XdImpegnativa and Blocchetto columns.
        /// </summary>
        private static void PrintSingolaPaginaReportRosse(PDFLibrary qp,string tipoImpegnativa, List<ImpegnativaDemat> impegnative, double iL, double iH, double iW)
        {
            qp.SelectPage(qp.NewPage());
            qp.SetOrigin(1);

            double iT = 20;
            qp.DrawText(iL, iT, tipoImpegnativa);
            iT += 15;
            qp.DrawLine(iL, iT - 7, iW - iL * 2, iT - 7);
            iT = PrintIntestazioneRosse(qp, iW, iT, iL);
            qp.SetTextSize(7);

            foreach (ImpegnativaDemat imp in impegnative)
            {
                if (iT > (iH - 20))
                {
                    qp.DrawLine(iL, iT, iW - iL * 2, iT);
                    qp.SelectPage(qp.NewPage());
                    qp.SetOrigin(1);
                    iT = 20;
                    iT = PrintIntestazioneRosse(qp, iW, iT, iL);
                    qp.SetTextSize(7);
                }
                qp.DrawText(15, iT, imp.TipoRicetta);
                qp.DrawText(90, iT, imp.CognomePaziente + " " + imp.NomePaziente);
                qp.DrawText(200, iT, imp.CfPaziente);
                qp.DrawText(275, iT, imp.XdImpegnativa);
                qp.DrawText(395, iT, imp.Blocchetto);
                qp.DrawText(535, iT, imp.DataDematerializzazione.ToString("dd-MM-yyyy"));
                qp.DrawText(605, iT, imp.TipoDemat);
                qp.DrawText(715, iT, imp.CognomePrescrittore + " " + imp.NomePrescrittore);
                iT += 10;
            }
        }

        /// <summary>
        /// Draws the demat column headings at size 8 and returns iT + 45, the y of the first data
        /// row: +10 and +12 before the rule, +8 to the labels, then +15.
        /// </summary>
        private static double PrintIntestazioneDemat(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT += 10;
            // Size 15 is replaced by size 8 before anything is drawn, so only the size 8 set next
            // affects the labels.
            qp.SetTextSize(15);
            iT += 12;
            qp.SetTextSize(8);
            // The rule sits at the entry iT + 32 and the labels at iT + 30, so it lies 2 units
            // below the label row.
            qp.DrawLine(iL, iT + 10, iW - iL * 2, iT + 10);
            iT += 8;
            qp.DrawText(15, iT, "Tipo Prescrizione");
            qp.DrawText(90, iT, "Nominativo Paziente");
            qp.DrawText(200, iT, "CF paziente");
            // Headings here and in PrintIntestazioneRosse share x positions with the row DrawText
            // calls. Only the third and fourth labels differ between the two headings.
            qp.DrawText(275, iT, "Autenticazione");
            qp.DrawText(395, iT, "NRE");
            qp.DrawText(535, iT, "Data Prescrizione");
            qp.DrawText(605, iT, "Tipo Dematerializzazione");
            qp.DrawText(715, iT, "Prescrittore");
            iT += 15;
            return iT;

        }

        /// <summary>
        /// Same geometry as PrintIntestazioneDemat: it also returns iT + 45 and leaves the size at
        /// 8. Only the labels at x 275 and 395 change, to match the red-prescription columns.
        /// </summary>
        private static double PrintIntestazioneRosse(PDFLibrary qp, double iW, double iT, double iL)
        {
            iT += 10;
            qp.SetTextSize(15);
            iT += 12;
            qp.SetTextSize(8);
            qp.DrawLine(iL, iT + 10, iW - iL * 2, iT + 10);
            iT += 8;
            qp.DrawText(15, iT, "Tipo Prescrizione");
            qp.DrawText(90, iT, "Nominativo Paziente");
            qp.DrawText(200, iT, "CF paziente");
            qp.DrawText(275, iT, "Protocollo SAC");
            qp.DrawText(395, iT, "N. Blocchetto");
            qp.DrawText(535, iT, "Data Prescrizione");
            qp.DrawText(605, iT, "Tipo Dematerializzazione");
            qp.DrawText(715, iT, "Prescrittore");
            iT += 15;
            return iT;

        }
    }
}
