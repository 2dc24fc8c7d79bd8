/*
 * Decides which certificate, MEF-sending and exemption features the current user may see and use,
 * and whether a certificate may be issued for a patient. Every check reads the shared Globals.User
 * state (license flags, region code, tax code, counters) together with the _bIsEmbeddedInSylenor
 * flag fixed at construction. The visibility properties also call LoginManager.ControlloLicenza
 * and the sylenor project list. Several of them read the native millecab version through
 * GetMilleCabVersion and compare it with 693: newer versions consult per-project attributes, older
 * ones a fixed chain of integration names. The Can* methods gate certificate creation through
 * InternalPuoFareCert, and the Increment* methods raise and persist the counters that gate reads.
 */
using System;
using System.Collections.Generic;
using Elvetia.Sylenor.Contract;
using log4net;
using Beans.Beans;
using Beans;
using Utility;
using System.Runtime.InteropServices;

namespace DAO
{
    /// <summary>
    /// Owns nothing that needs releasing, so Dispose is empty; each LoginManager it needs is
    /// created and disposed inside the member that uses it.
    /// </summary>
    public class ProfileManager : IDisposable
    {
        private static ILog logger = LogManager.GetLogger(typeof(ProfileManager));

        /// <summary>
        /// Project names compared with exact, case-sensitive equality against entries returned by
        /// sylenor.GetListaProgetti; INTEGRAZIONE_SOLE is also passed to ControlloLicenza as a
        /// license name.
        /// </summary>
        private const String INTEGRAZIONE_SOLE = "integrazione_sole";
        private const String INTEGRAZIONE_SISS = "integrazione_siss";
		private const String INTEGRAZIONE_SIST = "integrazione_puglia";
        private const String INTEGRAZIONE_MEDIR = "integrazione_sardegna";
        private const String INTEGRAZIONE_TOSCANA = "integrazione_toscana";
		private const String INTEGRAZIONE_DOGE = "integrazione_doge";
		private const String INTEGRAZIONE_PADOVA15 = "integrazione_pd_ulss15";
		private const String INTEGRAZIONE_PADOVA16 = "integrazione_pd_ulss16";
		private const String INTEGRAZIONE_AMPERE = "integrazione_apss";
		private const String INTEGRAZIONE_UMBRIA = "integrazione_webred2";
		/// <summary>
		/// The three SOGEI names are skipped in the per-project attribute loops, so their own
		/// attributes never hide a feature.
		/// </summary>
		private const String INTEGRAZIONE_SOGEI = "integrazione_sogei";
		private const String INTEGRAZIONE_SOGEI_INPS = "integrazione_sogei_inps";
		private const String INTEGRAZIONE_SOGEI_MEF = "integrazione_sogei_mef";
		private const String INTEGRAZIONE_SAL = "integrazione_liguria";

        /// <summary>
        /// Supplies project lists, project attributes and options for the checks below, and is
        /// handed to each LoginManager created here.
        /// </summary>
        private ISylenor sylenor;

