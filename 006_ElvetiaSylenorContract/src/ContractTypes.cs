namespace Elvetia.Sylenor.Contract
{
    /// <summary>
    /// Types named by the host contract; only the values the code names are declared.
    /// </summary>
    public enum TipoOpzione { Paziente }

    public enum DettaglioFarmaco { }

    public interface IMilleWebManager { }

    public class PianoTerapeutico { }

    public class DBConnectionParams { }
}
