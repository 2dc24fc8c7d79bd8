/*
 * Holds values grouped under PazienteInformazioni and MedicoInformazioni, plus root-level fields,
 * and turns them into an XML string. Each property maps to an element through XmlSerializer
 * attributes, and a name written as "Group/Child" is meant to end up as a Child element nested
 * inside a Group element. Serialize first lets XmlSerializer write a flat document. It then
 * reparses that document with LINQ to XML and moves every slash-named element into its group,
 * creating the group where its first member stood. Properties are plain fields with no validation,
 * so whatever is set is what gets written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Beans;

namespace Beans
{
    /// <summary>
    /// XmlSerializer needs a parameterless constructor, which this class gets implicitly. Adding a
    /// constructor with parameters would need an explicit parameterless one as well to keep
    /// Serialize working.
    /// </summary>
    public class InvaliditaCertificateData
    {

        /// <summary>
        /// The three lists start empty instead of null, so code can add to them at once. Their
        /// setters replace the whole list.
        /// </summary>
        private List<string> codiciicd9 = new List<string>();
        private List<string> descrizioneicd9 = new List<string>();
        private string pazientecognome;
        private string pazientenome;
        private string pazientecodicefiscale;
        private Sesso? pazientesesso;
        private DateTime? pazientedatanascita;
        private string pazienteluogonascita;
        private string pazienteprovincianascita;
        private string pazientetesserasanitaria;
        private string pazientecodicecatastalecomunenascita;
        private string medicocodiceregione;
        private string medicocognome;
        private string mediconome;
        private string medicocodicefiscale;
        private string medicoiscrizionealbonumero;
        private string medicoiscrizionealboprovincia;
        private string pazienteaslappartenenza;
        private string diagnosi;
        private List<TipoDomanda> tipidomanda = new List<TipoDomanda>();
        private DateTime? dataacquisizione;
        private string luogo;
        private Specializzazione medicospecializzazione;
        /// <summary>
        /// intrasportabilita and isIntrasportabilita are separate fields written to different
        /// elements: one inside PazienteInformazioni and one directly under the root. Setting one
        /// does not change the other.
        /// </summary>
        private bool intrasportabilita;
        private string nondeambulante;
        private string assistenza;
        private bool neoplastica;
        private bool gravita;
        private string anamnesi;
        private string obiettivita;
        private string terapia;
        private string altro;
        private bool isIntrasportabilita;
        private bool isGiustificativo;
        private string tipoCertificato;
        private bool isArt41;
        private bool isPatologiaPsichiatrica;
        private bool isPatologiaANFFAS;
        private string codicePatologiaPsichiatrica;


        //PazienteInformazioni
        [XmlElement("PazienteInformazioni/PazienteCognome")]
        public string PazienteCognome
        {
            // Serialize moves every element named under PazienteInformazioni into a single
            // PazienteInformazioni element, in the order the serializer writes them.
            get { return pazientecognome; }
            set { pazientecognome = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteNome")]
        public string PazienteNome
        {
            get { return pazientenome; }
            set { pazientenome = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteCodicefiscale")]
        public string PazienteCodicefiscale
        {
            get { return pazientecodicefiscale; }
            set { pazientecodicefiscale = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteSesso")]
        public Sesso? PazienteSesso
        {
            get { return pazientesesso; }
            set { pazientesesso = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteDatanascita")]
        public DateTime? PazienteDatanascita
        {
            get { return pazientedatanascita; }
            set { pazientedatanascita = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteLuogonascita")]
        public string PazienteLuogonascita
        {
            get { return pazienteluogonascita; }
            set { pazienteluogonascita = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteProvincianascita")]
        public string PazienteProvincianascita
        {
            get { return pazienteprovincianascita; }
            set { pazienteprovincianascita = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteTesserasanitaria")]
        public string PazienteTesserasanitaria
        {
            get { return pazientetesserasanitaria; }
            set { pazientetesserasanitaria = value; }
        }

        [XmlElement("PazienteInformazioni/PazienteCodicecatastalecomunenascita")]
        public string PazienteCodiceCatastaleComuneNascita
        {
            get { return pazientecodicecatastalecomunenascita; }
            set { pazientecodicecatastalecomunenascita = value; }
        }



        //MedicoInformazioni
        [XmlElement("MedicoInformazioni/MedicoCodiceregione")]
        public string MedicoCodiceRegione
        {
            // The Medico elements form a second group, MedicoInformazioni, created where the first
            // of them appears in the flat output.
            get { return medicocodiceregione; }
            set { medicocodiceregione = value; }
        }

        [XmlElement("MedicoInformazioni/MedicoCognome")]
        public string MedicoCognome
        {
            get { return medicocognome; }
            set { medicocognome = value; }
        }

        [XmlElement("MedicoInformazioni/MedicoNome")]
        public string MedicoNome
        {
            get { return mediconome; }
            set { mediconome = value; }
        }

        [XmlElement("MedicoInformazioni/MedicoCodicefiscale")]
        public string MedicoCodicefiscale
        {
            get { return medicocodicefiscale; }
            set { medicocodicefiscale = value; }
        }


        [XmlElement("MedicoInformazioni/MedicoIscrizionealbonumero")]
        public string MedicoIscrizionealbonumero
        {
            get { return medicoiscrizionealbonumero; }
            set { medicoiscrizionealbonumero = value; }
        }

        [XmlElement("MedicoInformazioni/MedicoIscrizionealboprovincia")]
        public string MedicoIscrizionealboprovincia
        {
            get { return medicoiscrizionealboprovincia; }
            set { medicoiscrizionealboprovincia = value; }
        }


        /// <summary>
        /// Although declared among the doctor properties, this element names PazienteInformazioni.
        /// Serialize therefore appends it to the patient group created earlier instead of starting
        /// a new group.
        /// </summary>
        [XmlElement("PazienteInformazioni/PazienteAslappartenenza")]
        public string PazienteAslappartenenza
        {
            get { return pazienteaslappartenenza; }
            set { pazienteaslappartenenza = value; }
        }


        /// <summary>
        /// Names without a slash, such as this one, stay directly under the root where the
        /// serializer puts them.
        /// </summary>
        [XmlElement("Diagnosi")]
        public string Diagnosi
        {
            get { return diagnosi; }
            set { diagnosi = value; }
        }

        [XmlElement("DataAcquisizione")]
        public DateTime? DataAcquisizione
        {
            get { return dataacquisizione; }
            set { dataacquisizione = value; }
        }
        [XmlElement("Luogo")]
        public string Luogo
        {
            get { return luogo; }
            set { luogo = value; }
        }

        [XmlElement("MedicoInformazioni/MedicoSpecializzazione")]
        public Specializzazione MedicoSpecializzazione
        {
            get { return medicospecializzazione; }
            set { medicospecializzazione = value; }
        }

        [XmlElement("PazienteInformazioni/Intrasportabilita")]
        public bool Intrasportabilita
        {
            get { return intrasportabilita; }
            set { intrasportabilita = value; }
        }

        [XmlElement("PazienteInformazioni/NonDeambulante")]
        public string NonDeambulante
        {
            get { return nondeambulante; }
            set { nondeambulante = value; }
        }

        [XmlElement("PazienteInformazioni/IsPatologiaPsichiatrica")]
        public bool IsPatologiaPsichiatrica
        {
            get { return isPatologiaPsichiatrica; }
            set { isPatologiaPsichiatrica = value; }
        }

        [XmlElement("PazienteInformazioni/IsPatologiaANFFAS")]
        public bool IsPatologiaANFFAS
        {
            get { return isPatologiaANFFAS; }
            set { isPatologiaANFFAS = value; }
        }

        [XmlElement("PazienteInformazioni/CodicePatologiaPsichiatrica")]
        public string CodicePatologiaPsichiatrica
        {
            get { return codicePatologiaPsichiatrica; }
            set { codicePatologiaPsichiatrica = value; }
        }


        [XmlElement("PazienteInformazioni/Assistenza")]
        public string Assistenza
        {
            get { return assistenza; }
            set { assistenza = value; }
        }

        [XmlElement("PazienteInformazioni/Neoplastica")]
        public bool Neoplastica
        {
            get { return neoplastica; }
            set { neoplastica = value; }
        }

        [XmlElement("PazienteInformazioni/Gravita")]
        public bool Gravita
        {
            get { return gravita; }
            set { gravita = value; }
        }


        /// <summary>
        /// The list is written as a CodiciICD9 wrapper holding one CodiceICD9 element per entry, in
        /// list order. Because the wrapper has no slash, it stays at the root.
        /// </summary>
        [XmlArray("CodiciICD9"), XmlArrayItem("CodiceICD9")]
        public List<string> CodiciICD9
        {
            get { return codiciicd9; }
            set { codiciicd9 = value; }
        }

        /// <summary>
        /// The wrapper and its items share the name DescrizioneICD9, so each description sits in a
        /// DescrizioneICD9 element nested inside another element of the same name.
        /// </summary>
        [XmlArray("DescrizioneICD9"), XmlArrayItem("DescrizioneICD9")]
        public List<string> DescrizioneICD9
        {
            get { return descrizioneicd9; }
            set { descrizioneicd9 = value; }
        }

        [XmlArray("TipiDomanda"), XmlArrayItem("TipoDomanda")]
        public List<TipoDomanda> TipiDomanda
        {
            get { return tipidomanda; }
            set { tipidomanda = value; }
        }

        [XmlElement("Anamnesi")]
        public string Anamnesi
        {
            get { return anamnesi; }
            set { anamnesi = value; }
        }
        [XmlElement("Obiettivita")]
        public string Obiettivita
        {
            get { return obiettivita; }
            set { obiettivita = value; }
        }
        [XmlElement("Terapia")]
        public string Terapia
        {
            get { return terapia; }
            set { terapia = value; }
        }

        [XmlElement("Altro")]
        public string Altro
        {
            get { return altro; }
            set { altro = value; }
        }

        [XmlElement("IsIntrasportabilita")]
        public bool IsIntrasportabilita
        {
            get { return isIntrasportabilita; }
            set { isIntrasportabilita = value; }
        }

        [XmlElement("IsGiustificativo")]
        public bool IsGiustificativo
        {
            get { return isGiustificativo; }
            set { isGiustificativo = value; }
        }

        [XmlElement("TipoCertificato")]
        public string TipoCertificato
        {
            get { return tipoCertificato; }
            set { tipoCertificato = value; }
        }

        [XmlElement("IsArt41")]
        public bool IsArt41
        {
            get { return isArt41; }
            set { isArt41 = value; }
        }

        /// <summary>
        /// Returns the XML text with the slash-named elements nested into their groups. It reads
        /// the object's current state and does not change it.
        /// </summary>
        public string Serialize()
        {
            // Using the runtime type means an instance of a derived class is written with that
            // class's root name and members.
            XmlSerializer ser = new XmlSerializer(this.GetType());
            using (StringWriter sw = new StringWriter())
            {
                ser.Serialize(sw, this);
                // The serializer writes a name such as "PazienteInformazioni/PazienteCognome" as one
                // element with the slash escaped: each such element goes into its group element.
                XDocument doc = XDocument.Parse(sw.ToString());
                // ToList takes a snapshot of the root's children before the loop, because the loop
                // removes elements and inserts groups. Iterating the live sequence while changing
                // it could skip or revisit elements. Only direct children of the root are visited,
                // so elements already moved into a group are not seen again.
                foreach (XElement element in doc.Root.Elements().ToList())
                {
                    // DecodeName restores the slash that the serializer escaped, so
                    // "PazienteInformazioni/PazienteNome" splits into the group name and the child
                    // name. Only the first two parts are used.
                    string[] path = XmlConvert.DecodeName(element.Name.LocalName).Split('/');
                    // Root-level names such as Diagnosi or TipiDomanda give a single part and are
                    // left where they are.
                    if (path.Length < 2) continue;
                    XElement group = doc.Root.Element(path[0]);
                    // A group element is created the first time one of its members is seen and is
                    // placed just before that member, so the group takes its position. Later
                    // members find the group through Element and reuse it.
                    if (group == null) element.AddBeforeSelf(group = new XElement(path[0]));
                    element.Remove();
                    // The new element keeps the old element's attributes and child nodes, so text
                    // values and any serializer attributes survive while only the name changes to
                    // the child part.
                    group.Add(new XElement(path[1], element.Attributes(), element.Nodes()));
                }
                // XDocument.ToString leaves out the XML declaration, so it is prepended by hand.
                // With a StringWriter, that declaration states UTF-16 as the encoding.
                return doc.Declaration + Environment.NewLine + doc.ToString();
            }
        }
    }
}
