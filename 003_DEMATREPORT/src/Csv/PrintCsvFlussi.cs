/*
 * Writes semicolon-separated report files from a FieldsToPrint for the SSN flow, whose summary
 * carries the Dpc and Non Dpc counts. Each public method opens campi.fileName with a new
 * StreamWriter and writes the same title, period, person and summary block. It then writes one row
 * per prescription from a single list and closes the file. The three single-list methods differ
 * only in which list they read, and in whether columns four and five hold Protocollo and NRE or
 * XdImpegnativa and Blocchetto. WriteFullReportToCsvFile instead writes up to three titled
 * sections through WriteCampo, choosing them by comparing the count strings with "0".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using log4net;
using log4net.Config;
using DAO;
using Beans;
using Utility;
using DEMAT_REPORT.Resources;
using System.Data.SqlClient;

using DebenuPDFLibraryDLL1014;

namespace DEMAT_REPORT.Csv
{
    /// <summary>
    /// Classe che contiene i metodi per generare lo stream csv delle impegnative flussi ssn.
    /// </summary>
    public class PrintCsvFlussi : iPrintCsv
    {

        /// <summary>
        /// Scrive il csv relativo alle ricette dematerializzate
        /// </summary>
        /// <param name="campi"></param>
        public void WriteDematToCsvFile(FieldsToPrint campi)
        {
            // The path constructor creates the file, or overwrites an existing one, so each call
            // replaces any earlier report at campi.fileName.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            // The semicolon after the label puts the bracketed period, formatted dd-MM-yyyy, into
            // the second column when the file is opened as CSV.
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            // Each summary line follows the "label:;value" pattern, so the label and the count
            // land in separate columns. The counts are strings written exactly as FieldsToPrint
            // holds them.
            writer.WriteLine("N. ricette dematerializzate S.S.N.:;" + campi.TotaleDematerializzate);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Dpc:;" + campi.TotaleDPC);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Non Dpc:;" + campi.TotaleNonDPC);
            // The value column joins the two counts with a slash instead of adding them. For
            // example, TotaleDPC "4" and TotaleNonDPC "6" produce 4/6.
            writer.WriteLine("N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "):;" + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
            // percentuale is written unchanged; no percent sign or rounding is added here.
            writer.WriteLine("N. ricette rosse non dematerializzabili:;" + campi.percentuale);
            writer.WriteLine();
            // Column titles for standard prescriptions: Protocollo goes under Autenticazione and
            // NRE under its own title, eight columns in all.
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // The list must not be null, because foreach on it would throw after the header is
            // already written. An empty list gives a file with the header block and column titles
            // only.
            foreach (ImpegnativaDemat i in campi.impegnativeDemat)
            {
                // Patient and prescriber names are each joined as surname, space, name into one
                // column, which keeps the row at the eight columns of the header.
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente + ";" +
                    i.CfPaziente + ";" +
                    i.Protocollo + ";" +
                    i.NRE + ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
            // Close flushes the buffered text to disk and releases the file.
            writer.Close();
        }

        /// <summary>
        /// Scrive il csv relativo alle ricette rosse dematerializzate
        /// </summary>
        /// <param name="campi"></param>
        public void WriteRosseToCsvFile(FieldsToPrint campi)
        {
            // Uses the same header and summary as WriteDematToCsvFile; only the column titles and
            // the source list differ.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("N. ricette dematerializzate S.S.N.:;" + campi.TotaleDematerializzate);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Dpc:;" + campi.TotaleDPC);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Non Dpc:;" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "):;" + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse non dematerializzabili:;" + campi.percentuale);
            writer.WriteLine();
            // For red prescriptions, columns four and five are titled Protocollo SAC and N.
            // Blocchetto.
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Protocollo SAC;N. Blocchetto;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // Reads ImpegnativeRosse, the combined red list; WriteFullReportToCsvFile uses the
            // separate impegnativeDpc and impegnativeRosseNonDpc lists instead.
            foreach (ImpegnativaDemat i in campi.ImpegnativeRosse)
            {
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente + ";" +
                    i.CfPaziente + ";" +
                    i.XdImpegnativa + ";" +
                    i.Blocchetto + ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
            writer.Close();
        }

        /// <summary>
        /// Scrive il csv relativo alle ricette di tipologia non Ssn
        /// </summary>
        /// <param name="campi"></param>
        public void WriteNonSSNToCsvFile(FieldsToPrint campi)
        {
            // Uses the Autenticazione/NRE layout, like the dematerialised report.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("N. ricette dematerializzate S.S.N.:;" + campi.TotaleDematerializzate);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Dpc:;" + campi.TotaleDPC);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Non Dpc:;" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "):;" + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse non dematerializzabili:;" + campi.percentuale);
            writer.WriteLine();
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // Rows come from ImpegnativeNonSSN, while the summary above still shows the SSN
            // counts.
            foreach (ImpegnativaDemat i in campi.ImpegnativeNonSSN)
            {
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente + ";" +
                    i.CfPaziente + ";" +
                    i.Protocollo + ";" +
                    i.NRE + ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
            writer.Close();
        }

        /// <summary>
        /// Scrive il csv relativo a tutte le impegnative estratte nel periodo.
        /// </summary>
        /// <param name="campi"></param>
        public void WriteFullReportToCsvFile(FieldsToPrint campi)
        {
            // Writes the shared header and summary, then only the sections whose count is not "0".
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("N. ricette dematerializzate S.S.N.:;" + campi.TotaleDematerializzate);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Dpc:;" + campi.TotaleDPC);
            writer.WriteLine("N. ricette rosse dematerializzate S.S.N. Non Dpc:;" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse dematerializzabili S.S.N. (Dpc: " + campi.TotaleDPC + ") + (Non Dpc: " + campi.TotaleNonDPC + "):;" + campi.TotaleDPC + "/" + campi.TotaleNonDPC);
            writer.WriteLine("N. ricette rosse non dematerializzabili:;" + campi.percentuale);
            writer.WriteLine();
            // Sections are chosen by exact string comparison with "0". A count of "0" drops its
            // section; any other text, including null, keeps it. For example,
            // TotaleDematerializzate "12", TotaleDPC "0" and TotaleNonDPC "3" give the
            // dematerialised and Non Dpc sections only.
            if (campi.TotaleDematerializzate != "0")
            {
                // Called with a null list, WriteCampo writes just the section title and a blank
                // line, then returns.
                WriteCampo(writer, null, "Impegnative dematerializzate");
                // The column titles are passed as the area text, so they are also followed by a
                // blank line before the first row.
                WriteCampo(writer, campi.impegnativeDemat, "Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");
            }
            if (campi.TotaleDPC != "0")
            {
                WriteCampo(writer, null, "Impegnative rosse Dpc dematerializzate");
                // Passing true for rosse switches columns four and five to XdImpegnativa and
                // Blocchetto, matching the Protocollo SAC and N. Blocchetto titles.
                WriteCampo(writer, campi.impegnativeDpc, "Tipo Prescrizione;Nominativo Paziente;CF paziente;Protocollo SAC;N. Blocchetto;Data Prescrizione;Tipo Dematerializzazione;Prescrittore", true);
            }
            if (campi.TotaleNonDPC != "0")
            {
                WriteCampo(writer, null, "Impegnative rosse Non Dpc dematerializzate");
                WriteCampo(writer, campi.impegnativeRosseNonDpc, "Tipo Prescrizione;Nominativo Paziente;CF paziente;Protocollo SAC;N. Blocchetto;Data Prescrizione;Tipo Dematerializzazione;Prescrittore", true);
            }

            // The file ends after the last chosen section; this method does not read
            // ImpegnativeNonSSN.
            writer.Close();
        }

        /// <summary>
        /// Scrive una singola categoria di impegnativa in un file.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="impegnative"></param>
        /// <param name="area"></param>
        /// <param name="rosse">Red prescriptions: XdImpegnativa and Blocchetto take the places of Protocollo and NRE.</param>
        private void WriteCampo(StreamWriter writer, List<ImpegnativaDemat> impegnative, String area, bool rosse = false)
        {
            // A null area skips both the title and its blank line, so the method can also write
            // rows alone.
            if (area != null)
            {
                writer.WriteLine(area);
                writer.WriteLine();
            }
            // A null list ends the call right after the title; an empty list writes nothing
            // further.
            if (impegnative == null) return;
            foreach (ImpegnativaDemat i in impegnative)
            {
                // The rosse flag changes only columns four and five; the other six fields are the
                // same for both kinds.
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente + ";" +
                    i.CfPaziente + ";" +
                    (rosse ? i.XdImpegnativa : i.Protocollo) + ";" +
                    (rosse ? i.Blocchetto : i.NRE) + ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
        }

    }
}
