/*
 * Loads PDF documents through a native PDF library and turns one page into a System.Drawing.Image,
 * either by rendering it at a DPI in a chosen image format or as a print preview bitmap of the
 * default printer with a paper size and orientation applied. The constructor loads the library and
 * Init unlocks it. Every later operation first checks Unlocked() == 1 and otherwise does nothing,
 * so Render then returns null. The file overloads load the file, read its bytes, remove that
 * document and hand the bytes to the matching byte-array overload. That overload loads the bytes
 * again, records the page range and the last source, and removes the document in a finally block.
 * Failures come out as PdfRenderEngineException, and anything caught inside a render or save is
 * rethrown as ERR_GENERIC with the inner message.
 */
using System;
using System.Drawing;
using DebenuPDFLibraryDLL1014;
using System.IO;


namespace PelvaFen
{
    /// <summary>
    /// Codes passed to PdfRenderEngineException to say which step failed: ERR_LOCATE_LIB and
    /// ERR_UNLOCK_LIB come from Init, ERR_DISPOSE_LIB from Destroy, the two loading codes from
    /// loading, and ERR_GENERIC from anything caught during a render or save.
    /// </summary>
    public enum PdfRenderEngineErrorCode : short
    {
        ERR_LOCATE_LIB = 1,
        ERR_UNLOCK_LIB = 2,
        ERR_DISPOSE_LIB = 3,
        ERR_GENERIC = 4,
        ERR_LOADING_FILE = 5,
        ERR_LOADING_STREAM = 6,
    }

    #region Pdf Render Engine Settings
    /// <summary>
    /// Cast to short and applied as the orientation setting of the custom printer in the print
    /// preview Render overload.
    /// </summary>
    public enum PageOrientation : short
    {
            /// <summary>
            /// Default printer orientation.
            /// </summary>
            Default = 0,
            /// <summary>
            /// Portrait printer orientation.
            /// </summary>
            Portrait = 1,
            /// <summary>
            /// Landscape printer orientation.
            /// </summary>
            Landscape = 2,
    }

    /// <summary>
    /// Setting identifiers passed, cast to int, as the second argument of SetupCustomPrinter; the
    /// render code here sets only Pape_size and Orientation.
    /// </summary>
    public enum PdfPrintEngineSettingsCode : short
    {
        /// <summary> Paper Size [pape_size.
        /// </summary>
        Pape_size = 1,

        /// <summary> Paper length [paper_length]
        /// </summary>
        Paper_length = 2,

        /// <summary> Paper width [paper_width]
        /// </summary>
        Paper_width = 3,

        /// <summary> Copies [copies]
        /// </summary>
        Copies = 4,

        /// <summary> Print quality [print_quality]
        /// </summary>
        Print_quality = 5,

        /// <summary> Color [color]
        /// </summary>
        Color = 6,

        /// <summary> Duplex [duplex]
        /// </summary>
        Duplex = 7,

        /// <summary> Collate [collate]
        /// </summary>
        Collate = 8,

        /// <summary> Default source[defaul_source]
        /// </summary>
        Defaul_source = 9,

        /// <summary> Media type [media_type]
        /// </summary>
        Media_type = 10,

        Orientation = 11,
    }
    #endregion Pdf Render Engine Settings

    public enum PdfPrintEngineErrorCode : short
    {
        ERR_LOCATE_LIB = 1,
        ERR_UNLOCK_LIB = 2,
        ERR_DISPOSE_LIB = 3,
        ERR_GENERIC = 4,
        ERR_LOADING_FILE = 5,
        ERR_LOADING_STREAM = 6,
    }
    /// <summary>
    /// Cast to int and passed as the format argument of RenderPageToString; the returned bytes are
    /// decoded with Image.FromStream, so a format it cannot decode ends in ERR_GENERIC.
    /// </summary>
    public enum PdfRenderImageFormat
    {
        BMP = 0,
        JPEG = 1,
        WMF = 2,
        EMF = 3,
        EPS = 4,
        PNG = 5,
        /// <summary> GIF
        /// </summary>
        GIF = 6,
        /// <summary> TIFF
        /// </summary>
        TIFF = 7,
        /// <summary> EMF_PLUS
        /// </summary>
        EMF_PLUS = 8,
        /// <summary> HTML5
        /// </summary>
        HTML5 = 9,
        /// <summary> G4-TIFF
        /// </summary>
        G4_TIFF = 10
    }

    /// <summary>
    /// Pdf Render Engine, uses pdf Library from www.debenu.com
    /// </summary>
    public class PdfRenderEngine : IDisposable
    {
        // the engine
        private PDFLibrary _qp;

        /// <summary>
        /// Filled by Init after a successful unlock, from LibraryVersion and LicenseInfo.
        /// </summary>
        private string _license_info = string.Empty;
        private string _library_version = string.Empty;

        // default c'tor
        public PdfRenderEngine()
        {
            // Loads the library by DLL file name and calls Init straight away, so a missing DLL or
            // a failed unlock makes construction throw.
            _qp = new PDFLibrary("DebenuPDFLibraryDLL1014.dll");
            Init();
        }

