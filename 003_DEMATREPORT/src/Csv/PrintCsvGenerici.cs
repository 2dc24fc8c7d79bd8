/*
 * Writes semicolon-separated reports for the generic prescriptions view, whose summary has just
 * two totals: dematerialised and red. Each public method creates or overwrites campi.fileName and
 * writes the title, period and person line. It then writes the label-semicolon-value totals and
 * the column titles, followed by one row per item from a single list, before closing the writer.
 * WriteFullReportToCsvFile writes up to two titled sections through WriteCampo, each included only
 * when its total is not the string "0".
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
    /// Classe che contiene i metodi per generare lo stream csv delle impegnative generiche.
    /// </summary>
    public class PrintCsvGenerici : iPrintCsv
    {
        # region Csv

        /// <summary>
        /// Scrive il file csv relativo alle ricette dematerializzate
        /// </summary>
        /// <param name="campi"></param>
        public void WriteDematToCsvFile(FieldsToPrint campi)
        {
            // Opening by path replaces any existing file of that name.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            // Only TotaleDematerializzate and TotaleRosse are shown; the Dpc counts and
            // percentuale used by the SSN reports are not written in this view.
            writer.WriteLine("Totale ricette dematerializzate:;" + campi.TotaleDematerializzate);
            writer.WriteLine("Totale ricette rosse:;" + campi.TotaleRosse);
            writer.WriteLine();
            // Column titles for standard prescriptions, eight columns, with Protocollo under
            // Autenticazione.
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // A null impegnativeDemat throws here after the header is written; an empty one leaves
            // just the header block.
            foreach (ImpegnativaDemat i in campi.impegnativeDemat)
            {
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente +  ";" +
                    i.CfPaziente + ";"+
                    i.Protocollo + ";" +
                    i.NRE+ ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
            // Close flushes the buffered text and releases the file.
            writer.Close();
        }

        /// <summary>
        /// Scrive il file csv delle ricette rosse dematerializzate
        /// </summary>
        /// <param name="campi"></param>
        public void WriteRosseToCsvFile(FieldsToPrint campi)
        {
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("Totale ricette dematerializzate:;" + campi.TotaleDematerializzate);
            writer.WriteLine("Totale ricette rosse:;" + campi.TotaleRosse);
            writer.WriteLine();
            // Red layout: columns four and five are titled Protocollo SAC and N. Blocchetto.
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Protocollo SAC;N. Blocchetto;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // Rows come from ImpegnativeRosse, with XdImpegnativa and Blocchetto in columns four
            // and five.
            foreach (ImpegnativaDemat i in campi.ImpegnativeRosse)
            {
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente +  ";" +
                    i.CfPaziente + ";"+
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
        /// Scrive il file csv delle ricette di tipologia non ssn
        /// </summary>
        /// <param name="campi"></param>
        public void WriteNonSSNToCsvFile(FieldsToPrint campi)
        {
            // Same header and totals as the other two single-list methods.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("Totale ricette dematerializzate:;" + campi.TotaleDematerializzate);
            writer.WriteLine("Totale ricette rosse:;" + campi.TotaleRosse);
            writer.WriteLine();
            writer.WriteLine("Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");

            // Non-SSN rows use the standard Protocollo and NRE columns.
            foreach (ImpegnativaDemat i in campi.ImpegnativeNonSSN)
            {
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente +  ";" +
                    i.CfPaziente + ";"+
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
        /// Metodo utilizzatoin main con caricamento di tutti gli oggetti.
        /// </summary>
        /// <param name="campi"></param>
        public void WriteFullReportToCsvFile(FieldsToPrint campi)
        {
            // Writes the header and the two totals, then one section per nonzero total.
            StreamWriter writer = new StreamWriter(campi.fileName);
            writer.WriteLine("Report di dematerializzazione");
            writer.WriteLine("Periodo di riferimento:;[" + campi.dataDa.ToString("dd-MM-yyyy") + "]--[" + campi.dataA.ToString("dd-MM-yyyy") + "]");
            writer.WriteLine(campi.Cognome + " " + campi.Nome + " - " + campi.CodiceFiscale);
            writer.WriteLine(campi.TipoDematerializzazione);
            writer.WriteLine();
            writer.WriteLine("Totale ricette dematerializzate:;" + campi.TotaleDematerializzate);
            writer.WriteLine("Totale ricette rosse:;" + campi.TotaleRosse);
            writer.WriteLine();

            // The comparison is with the exact string "0". For example, TotaleDematerializzate "7"
            // and TotaleRosse "0" write only the dematerialised section; a null total is not equal
            // to "0", so its section stays.
            if (campi.TotaleDematerializzate != "0")
            {
                // With a null list, WriteCampo writes only the title and a blank line.
                WriteCampo(writer, null, "Impegnative dematerializzate");
                // The column titles travel as the area text, so a blank line separates them from
                // the rows.
                WriteCampo(writer, campi.impegnativeDemat, "Tipo Prescrizione;Nominativo Paziente;CF paziente;Autenticazione;NRE;Data Prescrizione;Tipo Dematerializzazione;Prescrittore");
            }
            if (campi.TotaleRosse != "0")
            {
                WriteCampo(writer, null, "Impegnative rosse");
                // Uses the whole ImpegnativeRosse list, not the Dpc/Non Dpc split of the SSN
                // report; true selects XdImpegnativa and Blocchetto.
                WriteCampo(writer, campi.ImpegnativeRosse, "Tipo Prescrizione;Nominativo Paziente;CF paziente;Protocollo SAC;N. Blocchetto;Data Prescrizione;Tipo Dematerializzazione;Prescrittore", true);
            }
            // Closing flushes all sections to disk.
            writer.Close();
        }

        /// <summary>
        /// Qualsiasi tipo di impegnativa dematerializzata può essere inserita come singolo campo.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="impegnative"></param>
        /// <param name="area"></param>
        /// <param name="rosse">Red prescriptions: XdImpegnativa and Blocchetto take the places of Protocollo and NRE.</param>
        private void WriteCampo(StreamWriter writer, List<ImpegnativaDemat> impegnative, String area, bool rosse = false)
        {
            // A null area writes no title and no blank line.
            if (area != null)
            {
                writer.WriteLine(area);
                writer.WriteLine();
            }
            // A null list ends the call after the title.
            if (impegnative == null) return;

            foreach (ImpegnativaDemat i in impegnative)
            {
                // Only columns four and five depend on rosse; the remaining fields and their order
                // are shared by both layouts.
                writer.WriteLine(
                    i.TipoRicetta + ";" +
                    i.CognomePaziente + " " + i.NomePaziente +  ";" +
                    i.CfPaziente + ";"+
                    (rosse ? i.XdImpegnativa : i.Protocollo) + ";" +
                    (rosse ? i.Blocchetto : i.NRE) + ";" +
                    i.DataDematerializzazione.ToString("dd-MM-yyyy") + ";" +
                    i.TipoDemat + ";" +
                    i.CognomePrescrittore + " " + i.NomePrescrittore
                    );
            }
        }
        #endregion

    }
}
