/*
 * Defines the contract shared by the two PDF printers: each method takes a filled FieldsToPrint
 * and renders one report kind into campi.fileName.
 */
using System.Windows.Forms;

using log4net;
using log4net.Config;
using DAO;
using Beans;
using Utility;
using DEMAT_REPORT.Resources;
using System.Data.SqlClient;

using DebenuPDFLibraryDLL1014;


namespace DEMAT_REPORT.Pdf
{
    /// <summary>
    /// Interfaccia per la stampa delle impegnative dematerializzate.
    /// </summary>
    public interface IPrintFlussi
    {
        void PrintPdfDemat(FieldsToPrint campi);

        void PrintPdfRosse(FieldsToPrint campi);

        void PrintPdfNonSSN(FieldsToPrint campi);

        /// <summary>
        /// Draws the summary plus every chosen list in a single document.
        /// </summary>
        void PrintPdfCompleto(FieldsToPrint campi);
    }
}
