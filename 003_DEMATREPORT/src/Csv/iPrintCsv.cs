using System.Windows.Forms;
using log4net;
using log4net.Config;
using System.Data.SqlClient;

using DebenuPDFLibraryDLL1014;

using DAO;
using Beans;
using Utility;
using DEMAT_REPORT.Resources;

namespace DEMAT_REPORT.Csv
{
    /// <summary>
    /// Interfaccia che contiene i metodi per generare vari tipi di csv delle impegnative
    /// </summary>
    public interface iPrintCsv
    {
        /// <summary>
        /// Each method writes the whole report to campi.fileName, replacing any existing file.
        /// Implementations differ in which totals and lists they include.
        /// </summary>
        void WriteDematToCsvFile(FieldsToPrint campi);

        void WriteRosseToCsvFile(FieldsToPrint campi);

        void WriteNonSSNToCsvFile(FieldsToPrint campi);

        void WriteFullReportToCsvFile(FieldsToPrint campi);
    }


}