        /// <summary>
        /// Init
        /// </summary>
        public void Init()
        {
            // LibraryLoaded reports whether the DLL was found; the unlock is attempted only in
            // that case, otherwise ERR_LOCATE_LIB is thrown.
            if (_qp.LibraryLoaded())
            {
                _qp.UnlockKey("YOUR-LICENSE-KEY");

                // A result of zero after UnlockKey means the key was rejected; the render and save
                // methods need Unlocked() == 1 before doing any work, so construction fails here
                // instead of producing an engine that silently returns null.
                if (_qp.Unlocked() == 0)
                {
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_UNLOCK_LIB,
                        "License unlock failed.  Please update your key in the form1.cs source code");
                }

                //Get library version
                _library_version = _qp.LibraryVersion();

                //Get license information
                _license_info = _qp.LicenseInfo();
            }
            else
            {
                throw new PdfRenderEngineException(
                    PdfRenderEngineErrorCode.ERR_LOCATE_LIB,
                    "Could not locate the Debenu PDF Library DLL, please check the path");
            }
        }

        /// <summary>
        /// Delegates to Destroy; any exception raised there reaches the caller as ERR_DISPOSE_LIB.
        /// </summary>
        public void Dispose()
        {
            Destroy();
        }

        private void Destroy()
        {
            try
            {
                // The library reference is dropped only while it is still unlocked; after this the
                // instance must not be used again, since every method dereferences _qp.
                if (_qp.Unlocked() == 1)
                {
                    _qp = null;
                }
            }
            catch (Exception ex)
            {
                throw new PdfRenderEngineException(
                    PdfRenderEngineErrorCode.ERR_DISPOSE_LIB,
                    ex.Message);
            }
        }

