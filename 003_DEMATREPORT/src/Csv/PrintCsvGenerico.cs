/*
 * Builds semicolon-separated text reports of prescriptions and writes each one to the path in
 * FieldsToPrint.fileName. Every public method builds the whole text in one StringBuilder and then
 * writes the file in a single call. The content is a period block, a doctor block, a type line and
 * two total lines, then one or more tables of ImpegnativaDemat records. The single-list reports
 * add a NomeEstrazione title before their table. The full report adds a titled section for each
 * non-empty list through the two private helpers, which append to the caller's builder.
 */
using DEMAT_REPORT.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DEMAT_REPORT.Csv
{
    /// <summary>
    /// No instance state: every method works only on the FieldsToPrint it receives and on a local
    /// or passed-in StringBuilder.
    /// </summary>
    public class PrintCsvGenerico : iPrintCsv
    {
        /// <summary>
        /// Writes the dematerialised list (impegnativeDemat), one line per record from
        /// ImpegnativaDemat.ToString(), under the column row that has Autenticazione and NRE.
        /// </summary>
        public void WriteDematToCsvFile(FieldsToPrint campi)
        {
            StringBuilder fileContent = new StringBuilder();

            // primo riquadro
            List<string> lineFields = new List<string> { "Periodo Estrazione", " ", " DA:", campi.dataDa.ToString("dd-MM-yyyy"), " ", " A:", campi.dataA.ToString("dd-MM-yyyy"), " " };
            // Each field is wrapped in double quotes and followed by a semicolon, with no
            // escaping. A null value concatenates as an empty string, so a null Cognome becomes
            // "".
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            // Only the last character is checked, so only the trailing semicolon becomes a line
            // break and the inner separators stay. For example, "\"Dr.\";\"X\";" becomes
            // "\"Dr.\";\"X\"" plus a newline. This relies on the list being non-empty, so that the
            // last character is that semicolon.
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            // This second newline leaves a blank line between the period block and the doctor
            // block.
            fileContent.Append(Environment.NewLine);

            // secondo riquadro
            lineFields.Clear();
            // The four trailing blank cells give this row the same eight cells as the period row.
            lineFields = new List<string> { "Dr.", campi.Cognome, campi.Nome, campi.CodiceFiscale, " ", " ", " ", " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // terzo riquadro
            fileContent.Append(campi.TipoDematerializzazione + Environment.NewLine);
            // The type line and both totals are written unquoted and without semicolons, so each
            // forms a single-cell row. Both totals appear whichever list this report prints.
            fileContent.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            fileContent.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);

            // Blank line, NomeEstrazione as the table title, then another blank line before the
            // column row.
            fileContent.Append(Environment.NewLine);
            fileContent.Append(campi.NomeEstrazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

            // le bande
            List<string> banda = new List<string> { "Prescrizione", "Nominativo Paziente", "CF paziente", "Autenticazione", "NRE", "Data Prescrizione", "Tipo Prescrizione", "Prescrittore" };
            // The column names follow the same quote-and-semicolon pattern as the header blocks.
            foreach (string field in banda)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            // No extra newline is added here, so the first record follows the column row directly.
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            // i record
            foreach (ImpegnativaDemat imp in campi.impegnativeDemat)
            {

                // The record's ToString() is trusted to give one line whose cells line up with the
                // eight columns above.
                fileContent.Append(imp.ToString() + Environment.NewLine);
            }

            // File.WriteAllText creates the file or overwrites an existing one at fileName, so
            // each call replaces any earlier report at that path.
            File.WriteAllText(campi.fileName, fileContent.ToString());
        }

        /// <summary>
        /// Same layout and same columns as the dematerialised report, but the rows come from
        /// ImpegnativeNonSSN. Those rows are also formatted with ToString().
        /// </summary>
        public void WriteNonSSNToCsvFile(FieldsToPrint campi)
        {
            StringBuilder fileContent = new StringBuilder();

            // primo riquadro
            List<string> lineFields = new List<string> { "Periodo Estrazione", " ", " DA:", campi.dataDa.ToString("dd-MM-yyyy"), " ", " A:", campi.dataA.ToString("dd-MM-yyyy"), " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // secondo riquadro
            lineFields.Clear();
            lineFields = new List<string> { "Dr.", campi.Cognome, campi.Nome, campi.CodiceFiscale, " ", " ", " ", " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // terzo riquadro
            fileContent.Append(campi.TipoDematerializzazione + Environment.NewLine);
            fileContent.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            fileContent.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);

            fileContent.Append(Environment.NewLine);
            fileContent.Append(campi.NomeEstrazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

            // le bande
            List<string> banda = new List<string> { "Prescrizione", "Nominativo Paziente", "CF paziente", "Autenticazione", "NRE", "Data Prescrizione", "Tipo Prescrizione", "Prescrittore" };
            foreach (string field in banda)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            // i record
            foreach (ImpegnativaDemat imp in campi.ImpegnativeNonSSN)
            {
                // An empty ImpegnativeNonSSN still produces the headers and the column row, with
                // no records.
                fileContent.Append(imp.ToString() + Environment.NewLine);
            }

            File.WriteAllText(campi.fileName, fileContent.ToString());
        }

        /// <summary>
        /// Red prescriptions use columns Protocollo SAC and N. Blocchetto in place of
        /// Autenticazione and NRE. Their rows come from ToRosse() instead of ToString().
        /// </summary>
        public void WriteRosseToCsvFile(FieldsToPrint campi)
        {
            StringBuilder fileContent = new StringBuilder();

            // primo riquadro
            List<string> lineFields = new List<string> { "Periodo Estrazione", " ", " DA:", campi.dataDa.ToString("dd-MM-yyyy"), " ", " A:", campi.dataA.ToString("dd-MM-yyyy"), " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // secondo riquadro
            lineFields.Clear();
            lineFields = new List<string> { "Dr.", campi.Cognome, campi.Nome, campi.CodiceFiscale, " ", " ", " ", " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // terzo riquadro
            fileContent.Append(campi.TipoDematerializzazione + Environment.NewLine);
            fileContent.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            fileContent.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);

            fileContent.Append(Environment.NewLine);
            fileContent.Append(campi.NomeEstrazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

            // le bande
            List<string> banda = new List<string> { "Prescrizione", "Nominativo Paziente", "CF paziente", "Protocollo SAC", "N. Blocchetto", "Data Prescrizione", "Tipo Prescrizione", "Prescrittore" };
            // The column row must stay in the same order as the cells that ToRosse() produces.
            foreach (string field in banda)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            // i record
            foreach (ImpegnativaDemat imp in campi.ImpegnativeRosse)
            {

                // ToRosse() is used here because the record type has a separate format for red
                // prescriptions.
                fileContent.Append(imp.ToRosse() + Environment.NewLine);
            }

            File.WriteAllText(campi.fileName, fileContent.ToString());
        }

        /// <summary>
        /// Combined report: its period label is "Periodo di riferimento:" and it has no
        /// NomeEstrazione title. After the totals, a titled section follows for each list that is
        /// not empty. If both lists are empty, the file holds only the header blocks and totals.
        /// </summary>
        public void WriteFullReportToCsvFile(FieldsToPrint campi)
        {
            StringBuilder fileContent = new StringBuilder();

            // primo riquadro
            List<string> lineFields = new List<string> { "Periodo di riferimento:", " ", " DA:", campi.dataDa.ToString("dd-MM-yyyy"), " ", " A:", campi.dataA.ToString("dd-MM-yyyy"), " " };
            // The header blocks are built exactly as in the single-list reports, so both kinds of
            // file start the same way.
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // secondo riquadro
            lineFields.Clear();
            lineFields = new List<string> { "Dr.", campi.Cognome, campi.Nome, campi.CodiceFiscale, " ", " ", " ", " " };
            foreach (string field in lineFields)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            fileContent.Append(Environment.NewLine);

            // terzo riquadro
            fileContent.Append(campi.TipoDematerializzazione + Environment.NewLine);
            fileContent.Append("Totale ricette dematerializzate: " + campi.TotaleDematerializzate + Environment.NewLine);
            fileContent.Append("Totale ricette rosse: " + campi.TotaleRosse + Environment.NewLine);

            //quarto riquadro

            if (campi.impegnativeDemat.Count > 0)
                PrintDematerializzateToCsv(fileContent, campi.impegnativeDemat, "Impegnative dematerializzate");

            // Red prescriptions are added after the dematerialised section, so that order is fixed
            // in the file. Count is read directly, so both lists must be non-null.
            if (campi.ImpegnativeRosse.Count > 0)
                PrintRosseToCsv(fileContent, campi.ImpegnativeRosse, "Impegnative rosse");

            // The file is written only after every section has been appended to the shared
            // builder.
            File.WriteAllText(campi.fileName, fileContent.ToString());

        }

        /// <summary>
        /// Appends one dematerialised section to the caller's builder: a blank line, the heading, a
        /// blank line, the column row, the records and two blank lines. It writes no file, so the
        /// caller must write the builder afterwards.
        /// </summary>
        private void PrintDematerializzateToCsv(StringBuilder fileContent, List<ImpegnativaDemat> datatable, string intestazione)
        {
            fileContent.Append(Environment.NewLine);
            fileContent.Append(intestazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

            // le bande
            List<string> banda = new List<string> { "Prescrizione", "Nominativo Paziente", "CF paziente", "Autenticazione", "NRE", "Data Prescrizione", "Tipo Prescrizione", "Prescrittore" };
            foreach (string field in banda)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            // As in the public methods, only the trailing semicolon of the column row becomes a
            // newline.
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);

            // i record

            foreach (ImpegnativaDemat imp in datatable)
            {

                fileContent.Append(imp.ToString() + Environment.NewLine);
            }


            // The two blank lines separate this section from whatever the caller appends next.
            fileContent.Append(Environment.NewLine);
            fileContent.Append(Environment.NewLine);
        }

        /// <summary>
        /// Red-prescription variant of the section helper, with the Protocollo SAC / N. Blocchetto
        /// columns and ToRosse() rows. The spacing is the same as for the dematerialised section.
        /// </summary>
        private void PrintRosseToCsv(StringBuilder fileContent, List<ImpegnativaDemat> datatable, string intestazione)
        {
            fileContent.Append(Environment.NewLine);
            fileContent.Append(intestazione + Environment.NewLine);
            fileContent.Append(Environment.NewLine);

            // le bande
            List<string> banda = new List<string> { "Prescrizione", "Nominativo Paziente", "CF paziente", "Protocollo SAC", "N. Blocchetto", "Data Prescrizione", "Tipo Prescrizione", "Prescrittore" };
            foreach (string field in banda)
            {
                fileContent.Append("\"" + field + "\"" + ";");
            }
            fileContent.Replace(";", Environment.NewLine, fileContent.Length - 1, 1);
            // i record

            foreach (ImpegnativaDemat imp in datatable)
            {

                // Each row comes from ToRosse() so its cells match the red column row.
                fileContent.Append(imp.ToRosse() + Environment.NewLine);
            }


            fileContent.Append(Environment.NewLine);
            fileContent.Append(Environment.NewLine);
        }
    }
}
