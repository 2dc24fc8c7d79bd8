namespace DEMAT_REPORT.Resources
{
    /// <summary>
    /// Tipo di estrazione selezionata: da utente(che sta stampando), da utente suoi pazienti, da utente di loro, sui loro.
    /// </summary>
    public enum TipoEstrazione
    {
        /// <summary>
        /// Members are numbered from zero in declaration order. Reordering changes their integer
        /// values wherever these are cast or stored.
        /// </summary>
        Sui_suoi_pazienti,
        Da_utente,
        Da_utente_suoi_pazienti,
        A_suoi_pazienti
    }

    /// <summary>
    /// Enumeratore con gli oggetti da stampare di ogni tipo di impegnativa.
    /// </summary>
    public enum TipoDematerializzazione
    {
        Dematerializzate,
        Non_SSN,
        Rosse_Totali,
        Rosse_Non_Dematerializzabili ,
        Rosse_Dematerializzabili
    }

    /// <summary>
    /// Ambito dell'estrazione, il valore che il filtro di DbExtractor legge: 0 l'utente titolare,
    /// 1 l'utente prescrittore, 2 titolare e prescrittore, 3 titolare e prescrittore un altro.
    /// </summary>
    public enum GestioneEstrazioni
    {
        Entrambi = 0,
        SoloMiei = 1,
        SoloMiei_SoloMiePrescrizioni = 2,
        AMieiPazienti = 3
    }
}
