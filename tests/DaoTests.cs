/*
 * Integration tests that log in against a live host database and check how the data layer fills
 * the global user, reads query results back as text, lists a doctor's projects and decides which
 * features a ProfileManager reports as available or enabled. xUnit builds a new instance for each
 * test, so the constructor reseeds the doctor and clears patient options named OPZIONI… every
 * time. Dispose disconnects and clears the shared Globals.Sylenor and Globals.User. Every test
 * logs in first and hands Globals.Sylenor to the class under test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Beans;
using DAO;
using Elvetia.Sylenor.Contract;
using Utility;
using Xunit;

namespace DematReport.Tests
{
    public class DaoTests : IDisposable
    {
        /// <summary>
        /// Fiscal code shared by the seeded doctor, the inserted projects and the test patient; the
        /// login test expects it back as user.CodiceFiscale.
        /// </summary>
        private const string CF = "DAOTST80A01L219X";

        public DaoTests()
        {
            // Reseeds the doctor as region 010, ASL 201. ProfileManager_RegionRules registers the
            // same id under regions 020 and 050, so each test has to start from 010 again.
            Host.Doctor("DAO0001", "daotest", CF, "010", "201");
            // Removes the OPZIONI patient options that
            // ProfileManager_EnabledRulesReadTheHostOptions sets, so IsScanMefEnabled starts out
            // false.
            Host.Exec("delete from opzioni where oggetto = 'Paziente' and opzione like 'OPZIONI%'");
        }

        /// <summary>
        /// Disconnects only when a connection object exists, then nulls both globals so a later
        /// test cannot pass on a session or user left by an earlier one.
        /// </summary>
        public void Dispose()
        {
            if (Globals.Sylenor != null)
                Globals.Sylenor.Disconnetti();
            Globals.Sylenor = null;
            Globals.User = null;
        }

        /// <summary>
        /// Stores a new connection object in Globals.Sylenor before LoginManager checks the
        /// credentials, and returns its verdict; message receives the rejection text. Only the
        /// manager is disposed, and the connection stays in the global for the test to use.
        /// </summary>
        private static bool Login(string user, string password, ref string message)
        {
            Globals.Sylenor = new DAO.Sylenor.Sylenor();
            using (var manager = new LoginManager(Globals.Sylenor))
                return manager.bAccept(user, password, ref message);
        }

        private static void Login()
        {
            string message = null;
            // The login message becomes the assertion text, so a failed login explains itself.
            Assert.True(Login("daotest", "pw", ref message), message);
        }

        /// <summary>
        /// Points MILLECAB_CFG at a temp ini file that holds the given version. The [altro] section
        /// repeats the key versione with another value, so the version has to be read from
        /// [sys_versione] and not from the first match.
        /// </summary>
        private static void MilleCab(string version)
        {
            string path = Path.Combine(Path.GetTempPath(), "millecab-test.ini");
            File.WriteAllText(path, "[altro]\nversione=1\n[sys_versione]\nversione=" + version + "\n");
            Environment.SetEnvironmentVariable("MILLECAB_CFG", path);
        }

        [Fact]
        public void Login_FillsTheUserWithoutLicence()
        {
            string message = null;
            // Credentials are passed in the forms produced by ConvertToHex and esa2string; the
            // login accepts them and fills Globals.User from the seeded doctor.
            Assert.True(Login(GenericUtils.esa2string(Beans.Utils.ConvertToHex("daotest")), GenericUtils.esa2string("7077"), ref message));
            ACNUser user = Globals.User;
            // The expected values mirror the Host.Doctor arguments: the id behind the Nome and
            // Cognome prefixes, and the same fiscal code, region, ASL and id.
            Assert.Equal("NomeDAO0001", user.Nome);
            Assert.Equal("CognomeDAO0001", user.Cognome);
            Assert.Equal(CF, user.CodiceFiscale);
            Assert.Equal("010", user.CodiceRegione);
            Assert.Equal("201", user.CodiceAsl);
            Assert.Equal("DAO0001", user.IdMw.IdStr);
            Assert.Equal(TipoUtente.Titolare, user.Tipo);
            // The seeded doctor has no licence, so both licence flags stay false; the
            // ProfileManager test without the second argument depends on this.
            Assert.False(user.HaLicenza);
            Assert.False(user.HaLicenza_solo_inps);
        }

        [Fact]
        public void Login_WrongPasswordGivesTheHostMessage()
        {
            string message = null;
            // A wrong password returns false, passes the rejection text through message and leaves
            // Globals.User null.
            Assert.False(Login("daotest", "sbagliata", ref message));
            Assert.Equal("Utente o password non validi", message);
            Assert.Null(Globals.User);
        }

        [Fact]
        public void ExecuteSelectLarge_ReadsBackTheHostText()
        {
            Login();
            // The first column holds a comma and double quotes and the second is null, so the text
            // round trip must keep both quoting and nulls. The third column zero-pads the series
            // to 20 digits, which checks that order and leading zeros survive.
            List<string> rows = Globals.Sylenor.ExecuteSelectLarge(
                "select 'a,\"b\"' as t, null as n, lpad(g::text, 20, '0') as v from generate_series(1, 1000) g order by g");
            Assert.Equal(1000, rows.Count);
            // Rebuilds a table from the text rows with the given column names; row 998 is g = 999,
            // so its v is 00000000000000000999.
            DataTable table = Globals.Sylenor.GetDataTableFromListofString(rows, new[] { "t", "n", "v" });
            Assert.Equal(1000, table.Rows.Count);
            Assert.Equal("a,\"b\"", table.Rows[999]["t"]);
            Assert.True(table.Rows[0].IsNull("n"));
            Assert.Equal("00000000000000000999", table.Rows[998]["v"]);
            // An empty result gives an empty list, not null.
            Assert.Empty(Globals.Sylenor.ExecuteSelectLarge("select 1 where false"));
        }

        [Fact]
        public void Projects_FromTheCatalogue()
        {
            // One active and one inactive project with mixed-case names; the lists below expect
            // both names in lowercase.
            Host.Exec("insert into progetti (codice_fiscale, nome, attivo) values (@p0, 'Integrazione_SOLE', true), (@p0, 'integrazione_x', false)", CF);
            // The upsert lets the attribute row already exist when the test runs again.
            Host.Exec("insert into progetti_attributi values ('integrazione_x', 'tipo_di_trasmissione', 'Diretta') on conflict (progetto, attributo) do update set valore = excluded.valore");
            Login();
            // GetListaProgetti returns every project, while GetListaProgettiAttivi returns only
            // the active one, even with a |ALTRO suffix after the fiscal code.
            Assert.Equal(new[] { "integrazione_sole", "integrazione_x" }, Globals.Sylenor.GetListaProgetti(CF));
            Assert.Equal(new[] { "integrazione_sole" }, Globals.Sylenor.GetListaProgettiAttivi(CF + "|ALTRO"));
            Assert.Equal("Diretta", Globals.Sylenor.GetInfoProgettoWrap("integrazione_x", "tipo_di_trasmissione"));
            // A missing attribute yields an empty string rather than null.
            Assert.Equal("", Globals.Sylenor.GetInfoProgettoWrap("integrazione_x", "manca"));
        }

        [Fact]
        public void ProfileManager_NotEmbeddedWithoutLicenceShowsNothing()
        {
            Login();
            // Built with one argument for the unlicensed doctor, this manager reports every flag
            // checked here as false.
            var manager = new ProfileManager(Globals.Sylenor);
            Assert.False(manager.IsCertMalAvailable);
            Assert.False(manager.IsCertInvaliditaAvailable);
            Assert.False(manager.IsScanMefAvailable);
            Assert.False(manager.IsSendToMefAvailable);
            Assert.False(manager.IsSendToMefRiepilogoAvailable);
            Assert.False(manager.IsEsentiRedditoAvailable);
            Assert.False(manager.IsFlussi59BisAvailable);
            Assert.False(manager.IsScanMefEnabled);
            Assert.False(manager.IsEsentiRedditoEnabled);
        }

        [Fact]
        public void ProfileManager_ProjectAttributesFromVersion693()
        {
            MilleCab("693");
            Host.Exec("insert into progetti (codice_fiscale, nome) values (@p0, 'integrazione_sogei'), (@p0, 'integrazione_y')", CF);
            // integrazione_sogei says true for invio_al_mef_da_progetto, and integrazione_y says
            // false for it, for abilita_recupero_esenzioni_da_acn and for tipo_di_trasmissione;
            // with these rows the four checked flags are true.
            Host.Exec("insert into progetti_attributi values ('integrazione_sogei', 'invio_al_mef_da_progetto', 'true'), ('integrazione_y', 'invio_al_mef_da_progetto', 'false'), " +
                      "('integrazione_y', 'abilita_recupero_esenzioni_da_acn', 'false'), ('integrazione_y', 'tipo_di_trasmissione', 'false') " +
                      "on conflict (progetto, attributo) do update set valore = excluded.valore");
            Login();
            var manager = new ProfileManager(Globals.Sylenor, true);
            Assert.True(manager.IsCertMalAvailable);
            Assert.True(manager.IsScanMefAvailable);
            Assert.True(manager.IsSendToMefRiepilogoAvailable);
            Assert.True(manager.IsEsentiRedditoAvailable);

            // The same manager instance flips after these updates, so its properties read the host
            // on each access rather than once at construction.
            Host.Exec("update progetti_attributi set valore = 'TRUE' where progetto = 'integrazione_y' and attributo = 'invio_al_mef_da_progetto'");
            Host.Exec("update progetti_attributi set valore = 'Diretta' where progetto = 'integrazione_y' and attributo = 'tipo_di_trasmissione'");
            Assert.False(manager.IsScanMefAvailable);
            Assert.False(manager.IsSendToMefAvailable);
            Assert.False(manager.IsEsentiRedditoAvailable);
        }

        [Fact]
        public void ProfileManager_FixedListBeforeVersion693()
        {
            // With version 692 the project name decides: a project named Integrazione_Puglia hides
            // sending and exemptions.
            MilleCab("692");
            Host.Exec("insert into progetti (codice_fiscale, nome) values (@p0, 'Integrazione_Puglia')", CF);
            Login();
            var manager = new ProfileManager(Globals.Sylenor, true);
            Assert.False(manager.IsSendToMefAvailable);
            Assert.False(manager.IsEsentiRedditoAvailable);

            // Renaming the project to integrazione_toscana keeps scanning hidden but shows
            // exemptions.
            Host.Exec("update progetti set nome = 'integrazione_toscana' where codice_fiscale = @p0", CF);
            Assert.False(manager.IsScanMefAvailable);
            Assert.True(manager.IsEsentiRedditoAvailable);

            // With no project at all, scanning becomes available again.
            Host.Exec("delete from progetti where codice_fiscale = @p0", CF);
            Assert.True(manager.IsScanMefAvailable);
        }

        [Fact]
        public void ProfileManager_RegionRules()
        {
            MilleCab("693");
            // Region 020 hides the summary send and the 59-bis flows but shows the plain send.
            Host.Doctor("DAO0001", "daotest", CF, "020", "201");
            Login();
            var manager = new ProfileManager(Globals.Sylenor, true);
            Assert.False(manager.IsSendToMefRiepilogoAvailable);
            Assert.True(manager.IsSendToMefAvailable);
            Assert.False(manager.IsFlussi59BisAvailable);

            // The manager built before this second login reports the 59-bis flows for region 050,
            // so it sees the new user.
            Host.Doctor("DAO0001", "daotest", CF, "050", "201");
            Login();
            Assert.True(manager.IsFlussi59BisAvailable);
            // An integrazione_siss project hides the 59-bis flows again, even in region 050.
            Host.Exec("insert into progetti (codice_fiscale, nome) values (@p0, 'integrazione_siss')", CF);
            Assert.False(manager.IsFlussi59BisAvailable);
        }

        [Fact]
        public void ProfileManager_EnabledRulesReadTheHostOptions()
        {
            Login();
            var manager = new ProfileManager(Globals.Sylenor, true);
            // With no options set, scanning starts disabled and sending starts enabled.
            Assert.False(manager.IsScanMefEnabled);
            Assert.True(manager.IsSendToMefEnabled);

            // Options are stored per patient under OPZIONI\ names; the value S turns the barcode
            // option on.
            Globals.Sylenor.SetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_stpbarcode", "S");
            Assert.True(manager.IsScanMefEnabled);

            // sogei_disabilita_inviomef overrides the barcode option and disables scanning and
            // both sends.
            Globals.Sylenor.SetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_disabilita_inviomef", "S");
            Assert.False(manager.IsScanMefEnabled);
            Assert.False(manager.IsSendToMefEnabled);
            Assert.False(manager.IsSendToMefRiepilogoEnabled);

            // The demat-active option re-enables both sends while the disable option is still set.
            Globals.Sylenor.SetOpzione(TipoOpzione.Paziente, GenericUtils.OPZIONE_DEMAT_ATTIVA, "S");
            Assert.True(manager.IsSendToMefEnabled);
            Assert.True(manager.IsSendToMefRiepilogoEnabled);
        }

        [Fact]
        public void ProfileManager_IllnessCertificateAllowance()
        {
            Login();
            var manager = new ProfileManager(Globals.Sylenor);
            var patient = new Paziente { CFTitolare = CF };
            // The patient's CFTitolare is the logged-in doctor's fiscal code, and the fresh user
            // may issue a certificate.
            Assert.True(manager.CanMakeIllnessCertificate(patient));
            // Three increments raise ProgressivoInvioCertMalattia to 3, after which the
            // one-argument manager refuses; a manager built with true still allows it.
            for (int i = 0; i < 3; i++)
                manager.IncrementIllnessCertificate();
            Assert.Equal(3, Globals.User.ProgressivoInvioCertMalattia);
            Assert.False(manager.CanMakeIllnessCertificate(patient));
            Assert.True(new ProfileManager(Globals.Sylenor, true).CanMakeIllnessCertificate(patient));

            // The counter is still 3 after a disconnect and a new login, so
            // IncrementIllnessCertificate stores it on the host.
            Globals.Sylenor.Disconnetti();
            Login();
            Assert.Equal(3, Globals.User.ProgressivoInvioCertMalattia);
            manager = new ProfileManager(Globals.Sylenor);

            // With the counter reset in memory, a Sostituto user may issue a certificate and an
            // Anonymous one may not.
            Globals.User.ProgressivoInvioCertMalattia = 0;
            Globals.User.Tipo = TipoUtente.Sostituto;
            Assert.True(manager.CanMakeIllnessCertificate(patient));
            Globals.User.Tipo = TipoUtente.Anonymous;
            Assert.False(manager.CanMakeIllnessCertificate(patient));
        }
    }
}
