/*
 * Turns an XML reply into a list of patient objects in two phases. ToPazienteMW first decodes
 * every PAZIENTE node with DecodePaziente and keys the results by their io_id_paziente attribute.
 * It then walks each list section (exemptions, problems, tests, drug prescriptions, blood pressure
 * readings, drug intolerances, certificates, vaccines, incentive services), decodes each node with
 * its own Decode method and appends the record to the patient with the same id. Each record
 * decoder reports that id through an out parameter and returns null when it is empty. Dates
 * everywhere are parsed with the fixed yyyy-MM-dd pattern and the shared Italian culture field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace Beans
{
	/// <summary>
	/// Implementa la decodifica delle risposte XML-RPC di MW
	/// </summary>
	public static class MWConvert
	{
		#region MW_FORMAT_TEMPLATE constants
		/// <summary>
		///  Il formato delle date nelle risposte xmlrpc di MW
		/// </summary>
		private const string MW_FORMAT_TEMPLATE = "yyyy-MM-dd";
		#endregion
		
		/// <summary>
		/// Implementa la decodifica delle risposte del metodo cartella_completa_query
		/// </summary>
		/// <param name="xml">La stringa xml da decodificare</param>
		/// <returns>I pazienti decodificati o null se non viene trovato nessun paziente</returns>
		public static List<PazienteMW> ToPazienteMW(string xml)
		{
			// Niente hashtable.
			Dictionary<string,PazienteMW> pazienti = new Dictionary<string, PazienteMW>();
			// Apro il documento e prendo il nodo di ogni paziente
			// nella struttura, creo la mappa di pazienti (usando
			// come key il loro id)
			XmlDocument doc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external resources such as DTDs or entities
			// referenced by the reply.
			doc.XmlResolver = null;
			// Malformed XML makes LoadXml throw XmlException, which is not caught here, so the
			// caller receives the exception instead of null.
			doc.LoadXml(xml);

			// The leading // matches Cartella_Completa at any depth, so the root may be wrapped in
			// other elements. Patients must be decoded before every section below, because those
			// sections only attach records to patients already in the map.
			XmlNodeList nodi = doc.SelectNodes("//Cartella_Completa/Elenco_pazienti/PAZIENTE");
			if(nodi==null) {
				return null;
			}
			else if( nodi.Count==0 )
			{
				return null;
			}
			// Decodifico pazienti
			string pazid;
			foreach( XmlNode nodo in nodi)
			{
				// Prendo il nostro id e lo uso nella mappa
				pazid = null;
				// pazid is filled from the io_id_paziente attribute before anything else is
				// decoded. DecodePaziente never returns null and does not check the id itself, so
				// the empty-id test below is what discards patients without an id.
				PazienteMW paziente = DecodePaziente(nodo,out pazid);
				if(paziente==null) {
					continue;
				}
				if( String.IsNullOrEmpty(pazid)) {
					continue;
				}
				// Add throws ArgumentException when two PAZIENTE nodes carry the same id, which
				// aborts the whole conversion rather than keeping either patient.
				pazienti.Add(pazid,paziente);
			}
			// Se non ci sono pazienti, non c'e' molto da decodificare
			if(pazienti.Count==0) {
				// Reached when every PAZIENTE node had an empty id; in that case none of the
				// sections is read.
				return null;
			}
			// Decodifico le esenzioni
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_esenzioni/ESENZIONE");
			// Every section below follows one pattern: decode, skip records with an empty id, then
			// append to the matching patient, creating its list on the first record. Records whose
			// id matches no decoded patient are dropped without error; for example, a record with
			// io_id_paziente 7 when only patients 3 and 5 were decoded is ignored.
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Esenzione esenzione = DecodeEsenzione(nodo,out pazid);
					// Salto le esenzioni senza id paziente o senza codice
					if(String.IsNullOrEmpty(pazid) || esenzione==null) {
						continue;
					}
					// Several exemptions for the same patient append to the same list, so they
					// keep their order in the document.
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Esenzioni==null) paziente.Esenzioni = new List<Esenzione>();
						paziente.Esenzioni.Add(esenzione);
					}
				}
			}
			// The record is not tested for null here because DecodeProblema returns null only when
			// the id is empty, and that case is already skipped by the check below.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_problemi/PROBLEMA");				
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Problema problema = DecodeProblema(nodo,out pazid);
					// Salto i problemi senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Problemi==null) paziente.Problemi = new List<Problema>();
						paziente.Problemi.Add(problema);
					}
				}
			}
			// DecodeAccertamento parses two dates, so a malformed data_richiesta or
			// data_esecuzione throws FormatException here and ends the whole conversion, losing
			// the patients already built.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Accertamento accertamento = DecodeAccertamento(nodo,out pazid);
					// Salto gli accertamenti senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Accertamenti==null) paziente.Accertamenti = new List<Accertamento>();
						paziente.Accertamenti.Add(accertamento);
					}
				}
			}
			// Besides date errors, a non-numeric quantita makes DecodeTerapia throw through
			// Convert.ToInt32, which also ends the conversion.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Terapia terapia = DecodeTerapia(nodo,out pazid);
					// Salto le terapie senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Terapie==null) paziente.Terapie = new List<Terapia>();
						paziente.Terapie.Add(terapia);
					}
				}
			}
			
			// Pressure readings keep their values as text, so only data_esecuzione can make this
			// section fail.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_misure_pressione/PRESSIONE");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					MisurePressione pressione = DecodePressione(nodo,out pazid);
					// Salto le misure senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Pressioni==null) paziente.Pressioni = new List<MisurePressione>();
						paziente.Pressioni.Add(pressione);
					}
				}
			}
			// Drug intolerances land in the Allergie list as Allergia objects whose Tipo the
			// decoder fixes to INTOLLERANZA.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_intolleranze_da_farmaco/INTOLLERANZA_DA_FARMACO");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Allergia allergia = DecodeIntolleranza(nodo,out pazid);
					// Salto le intolleranze senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Allergie==null) paziente.Allergie = new List<Allergia>();
						paziente.Allergie.Add(allergia);
					}
				}
			}
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_certificati/CERTIFICATO");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Certificato certificato = DecodeCertificato(nodo,out pazid);
					// Salto i certificati senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Certificati==null) paziente.Certificati = new List<Certificato>();
						paziente.Certificati.Add(certificato);
					}
				}
			}
			// DecodeVaccino reads the attributes of CODICE_VACCINO directly, so that element, when
			// present, must carry both tipo_codice and codice.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_vaccini/VACCINO");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					Vaccino vaccino = DecodeVaccino(nodo,out pazid);
					// Salto i vaccini senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.Vaccini==null) paziente.Vaccini = new List<Vaccino>();
						paziente.Vaccini.Add(vaccino);
					}
				}
			}
			
			// Incentive services are merged last; after this loop every section has been attached.
			nodi = doc.SelectNodes("//Cartella_Completa/Elenco_prestazioni_incentivanti/PRESTAZIONE_INCENTIVANTE");
			if(nodi!=null)
			{
				foreach( XmlNode  nodo  in nodi)
				{
					pazid = null;
					PPIP accertamento = DecodePpip(nodo,out pazid);
					// Salto le prestazioni senza id paziente
					if(String.IsNullOrEmpty(pazid)) {
						continue;
					}
					if(pazienti.ContainsKey(pazid)) {
						PazienteMW paziente = pazienti[pazid];
						if(paziente.PrestazioniIncentivanti==null) paziente.PrestazioniIncentivanti = new List<PPIP>();
						paziente.PrestazioniIncentivanti.Add(accertamento);
					}
				}
			}

			// The patients are copied out of the map into a new list. Section lists are created
			// only when a first record arrives, so a patient with no records in a section keeps
			// that list as DecodePaziente left it.
			return new List<PazienteMW>(pazienti.Values);
		}
		/// <summary>
		/// Reads a PRESTAZIONE_INCENTIVANTE node. The io_id_paziente attribute must exist, since
		/// its Value is read directly, and an empty value returns null before anything else is
		/// parsed. Classification depends on codice_mw_tipo_pip: R sets TipoDiagnosi whatever the
		/// code, while P sets Tipologia only for two exact codes compared as strings, leading zeros
		/// included.
		/// </summary>
		private static PPIP DecodePpip(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if( String.IsNullOrEmpty(pazid) ) return null;
			PPIP prestazione = new PPIP();
			string data;
			// ParseExact with yyyy-MM-dd accepts only that shape: 2010-03-05 gives 5 March 2010,
			// while 05/03/2010 throws FormatException. An absent or empty element leaves the date
			// at its default; every date below is handled the same way.
			if( nodo.SelectSingleNode("data_esecuzione") != null ) {
				data = nodo.SelectSingleNode("data_esecuzione").InnerText;
				if( !String.IsNullOrEmpty(data) )
					prestazione.DataEffettuazione = DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("codice_mw_pip")!=null)
				prestazione.Codice = nodo.SelectSingleNode("codice_mw_pip").InnerText;
			string tipo = null;
			if(nodo.SelectSingleNode("codice_mw_tipo_pip")!=null)
				tipo = nodo.SelectSingleNode("codice_mw_tipo_pip").InnerText;
			if(nodo.SelectSingleNode("nome_prestazione")!=null)
				prestazione.Descrizione = nodo.SelectSingleNode("nome_prestazione").InnerText;
			// Codice must be read before this point because the P branch compares it. For example,
			// tipo P with codice 0000023 gives Tipologia.Adp, while tipo P with 23 matches neither
			// string and leaves Tipologia unchanged.
			if("R".Equals(tipo)) {
				prestazione.TipoDiagnosi = TipoDiagnosi.DiagnosiAccertata;
			}
			if("P".Equals(tipo)) {
				if("0000024".Equals(prestazione.Codice)) prestazione.Tipologia = Tipologia.Adi;
				if("0000023".Equals(prestazione.Codice)) prestazione.Tipologia = Tipologia.Adp;
			}
			return prestazione;
		}
		
		/// <summary>
		/// Reads a VACCINO node: execution and expiry dates, the coded identifier from the
		/// attributes of CODICE_VACCINO, the name and a short note.
		/// </summary>
		private static Vaccino DecodeVaccino(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if( String.IsNullOrEmpty(pazid) ) {
				return null;
			}
			Vaccino vaccino = new Vaccino();
			string data;
			if( nodo.SelectSingleNode("data_esecuzione") != null ) {
				data = nodo.SelectSingleNode("data_esecuzione").InnerText;
				if( !String.IsNullOrEmpty(data) )
					vaccino.DataEsecuzione = DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
				
			if(nodo.SelectSingleNode("CODICE_VACCINO")!=null) {
				// Both attributes are read with .Value and no check, so a CODICE_VACCINO lacking
				// either one throws instead of leaving the field empty.
				vaccino.CodiceCodifa = nodo.SelectSingleNode("CODICE_VACCINO").Attributes["tipo_codice"].Value;
				vaccino.CodiceVaccino = nodo.SelectSingleNode("CODICE_VACCINO").Attributes["codice"].Value;
			}
			if(nodo.SelectSingleNode("nome_vaccino")!=null) 
				vaccino.Nome = nodo.SelectSingleNode("nome_vaccino").InnerText;
			if(nodo.SelectSingleNode("breve_nota_vaccino")!=null)
				vaccino.Note= nodo.SelectSingleNode("breve_nota_vaccino").InnerText;
			if(nodo.SelectSingleNode("data_scadenza")!=null) {
				data = nodo.SelectSingleNode("data_scadenza").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					vaccino.DataScadenza = DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
				
			return vaccino;
		}
		/// <summary>
		/// Reads a CERTIFICATO node into a registration date, a name and free text, with the same
		/// id rule as the other record decoders.
		/// </summary>
		private static Certificato DecodeCertificato(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			Certificato certificato = new Certificato();
			if(nodo.SelectSingleNode("data_registrazione")!=null)
			{
				string  data = nodo.SelectSingleNode("data_registrazione").InnerText;
				if( !String.IsNullOrEmpty(data) )
					certificato.DataRegistrazione = 
						DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
					
			}
			if(nodo.SelectSingleNode("nome_certificato")!=null) 
				certificato.Nome = nodo.SelectSingleNode("nome_certificato").InnerText;
			if(nodo.SelectSingleNode("testo_certificato")!=null) 
				certificato.Testo = nodo.SelectSingleNode("testo_certificato").InnerText;
			return certificato;
		}
		/// <summary>
		/// Reads an INTOLLERANZA_DA_FARMACO node. Tipo is set before any parsing, so it holds even
		/// when the node has no child elements.
		/// </summary>
		private static Allergia DecodeIntolleranza(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			Allergia allergia = new Allergia();
			allergia.Tipo = TipoAllergia.INTOLLERANZA;
			if(nodo.SelectSingleNode("data_registrazione") != null ) {
				string  data = nodo.SelectSingleNode("data_registrazione").InnerText;
				if( !String.IsNullOrEmpty(data) )
					allergia.DataRegistrazione = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			// The ATC code goes to Codice and the short note to Reazione.
			if(nodo.SelectSingleNode("codice_atc")!=null)
				allergia.Codice = nodo.SelectSingleNode("codice_atc").InnerText;
			if(nodo.SelectSingleNode("nome_intolleranza")!=null)
				allergia.Nome = nodo.SelectSingleNode("nome_intolleranza").InnerText;	
			if(nodo.SelectSingleNode("breve_nota_intolleranza")!=null)
				allergia.Reazione = nodo.SelectSingleNode("breve_nota_intolleranza").InnerText;		
			return allergia;
		}
		
		/// <summary>
		/// Reads a PRESSIONE node. Minima, Massima and FrequenzaCardiaca are copied as raw text, so
		/// values such as 80 or 120 are neither checked nor converted.
		/// </summary>
		private static MisurePressione DecodePressione(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			MisurePressione misura = new MisurePressione();
			string data = null;
			if(nodo.SelectSingleNode("data_esecuzione")!=null) {
				 data = nodo.SelectSingleNode("data_esecuzione").InnerText;
				 if( !String.IsNullOrEmpty(data) ) 
					misura.DataEsecuzione = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("pressione_minima")!=null)
				misura.Minima = nodo.SelectSingleNode("pressione_minima").InnerText;
			if(nodo.SelectSingleNode("pressione_massima")!=null)
				misura.Massima= nodo.SelectSingleNode("pressione_massima").InnerText;	
			if(nodo.SelectSingleNode("frequenza_cardiaca")!=null)
				misura.FrequenzaCardiaca=nodo.SelectSingleNode("frequenza_cardiaca").InnerText;			
			if(nodo.SelectSingleNode("breve_nota_pressione")!=null)
				misura.Nota = nodo.SelectSingleNode("breve_nota_pressione").InnerText;			
			return misura;
		}
		
		
		/// <summary>
		/// Public, unlike the decoders above, and callable on a single PRESCRIZIONE_FARMACO node.
		/// nodo must be non-null and must carry io_id_paziente.
		/// </summary>
		public static Terapia DecodeTerapia(XmlNode nodo,out string pazid) 
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			Terapia teraipa = new Terapia();
			string data = null;
			if(nodo.SelectSingleNode("data_prescrizione")!=null) {
				data = nodo.SelectSingleNode("data_prescrizione").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					teraipa.DataPrecrizione= 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("nome_prescrizione")!=null)
				teraipa.Nome = nodo.SelectSingleNode("nome_prescrizione").InnerText;
			if(nodo.SelectSingleNode("codice_minsan")!=null)
				teraipa.CodiceMinsan = nodo.SelectSingleNode("codice_minsan").InnerText;		
			if(nodo.SelectSingleNode("codice_atc")!=null)
				teraipa.CodiceAtc = nodo.SelectSingleNode("codice_atc").InnerText;			
			if(nodo.SelectSingleNode("farmaco_fascia")!=null)
				teraipa.Fascia = nodo.SelectSingleNode("farmaco_fascia").InnerText;		
			if(nodo.SelectSingleNode("codice_mw_indotto")!=null)
				teraipa.CodiceMwIndotto = nodo.SelectSingleNode("codice_mw_indotto").InnerText;			
			// Convert.ToInt32 uses the current culture: 3 becomes 3, an empty element is skipped,
			// text such as 1,5 throws FormatException and a number beyond the int range throws
			// OverflowException.
			if(nodo.SelectSingleNode("quantita")!=null)
			{
				data = nodo.SelectSingleNode("quantita").InnerText;
				if(!String.IsNullOrEmpty(data))	
					teraipa.Quantita=Convert.ToInt32(data);
			}
			if(nodo.SelectSingleNode("posologia")!=null)
				teraipa.Posologia = nodo.SelectSingleNode("posologia").InnerText;	
			
			return teraipa;
		}
		/// <summary>
		/// Reads a PRESCRIZIONE_ACCERTAMENTO node. Request and execution dates are parsed
		/// independently, so either may stay at its default while the other is set.
		/// </summary>
		public static Accertamento DecodeAccertamento(XmlNode nodo, out string pazid)
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			Accertamento accertamento = new Accertamento();
			if(nodo.SelectSingleNode("io_nome_mittente_accertamento")!=null)
				accertamento.Nome = nodo.SelectSingleNode("io_nome_mittente_accertamento").InnerText;

			string data = null;
			if(nodo.SelectSingleNode("data_richiesta")!=null) {
				data = nodo.SelectSingleNode("data_richiesta").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					accertamento.DataRichiesta = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("data_esecuzione")!=null) {
				data = nodo.SelectSingleNode("data_esecuzione").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					accertamento.DataEsecuzione = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
				
			if(nodo.SelectSingleNode("risultato_valore_breve")!=null)
				accertamento.ValoreBreve = nodo.SelectSingleNode("risultato_valore_breve").InnerText;	
			if(nodo.SelectSingleNode("risultato_valori_normali")!=null)
				accertamento.Risultato = nodo.SelectSingleNode("risultato_valori_normali").InnerText;		
			return accertamento;
		}
		public static Esenzione DecodeEsenzione(XmlNode nodo, out string pazid)
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			Esenzione esenzione = new Esenzione();
			
			// Unlike the other decoders, this one returns null with pazid already set when the
			// code element is missing. The caller then skips it.
			if(nodo.SelectSingleNode("CODICE_ESENZIONE")==null) return null;
			// Codice and Sigla come from attributes of CODICE_ESENZIONE, so the element must carry
			// both codice and tipo_codice. When the element is missing, the Esenzione created
			// above is discarded by the early return.
			esenzione.Codice = nodo.SelectSingleNode("CODICE_ESENZIONE").Attributes["codice"].Value;
			esenzione.Sigla = nodo.SelectSingleNode("CODICE_ESENZIONE").Attributes["tipo_codice"].Value;
			string data = null;
			if(nodo.SelectSingleNode("data_rilascio")!=null) {
				data = nodo.SelectSingleNode("data_rilascio").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					esenzione.DataRilascio = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			// An empty data_scadenza leaves DataScadenza unset rather than failing; the data
			// variable is reused from the release date.
			if(nodo.SelectSingleNode("data_scadenza")!=null) {
				data = nodo.SelectSingleNode("data_scadenza").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					esenzione.DataScadenza = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("numero_esenzione")!=null)
				esenzione.Numero = nodo.SelectSingleNode("numero_esenzione").InnerText;	
			if(nodo.SelectSingleNode("nome_esenzione")!=null)
				esenzione.Nome = nodo.SelectSingleNode("nome_esenzione").InnerText;	
			if(nodo.SelectSingleNode("codice_icd9_cm")!=null)
				esenzione.Icd9 = nodo.SelectSingleNode("codice_icd9_cm").InnerText;				
			return esenzione;
		}
		/// <summary>
		/// Reads a PROBLEMA node: nome_problema into Descrizione, the ICD-9-CM code, the start date
		/// and certezza kept as raw text.
		/// </summary>
		public static Problema DecodeProblema(XmlNode nodo, out string pazid)
		{
			pazid = nodo.Attributes["io_id_paziente"].Value;
			if(String.IsNullOrEmpty(pazid)) {
				return null;
			}
			string data = null;
			Problema problema = new Problema();

			if(nodo.SelectSingleNode("nome_problema")!=null)
				problema.Descrizione = nodo.SelectSingleNode("nome_problema").InnerText;	
			if(nodo.SelectSingleNode("codice_icd9_cm")!=null)
				problema.Icd9 = nodo.SelectSingleNode("codice_icd9_cm").InnerText;				
			if(nodo.SelectSingleNode("data_inizio")!=null) {
				data = nodo.SelectSingleNode("data_inizio").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					problema.DataInizio = 
							DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("certezza")!=null)
				problema.Certezza = nodo.SelectSingleNode("certezza").InnerText;
			return problema;
		}
		/// <summary>
		/// Reads one PAZIENTE node. It does not check pazid and never returns null; the empty-id
		/// test happens in ToPazienteMW after the call. It reads the physician choice and
		/// revocation dates, the personal data under PERSONA, the ASL codes and the physician under
		/// MMG; an absent element leaves the matching property untouched.
		/// </summary>
		public static PazienteMW DecodePaziente(XmlNode nodo, out string pazid)
		{
			// The attribute must exist, as its Value is read with no check; its value is handed
			// back even when the rest of the node is empty.
			pazid = nodo.Attributes["io_id_paziente"].Value;
			PazienteMW paziente = new PazienteMW();
			string data = null;

			// I campi da decodificare
			if(nodo.SelectSingleNode("data_notifica")!=null)
			{
			}
			if(nodo.SelectSingleNode("assistito_ssn")!=null)
			{
			}
			if(nodo.SelectSingleNode("codice_sanitario")!=null)
			{
			}
			if(nodo.SelectSingleNode("privacy_data_consenso")!=null)
			{
			}
			if(nodo.SelectSingleNode("privacy_data_revoca")!=null)
			{
			}
			if(nodo.SelectSingleNode("mmg_data_scelta")!=null)
			{
				data = nodo.SelectSingleNode("mmg_data_scelta").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					paziente.MmgDataScelta = 
						DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
			if(nodo.SelectSingleNode("mmg_data_revoca")!=null)
			{
				data = nodo.SelectSingleNode("mmg_data_revoca").InnerText;
				if( !String.IsNullOrEmpty(data) ) 
					paziente.MmgDataRevoca = 
						DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
			}
				
			if(nodo.SelectSingleNode("mmg_motivo_revoca")!=null)
			{
			}
			if(nodo.SelectSingleNode("note_di_storia_clinica")!=null)
			{
			}
				
			// Prendo la persona dalla struttura risposta
			XmlNode persona = nodo.SelectSingleNode("PERSONA");
			if(persona!=null) 
			{
				// Prendiamo i dati dell'entità persona: nome, cognome, codice fiscale
				// sesso ecc. Sono sotto il nodo PERSONA
				if(persona.SelectSingleNode("cognome")!=null) paziente.Cognome = persona.SelectSingleNode("cognome").InnerText;
				if(persona.SelectSingleNode("nome_persona")!=null) paziente.Nome = persona.SelectSingleNode("nome_persona").InnerText;
				if(persona.SelectSingleNode("codice_fiscale")!=null) paziente.CodiceFiscale = persona.SelectSingleNode("codice_fiscale").InnerText;
				// Only an exact F or M sets Sesso; lower-case letters or any other value leave it
				// at its default.
				if(persona.SelectSingleNode("sesso")!=null) {
					data = persona.SelectSingleNode("sesso").InnerText;
					if("F".Equals(data))
						paziente.Sesso=Sesso.Femmina;
					if("M".Equals(data)) 
						paziente.Sesso=Sesso.Maschio;
				}				
				
								
				if(persona.SelectSingleNode("e-mail")!=null) 
					paziente.Email = persona.SelectSingleNode("e-mail").InnerText;
				if(persona.SelectSingleNode("ATTRIBUTI_PERSONA")!=null)
				{
				}
				// SelectSingleNode returns the first match, so only the first telephone number is
				// kept.
				if(persona.SelectSingleNode("TELEFONO")!=null) 
				{
					if(persona.SelectSingleNode("TELEFONO/numero_telefono")!=null) 
						paziente.Telefono = 
							persona.SelectSingleNode("TELEFONO/numero_telefono").InnerText;
				}
				if(persona.SelectSingleNode("NASCITA")!=null) 
				{
					if(persona.SelectSingleNode("NASCITA/data_evento")!=null) 
					{
						data = persona.SelectSingleNode("NASCITA/data_evento").InnerText;
						if( !String.IsNullOrEmpty(data) ) 
							paziente.DataNascita = 
								DateTime.ParseExact(data,MW_FORMAT_TEMPLATE,theCultureInfo);
					}
					// The birth place is kept as plain text, not as a Comune object.
					if(persona.SelectSingleNode("NASCITA/comune")!=null) 
						paziente.ComuneNascita = 
							persona.SelectSingleNode("NASCITA/comune").InnerText;
					
					if(persona.SelectSingleNode("NASCITA/sigla_provincia")!=null) 
						paziente.ProvinciaNascita = 
							persona.SelectSingleNode("NASCITA/sigla_provincia").InnerText;
				}
				
				
				// Cap is read before comune, so the copy into comune.Cap below sees the parsed
				// value; for example, cap 20100 ends up in both residenza.Cap and
				// residenza.Comune.Cap.
				if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO") != null) 
				{
					IIndirizzo residenza = new Indirizzo();
					if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/via_piazza")!=null) 
						residenza.Via = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/via_piazza").InnerText;
					if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/numero_civico")!=null) 
						residenza.Numero = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/numero_civico").InnerText;
					if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/cap")!=null) 
						residenza.Cap = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/cap").InnerText;
					// sigla_provincia and codice_comune_istat are read only inside this block. An
					// address without comune therefore leaves Provincia null even when
					// sigla_provincia is present, and keeps the empty Comune from the Indirizzo
					// constructor.
					if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/comune")!=null) 
					{
						IComune comune = new Comune();
						comune.Nome = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/comune").InnerText; 
						if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/sigla_provincia")!=null) 
						{
							comune.Provincia = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/sigla_provincia").InnerText;
							// The province is stored twice, on the Comune and on the address, as
							// the same string.
							residenza.Provincia = comune.Provincia;
						}
						if(persona.SelectSingleNode("RESIDENZA/INDIRIZZO/codice_comune_istat")!=null)
							comune.CodiceIstat = persona.SelectSingleNode("RESIDENZA/INDIRIZZO/codice_comune_istat").InnerText;								
						//Devo riportarci anche il cap
						comune.Cap = residenza.Cap;
						// Replaces the empty Comune created by the Indirizzo constructor.
						residenza.Comune = comune;
					}
					paziente.Residenza = residenza;
				}
				// Mirrors the residence block with DOMICILIO paths, so a change to one block needs
				// the same change in the other to keep both addresses decoded alike.
				if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO") != null) 
				{
					IIndirizzo domicilio = new Indirizzo();
					if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/via_piazza")!=null) 
						domicilio.Via = persona.SelectSingleNode("DOMICILIO/INDIRIZZO/via_piazza").InnerText;
					if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/numero_civico")!=null) 
						domicilio.Numero = persona.SelectSingleNode("DOMICILIO/INDIRIZZO/numero_civico").InnerText;
					if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/cap")!=null) 
						domicilio.Cap = persona.SelectSingleNode("DOMICILIO/INDIRIZZO/cap").InnerText;
					if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/comune")!=null) 
					{
						IComune comune = new Comune();
						comune.Nome = 
							persona.SelectSingleNode("DOMICILIO/INDIRIZZO/comune").InnerText; 
						if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/sigla_provincia")!=null) 
						{
							comune.Provincia = 
								persona.SelectSingleNode("DOMICILIO/INDIRIZZO/sigla_provincia").InnerText;
							domicilio.Provincia = comune.Provincia;
						}
						if(persona.SelectSingleNode("DOMICILIO/INDIRIZZO/codice_comune_istat")!=null)
							comune.CodiceIstat = persona.SelectSingleNode("DOMICILIO/INDIRIZZO/codice_comune_istat").InnerText;				
						//Devo riportarci anche il cap
						comune.Cap = domicilio.Cap;
						domicilio.Comune = comune;
					}
					paziente.Domicilio = domicilio;
				}
			}
			XmlNode decesso = nodo.SelectSingleNode("DECESSO");
			if(decesso!=null) 
			{
			}
			// Writes into paziente.Assistenza without creating it, so a new PazienteMW must
			// already hold a non-null Assistenza; otherwise assigning Codice throws
			// NullReferenceException.
			XmlNode struttura_asl = nodo.SelectSingleNode("ASL_DI_ASSISTENZA");
			if(struttura_asl!=null)
			{
				if(struttura_asl.SelectSingleNode("ASL/codice_asl")!=null)
					paziente.Assistenza.Codice = struttura_asl.SelectSingleNode("ASL/codice_asl").InnerText;
				if(struttura_asl.SelectSingleNode("ASL/sigla_provincia")!=null)
					paziente.Assistenza.Provincia = struttura_asl.SelectSingleNode("ASL/sigla_provincia").InnerText;
			}
			XmlNode identificativo = nodo.SelectSingleNode("IDENTIFICATIVO_PRIVATO");
			if(identificativo!=null)
			{
			}
			XmlNode persona_riferimento = nodo.SelectSingleNode("PERSONA_DI_RIFERIMENTO");
			if(persona_riferimento!=null)
			{
			}
			XmlNode attributi_paziente = nodo.SelectSingleNode("ATTRIBUTI_PAZIENTE");
			if(attributi_paziente!=null)
			{
			}
			// Paths such as PERSONA/cognome are relative to the MMG node, so they read the
			// physician's data and never the patient's own PERSONA. The result is a new User
			// assigned to Medico only when MMG exists.
			XmlNode medico = nodo.SelectSingleNode("MMG");
			if(medico!=null) 
			{
				User mmg = new User();
				if(medico.SelectSingleNode("codice_regionale_mmg")!=null) 
					mmg.CodiceRegionale = medico.SelectSingleNode("codice_regionale_mmg").InnerText;
				if(medico.SelectSingleNode("PERSONA/cognome")!=null) 
					mmg.Cognome = medico.SelectSingleNode("PERSONA/cognome").InnerText;
				if(medico.SelectSingleNode("PERSONA/nome_persona")!=null)
					mmg.Nome = medico.SelectSingleNode("PERSONA/nome_persona").InnerText;
				if(medico.SelectSingleNode("PERSONA/codice_fiscale")!=null)
					mmg.CodiceFiscale = medico.SelectSingleNode("PERSONA/codice_fiscale").InnerText;
				if(medico.SelectSingleNode("PERSONA/e-mail")!=null)
					mmg.Email = medico.SelectSingleNode("PERSONA/e-mail").InnerText;
				if(medico.SelectSingleNode("ASL_DI_CONVENZIONE")!=null)
				{
					if(medico.SelectSingleNode("ASL_DI_CONVENZIONE/codice_asl")!=null)
						mmg.CodiceAsl = medico.SelectSingleNode("ASL_DI_CONVENZIONE/codice_asl").InnerText;
					if(medico.SelectSingleNode("ASL_DI_CONVENZIONE/codice_regione")!=null)
						mmg.CodiceRegione = medico.SelectSingleNode("ASL_DI_CONVENZIONE/codice_regione").InnerText;
				}
				paziente.Medico = mmg;
			}
			return paziente;
		}
		
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// La localizzazione italiana usata per decodificare le date
		/// </summary>
		private static IFormatProvider theCultureInfo = new System.Globalization.CultureInfo("it-IT", true);
	}
	
}
