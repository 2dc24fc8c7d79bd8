namespace Beans
{
    /// <summary>
    /// Enumerations of the beans. Only the values the code names are declared; where a value is
    /// set only under some conditions, the value 0 stands for "not set".
    /// </summary>
    public enum TipoUtente { Anonymous, Amministratore, Collaboratore, Sostituto, Titolare }

    public enum SOVPType { Oggettivita, Piano, Soggettivita, Valutazione, SeguitoDa }

    public enum TipoAllergia { INTOLLERANZA = 1 }

    public enum Tipologia { Adi = 1, Adp }

    public enum TipoDiagnosi { DiagnosiAccertata = 1 }

    /// <summary>
    /// MWConvert sets Maschio and Paziente.ValueFromKey reads Maschile: both name the same value.
    /// </summary>
    public enum Sesso { Maschile = 1, Femmina, Maschio = Maschile }

    public enum TipoCodice { }

    public enum TipoImpegnativa { }

    /// <summary>
    /// Always written by InvaliditaCertificateData.Serialize, so the unset value needs a name.
    /// </summary>
    public enum Specializzazione { Nessuna }

    public enum ePrescriptionErrorType { }

    public enum Lingua { }

    public enum StatoAffiliazione { }

    public enum LivelloPrivacy { }

    public enum TipoContratto { }

    namespace Beans
    {
        public enum tipoErrore { }
    }
}
