/*
 * Integration and UI tests for the prescription report. The constructor seeds two doctors, two
 * patients, a set of products, the DPC table and one prescription per case. Each test then either
 * drives frmReport through Ui or calls DbExtractor directly. The form tests log in, set the March
 * 2024 range and a scope, press Estrai, and then read the counters, the button states and the
 * saved files; save dialogs are answered by handlers queued on Ui. The direct tests check scope
 * filtering, the non-dematerialisable categories and, through reflection, the private comment
 * decoders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DEMAT_REPORT;
using DEMAT_REPORT.Resources;
using Elvetia.Sylenor.Contract;
using Xunit;

namespace DematReport.Tests
{
    public class ExtractionTests : IDisposable
    {
        /// <summary>
        /// Thirty digits long: isProtocolloValido accepts exactly this, and D3 carries a 29-digit
        /// copy, which keeps D3 out of every dematerialised list.
        /// </summary>
        private const string Protocol = "123456789012345678901234567890";
        /// <summary>
        /// The range is inclusive: prescriptions dated on From or To are counted, while D5 (To + 1
        /// day) and D6 (From − 1 day) fall outside.
        /// </summary>
        private static readonly DateTime From = new DateTime(2024, 3, 1);
        private static readonly DateTime To = new DateTime(2024, 3, 31);

        /// <summary>
        /// Doctor DEX0010 (region 010, ASL 201) and DEX0020; patient XP1 is DEX0010's, XP2 DEX0020's.
        /// D* dematerialised, R* red, N1 non-SSN; R1..R6 cannot be dematerialised, each for its
        /// own reason (DPC, psychotropic, liquid oxygen, device, heparin, not a therapy).
        /// </summary>
        public ExtractionTests()
        {
            // DEX0010's region and ASL, 010 and 201, begin the DPC keys 010201A and 010201B
            // inserted below; DEX0020 has region 120 and no ASL.
            Host.Doctor("DEX0010", "dex010", "DEXPMN80A01L219X", "010", "201");
            Host.Doctor("DEX0020", "dex020", "DEXALT80A01L219X", "120", "");
            // Removes rows left by earlier runs under the XP and X prefixes and the region-010 DPC
            // codes, so the inserts below do not collide.
            Host.Exec("delete from cart_impegnative where codice like 'XP%'; delete from cart_terap where codice like 'XP%'; " +
                      "delete from cart_righe_impegnative where codice like 'XP%'; delete from pazienti where codice like 'XP%'; " +
                      "delete from mn_v_prodotti where codice_prodotto like 'X%'; delete from mn_prodotti_fast where codice_prodotto like 'X%'; " +
                      "delete from mn_v_tbl_generica where tipo = 'DPC' and codice like '010%'");
            Host.Exec("insert into pazienti values ('XP1', 'Anna', 'Bianchi', 'BNCNNA80A41L219X'), ('XP2', 'Luca', 'Verdi', 'VRDLCU80A01L219X')");
            // One product per red category from the summary above, each differing in the field
            // that sets its category; XNOR1 is the ordinary product used by R7, R8 and N1.
            Host.Exec("insert into mn_v_prodotti values ('XDPC1', null, null, 'C10AA01'), ('XPSI1', '36', null, 'N05BA01'), " +
                      "('XOSS1', null, '279900', 'V03AN01'), ('XDEV1', null, null, '9XX'), ('XEPA1', null, null, 'B01AB05'), ('XNOR1', null, null, 'C09AA05')");
            Host.Exec("insert into mn_prodotti_fast values ('XPSI1', '00'), ('XNOR1', '00')");
            // E'…\n' is a PostgreSQL escape string, so the first DPC entry lists XDPC9 and XDPC1
            // separated by a comma and a newline, and XDPC1 must still be found after the break.
            Host.Exec("insert into mn_v_tbl_generica values ('DPC', '010201A', E'XDPC9,\\nXDPC1'), ('DPC', '010201B', 'XDPC8')");
            // Comment template: {0} is the type code that GetTipo reads after #?, {1} the number
            // behind NRE and SAC, and {2} the protocol between @? and @.
            string demat = "#?{0}@ *@#NRE{1}@# @?{2}@ #@SAC{1}#@";
            // D1 is prescribed and held by DEX0010, while D2 is prescribed by DEX0010 for
            // DEX0020's patient, with type 03 on the last day.
            Prescription("D1", "XP1", "DEX0010", "DEX0010", From, "TER", string.Format(demat, "22", "1", Protocol), "S", null);
            Prescription("D2", "XP2", "DEX0010", "DEX0020", To, "ACC", string.Format(demat, "03", "2", Protocol), "S", null);
            // D3 differs from D1 only in type 0.3, which decodes like 03, and in its 29-digit
            // protocol, so the protocol alone drops it.
            Prescription("D3", "XP1", "DEX0010", "DEX0010", From, "TER", string.Format(demat, "0.3", "3", Protocol.Substring(1)), "S", null);
            // D4 is prescribed by DEX0020 for a patient held by DEX0010, with type 25.
            Prescription("D4", "XP1", "DEX0020", "DEX0010", From, "TER", string.Format(demat, "25", "4", Protocol), "S", null);
            Prescription("D5", "XP1", "DEX0010", "DEX0010", To.AddDays(1), "TER", string.Format(demat, "22", "5", Protocol), "S", null);
            Prescription("D6", "XP1", "DEX0010", "DEX0010", From.AddDays(-1), "TER", string.Format(demat, "22", "6", Protocol), "S", null);
            // R1–R6 each hit one non-dematerialisable category; R6 is an ACC prescription with no
            // product.
            Prescription("R1", "XP1", "DEX0010", "DEX0010", From, "TER", "rossa", "S", "XDPC1");
            Prescription("R2", "XP1", "DEX0010", "DEX0010", From, "TER", "rossa", "S", "XPSI1");
            Prescription("R3", "XP1", "DEX0010", "DEX0010", From, "TER", "rossa", "S", "XOSS1");
            Prescription("R4", "XP1", "DEX0010", "DEX0010", To, "TER", "rossa", "S", "XDEV1");
            Prescription("R5", "XP1", "DEX0010", "DEX0010", To, "TER", "rossa", "S", "XEPA1");
            Prescription("R6", "XP1", "DEX0010", "DEX0010", To, "ACC", "rossa", "S", null);
            // R7 uses the ordinary product, so it is the only dematerialisable red for DEX0010. R8
            // is the same but prescribed by DEX0020, and N1 is flagged N, outside the SSN.
            Prescription("R7", "XP1", "DEX0010", "DEX0010", To, "TER", "rossa", "S", "XNOR1");
            Prescription("R8", "XP1", "DEX0020", "DEX0010", To, "TER", "rossa", "S", "XNOR1");
            Prescription("N1", "XP1", "DEX0010", "DEX0010", To, "TER", "fascia C", "N", "XNOR1");
        }

        /// <summary>
        /// Inserts the prescription with booklet B+rowid (D2 gets BD2). When a product is given, it
        /// also adds a therapy row T+rowid and the row linking it to the prescription; without one,
        /// only the prescription row exists.
        /// </summary>
        private static void Prescription(string rowid, string patient, string prescriber, string holder, DateTime date,
                                         string tipo, string commento, string ssn, string product)
        {
            Host.Exec("insert into cart_impegnative values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                      patient, rowid, "B" + rowid, date, tipo, commento, ssn, prescriber, holder);
            if (product == null)
                return;
            Host.Exec("insert into cart_terap values (@p0, @p1, @p2); insert into cart_righe_impegnative values (@p0, @p3, @p1)",
                      patient, "T" + rowid, product, rowid);
        }

        /// <summary>
        /// Disconnects and forgets the session opened by Extractor or the form, so the next test
        /// opens its own.
        /// </summary>
        public void Dispose()
        {
            Globals.Sylenor?.Disconnetti();
            Globals.Sylenor = null;
        }

        /// <summary>
        /// Logs in with the plain password and returns a DbExtractor on the new global connection;
        /// a failed login fails the test with the login message.
        /// </summary>
        private static DbExtractor Extractor(string user)
        {
            Globals.Sylenor = new DAO.Sylenor.Sylenor();
            string message = null;
            using (var login = new DAO.LoginManager(Globals.Sylenor))
                Assert.True(login.bAccept(user, "pw", ref message), message);
            return new DbExtractor(Globals.Sylenor);
        }

        private static string[] Rows(IEnumerable<ImpegnativaDemat> list)
        {
            // Sorting the row ids makes the assertions independent of query order.
            return list.Select(i => i.RowId).OrderBy(r => r).ToArray();
        }

        private static T Control<T>(frmReport form, string name)
        {
            // The cast throws if the named control has another type.
            return (T)Ui.Get(form, name);
        }

        /// <summary>
        /// Logs in through the form with hex-encoded credentials and sets both dates before the
        /// scope. Estrai is clicked last, so the counters reflect the March range and the chosen
        /// scope.
        /// </summary>
        private static frmReport Extracted(Ui ui, string user, string scope)
        {
            frmReport form = Ui.Report(Ui.Hex(user, "pw"));
            form.Show();
            Control<DateTimePicker>(form, "dateTimeDataDa").Value = From;
            Control<DateTimePicker>(form, "dateTimeDataA").Value = To;
            Control<RadioButton>(form, scope).Checked = true;
            Control<Button>(form, "buttonEstrai").PerformClick();
            return form;
        }

        private static string TempFile(string extension)
        {
            // A new GUID per call keeps each test's output file apart.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        [Fact]
        public void Estrai_CountsAndSplitsTheDoctorsPrescriptions()
        {
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonMie"))
            {
                // For dex010's own prescriptions the counts are 2 dematerialised (D1, D2), 7 red
                // (R1–R7), 1 outside LEA (N1), 6 not dematerialisable (R1–R6) and 1
                // dematerialisable (R7).
                Assert.Equal("2", Control<TextBox>(form, "textBoxCountDemat").Text);
                Assert.Equal("7", Control<TextBox>(form, "textBoxCountRosse").Text);
                Assert.Equal("1", Control<TextBox>(form, "textBoxFuoriLea").Text);
                Assert.Equal("6", Control<TextBox>(form, "textBoxDPC").Text);
                Assert.Equal("1", Control<TextBox>(form, "textBoxNonDPC").Text);
                // The percentage is dematerialised over dematerialised plus dematerialisable red,
                // 2 / (2 + 1) × 100 = 66.67, formatted with n2 in the current culture.
                Assert.Equal((2f / 3f * 100).ToString("n2") + " %", Control<TextBox>(form, "textBoxPercentuale").Text);
                Assert.True(Control<Button>(form, "buttonSalva").Enabled);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void Estrai_StartAfterEndWarnsAndDisables()
        {
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonMie"))
            {
                // A start after the end raises a single warning once messages are pumped, and it
                // disables Estrai.
                Control<DateTimePicker>(form, "dateTimeDataDa").Value = To.AddDays(1);
                Ui.Pump(100);
                Assert.Equal("La data di inizio estrazione deve essere precedente alla data di fine estrazione", ui.Messages.Single());
                Assert.False(Control<Button>(form, "buttonEstrai").Enabled);
                // A start equal to the end re-enables Estrai, so same-day ranges are allowed.
                Control<DateTimePicker>(form, "dateTimeDataDa").Value = To;
                Assert.True(Control<Button>(form, "buttonEstrai").Enabled);
            }
        }

        [Fact]
        public void SaveButton_FollowsTheSelectedListsCount()
        {
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonAmieiPazienti"))
            {
                // In the AMieiPazienti scope, only prescriptions written by another doctor for
                // dex010's patients count, so there is no DPC red and Salva stays disabled for
                // that list.
                Assert.Equal("0", Control<TextBox>(form, "textBoxDPC").Text);
                Control<RadioButton>(form, "radioButtonRosseDPC").Checked = true;
                Assert.False(Control<Button>(form, "buttonSalva").Enabled);
                Assert.False(Control<RadioButton>(form, "radioButtondDematerializzate").Checked);
                // R8 is the one dematerialisable red in this scope, so the non-DPC list enables
                // Salva; the list radios exclude each other.
                Control<RadioButton>(form, "radioButtonRosseNonDPC").Checked = true;
                Assert.True(Control<Button>(form, "buttonSalva").Enabled);
                Assert.False(Control<RadioButton>(form, "radioButtonRosseDPC").Checked);
                // N1 was prescribed by dex010 itself, so the outside-LEA list is empty in this
                // scope.
                Control<RadioButton>(form, "radioButtonFuoriLea").Checked = true;
                Assert.False(Control<Button>(form, "buttonSalva").Enabled);
            }
        }

        [Fact]
        public void Scopes_FilterByPrescriberAndHolder()
        {
            DbExtractor extractor = Extractor("dex010");
            // SoloMiei keeps what dex010 prescribed (D1, D2). Entrambi keeps what it holds (D1,
            // D4). SoloMiei_SoloMiePrescrizioni keeps what it both prescribed and holds (D1).
            // AMieiPazienti keeps what others prescribed for its patients (D4, and R8 among the
            // reds).
            Assert.Equal(new[] { "D1", "D2" }, Rows(extractor.EstraiDematerializzate(From, To, (int)GestioneEstrazioni.SoloMiei)));
            Assert.Equal(new[] { "D1", "D4" }, Rows(extractor.EstraiDematerializzate(From, To, (int)GestioneEstrazioni.Entrambi)));
            Assert.Equal(new[] { "D1" }, Rows(extractor.EstraiDematerializzate(From, To, (int)GestioneEstrazioni.SoloMiei_SoloMiePrescrizioni)));
            Assert.Equal(new[] { "D4" }, Rows(extractor.EstraiDematerializzate(From, To, (int)GestioneEstrazioni.AMieiPazienti)));
            Assert.Equal(new[] { "R8" }, Rows(extractor.GetRicetteRosse(From, To, (int)GestioneEstrazioni.AMieiPazienti)));
            Assert.Equal(new[] { "N1" }, Rows(extractor.GetFuoriLea(From, To, (int)GestioneEstrazioni.SoloMiei)));

            // D2 shows the decoding: NRE2 and SAC2 come from the template, type 03 becomes the
            // printed reminder, ACC becomes Accertamento, and the patient code and booklet BD2
            // come from the seeded rows.
            ImpegnativaDemat d2 = extractor.EstraiDematerializzate(From, To, (int)GestioneEstrazioni.SoloMiei).Single(i => i.RowId == "D2");
            Assert.Equal("NRE2", d2.NRE);
            Assert.Equal(Protocol, d2.Protocollo);
            Assert.Equal("SAC2", d2.XdImpegnativa);
            Assert.Equal("Stampa promemoria dematerializzata", d2.TipoDemat);
            Assert.Equal("Accertamento", d2.TipoRicetta);
            Assert.Equal(To, d2.DataDematerializzazione);
            Assert.Equal("VRDLCU80A01L219X", d2.CfPaziente);
            Assert.Equal("BD2", d2.Blocchetto);
        }

        [Fact]
        public void Piemonte_EachCategoryIsNotDematerialisable()
        {
            DbExtractor extractor = Extractor("dex010");
            List<ImpegnativaDemat> rosse = extractor.GetRicetteRosse(From, To, (int)GestioneEstrazioni.SoloMiei);
            // Each category query returns exactly its one seeded prescription; the DPC query also
            // takes the list of product codes to look for.
            Assert.Equal(new[] { "R1" }, extractor.EstraiImpegnativeRosseDPC("DEX0010", new List<string> { "XDPC1" }, From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());
            Assert.Equal(new[] { "R2" }, extractor.GetImpegnativeRossePsicotropi("DEX0010", From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());
            Assert.Equal(new[] { "R3" }, extractor.GetImpegnativeRosseOssigeno("DEX0010", From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());
            Assert.Equal(new[] { "R4" }, extractor.GetImpegnativeRosseFarmaceuticaPresidi("DEX0010", From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());
            Assert.Equal(new[] { "R5" }, extractor.GetImpegnativeRosseFarmaceuticaEparine("DEX0010", From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());
            Assert.Equal(new[] { "R6" }, extractor.GetImpegnativeRosseAccertamentiRichieste("DEX0010", From, To, (int)GestioneEstrazioni.SoloMiei).ToArray());

            List<ImpegnativaDemat> dpc, nonDpc;
            // The first out list gathers all six non-dematerialisable reds, R6 included, even
            // though it has no product; only R7 stays dematerialisable.
            extractor.GetNonDematerializzabiliPiemonte(rosse, From, To, (int)GestioneEstrazioni.SoloMiei, out dpc, out nonDpc);
            Assert.Equal(new[] { "R1", "R2", "R3", "R4", "R5", "R6" }, Rows(dpc));
            Assert.Equal(new[] { "R7" }, Rows(nonDpc));

            // With every 010201 key prefixed by 010000, R1 is still in the first list.
            Host.Exec("update mn_v_tbl_generica set codice = '010000' || codice where codice like '010201%'");
            extractor.GetNonDematerializzabiliPiemonte(rosse, From, To, (int)GestioneEstrazioni.SoloMiei, out dpc, out nonDpc);
            Assert.Contains("R1", Rows(dpc));

            // With no DPC rows for region 010, XDPC1 is no longer found, so R1 moves to the
            // dematerialisable list and the other five stay.
            Host.Exec("delete from mn_v_tbl_generica where tipo = 'DPC' and codice like '010%'");
            extractor.GetNonDematerializzabiliPiemonte(rosse, From, To, (int)GestioneEstrazioni.SoloMiei, out dpc, out nonDpc);
            Assert.Equal(new[] { "R2", "R3", "R4", "R5", "R6" }, Rows(dpc));
            Assert.Equal(new[] { "R1", "R7" }, Rows(nonDpc));
        }

        private static object Call(string method, params object[] args)
        {
            // Runs a non-public instance method by name on an extractor built with a null
            // connection, so the decoders must work without the database.
            return typeof(DbExtractor).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new DbExtractor(null), args);
        }

        [Fact]
        public void CommentDecoders()
        {
            // GetNRE reads between *@# and the next @#; without a closing marker it returns an
            // empty string.
            Assert.Equal("12345", Call("GetNRE", "x*@#12345@#y"));
            Assert.Equal("", Call("GetNRE", "*@#12345"));
            Assert.Equal("123", Call("GetProtocollo", "x@?123@y", 0));
            // Segments containing # are skipped, so only 789 qualifies here, and a comment with no
            // clean segment yields an empty string.
            Assert.Equal("789", Call("GetProtocollo", "@?1#2@@?4#5@@?789@", 0));
            Assert.Equal("", Call("GetProtocollo", "@?1#2@", 0));
            // GetSACprotocol reads between two #@ markers and returns empty when the second is
            // missing.
            Assert.Equal("XYZ", Call("GetSACprotocol", "a#@XYZ#@b", 0));
            Assert.Equal("", Call("GetSACprotocol", "a#@XYZ", 0));

            // 0.1 decodes like 00 and 02, and 0.3 like 03, while an unknown code such as 26 gives
            // an empty label.
            var tipi = new Dictionary<string, string>
            {
                { "20", "Promemoria" }, { "21", "Solo codice autenticazione" }, { "22", "Non stampata" },
                { "23", "Inviata email" }, { "24", "Inviata a Millebook" }, { "25", "Inviata a dematerializzazione" },
                { "00", "Rossa non inviata" }, { "0.1", "Rossa non inviata" }, { "02", "Rossa non inviata" },
                { "03", "Stampa promemoria dematerializzata" }, { "0.3", "Stampa promemoria dematerializzata" },
                { "10", "Rossa e inviata" }, { "11", "Rossa e inviata" }, { "26", "" },
            };
            foreach (var tipo in tipi)
                Assert.Equal(tipo.Value, Call("GetTipo", "x #?" + tipo.Key + "@ y"));
            Assert.Equal("", Call("GetTipo", "nessun codice"));

            // Exactly 30 digits pass; 29 digits plus a letter fail, and so do 31 digits.
            Assert.Equal(true, Call("isProtocolloValido", Protocol));
            Assert.Equal(false, Call("isProtocolloValido", Protocol.Substring(1) + "a"));
            Assert.Equal(false, Call("isProtocolloValido", Protocol + "1"));
            // Known codes expand to a word, and an unknown code comes back unchanged.
            Assert.Equal("Terapia", Call("DecodificaTipo", "TER"));
            Assert.Equal("Richiesta", Call("DecodificaTipo", "RIA"));
            Assert.Equal("XYZ", Call("DecodificaTipo", "XYZ"));
        }

        /// <summary>
        /// Dialog handler: it types the path into the last ComboBox of exactly that type in
        /// depth-first order, then clicks the button captioned Save.
        /// </summary>
        private static Action<Form> SaveAs(string path)
        {
            return dialog =>
            {
                IEnumerable<Control> all = Descendants(dialog).ToList();
                all.Where(c => c.GetType() == typeof(ComboBox)).Last().Text = path;
                all.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
        }

        /// <summary>
        /// Walks the tree depth-first, yielding each control before its own children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void SaveSelectedList_AsCsv()
        {
            string path = TempFile(".csv");
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonMie"))
            {
                // The saved file holds the range in dd-MM-yyyy, the doctor, the totals and the
                // single R7 row. R7 has no SAC protocol, so that column is '', and its booklet is
                // BR7.
                Control<RadioButton>(form, "radioButtonRosseNonDPC").Checked = true;
                ui.Handlers.Enqueue(SaveAs(path));
                Control<Button>(form, "buttonSalva").PerformClick();
                string nl = Environment.NewLine;
                Assert.Equal(
                    "\"Periodo Estrazione\";\" \";\" DA:\";\"01-03-2024\";\" \";\" A:\";\"31-03-2024\";\" \"" + nl + nl +
                    "\"Dr.\";\"CognomeDEX0010\";\"NomeDEX0010\";\"DEXPMN80A01L219X\";\" \";\" \";\" \";\" \"" + nl + nl +
                    "Impegnative prescritte dall'utente" + nl +
                    "Totale ricette dematerializzate: 2" + nl + "Totale ricette rosse: 7" + nl +
                    "Totale ricette rosse non Dematerializzabili: 6" + nl + "Totale ricette rosse Dematerializzabili: 1" + nl +
                    "Percentuale di dematerializzate su totale di dematerializzate + rosse Dematerializzabili: " + (2f / 3f * 100).ToString("n2") + " %" + nl + nl + nl +
                    "Impegnative Rosse Dematerializzabili" + nl + nl +
                    "\"Prescrizione\";\"Nominativo Paziente\";\"CF paziente\";\"Protocollo SAC\";\"N. Blocchetto\";\"Data Prescrizione\";\"Tipo Prescrizione\";\"Prescrittore\"" + nl +
                    "\"Terapia\";\"Bianchi Anna\";\"BNCNNA80A41L219X\";\"''\";\"'BR7'\";\"31-03-2024\";\"\";\"CognomeDEX0010 NomeDEX0010\"" + nl,
                    File.ReadAllText(path));
            }
        }

        [Fact]
        public void SaveSelectedList_AsCsv_GenericWriter()
        {
            string path = TempFile(".csv");
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex020", "radioButtonMie"))
            {
                // dex020 has D4 and R8 in range, and 1 / (1 + 0) gives 100 %, so R8 counts as not
                // dematerialisable here. Commas are replaced because n2 may use a decimal comma.
                Assert.Equal("100.00 %", Control<TextBox>(form, "textBoxPercentuale").Text.Replace(",", "."));
                ui.Handlers.Enqueue(SaveAs(path));
                Control<Button>(form, "buttonSalva").PerformClick();
                string[] lines = File.ReadAllLines(path);
                // This layout prints only two totals, with no DPC split lines, and the D4 row
                // carries NRE4 in the booklet column.
                Assert.Equal(new[] { "Totale ricette dematerializzate: 1", "Totale ricette rosse: 1", "", "Impegnative dematerializzate" }, lines.Skip(5).Take(4));
                Assert.Equal("\"Terapia\";\"Bianchi Anna\";\"BNCNNA80A41L219X\";\"'" + Protocol + "'\";\"NRE4\";\"01-03-2024\";\"Inviata a dematerializzazione\";\"CognomeDEX0020 NomeDEX0020\"", lines.Last());
            }
        }

        [Fact]
        public void SaveFullReport_AsCsv()
        {
            string path = TempFile(".csv");
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonMie"))
            {
                ui.Handlers.Enqueue(SaveAs(path));
                Control<Button>(form, "buttonReport").PerformClick();
                string[] lines = File.ReadAllLines(path);
                Assert.Equal("\"Periodo di riferimento:\";\" \";\" DA:\";\"01-03-2024\";\" \";\" A:\";\"31-03-2024\";\" \"", lines[0]);
                // The full report writes one heading per list and 2 + 1 + 6 = 9 rows: D1, D2, R7
                // and R1–R6.
                Assert.Equal(new[] { "Impegnative dematerializzate", "Impegnative rosse Dematerializzabili", "Impegnative rosse non Dematerializzabili" },
                             lines.Where(l => l.StartsWith("Impegnative ") && !l.Contains("prescritte")));
                Assert.Equal(2 + 1 + 6, lines.Count(l => l.StartsWith("\"Terapia\"") || l.StartsWith("\"Accertamento\"")));
            }

            // The other two writers put a red prescription's SAC protocol and booklet under their headers.
            var rossa = new List<ImpegnativaDemat> { new ImpegnativaDemat { TipoRicetta = "Terapia", Protocollo = "P", NRE = "N", XdImpegnativa = "SAC1", Blocchetto = "B1" } };
            // TotaleDPC is 1 and TotaleNonDPC is 0, with the same list in both red fields; each
            // writer overwrites path, so only its own last line is read.
            var model = new FieldsToPrint { fileName = path, TotaleDematerializzate = "0", TotaleDPC = "1", TotaleNonDPC = "0", TotaleRosse = "1",
                                            impegnativeDpc = rossa, ImpegnativeRosse = rossa };
            new DEMAT_REPORT.Csv.PrintCsvFlussi().WriteFullReportToCsvFile(model);
            Assert.StartsWith("Terapia; ;;SAC1;B1;", File.ReadAllLines(path).Last());
            new DEMAT_REPORT.Csv.PrintCsvGenerici().WriteFullReportToCsvFile(model);
            Assert.StartsWith("Terapia; ;;SAC1;B1;", File.ReadAllLines(path).Last());
        }

        [Fact]
        public void SaveAsPdf_StopsAtTheLockedLibrary()
        {
            string selected = TempFile(".pdf"), report = TempFile(".pdf");
            using (var ui = new Ui())
            using (frmReport form = Extracted(ui, "dex010", "radioButtonMie"))
            {
                // With PDF chosen, both saves show the same error once messages are pumped, and
                // neither file is created.
                Control<RadioButton>(form, "radioButtonPdf").Checked = true;
                ui.Handlers.Enqueue(SaveAs(selected));
                Control<Button>(form, "buttonSalva").PerformClick();
                Ui.Pump(100);
                Assert.Equal(new[] { "Errore. Ripetere l'esatrazione." }, ui.Messages);

                ui.Handlers.Enqueue(SaveAs(report));
                Control<Button>(form, "buttonReport").PerformClick();
                Ui.Pump(100);
                Assert.Equal(new[] { "Errore. Ripetere l'esatrazione.", "Errore. Ripetere l'esatrazione." }, ui.Messages);
                Assert.False(File.Exists(selected));
                Assert.False(File.Exists(report));
            }
        }
    }
}
