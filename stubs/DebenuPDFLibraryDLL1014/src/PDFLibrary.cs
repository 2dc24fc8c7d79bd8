// Stand-in for the outside PDF library (DebenuPDFLibraryDLL1014), which cannot be had here.
// It holds only the members the project calls. Its licence check always refuses: no key unlocks
// it, and a locked library does nothing and returns 0, null or empty for every call.
using System;
using System.IO;

namespace DebenuPDFLibraryDLL1014
{
    public class PDFLibrary
    {
        private readonly bool loaded;

        /// <summary>
        /// The library is loaded when its file exists; a bare file name is looked up in the
        /// program's folder.
        /// </summary>
        public PDFLibrary(string dllPath)
        {
            string path = Path.IsPathRooted(dllPath) ? dllPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dllPath);
            this.loaded = File.Exists(path);
        }

        public bool LibraryLoaded() { return this.loaded; }

        public int UnlockKey(string licenseKey) { return 0; }

        public int Unlocked() { return 0; }

        public string LibraryVersion() { return string.Empty; }

        public string LicenseInfo() { return string.Empty; }

        public int LoadFromFile(string fileName, string password) { return 0; }

        public int LoadFromString(byte[] source, string password) { return 0; }

        public byte[] SaveToString() { return new byte[0]; }

        public int SaveToFile(string fileName) { return 0; }

        public int RemoveDocument(int documentId) { return 0; }

        public int PageCount() { return 0; }

        public string GetDefaultPrinterName() { return string.Empty; }

        public string NewCustomPrinter(string printerName) { return string.Empty; }

        public int SetupCustomPrinter(string customPrinter, int setting, int value) { return 0; }

        public int PrintOptions(int pageScaling, int autoRotateCenter, string title) { return 0; }

        public byte[] GetPrintPreviewBitmapToString(string printerName, int page, int options, int maxDimension, int previewOptions) { return new byte[0]; }

        public byte[] RenderPageToString(double dpi, int page, int options) { return new byte[0]; }

        public int SetPageSize(string paperName) { return 0; }

        public int SetOrigin(int origin) { return 0; }

        public double PageWidth() { return 0; }

        public double PageHeight() { return 0; }

        public double GetTextWidth(string text) { return 0; }

        public int DrawText(double x, double y, string text) { return 0; }

        public int DrawLine(double x1, double y1, double x2, double y2) { return 0; }

        public int SetTextSize(double size) { return 0; }

        public int NewPage() { return 0; }

        public int SelectPage(int page) { return 0; }
    }
}
