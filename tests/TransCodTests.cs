/*
 * Writes a small dBase III file for each test and checks TransCod's lookups on it: the active tag
 * decides which fields form the seek key, and Get reads a field of the record found. Dispose
 * deletes the file.
 */
using System;
using System.IO;
using System.Text;
using DAO.Transcod;
using Xunit;

namespace DematReport.Tests
{
    public class TransCodTests : IDisposable
    {
        private static readonly string[] Names = { "TIPO_COD", "CODICE_MW", "CODICE_ES", "BRANCA_MW", "BRANCA_ES", "DESCRIZ" };
        /// <summary>
        /// With the one-byte deletion flag, each record is 1 + 2 + 8 + 8 + 3 + 3 + 20 = 45 bytes
        /// long.
        /// </summary>
        private static readonly int[] Widths = { 2, 8, 8, 3, 3, 20 };
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");

        public TransCodTests()
        {
            // Two records share code 0002 with different branches, one is in lower case and one is
            // deleted, so each seek rule can be told apart.
            WriteDbf(file,
                new[] { "ES", "0002", "E02B", "C", "Z", "due bis" },
                new[] { "ES", "0001", "E01", "A", "X", "uno" },
                new[] { "ES", "0002", "E02", "B", "Y", "due" },
                new[] { "es", "abc", "e99", "d", "w", "minuscolo" },
                new[] { "*ES", "0003", "E03", "A", "X", "cancellato" });
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// A dBase III file; a first value starting with "*" marks the record deleted.
        /// </summary>
        private static void WriteDbf(string path, params string[][] records)
        {
            int recordLength = 1;
            foreach (int w in Widths) recordLength += w;
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((byte)3);
                writer.Write(new byte[] { 124, 1, 1 });
                writer.Write(records.Length);
                // The header is 32 bytes, plus 32 for each field descriptor, plus the 0x0D
                // terminator: 32 + 32 × 6 + 1 = 225.
                writer.Write((short)(32 + 32 * Names.Length + 1));
                writer.Write((short)recordLength);
                writer.Write(new byte[20]);
                for (int i = 0; i < Names.Length; i++)
                {
                    writer.Write(Encoding.ASCII.GetBytes(Names[i].PadRight(11, '\0')));
                    writer.Write((byte)'C');
                    writer.Write(new byte[4]);
                    writer.Write((byte)Widths[i]);
                    writer.Write(new byte[15]);
                }
                writer.Write((byte)0x0D);
                foreach (string[] values in records)
                {
                    // The '*' becomes the deletion flag and is dropped from the stored value.
                    bool deleted = values[0].StartsWith("*");
                    writer.Write((byte)(deleted ? '*' : ' '));
                    for (int i = 0; i < Names.Length; i++)
                        writer.Write(Encoding.ASCII.GetBytes((i == 0 && deleted ? values[i].Substring(1) : values[i]).PadRight(Widths[i])));
                }
                writer.Write((byte)0x1A);
            }
        }

        private static string Key(string tipo, string codice, string branca = "")
        {
            // The code is padded to 8 characters to match the code fields, so Key("ES", "0001")
            // gives "ES0001    ".
            return tipo + codice.PadRight(8) + branca;
        }

        [Fact]
        public void TransCod_TranslatesCodes()
        {
            using (var transcod = new TransCod(file))
            {
                // With no tag set, the key is type, MW code and MW branch, so code 0002 with
                // branch C picks "due bis".
                Assert.True(transcod.Seek(Key("ES", "0002", "C")));
                Assert.Equal("due bis", transcod.Get("DESCRIZ").TrimEnd());

                transcod.SetTagCodiceMw();
                Assert.True(transcod.Seek(Key("ES", "0001")));
                // Get keeps the field's padding, so CODICE_ES comes back as 8 characters.
                Assert.Equal("E01     ", transcod.Get("CODICE_ES"));
                Assert.False(transcod.Seek(Key("ES", "9999")));

                transcod.SetTagCodiceEs();
                Assert.True(transcod.Seek(Key("ES", "E02")));
                Assert.Equal("0002", transcod.Get("CODICE_MW").TrimEnd());
                Assert.Equal("B", transcod.Get("BRANCA_MW").TrimEnd());

                transcod.SetTagCodiceBrancaEs();
                Assert.True(transcod.Seek(Key("ES", "E02B", "Z")));
                Assert.Equal("C", transcod.Get("BRANCA_MW").TrimEnd());

                transcod.SetTagCodiceMw();
                // An upper-case key finds the record stored as es/abc, which its lower-case
                // spelling does not.
                Assert.True(transcod.Seek(Key("ES", "ABC")));
                Assert.Equal("e99", transcod.Get("CODICE_ES").TrimEnd());
            }
        }

        [Fact]
        public void TransCod_SeekRules()
        {
            using (var transcod = new TransCod(file))
            {
                transcod.SetTagCodiceBrancaMW();
                // A short key matches as a prefix: ES0002 finds branch B first, although the
                // branch C record comes earlier in the file.
                Assert.True(transcod.Seek("ES0002"));
                Assert.Equal("B", transcod.Get("BRANCA_MW").TrimEnd());
                Assert.Equal("", transcod.Get("MANCA"));

                transcod.SetTagCodiceMw();
                // A deleted record is not found, and after a failed seek Get returns an empty
                // string.
                Assert.False(transcod.Seek(Key("ES", "0003")));
                Assert.Equal("", transcod.Get("DESCRIZ"));
                Assert.False(transcod.Seek(Key("es", "abc")));
            }
        }
    }
}
