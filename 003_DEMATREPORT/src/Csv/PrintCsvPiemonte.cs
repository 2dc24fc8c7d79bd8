/*
 * Builds semicolon-separated prescription reports for one prescriber and writes each one to the
 * path in campi.fileName. Each public method reads a FieldsToPrint instance and builds the whole
 * text in a StringBuilder. It then writes the text with a single File.WriteAllText call, which
 * replaces any existing file. All four methods start with the same preamble: a quoted period row,
 * a quoted prescriber row, the type label and five summary lines. They differ in which lists
 * follow and how each item is rendered: ToString for dematerialized rows and ToRosse for red ones,
 * under headers whose fourth and fifth columns differ. The full report hands its sections to two
 * private helpers, which append to the caller's builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using DEMAT_REPORT.Resources;
using System.Data.OleDb;

namespace DEMAT_REPORT.Csv
{
    /// <summary>
    /// Holds no fields, so each call builds its output from scratch and one instance can serve any
    /// number of calls.
    /// </summary>
    public class PrintCsvPiemonte : iPrintCsv
    {

        /// <summary>
        /// Writes the preamble, then the items in campi.impegnativeDemat, one line per item as
        /// returned by ImpegnativaDemat.ToString.
        /// </summary>
        public void WriteDematToCsvFile(FieldsToPrint campi)
        {
            StringBuilder output = new StringBuilder();

            List<String> header = new List<String>();

            // The period row has eight cells, padded with single-space cells, to match the eight
            // columns of the table header written further down.
            header.Add("Periodo Estrazione");
            header.Add(" ");
            header.Add(" DA:");
            header.Add(campi.dataDa.ToString("dd-MM-yyyy"));
            header.Add(" ");
            header.Add(" A:");
            header.Add(campi.dataA.ToString("dd-MM-yyyy"));
            header.Add(" ");

            foreach (String str in header)
            {
                // Each cell is wrapped in double quotes and followed by a separator, so after the
                // loop the row ends in a trailing ";".
                output.Append("\"" + str + "\"" + ";");
            }
            // Only the last character, the trailing ";", is turned into a line break. For example,
            // cells a and b give "a";"b"; and become "a";"b" plus a newline. The Append after it
            // leaves a blank line below the row.
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            header.Clear();

            // The prescriber row holds the "Dr." label, surname, given name and fiscal code,
            // padded with four space cells to eight.
            header.Add("Dr.");
            header.Add(campi.Cognome);
            header.Add(campi.Nome);
            header.Add(campi.CodiceFiscale);
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            // The type label and the summary lines are plain unquoted text, each on its own line
            // with no ";" separators.
            output.Append(campi.TipoDematerializzazione + Environment.NewLine);

            output.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            output.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);
            output.Append("Totale ricette rosse non Dematerializzabili: " + campi.TotaleDPC + Environment.NewLine);
            output.Append("Totale ricette rosse Dematerializzabili: " + campi.TotaleNonDPC + Environment.NewLine);
            // The percentage is appended in the value's own string form; it is not computed here.
            output.Append("Percentuale di dematerializzate su totale di dematerializzate + rosse Dematerializzabili: " + campi.percentuale + Environment.NewLine);
            output.Append(Environment.NewLine);
            output.Append(Environment.NewLine);

            output.Append(campi.NomeEstrazione + Environment.NewLine);

            output.Append(Environment.NewLine);

            header = new List<String>();
            header.Add("Prescrizione");
            header.Add("Nominativo Paziente");
            header.Add("CF paziente");
            header.Add("Autenticazione");
            header.Add("NRE");
            header.Add("Data Prescrizione");
            header.Add("Tipo Prescrizione");
            header.Add("Prescrittore");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            // No blank line is added after this replace, so the data rows start directly below the
            // column header.
            output.Replace(";", Environment.NewLine, output.Length-1, 1);

            // Each item supplies its whole line. Its field order must line up with the eight
            // header names above.
            foreach (ImpegnativaDemat impegnativa in campi.impegnativeDemat)
            {
                output.Append(impegnativa.ToString() + Environment.NewLine);
            }

            // Nothing reaches disk until this point, so an exception in any earlier step leaves an
            // existing file unchanged.
            File.WriteAllText(campi.fileName, output.ToString());

        }

        /// <summary>
        /// Uses the same layout and columns as WriteDematToCsvFile, but takes its rows from
        /// campi.ImpegnativeNonSSN. The summary still prints the same dematerialization totals and
        /// percentage.
        /// </summary>
        public void WriteNonSSNToCsvFile(FieldsToPrint campi)
        {
            StringBuilder output = new StringBuilder();

            List<String> header = new List<String>();

            header.Add("Periodo Estrazione");
            header.Add(" ");
            header.Add(" DA:");
            header.Add(campi.dataDa.ToString("dd-MM-yyyy"));
            header.Add(" ");
            header.Add(" A:");
            header.Add(campi.dataA.ToString("dd-MM-yyyy"));
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            header.Clear();

            header.Add("Dr.");
            header.Add(campi.Cognome);
            header.Add(campi.Nome);
            header.Add(campi.CodiceFiscale);
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            output.Append(campi.TipoDematerializzazione + Environment.NewLine);

            output.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            output.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);
            output.Append("Totale ricette rosse non Dematerializzabili: " + campi.TotaleDPC + Environment.NewLine);
            output.Append("Totale ricette rosse Dematerializzabili: " + campi.TotaleNonDPC + Environment.NewLine);
            output.Append("Percentuale di dematerializzate su totale di dematerializzate + rosse Dematerializzabili: " + campi.percentuale + Environment.NewLine);
            output.Append(Environment.NewLine);
            output.Append(Environment.NewLine);

            output.Append(campi.NomeEstrazione + Environment.NewLine);

            output.Append(Environment.NewLine);

            header = new List<String>();
            header.Add("Prescrizione");
            header.Add("Nominativo Paziente");
            header.Add("CF paziente");
            header.Add("Autenticazione");
            header.Add("NRE");
            header.Add("Data Prescrizione");
            header.Add("Tipo Prescrizione");
            header.Add("Prescrittore");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);

            // Items are rendered with ToString, the same as dematerialized rows, under the
            // Autenticazione/NRE header.
            foreach (ImpegnativaDemat impegnativa in campi.ImpegnativeNonSSN)
            {
                output.Append(impegnativa.ToString() + Environment.NewLine);
            }

            File.WriteAllText(campi.fileName, output.ToString());

        }

        /// <summary>
        /// Writes the same preamble, then red prescriptions under the "Protocollo SAC" and "N.
        /// Blocchetto" columns, each line from ToRosse.
        /// </summary>
        public void WriteRosseToCsvFile(FieldsToPrint campi)
        {
            StringBuilder output = new StringBuilder();

            List<String> header = new List<String>();

            header.Add("Periodo Estrazione");
            header.Add(" ");
            header.Add(" DA:");
            header.Add(campi.dataDa.ToString("dd-MM-yyyy"));
            header.Add(" ");
            header.Add(" A:");
            header.Add(campi.dataA.ToString("dd-MM-yyyy"));
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            header.Clear();

            header.Add("Dr.");
            header.Add(campi.Cognome);
            header.Add(campi.Nome);
            header.Add(campi.CodiceFiscale);
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            output.Append(campi.TipoDematerializzazione + Environment.NewLine);

            output.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            output.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);
            output.Append("Totale ricette rosse non Dematerializzabili: " + campi.TotaleDPC + Environment.NewLine);
            output.Append("Totale ricette rosse Dematerializzabili: " + campi.TotaleNonDPC + Environment.NewLine);
            output.Append("Percentuale di dematerializzate su totale di dematerializzate + rosse Dematerializzabili: " + campi.percentuale + Environment.NewLine);
            output.Append(Environment.NewLine);
            output.Append(Environment.NewLine);

            output.Append(campi.NomeEstrazione + Environment.NewLine);

            output.Append(Environment.NewLine);

            header = new List<String>();
            header.Add("Prescrizione");
            header.Add("Nominativo Paziente");
            header.Add("CF paziente");
            header.Add("Protocollo SAC");
            header.Add("N. Blocchetto");
            header.Add("Data Prescrizione");
            header.Add("Tipo Prescrizione");
            header.Add("Prescrittore");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);

            // The selected type picks the list. Rosse_Totali reads ImpegnativeRosse,
            // Rosse_Dematerializzabili reads impegnativeRosseNonDpc and
            // Rosse_Non_Dematerializzabili reads impegnativeDpc. Any other value writes a file
            // that ends at the column header, with no rows.
            if (campi.TipoDematerializzazioneSelezionata == DEMAT_REPORT.Resources.TipoDematerializzazione.Rosse_Totali)
            {
                foreach (ImpegnativaDemat impegnativa in campi.ImpegnativeRosse)
                {
                    output.Append(impegnativa.ToRosse() + Environment.NewLine);
                }
            }
            else if (campi.TipoDematerializzazioneSelezionata == DEMAT_REPORT.Resources.TipoDematerializzazione.Rosse_Dematerializzabili)
            {
                // The "Dematerializzabili" choice reads the NonDpc list, the same pairing the
                // summary uses when it prints TotaleNonDPC under that label.
                foreach (ImpegnativaDemat impegnativa in campi.impegnativeRosseNonDpc)
                {
                    output.Append(impegnativa.ToRosse() + Environment.NewLine);
                }
            }
            else if (campi.TipoDematerializzazioneSelezionata == DEMAT_REPORT.Resources.TipoDematerializzazione.Rosse_Non_Dematerializzabili)
            {
                // The "non Dematerializzabili" choice reads the Dpc list, matching the TotaleDPC
                // summary line.
                foreach (ImpegnativaDemat impegnativa in campi.impegnativeDpc)
                {
                    output.Append(impegnativa.ToRosse() + Environment.NewLine);
                }

            }

            File.WriteAllText(campi.fileName, output.ToString());
        }

        /// <summary>
        /// Writes one file with the preamble and up to three sections, in a fixed order:
        /// dematerialized, red dematerializable, red non-dematerializable. The first row is
        /// labelled "Periodo di riferimento:" instead of "Periodo Estrazione", and neither
        /// NomeEstrazione nor a top-level table header is written.
        /// </summary>
        public void WriteFullReportToCsvFile(FieldsToPrint campi)
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();

            List<String> header = new List<String>();

            header.Add("Periodo di riferimento:");
            header.Add(" ");
            header.Add(" DA:");
            header.Add(campi.dataDa.ToString("dd-MM-yyyy"));
            header.Add(" ");
            header.Add(" A:");
            header.Add(campi.dataA.ToString("dd-MM-yyyy"));
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            header.Clear();

            header.Add("Dr.");
            header.Add(campi.Cognome);
            header.Add(campi.Nome);
            header.Add(campi.CodiceFiscale);
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");
            header.Add(" ");

            foreach (String str in header)
            {
                output.Append("\"" + str + "\"" + ";");
            }
            output.Replace(";", Environment.NewLine, output.Length - 1, 1);
            output.Append(Environment.NewLine);

            output.Append(campi.TipoDematerializzazione + Environment.NewLine);

            output.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            output.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);
            output.Append("Totale ricette rosse non Dematerializzabili: " + campi.TotaleDPC + Environment.NewLine);
            output.Append("Totale ricette rosse Dematerializzabili: " + campi.TotaleNonDPC + Environment.NewLine);
            output.Append("Percentuale di dematerializzate su totale di dematerializzate + rosse Dematerializzabili: " + campi.percentuale + Environment.NewLine);
            // Only one blank line follows here because each helper opens with its own blank line
            // before the section title.
            output.Append(Environment.NewLine);

            // Count is read directly, so all three lists must be non-null even when empty. An
            // empty list drops its title and header entirely instead of printing an empty table.
            if (campi.impegnativeDemat.Count > 0)
                PrintDematerializzateToCsv(output, campi.impegnativeDemat, "Impegnative dematerializzate");

            if (campi.impegnativeRosseNonDpc.Count > 0)
                PrintRosseToCsv(output, campi.impegnativeRosseNonDpc, "Impegnative rosse Dematerializzabili");

            if (campi.impegnativeDpc.Count > 0)
                PrintRosseToCsv(output, campi.impegnativeDpc, "Impegnative rosse non Dematerializzabili");

            File.WriteAllText(campi.fileName, output.ToString());
        }

        /// <summary>
        /// Appends a titled section to the caller's builder: a blank line, the title, another blank
        /// line, the column header, one ToString line per item, then two blank lines. It returns
        /// nothing, and the output exists only in fileContent.
        /// </summary>
        private void PrintDematerializzateToCsv(System.Text.StringBuilder fileContent, List<ImpegnativaDemat> datatable, string intestazione)
        {
            fileContent.Append(Environment.NewLine);
            fileContent.Append(intestazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

           
            List<String> header = new List<String>();
            header.Add("Prescrizione");
            header.Add("Nominativo Paziente");
            header.Add("CF paziente");
            header.Add("Autenticazione");
            header.Add("NRE");
            header.Add("Data Prescrizione");
            header.Add("Tipo Prescrizione");
            header.Add("Prescrittore");

            foreach (String str in header)
            {
                fileContent.Append("\"" + str + "\"" + ";");
            }
            // At this point the last character is always the ";" just appended by the loop, so
            // only that separator becomes a line break.
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            // An empty list still produces the title and header here; WriteFullReportToCsvFile
            // avoids that by checking Count before calling.
            foreach (ImpegnativaDemat impegnativa in datatable)
            {
                fileContent.Append(impegnativa.ToString() + Environment.NewLine);
            }

            // These two trailing blank lines plus the next helper's leading one put three blank
            // lines between consecutive sections.
            fileContent.Append(Environment.NewLine);
            fileContent.Append(Environment.NewLine);
        }

        /// <summary>
        /// Has the same shape as PrintDematerializzateToCsv but uses the red-prescription column
        /// names. Both red sections of the full report go through it.
        /// </summary>
        private void PrintRosseToCsv(System.Text.StringBuilder fileContent, List<ImpegnativaDemat> datatable, string intestazione)
        {
            fileContent.Append(Environment.NewLine);
            fileContent.Append(intestazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);


            List<String> header = new List<String>();
            header.Add("Prescrizione");
            header.Add("Nominativo Paziente");
            header.Add("CF paziente");
            header.Add("Protocollo SAC");
            header.Add("N. Blocchetto");
            header.Add("Data Prescrizione");
            header.Add("Tipo Prescrizione");
            header.Add("Prescrittore");

            foreach (String str in header)
            {
                fileContent.Append("\"" + str + "\"" + ";");
            }
            // As in the other helper, this replaces only the header's trailing ";" and leaves the
            // data rows to start on the next line.
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            foreach (ImpegnativaDemat impegnativa in datatable)
            {
                // ToRosse renders each item for this table, whose fourth and fifth headers differ
                // from the dematerialized one. Switching to ToString would misalign the rows with
                // these columns.
                fileContent.Append(impegnativa.ToRosse() + Environment.NewLine);
            }
            // The trailing blank lines end the section. When this is the last section, they also
            // end the file.
            fileContent.Append(Environment.NewLine);
            fileContent.Append(Environment.NewLine);
        }
    }
}
