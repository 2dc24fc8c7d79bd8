/*
 * Checks three library pieces on their own: log4net repository setup from an XML file, the JSON
 * wrapper around log messages, and the PDF engine's failures when its library is locked or cannot
 * be found.
 */
using System;
using System.IO;
using Elvetia.Log;
using log4net;
using Newtonsoft.Json.Linq;
using PelvaFen;
using Xunit;

namespace DematReport.Tests
{
    public class LogPdfTests
    {
        [Fact]
        public void LoggerManager_ConfiguresAndReusesRepository()
        {
            // A fresh temp folder per run keeps text from earlier runs out of the log file.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "out.log");
            string cfg = Path.Combine(dir, "log.xml");
            File.WriteAllText(cfg, "<log4net><appender name='f' type='log4net.Appender.FileAppender'><file value='" + log +
                "'/><layout type='log4net.Layout.PatternLayout'><conversionPattern value='%message%newline'/></layout></appender>" +
                "<root><level value='ALL'/><appender-ref ref='f'/></root></log4net>");

            LoggerManager.AddToLogger("test-repo", new FileInfo(cfg));
            // Adding the same repository name a second time must not create another repository, so
            // the count stays equal.
            int count = LogManager.GetAllRepositories().Length;
            LoggerManager.AddToLogger("test-repo", new FileInfo(cfg));
            Assert.Equal(count, LogManager.GetAllRepositories().Length);

            LogManager.GetLogger("test-repo", "t").Info("ciao");
            // Shutting the repository down closes the file appender before the file is read.
            LogManager.GetRepository("test-repo").Shutdown();
            Assert.Contains("ciao", File.ReadAllText(log));
        }

        [Fact]
        public void LoggerObject_Json()
        {
            var json = new LoggerObject(JObject.Parse("{\"a\":1}"), "RSSMRA", "010");
            Assert.Equal(1, (int)json.Message["a"]);
            // A string that parses as JSON becomes the message object, while plain text is wrapped
            // under the key Value.
            Assert.Equal(2, (int)new LoggerObject("{\"a\":2}", null, null).Message["a"]);
            Assert.Equal("testo", (string)new LoggerObject("testo", null, null).Message["Value"]);

            JObject text = JObject.Parse(json.ToString());
            Assert.Equal("RSSMRA", (string)text["CodiceFiscale"]);
            Assert.Equal("010", (string)text["Regione"]);
            Assert.Equal(1, (int)text["Message"]["a"]);
        }

        [Fact]
        public void PdfRenderEngine_LockedLibrary()
        {
            // Without an unlock the constructor fails with ERR_UNLOCK_LIB, even though the library
            // file is present.
            var ex = Assert.Throws<PdfRenderEngineException>(() => new PdfRenderEngine());
            Assert.Equal(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, ex.ErrorCode);

            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DebenuPDFLibraryDLL1014.dll");
            // With the library moved out of the test folder, the constructor fails earlier, while
            // locating it; finally moves the file back so later tests still find it.
            File.Move(dll, dll + ".away");
            try
            {
                ex = Assert.Throws<PdfRenderEngineException>(() => new PdfRenderEngine());
                Assert.Equal(PdfRenderEngineErrorCode.ERR_LOCATE_LIB, ex.ErrorCode);
            }
            finally
            {
                File.Move(dll + ".away", dll);
            }
        }
    }
}
