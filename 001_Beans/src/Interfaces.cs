/*
 * Declares the read-only contract for the connected user and plain data shapes for a patient, a
 * municipality, an address and an ASL code with its province. Sylenor.User hands out its connected
 * user through IUser.
 */
using System.Collections.Generic;

namespace Beans
{
    /// <summary>
    /// Sylenor.Connetti fills Username, Password, IdMw, Nome, Cognome, CodiceFiscale,
    /// CodiceRegione, CodiceAsl, CodiceRegionale, Email and Tipo from host attributes. It sets none
    /// of the other members.
    /// </summary>
    public interface IUser
    {
        string Password { get; }
        string Username { get; }
        /// <summary>
        /// Built from the host's userid attribute when Sylenor connects.
        /// </summary>
        IdMwUser IdMw { get; }
        string Cognome { get; }
        string Nome { get; }
        TipoUtente Tipo { get; }
        TipoContratto Contratto { get; }
        bool SonoOspite { get; }
        string CodiceStrutturaSanitaria { get; }
        string CodiceRegionale { get; }
        string CodiceRegione { get; }
        string CodiceFiscale { get; }
        string CodiceAsl { get; }
        string CodiceDistretto { get; }
        IList<string> TitolariAssociati { get; }
        string Email { get; }
        bool IsSostitutoCensitoAsl { get; }
    }

    public interface IPdsUser
    {
        string CodiceRegione { get; }
        string CodiceAsl { get; }
    }

    public interface IPaziente
    {
        string CFTitolare { get; }
    }

    public interface IComune
    {
        string Nome { get; set; }
        string Provincia { get; set; }
        string CodiceIstat { get; set; }
        string Cap { get; set; }
    }

    public interface IIndirizzo
    {
        string Via { get; set; }
        string Numero { get; set; }
        string Cap { get; set; }
        string Provincia { get; set; }
        IComune Comune { get; set; }
    }

    public interface INosologico { }

    namespace Interface
    {
        public interface IAsl
        {
            string Codice { get; set; }
            string Provincia { get; set; }
        }

        public interface IPazienteBase { }
    }
}
