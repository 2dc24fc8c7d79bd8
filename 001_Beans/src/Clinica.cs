using System;

namespace Beans
{
    /// <summary>
    /// Incentive service (prestazione incentivante) of a patient: a visit with its code and
    /// description.
    /// </summary>
    public class PPIP : Visita
    {
        public string Codice { get; set; }
        public string Descrizione { get; set; }
    }

    /// <summary>
    /// Drug prescription of a patient.
    /// </summary>
    public class Terapia
    {
        public DateTime DataPrecrizione { get; set; }
        public string Nome { get; set; }
        public string CodiceMinsan { get; set; }
        public string CodiceAtc { get; set; }
        public string Fascia { get; set; }
        public string CodiceMwIndotto { get; set; }
        public int Quantita { get; set; }
        public string Posologia { get; set; }
    }

    /// <summary>
    /// Clinical problem of a patient; Certezza is kept as the host's text.
    /// </summary>
    public class Problema
    {
        public string Descrizione { get; set; }
        public string Icd9 { get; set; }
        public DateTime DataInizio { get; set; }
        public string Certezza { get; set; }
    }

    public class Ricovero { }

    public class BPCOpdta { }

    public class Peso { }

    public class TipoDomanda { }

    public class Timbro { }
}