        /// <summary>
        /// Takes the file path through SaveToString, so PdfSource afterwards holds the saved bytes,
        /// not the path. Nothing is loaded when the library is not unlocked, and null is returned.
        /// </summary>
        public Image Render(string fileName, string password, int DpiRes, PdfRenderImageFormat imageFormat, int Page)
        {
            Image ret = null;

            if (_qp.Unlocked() == 1)
            {
                try
                {
                    int loaded = _qp.LoadFromFile(fileName, password);
                    // LoadFromFile returns zero on failure, reported as a missing file; any other
                    // value is the document ID.
                    if (loaded != 0)
                    {
                        byte[] source = _qp.SaveToString();
                        _qp.RemoveDocument(loaded);
                        ret = Render(source, password, DpiRes, imageFormat, Page);
                    }
                    else
                    {
                        throw new PdfRenderEngineException(
                            PdfRenderEngineErrorCode.ERR_LOADING_FILE,
                            "Could not locate the PDF file:" + fileName + ", please check the path");
                    }
                }
                catch (Exception ex)
                {
                    // Wraps every failure in the try, including the ERR_LOADING_FILE exception
                    // from the else branch and whatever the byte-array overload throws, so callers
                    // see ERR_GENERIC carrying the inner message.
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_GENERIC,
                        ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// Follows the same file-to-bytes path as the DPI overload but ends in the print preview
        /// overload, passing maxDimension, paper_size, orientaton and Page on unchanged.
        /// </summary>
        public Image Render(string fileName, string password, int maxDimension, PaperSize paper_size, PageOrientation orientaton, int Page)
        {
            Image ret = null;

            if (_qp.Unlocked() == 1)
            {
                try
                {
                    int loaded = _qp.LoadFromFile(fileName, password);
                    if (loaded != 0)
                    {
                        byte[] source = _qp.SaveToString();
                        _qp.RemoveDocument(loaded);
                        ret = Render(source, password, maxDimension, paper_size, orientaton, Page);
                    }
                    else
                    {
                        throw new PdfRenderEngineException(
                            PdfRenderEngineErrorCode.ERR_LOADING_FILE,
                            "Could not locate the PDF file:" + fileName + ", please check the path");
                    }
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_GENERIC,
                        ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// Page range of the last document loaded by a byte-array Render: the start is fixed at 1
        /// and the end is the page count, so a 12-page file gives 1 and 12. Both keep their
        /// previous values when loading fails, because the throw comes before they are set.
        /// </summary>
        private int _StartPage;
        private int _EndPage;

        public int StartPage
        {
            get { return _StartPage; }
        }

        public int EndPage
        {
            get { return _EndPage; }
        }

        /// <summary>
        /// The last byte array handed to a byte-array Render; it is stored before the unlock check,
        /// so it is set even when nothing is rendered.
        /// </summary>
        private byte[] _pdf_source;

        public byte[] PdfSource
        {
            get { return _pdf_source; }
        }

        /// <summary>
        /// Builds a custom printer from the system default printer, applies the paper size and
        /// orientation, and returns the print preview bitmap of Page; maxDimension is passed to
        /// GetPrintPreviewBitmapToString as its size argument.
        /// </summary>
        public Image Render(byte[] source, string password, int maxDimension, PaperSize paper_size, PageOrientation orientaton, int Page)
        {
            // save the pdf
            _pdf_source = source;

            Image ret = null;

            // check the engine
            if (_qp.Unlocked() == 1)
            {
                // Declared outside the try so the finally block can tell whether a document was
                // loaded; zero means none, because LoadFromString returns zero on failure.
                int loaded = 0;
                try
                {
                    // loading the source ..
                    loaded = _qp.LoadFromString(source, password);
                    if (loaded == 0)
                    {
                        throw new PdfRenderEngineException(
                            PdfRenderEngineErrorCode.ERR_LOADING_STREAM,
                            "Could not load PDF stream");
                    }

                    // good, assume that start page is 1
                    _StartPage = 1;
                    // search the end page
                    _EndPage = _qp.PageCount();

                    // black box options
                    int printOption = 0;
                    // custom name option
                    int customNameOption = 0;
                    // printer name setting
                    string customName = string.Empty;

                    // NewCustomPrinter starts from the default printer's name and returns the
                    // custom printer name that the two SetupCustomPrinter calls and the preview
                    // call then refer to.
                    string customPrinter = _qp.NewCustomPrinter(_qp.GetDefaultPrinterName());
                    // paper size setting
                    _qp.SetupCustomPrinter(customPrinter, (int)PdfPrintEngineSettingsCode.Pape_size, (short)paper_size);
                    // The casts pass the PaperSize and PageOrientation values through as shorts.
                    _qp.SetupCustomPrinter(customPrinter,
                                            (int)PdfPrintEngineSettingsCode.Orientation,
                                            (short)orientaton);
                    // PrintOptions builds the option value for the preview from zero flags, zero
                    // custom name option and an empty name, and the result replaces printOption.
                    printOption = _qp.PrintOptions(printOption, customNameOption, customName);
                    byte[] stream = _qp.GetPrintPreviewBitmapToString(
                                                        customPrinter,
                                                        Page,
                                                        printOption,
                                                        maxDimension,
                                                        0);

                    // The stream is left open because an Image created with FromStream needs its
                    // stream for as long as the image is used.
                    MemoryStream ms = new MemoryStream(stream);
                    ret = Image.FromStream(ms);
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_GENERIC,
                        ex.Message);
                }
                finally
                {
                    // clean document, after a failure too
                    if (loaded != 0) _qp.RemoveDocument(loaded);
                }
            }

            return ret;
        }

        /// <summary>
        /// Renders the page directly to image bytes at DpiRes in imageFormat and decodes them; the
        /// loaded document is removed in the finally block whether or not rendering succeeds.
        /// </summary>
        public Image Render(byte[] source, string password, int DpiRes, PdfRenderImageFormat imageFormat, int Page)
        {
            // save the pdf
            _pdf_source = source;

            Image ret = null;
            if (_qp.Unlocked() == 1)
            {
                int loaded = 0;
                try
                {

                    byte[] bytes;

                    // loading the source ..
                    loaded = _qp.LoadFromString(source, password);
                    if (loaded == 0)
                    {
                        throw new PdfRenderEngineException(
                            PdfRenderEngineErrorCode.ERR_LOADING_STREAM,
                            "Could not load PDF stream");
                    }

                    // good, assume that start page is 1
                    _StartPage = 1;
                    // search the end page
                    _EndPage = _qp.PageCount();

                    // Renders from the document just loaded; Page is passed as given, with no
                    // check against the recorded start and end pages.
                    bytes = _qp.RenderPageToString(
                                                    DpiRes,
                                                    Page,
                                                    (int)imageFormat);

                    MemoryStream ms = new MemoryStream(bytes);
                    ret = Image.FromStream(ms);
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_GENERIC,
                        ex.Message);
                }
                finally
                {
                    // The document is removed after the image has been decoded from the returned
                    // bytes, or after a failure.
                    if (loaded != 0) _qp.RemoveDocument(loaded);
                }
            }

            return ret;
        }

        /// <summary>
        /// Loads the bytes, saves them to path and removes the document. Unlike the render
        /// overloads it changes neither PdfSource nor the page range, and it does nothing when the
        /// library is not unlocked.
        /// </summary>
        public void SaveToFile(byte[] source, string password, string path)
        {
            if (_qp.Unlocked() == 1)
            {
                try
                {
                    // loading the source ..
                    int loaded = _qp.LoadFromString(source, password);
                    if (loaded == 0)
                    {
                        throw new PdfRenderEngineException(
                            PdfRenderEngineErrorCode.ERR_LOADING_STREAM,
                            "Could not load PDF stream");
                    }

                    _qp.SaveToFile(path);

                    // clean document
                    _qp.RemoveDocument(loaded);
                }
                catch (Exception ex)
                {
                    // Also catches the ERR_LOADING_STREAM exception raised above, which reaches
                    // the caller as ERR_GENERIC with the same message.
                    throw new PdfRenderEngineException(
                        PdfRenderEngineErrorCode.ERR_GENERIC,
                        ex.Message);
                }
            }
        }
    } // public class PdfRenderEngine

} // namespace PelvaFen