        /// <summary>
        /// The native lookup returns a raw pointer to an ANSI, null-terminated string rather than a
        /// managed string, so it can only be read in unsafe code.
        /// </summary>
        [DllImport("millecab.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "millecab_get_item_string")]
        private unsafe static extern sbyte* millecab_get_item_string(string parametro, int tipo, string valore);
        /// <summary>
        /// new string(sbyte*) copies the bytes up to the first null into a managed string. Callers
        /// pass the result to Convert.ToInt32, so text that is not a plain integer makes their
        /// getters throw FormatException.
        /// </summary>
        public static string GetMilleCabVersion()
        {
            unsafe
            {
                string Val = new string(millecab_get_item_string("sys_versione", 1, "versione"));
                return Val;
            }
        }

        /// <summary>
        /// When true, the license OR-groups in these checks pass as if the user held a full
        /// license, and both CanMake* methods return true outright.
        /// </summary>
        private bool _bIsEmbeddedInSylenor = false;

        /// <summary>
        /// Leaves _bIsEmbeddedInSylenor false, so the license checks rely on Globals.User alone.
        /// </summary>
        public ProfileManager(ISylenor Sylenor)
        {
            sylenor = Sylenor;
        }

        public ProfileManager(ISylenor Sylenor, bool IsEmbeddedInSylenor)
        {
            sylenor = Sylenor;
            _bIsEmbeddedInSylenor = IsEmbeddedInSylenor;
        }

        #region Funzioni visibili o no
        /// <summary>
        /// Needs only a full license, the INPS-only license or embedded mode; no project or version
        /// lookup is made.
        /// </summary>
        public bool IsCertMalAvailable
        {
            get
            {
                return Globals.User.HaLicenza || 
                       Globals.User.HaLicenza_solo_inps ||
                       _bIsEmbeddedInSylenor;
            }
        }
        
        public bool IsCertInvaliditaAvailable
        {
            get
            {               
                return Globals.User.HaLicenza || 
                       Globals.User.HaLicenza_solo_inps||
                       _bIsEmbeddedInSylenor;
            }
        }
        
        /// <summary>
        /// Returns false without a full or MEF-only license outside embedded mode, and false when
        /// ControlloLicenza accepts the user's tax code for INTEGRAZIONE_SOLE. From version 693 on
        /// it returns false as soon as a non-SOGEI project has invio_al_mef_da_progetto equal to
        /// "true", ignoring case. Otherwise it returns true, which includes an empty project list.
        /// Example: projects integrazione_sogei and integrazione_siss on version 700 skip the SOGEI
        /// entry and query only the SISS attribute.
        /// </summary>
        public bool IsScanMefAvailable
        {
            get
            {
                if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
                {
					// The license test runs before the project lookup, so a license on
					// INTEGRAZIONE_SOLE hides the feature whatever the projects say.
					using (LoginManager lm = new LoginManager(sylenor))
					{
						if (lm.ControlloLicenza(Globals.User.CodiceFiscale, INTEGRAZIONE_SOLE) == true)
							return false;
					}

					List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

					// The version picks where the answer comes from: each project's own attribute
					// from 693 on, the fixed name chain below for older versions.
					if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
					{
						foreach (string progetto in lista_progetti)
						{
							if (progetto == INTEGRAZIONE_SOGEI || progetto == INTEGRAZIONE_SOGEI_INPS || progetto == INTEGRAZIONE_SOGEI_MEF) continue;

							string value = sylenor.GetInfoProgettoWrap(progetto, "invio_al_mef_da_progetto");
							// Any other value, such as "false" or "", lets the loop move on to the
							// next project.
							if (value.ToLower() == "true")
								return false;
						}

						// Also reached when the list is empty or holds only SOGEI projects.
						return true;
					}
					else
					{
						// The order of the checks below does not change the result, because every
						// matched name returns false.
						logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MEF su indicazione recuparata da progetto");

						// I progetti che non permettono l'invio al MEF/SOGEI del certificato sono: SOLE, SISS, SISTEMIERRE
						if (lista_progetti.Contains(INTEGRAZIONE_SOLE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SISS))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SIST))
							return false;
                        else if (lista_progetti.Contains(INTEGRAZIONE_MEDIR))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_TOSCANA))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_DOGE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA15))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA16))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_AMPERE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_UMBRIA))
							return false;
						else
							return true;
					}
                }
                return false;
            }
        }
        
        /// <summary>
        /// Follows the same steps as IsScanMefAvailable, so a change to one decision usually
        /// belongs in both.
        /// </summary>
        public bool IsSendToMefAvailable
        {
            get
            {
                if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
                {
					using (LoginManager lm = new LoginManager(sylenor))
					{
						if (lm.ControlloLicenza(Globals.User.CodiceFiscale, INTEGRAZIONE_SOLE) == true)
							return false;
					}

					List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

					if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
					{
						foreach (string progetto in lista_progetti)
						{
							if (progetto == INTEGRAZIONE_SOGEI || progetto == INTEGRAZIONE_SOGEI_INPS || progetto == INTEGRAZIONE_SOGEI_MEF) continue;

							string value = sylenor.GetInfoProgettoWrap(progetto, "invio_al_mef_da_progetto");
							if (value.ToLower() == "true")
								return false;
						}

						return true;
					}
					else
					{
						logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MEF su indicazione recuparata da progetto");

						// I progetti che non permettono l'invio al MEF/SOGEI del certificato sono: SOLE, SISS, SISTEMIERRE
						if (lista_progetti.Contains(INTEGRAZIONE_SOLE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SISS))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SIST))
							return false;
                        else if (lista_progetti.Contains(INTEGRAZIONE_MEDIR))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_TOSCANA))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_DOGE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA15))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA16))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_AMPERE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_UMBRIA))
							return false;
						else
							return true;
					}
                }
                return false;
            }
        }
        
        /// <summary>
        /// Same decision as IsSendToMefAvailable, plus a region test placed after the
        /// INTEGRAZIONE_SOLE license check.
        /// </summary>
        public bool IsSendToMefRiepilogoAvailable
        {
			get
			{
				if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
				{
					using (LoginManager lm = new LoginManager(sylenor))
					{
						if (lm.ControlloLicenza(Globals.User.CodiceFiscale, INTEGRAZIONE_SOLE) == true)
							return false;
					}

					// Region code "020" hides the feature before any project or version lookup,
					// but only after ControlloLicenza has already been called.
					if ("020".Equals(Globals.User.CodiceRegione))
						return false;

					List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

					if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
					{
						foreach (string progetto in lista_progetti)
						{
							if (progetto == INTEGRAZIONE_SOGEI || progetto == INTEGRAZIONE_SOGEI_INPS || progetto == INTEGRAZIONE_SOGEI_MEF) continue;

							string value = sylenor.GetInfoProgettoWrap(progetto, "invio_al_mef_da_progetto");
							if (value.ToLower() == "true")
								return false;
						}

						return true;
					}
					else
					{
						logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MEF su indicazione recuparata da progetto");

						// I progetti che non permettono l'invio al MEF/SOGEI del certificato sono: SOLE, SISS, SISTEMIERRE
						if (lista_progetti.Contains(INTEGRAZIONE_SOLE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SISS))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SIST))
							return false;
                        else if (lista_progetti.Contains(INTEGRAZIONE_MEDIR))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_TOSCANA))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_DOGE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA15))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA16))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_AMPERE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_UMBRIA))
							return false;
						else
							return true;
					}
				}

                return false;
            }
        }

        /// <summary>
        /// Uses the same license and INTEGRAZIONE_SOLE gates as the MEF checks. From version 693
        /// on, a project blocks the feature only when abilita_recupero_esenzioni_da_acn is "false"
        /// and its tipo_di_trasmissione is not "false". Example: values false and true return
        /// false; false and false skip the project; any other first value also skips it.
        /// </summary>
        public bool IsEsentiRedditoAvailable
        {
			get
			{
				// This first test only logs whether the license gate passes; the identical test
				// below is the one that decides.
				if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
					logger.Debug("CONTINUO");
				else
					logger.Debug("ESCO");

				if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
				{
					using (LoginManager lm = new LoginManager(sylenor))
					{
						if (lm.ControlloLicenza(Globals.User.CodiceFiscale, INTEGRAZIONE_SOLE) == true)
							return false;
					}

					List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

					// The project count and each project name are logged before any filtering, so
					// the log shows SOGEI entries too.
					logger.Debug("PROGETTI COUNT : " + lista_progetti.Count);

					foreach (string progetto1 in lista_progetti)
						logger.Debug("PROGETTO: " + progetto1);

					if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
					{
						foreach (string progetto in lista_progetti)
						{
							if (progetto == INTEGRAZIONE_SOGEI || progetto == INTEGRAZIONE_SOGEI_INPS || progetto == INTEGRAZIONE_SOGEI_MEF) continue;

							logger.Debug("CONTROLLO PER PROGETTO: " + progetto);

							string value = sylenor.GetInfoProgettoWrap(progetto, "abilita_recupero_esenzioni_da_acn");

                            // Values are compared after ToLower, so "False" and "FALSE" match as
                            // well.
                            if (value.ToLower() == "false")
							{
                                string value1 = sylenor.GetInfoProgettoWrap(progetto, "tipo_di_trasmissione");
                                if (value1.ToLower() == "false")
                                    continue;

								logger.Debug("NON ABILITATA");

								return false;
							}
						}

						return true;
					}
					else
					{
						// Unlike the MEF checks, toscana and webred2 return true here. Because the
						// chain stops at the first match, a list holding integrazione_toscana and
						// integrazione_doge returns true, while one holding integrazione_doge and
						// integrazione_sole returns false.
						logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MEF su indicazione recuparata da progetto");

						if (lista_progetti.Contains(INTEGRAZIONE_SOLE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SISS))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_SIST))
							return false;
                        else if (lista_progetti.Contains(INTEGRAZIONE_MEDIR))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_TOSCANA))
							return true;
						else if (lista_progetti.Contains(INTEGRAZIONE_DOGE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA15))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA16))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_AMPERE))
							return false;
						else if (lista_progetti.Contains(INTEGRAZIONE_UMBRIA))
							return true;
						else
							return true;

					}
				}

                return false;
            }
        }
        
        /// <summary>
        /// Requires region code "050" even in embedded mode. It then runs the INTEGRAZIONE_SOLE
        /// license test and a fixed name chain, with no version branch.
        /// </summary>
        public bool IsFlussi59BisAvailable
        {
            get
            {
                if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
                {
                    if (!"050".Equals(Globals.User.CodiceRegione))
                        return false;

					using (LoginManager lm = new LoginManager(sylenor))
					{
						if (lm.ControlloLicenza(Globals.User.CodiceFiscale, INTEGRAZIONE_SOLE) == true)
							return false;
					}

					List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

					// The first match wins. For example, a list holding integrazione_toscana and
					// integrazione_apss returns true, while integrazione_apss alone returns false;
					// integrazione_webred2 is not checked, so on its own it falls through to true.
					if (lista_progetti.Contains(INTEGRAZIONE_SOLE))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_SISS))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_SIST))
						return false;
                    else if (lista_progetti.Contains(INTEGRAZIONE_MEDIR))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_TOSCANA))
						return true;
					else if (lista_progetti.Contains(INTEGRAZIONE_DOGE))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA15))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_PADOVA16))
						return false;
					else if (lista_progetti.Contains(INTEGRAZIONE_AMPERE))
						return false;
					else
						return true;
				}

                return false;
            }
        }
        #endregion
        
        /// <summary>
        /// Hidden for every user, whatever their license or mode.
        /// </summary>
        public bool IsCertificatoInailAvailable
        {
            get
            {
                return false;
            }
        }
        
        #region Funzioni abilitate o no
        /// <summary>
        /// A looser gate than IsCertMalAvailable: Globals.User.PuoEntrare alone is enough here.
        /// </summary>
        public bool IsCertMalEnabled
        {
            get
            {
                return Globals.User.HaLicenza || 
                       Globals.User.HaLicenza_solo_inps ||
                       _bIsEmbeddedInSylenor ||
                       Globals.User.PuoEntrare;
            }
        }

        public bool IsCertInvaliditaEnabled
        {
            get
            {
                return Globals.User.HaLicenza || 
                       Globals.User.HaLicenza_solo_inps ||
                       _bIsEmbeddedInSylenor||
                       Globals.User.PuoEntrare;
            }
        }

        /// <summary>
        /// Needs a license group, and then either the sogei_disabilita_inviomef patient option off
        /// or GenericUtils.isDematAttiva() true. Example: a licensed user with the option on is
        /// enabled only while isDematAttiva returns true. The option is read even when no license
        /// is held.
        /// </summary>
        public bool IsSendToMefEnabled
        {
            get
            {
                bool disab_inv_sogei = Utils.StrToYesNo(sylenor.GetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_disabilita_inviomef"), false);

                return (
                        (Globals.User.HaLicenza ||
                         Globals.User.HaLicenza_solo_mef ||
                        _bIsEmbeddedInSylenor) &&
                        (!disab_inv_sogei || GenericUtils.isDematAttiva())
                       );
            }
        }

        /// <summary>
        /// Same rule as IsSendToMefEnabled.
        /// </summary>
        public bool IsSendToMefRiepilogoEnabled
        {
            get
            {
                bool disab_inv_sogei = Utils.StrToYesNo(sylenor.GetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_disabilita_inviomef"), false);

                return (
                        (Globals.User.HaLicenza ||
                        Globals.User.HaLicenza_solo_mef ||
                        _bIsEmbeddedInSylenor) &&
                        (!disab_inv_sogei || GenericUtils.isDematAttiva())
                       );
            }
        }

        /// <summary>
        /// Needs only a license group; no option is read.
        /// </summary>
        public bool IsEsentiRedditoEnabled
        {
            get
            {
                return Globals.User.HaLicenza ||
                       Globals.User.HaLicenza_solo_mef ||
                       _bIsEmbeddedInSylenor;
            }
        }

        /// <summary>
        /// Unlike the send checks, the disable option here wins regardless of
        /// GenericUtils.isDematAttiva, and the sogei_stpbarcode option must also be on.
        /// </summary>
        public bool IsScanMefEnabled
        {
            get
            {
                if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_mef || _bIsEmbeddedInSylenor)
                {
                    bool stp = Utils.StrToYesNo(sylenor.GetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_stpbarcode"), false);
                    bool disab_inv_sogei = Utils.StrToYesNo(sylenor.GetOpzione(TipoOpzione.Paziente, "OPZIONI\\sogei_disabilita_inviomef"), false);

                    // Example: stpbarcode on with the disable option off gives true; any other
                    // combination gives false.
                    if (!stp || disab_inv_sogei)
                        return false;

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Nothing in this class restricts this feature except IsFlussi59BisAvailable.
        /// </summary>
        public bool IsFlussi59BisEnabled
        {
            get
            {
                return true;
            }
        }
        
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion IDisposable Members

        #region Operazioni con pazienti

        /// <summary>
        /// Err is left unchanged when the patient has a non-empty Id; otherwise it receives
        /// Patient.ErrorMessage and the method returns false.
        /// </summary>
        public bool CanOperateOnPazient(Paziente Patient, ref String Err)
        {
            if (!String.IsNullOrEmpty(Patient.Id))
                return true;

            Err = Patient.ErrorMessage;

            return false;
        }

        #endregion Operazioni con pazienti

        #region Operazioni connesse al certificato
        //inps
        public bool CanMakeIllnessCertificate(IPaziente Patient)
        {
            // Fewer than three sends so far (0, 1 or 2) lets an unlicensed user with PuoEntrare
            // still pass InternalPuoFareCert; at 3 that route is closed.
            bool PuoFareCert = Globals.User.ProgressivoInvioCertMalattia < 3;

            // Embedded mode skips the user-type, license and counter checks entirely.
            if (_bIsEmbeddedInSylenor)
                return true;

            return this.InternalPuoFareCert(Patient, PuoFareCert);
        }

        public bool CanMakeInvaliditaCertificate(IPaziente Patient)
        {
            // Same threshold as for the sickness counter, applied to the invalidity counter.
            bool PuoFareCert = Globals.User.ProgressivoInvioCertInvalidita < 3;

            if (_bIsEmbeddedInSylenor)
                return true;

            return this.InternalPuoFareCert(Patient, PuoFareCert);
        }

        /// <summary>
        /// Chooses by Globals.User.Tipo. A Titolare passes with their own license flags, or else
        /// when ControlloLicenza accepts the patient's CFTitolare for LICENSE_NAME. A Sostituto's
        /// own flags are not consulted: LICENSE_NAME, INTEGRAZIONE_SOLE and LICENSE_NAME_ONLY_INPS
        /// are tried on the patient's CFTitolare in turn. Both types fall back to true when
        /// PuoEntrare is set, no license flag is held and puoFareCert is true. Anonymous and any
        /// other Tipo return false.
        /// </summary>
        private bool InternalPuoFareCert(IPaziente Patient, bool puoFareCert)
        {
            bool rval = false;

            switch (Globals.User.Tipo)
            {
                case TipoUtente.Titolare:
                    logger.Debug("titolare");
                    if (Globals.User.HaLicenza || Globals.User.HaLicenza_solo_inps || _bIsEmbeddedInSylenor)
                    {
                        rval = true;
                    }
                    else
                    {
                        using (LoginManager lm = new LoginManager(sylenor))
                        {
                            rval = lm.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME);

                            // Example: PuoEntrare set, no license flags and a counter of 2 give
                            // true even when the patient's holder has no license; at a counter of
                            // 3 the result stays false.
                            if (!rval && Globals.User.PuoEntrare && !Globals.User.HaLicenza && !Globals.User.HaLicenza_solo_inps && puoFareCert)
                            {
                                rval = true;
                            }
                        }
                    }

                    break;

                case TipoUtente.Sostituto:
                    logger.Debug("sostituto");

                    using (LoginManager lm1 = new LoginManager(sylenor))
                    {
                        logger.Debug("sostituto");
                        logger.Debug(Patient.CFTitolare);

                        rval = lm1.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME);

                        // Each later license is tried only if the earlier one failed, so the first
                        // success is kept.
                        if (!rval)
                            rval = lm1.ControlloLicenza(Patient.CFTitolare, INTEGRAZIONE_SOLE);

                        if (!rval)
                            rval = lm1.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME_ONLY_INPS);

                        if (!rval && Globals.User.PuoEntrare && !Globals.User.HaLicenza && !Globals.User.HaLicenza_solo_inps && puoFareCert)
                        {
                            rval = true;
                        }
                    }

                    break;

                case TipoUtente.Anonymous:
                    rval = false;
                    break;
            }

            return rval;
        }		

        /// <summary>
        /// Fully licensed users are not counted. Everyone else, including INPS-only holders and
        /// embedded mode, has the in-memory counter raised before the new value is stored through
        /// LoginManager.
        /// </summary>
        public void IncrementIllnessCertificate()
        {
            if (Globals.User.HaLicenza)
                return;

            Globals.User.ProgressivoInvioCertMalattia += 1;

            using (LoginManager lm = new LoginManager(sylenor))
            {
                lm.UpdateIllnessCertificateCount(Globals.User.ProgressivoInvioCertMalattia);
            }
        }

        /// <summary>
        /// Same pattern as IncrementIllnessCertificate, applied to the invalidity counter.
        /// </summary>
        public void IncrementInvaliditaCertificate()
        {
            if (Globals.User.HaLicenza)
                return;

            Globals.User.ProgressivoInvioCertInvalidita += 1;

            using (LoginManager lm = new LoginManager(sylenor))
            {
                lm.UpdateIllnessCertificateCount(Globals.User.ProgressivoInvioCertInvalidita);
            }
        }

        /// <summary>
        /// Fetches the project list on every read, with no license check, and looks for the
        /// integrazione_sardegna entry.
        /// </summary>
        public bool IsProgettoMedirActive
        {
            get
            {
                List<string> lista_progetti = sylenor.GetListaProgetti(Globals.User.CodiceFiscale);

                return lista_progetti.Contains(ProfileManager.INTEGRAZIONE_MEDIR);
            }

        }

        #endregion Operazioni connesse al certificato
    }
}
