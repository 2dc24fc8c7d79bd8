/*
 * Extends Paziente with collections of records and a few single values, each exposed through a
 * get/set property over a private field. The lists start empty and EsamiDonna starts as a new
 * EsamiFemminili, while Medico, OrganiMancanti, FamigliaPaziente and IdEsterno start null. No
 * member adds behavior: setters replace the stored object without checks.
 */
using System.Collections.Generic;

namespace Beans
{
    public class PazienteMW : Paziente
    {
        /// <summary>
        /// Each instance gets its own lists, so callers can add items at once. A setter may still
        /// store null in their place.
        /// </summary>
        private List<Accertamento> _accertamenti = new List<Accertamento>();
        private List<Certificato> _certificati = new List<Certificato>();
        private List<Esenzione> _esenzioni = new List<Esenzione>();
        private List<Allergia> _allergie = new List<Allergia>();
        private List<Intolleranza> _intolleranze = new List<Intolleranza>();
        /// <summary>
        /// Set explicitly to null, the same as its default, so code reading Medico must allow for
        /// it being unset.
        /// </summary>
        private User _medico = null;
        /// <summary>
        /// Exposed as PrestazioniIncentivanti, not under the field's own name.
        /// </summary>
        private List<PPIP> _ppip = new List<PPIP>();
        private List<MisurePressione> _pressioni = new List<MisurePressione>();
        private List<Problema> _problemi = new List<Problema>();
        private List<Terapia> _terapie = new List<Terapia>();
        private List<Vaccino> _vaccini = new List<Vaccino>();
        /// <summary>
        /// _bmi, _pesi, _altezze and _glicemie are exposed with a Rilevazioni prefix, for example
        /// RilevazioniBMI.
        /// </summary>
        private List<BMI> _bmi = new List<BMI>();
        private List<Peso> _pesi = new List<Peso>();
        private List<Altezza> _altezze = new List<Altezza>();
        private List<Glicemia> _glicemie = new List<Glicemia>();
        /// <summary>
        /// Unlike the other single values, this one is created up front, so EsamiDonna is not null
        /// on a new object.
        /// </summary>
        private EsamiFemminili _esamiDonna = new EsamiFemminili();
        private string _organiMancanti ;
        private Famiglia _famigliaPaziente;

        public List<Accertamento> Accertamenti { get { return _accertamenti; } set { _accertamenti = value; } }
        public List<Certificato> Certificati { get { return _certificati; } set { _certificati = value; } }
        public List<Esenzione> Esenzioni { get { return _esenzioni; } set { _esenzioni = value; } }
        public List<Allergia> Allergie { get { return _allergie; } set { _allergie = value; } }
        public List<Intolleranza> Intolleranze { get { return _intolleranze; } set { _intolleranze = value; } }
        public User Medico { get { return _medico; } set { _medico = value; } }
        public List<MisurePressione> Pressioni { get { return _pressioni; } set { _pressioni = value; } }
        public List<PPIP> PrestazioniIncentivanti { get { return _ppip; } set { _ppip = value; } }
        public List<Problema> Problemi { get { return _problemi; } set { _problemi = value; } }
        public List<Terapia> Terapie { get { return _terapie; } set { _terapie = value; } }
        public List<Vaccino> Vaccini { get { return _vaccini; } set { _vaccini = value; } }

       public List<BMI> RilevazioniBMI { get { return _bmi; } set { _bmi = value; } }
        public List<Peso> RilevazioniPeso { get { return _pesi; } set { _pesi = value; } }
        public List<Altezza> RilevazioniAltezza { get { return _altezze; } set { _altezze = value; } }
        public List<Glicemia> RilevazioniGlicemia { get { return _glicemie; } set { _glicemie = value; } }
        public EsamiFemminili EsamiDonna { get { return _esamiDonna; } set { _esamiDonna = value; } }
        public string OrganiMancanti { get { return _organiMancanti; } set { _organiMancanti = value; } }
        public Famiglia FamigliaPaziente { get { return _famigliaPaziente; } set { _famigliaPaziente = value; } }

	    private string idEsterno;

        public string IdEsterno { 
        	get { return idEsterno; }
	        set { idEsterno = value; }
        }
        
        /// <summary>
        /// Declared apart from the others but follows the same pattern: an empty list per instance,
        /// replaceable through Visite.
        /// </summary>
        private List<Visita> visite = new List<Visita>();
        public List<Visita> Visite {get { return visite; } set { visite = value; }} 
    }
}
