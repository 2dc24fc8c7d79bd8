/*
 * xUnit tests pinning the behaviour of the Beans library. They cover decoding of an XML patient
 * folder by MWConvert, Load/ValueFromKey round trips on several bean classes, and the code
 * conversions in Utils. They also check IdMwUser hex handling, certificate XML serialization,
 * surname-then-name sorting, a WinForms plugin control and an exception type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Beans;
using Beans.Controls;
using Xunit;

namespace DematReport.Tests
{
    public class BeansTests
    {
        /// <summary>
        /// Two patients: P1 has every section filled and P2 only some fields. The exemption for P9
        /// has no matching patient, so the Single() checks below show it is attached to neither.
        /// </summary>
        private const string Cartella =
            "<Cartella_Completa><Elenco_pazienti>" +
            "<PAZIENTE io_id_paziente='P1'><PERSONA><cognome>Rossi</cognome><nome_persona>Anna</nome_persona><sesso>F</sesso>" +
            "<RESIDENZA><INDIRIZZO><via_piazza>Via Po</via_piazza><numero_civico>3</numero_civico><cap>10100</cap>" +
            "<comune>Torino</comune><sigla_provincia>TO</sigla_provincia></INDIRIZZO></RESIDENZA></PERSONA>" +
            "<ASL_DI_ASSISTENZA><ASL><codice_asl>201</codice_asl></ASL></ASL_DI_ASSISTENZA></PAZIENTE>" +
            "<PAZIENTE io_id_paziente='P2'><PERSONA><cognome>Bianchi</cognome><sesso>M</sesso>" +
            "<RESIDENZA><INDIRIZZO><via_piazza>Via Roma</via_piazza></INDIRIZZO></RESIDENZA></PERSONA></PAZIENTE>" +
            "</Elenco_pazienti>" +
            "<Elenco_esenzioni><ESENZIONE io_id_paziente='P1'><CODICE_ESENZIONE codice='048' tipo_codice='E'/>" +
            "<data_rilascio>2020-01-02</data_rilascio><data_scadenza>2025-01-02</data_scadenza></ESENZIONE>" +
            "<ESENZIONE io_id_paziente='P2'><CODICE_ESENZIONE codice='013' tipo_codice='E'/></ESENZIONE>" +
            "<ESENZIONE io_id_paziente='P9'><CODICE_ESENZIONE codice='999' tipo_codice='E'/></ESENZIONE></Elenco_esenzioni>" +
            "<Elenco_problemi><PROBLEMA io_id_paziente='P1'><nome_problema>Asma</nome_problema><data_inizio>2019-05-06</data_inizio></PROBLEMA>" +
            "<PROBLEMA io_id_paziente='P2'><nome_problema>Gotta</nome_problema></PROBLEMA></Elenco_problemi>" +
            "<Elenco_prescrizioni_accertamenti><PRESCRIZIONE_ACCERTAMENTO io_id_paziente='P1'><io_nome_mittente_accertamento>Emocromo</io_nome_mittente_accertamento></PRESCRIZIONE_ACCERTAMENTO>" +
            "<PRESCRIZIONE_ACCERTAMENTO io_id_paziente='P2'><io_nome_mittente_accertamento>ECG</io_nome_mittente_accertamento></PRESCRIZIONE_ACCERTAMENTO></Elenco_prescrizioni_accertamenti>" +
            "<Elenco_prescrizioni_farmaci><PRESCRIZIONE_FARMACO io_id_paziente='P1'><nome_prescrizione>Ventolin</nome_prescrizione><quantita>2</quantita></PRESCRIZIONE_FARMACO>" +
            "<PRESCRIZIONE_FARMACO io_id_paziente='P2'><nome_prescrizione>Colchicina</nome_prescrizione></PRESCRIZIONE_FARMACO></Elenco_prescrizioni_farmaci>" +
            "<Elenco_prestazioni_incentivanti><PRESTAZIONE_INCENTIVANTE io_id_paziente='P1'><codice_mw_pip>0000024</codice_mw_pip><codice_mw_tipo_pip>P</codice_mw_tipo_pip></PRESTAZIONE_INCENTIVANTE>" +
            "<PRESTAZIONE_INCENTIVANTE io_id_paziente='P2'><codice_mw_pip>0000001</codice_mw_pip><codice_mw_tipo_pip>R</codice_mw_tipo_pip><nome_prestazione>Spirometria</nome_prestazione></PRESTAZIONE_INCENTIVANTE></Elenco_prestazioni_incentivanti>" +
            "</Cartella_Completa>";

        [Fact]
        public void ToPazienteMW_DecodesPatientsWithTheirLists()
        {
            List<PazienteMW> pazienti = MWConvert.ToPazienteMW(Cartella);

            // Only PAZIENTE elements become entries, so the count stays 2 despite the orphan P9
            // exemption.
            Assert.Equal(2, pazienti.Count);
            PazienteMW rossi = pazienti.Single(p => p.Cognome == "Rossi");
            PazienteMW bianchi = pazienti.Single(p => p.Cognome == "Bianchi");
            // Fields nested under RESIDENZA/INDIRIZZO map onto Residenza; cap and comune go to
            // Residenza.Comune rather than to Residenza itself.
            Assert.Equal("Via Po", rossi.Residenza.Via);
            Assert.Equal("Torino", rossi.Residenza.Comune.Nome);
            Assert.Equal("10100", rossi.Residenza.Comune.Cap);
            Assert.Equal("TO", rossi.Residenza.Provincia);
            Assert.Equal("201", rossi.Assistenza.Codice);
            // ValueFromKey reads a field back by its XML tag name.
            Assert.Equal("F", rossi.ValueFromKey("sesso"));
            Assert.Equal("M", bianchi.ValueFromKey("sesso"));
            // Dates written as yyyy-MM-dd are expected to arrive as DateTime values.
            Assert.Equal(new DateTime(2020, 1, 2), rossi.Esenzioni.Single().DataRilascio);
            Assert.Equal(new DateTime(2025, 1, 2), rossi.Esenzioni.Single().DataScadenza);
            Assert.Equal("013", bianchi.Esenzioni.Single().Codice);
            Assert.Equal(new DateTime(2019, 5, 6), rossi.Problemi.Single().DataInizio);
            Assert.Equal("Gotta", bianchi.Problemi.Single().Descrizione);
            Assert.Equal("Emocromo", rossi.Accertamenti.Single().Nome);
            // The text "2" of quantita is expected as the number 2.
            Assert.Equal(2, rossi.Terapie.Single().Quantita);
            Assert.Equal("Colchicina", bianchi.Terapie.Single().Nome);
            // Rossi's type code "P" is expected as Tipologia.Adi, and Bianchi's "R" as
            // TipoDiagnosi.DiagnosiAccertata.
            Assert.Equal(Tipologia.Adi, rossi.PrestazioniIncentivanti.Single().Tipologia);
            Assert.Equal(TipoDiagnosi.DiagnosiAccertata, bianchi.PrestazioniIncentivanti.Single().TipoDiagnosi);
            Assert.Equal("Spirometria", bianchi.PrestazioniIncentivanti.Single().Descrizione);
        }

        [Fact]
        public void ToPazienteMW_NullWithoutPatients()
        {
            // Null rather than an empty list is expected both with no PAZIENTE elements and when
            // the only one has an empty io_id_paziente.
            Assert.Null(MWConvert.ToPazienteMW("<Cartella_Completa><Elenco_pazienti/></Cartella_Completa>"));
            Assert.Null(MWConvert.ToPazienteMW("<Cartella_Completa><Elenco_pazienti><PAZIENTE io_id_paziente=''/></Elenco_pazienti></Cartella_Completa>"));
        }

        [Fact]
        public void Beans_LoadAndValueFromKey_RoundTrip()
        {
            var acc = new Accertamento();
            // Load takes parallel arrays of field names and values; the unknown name "sconosciuta"
            // must not make it fail.
            acc.Load(new[] { "nome_prescrizione", "data_richiesta", "codice_nomenclatore_tariffario", "sconosciuta", "data_esecuzione" },
                     new[] { "Emocromo", "2021-03-04", "90.62.2", "x", "" });
            Assert.Equal("Emocromo", acc.ValueFromKey("nome_prescrizione"));
            Assert.Equal("2021-03-04", acc.ValueFromKey("data_richiesta"));
            // The value of codice_nomenclatore_tariffario also surfaces through the
            // CodiceAccertamentoNomenclatore property.
            Assert.Equal("90.62.2", acc.CodiceAccertamentoNomenclatore);
            // An unknown key and an empty date both read back as "".
            Assert.Equal("", acc.ValueFromKey("sconosciuta"));
            Assert.Equal("", acc.ValueFromKey("data_esecuzione"));

            var ese = new Esenzione();
            ese.Load(new[] { "codice_nazionale_esenzione", "data_scadenza" }, new[] { "048", "2024-12-31" });
            Assert.Equal("048", ese.Codice);
            Assert.Equal("2024-12-31", ese.ValueFromKey("data_scadenza"));
            // A key that was never loaded reads back as "".
            Assert.Equal("", ese.ValueFromKey("data_rilascio"));

            var intoll = new Intolleranza();
            intoll.Load(new[] { "nome_intolleranza", "codice_atc", "data_registrazione" }, new[] { "Penicillina", "J01CA", "2020-02-03" });
            Assert.Equal("J01CA", intoll.ValueFromKey("codice_atc"));
            Assert.Equal("2020-02-03", intoll.ValueFromKey("data_registrazione"));
            // Loading again with an empty date overwrites the earlier value, so the key now reads
            // "".
            intoll.Load(new[] { "data_registrazione" }, new[] { "" });
            Assert.Equal("", intoll.ValueFromKey("data_registrazione"));

            var pressione = new MisurePressione();
            pressione.Load(new[] { "pressione_massima", "data_esecuzione" }, new[] { "130", "abc" });
            Assert.Equal("130", pressione.Massima);
            // An unparsable date gives null for MisurePressione, while Vaccino below gives "" for
            // the same "abc": the classes differ on bad input.
            Assert.Null(pressione.ValueFromKey("data_esecuzione"));

            var vaccino = new Vaccino();
            vaccino.Load(new[] { "nome_vaccino", "data_scadenza" }, new[] { "Antinfluenzale", "abc" });
            Assert.Equal("Antinfluenzale", vaccino.Nome);
            Assert.Equal("", vaccino.ValueFromKey("data_scadenza"));

            var annotazione = new AnnotazioneProblema();
            annotazione.Load(new[] { "testo_annotazione", "id_problema_mw", "data_registrazione" }, new[] { "nota", "PR1", "" });
            Assert.Equal("nota", annotazione.Testo);
            Assert.Equal("PR1", annotazione.ValueFromKey("id_problema_mw"));
            Assert.Equal("", annotazione.ValueFromKey("data_registrazione"));

            // Values set through properties are readable by key, and Sesso.Femmina reads back as
            // "F". Unknown keys and unset dates, including mmg_data_revoca, give "".
            var paziente = new Paziente { Nome = "Anna", Sesso = Sesso.Femmina };
            Assert.Equal("Anna", paziente.ValueFromKey("nome"));
            Assert.Equal("F", paziente.ValueFromKey("sesso"));
            Assert.Equal("", paziente.ValueFromKey("sconosciuta"));
            Assert.Equal("", paziente.ValueFromKey("data_nascita"));
            Assert.Equal("", paziente.ValueFromKey("mmg_data_revoca"));
        }

        [Fact]
        public void Utils_CodesBothWays()
        {
            // The four named user types must survive a round trip through their string codes.
            foreach (TipoUtente t in new[] { TipoUtente.Amministratore, TipoUtente.Collaboratore, TipoUtente.Sostituto, TipoUtente.Titolare })
                Assert.Equal(t, Utils.StringToTipoUtente(Utils.TipoUtenteToString(t)));
            Assert.Equal("UNKNOWN", Utils.TipoUtenteToString(TipoUtente.Anonymous));
            // Anonymous maps to "UNKNOWN", which does not parse back. Assert.Throws<Exception>
            // requires exactly System.Exception, not a subclass.
            Assert.Throws<Exception>(() => Utils.StringToTipoUtente("UNKNOWN"));

            // Valutazione is coded "S" and Soggettivita "N"; every SOVPType value must round-trip,
            // and an unknown code such as "Z" throws.
            Assert.Equal("S", Utils.SOVPTypeToString(SOVPType.Valutazione));
            Assert.Equal("N", Utils.SOVPTypeToString(SOVPType.Soggettivita));
            foreach (SOVPType s in Enum.GetValues(typeof(SOVPType)))
                Assert.Equal(s, Utils.StringToSovpType(Utils.SOVPTypeToString(s)));
            Assert.Throws<Exception>(() => Utils.StringToSovpType("Z"));

            // Two hex digits per character: 'H' is 0x48 and 'i' is 0x69, giving "4869". Null input
            // gives "" instead of throwing.
            Assert.Equal("4869", Utils.ConvertToHex("Hi"));
            Assert.Equal("Hi", Utils.ConvertHexToString("4869"));
            Assert.Equal("", Utils.ConvertToHex(null));
        }

        [Fact]
        public void IdMwUser_FromPlainAndHex()
        {
            // The constructor accepts either form: "ABC1234" encodes to 41 42 43 31 32 33 34. The
            // plain and the hex-built objects are expected to be equal.
            var plain = new IdMwUser("ABC1234");
            Assert.Equal("41424331323334", plain.IdEsa);
            var hex = new IdMwUser("41424331323334");
            Assert.Equal("ABC1234", hex.IdStr);
            Assert.Equal(plain, hex);
            // GetIdMw returns null for an empty string and for a reply starting with "ERRORE".
            Assert.Null(IdMwUser.GetIdMw(""));
            Assert.Null(IdMwUser.GetIdMw("ERRORE: no user"));
            Assert.Equal(plain, IdMwUser.GetIdMw("ABC1234"));
        }

        [Fact]
        public void InvaliditaCertificateData_Serialize()
        {
            // Serialize groups the patient fields under PazienteInformazioni and the doctor fields
            // under MedicoInformazioni. Sesso.Maschio is written as the text "Maschile" and the
            // bool as lowercase "true".
            var cert = new InvaliditaCertificateData { PazienteCognome = "Rossi", MedicoCognome = "Verdi", PazienteSesso = Sesso.Maschio, IsArt41 = true };
            string xml = cert.Serialize();
            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("Rossi", root.Element("PazienteInformazioni").Element("PazienteCognome").Value);
            Assert.Equal("Verdi", root.Element("MedicoInformazioni").Element("MedicoCognome").Value);
            Assert.Contains(">Maschile<", xml);
            Assert.Contains("<IsArt41>true</IsArt41>", xml);
        }

        [Fact]
        public void PazienteEsenteReddito_OrdersBySurnameThenName()
        {
            var a = new PazienteEsenteReddito { Cognome = "Bianchi", Nome = "Anna" };
            var b = new PazienteEsenteReddito { Cognome = "Bianchi", Nome = "Carlo" };
            var c = new PazienteEsenteReddito { Cognome = "Verdi", Nome = "Aldo" };
            // The list starts in reverse order, so Sort must compare surname first and then name
            // to reach a, b, c.
            var list = new List<PazienteEsenteReddito> { c, b, a };
            list.Sort();
            Assert.Equal(new[] { a, b, c }, list);
            // Positive because "Verdi" sorts after "Bianchi".
            Assert.True(c.SortByNameAscending(a) > 0);
            // Comparing with null gives 1, so a non-null instance sorts after null.
            Assert.Equal(1, a.CompareTo(null));
        }

        [Fact]
        public void CtrlBasePlugin_StatusAndLock()
        {
            using (var form = new Form())
            {
                var ctrl = new ctrl_basePlugin();
                form.Controls.Add(ctrl);
                // The form is shown because a WinForms child reports Visible false while its
                // parent is hidden. Without this the txt_LockMessage check could not pass.
                form.Show();
                ctrl.SetStatus(Color.Red);
                Assert.Equal(Color.Red, ctrl.lbl_Status.BackColor);
                // load(true) ticks the lock box and shows the message box; load(false) undoes
                // both.
                ctrl.load(true);
                Assert.True(ctrl.chk_LockServices.Checked);
                Assert.True(ctrl.txt_LockMessage.Visible);
                ctrl.load(false);
                Assert.False(ctrl.chk_LockServices.Checked);
                Assert.False(ctrl.txt_LockMessage.Visible);
            }
        }

        [Fact]
        public void ePrescriptionException_CarriesErrorType()
        {
            // The error type is cast from 2, so no named member of ePrescriptionErrorType is
            // needed. The constructor must keep both the type and the message.
            var ex = new ePrescriptionException((ePrescriptionErrorType)2, "errore");
            Assert.Equal((ePrescriptionErrorType)2, ex.ErrorType);
            Assert.Equal("errore", ex.Message);
        }
    }
}
