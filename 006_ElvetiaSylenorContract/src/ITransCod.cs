using System;
using System.Data.OleDb;

namespace Elvetia.Sylenor.Contract
{
    /// <summary>
    /// Cursor over a code translation table: choose the index field with a SetTag method, then
    /// Seek, then Get on the matching row.
    /// </summary>
    public interface ITransCod : IDisposable
    {

        /// <summary>
        /// Imposta il campo di posizione corrente su campo codice prestazione
        /// Metodo obbligatorio
        /// </summary>
        void SetTagCodiceMw();

        /// <summary>
        /// Imposta il campo di posizione corrente sul campo codice ASP
        /// Metodo obbligatorio
        /// </summary>
        void SetTagCodiceEs();

        /// <summary>
        /// ADR
        /// </summary>
        void SetTagCodiceBrancaEs();

        /// <summary>
        /// ADR
        /// Imposta il campo di posizione corrente su campo codice branca ASP
        /// </summary>
        void SetTagCodiceBrancaMW();

        /// <summary>
        /// Torna true se trova una riga nella tabella TransCod
        /// </summary>
        /// <param name="value">valore da cercare nell`indice Codice Mw</param>
        /// <returns></returns>
        bool Seek(string value);

        /// <summary>
        /// Torna il campo della riga TransCod richiesto
        /// </summary>
        /// <param name="FieldName">nome del campo richiesto da torna</param>
        /// <returns></returns>
        string Get(string FieldName);

    }
}
