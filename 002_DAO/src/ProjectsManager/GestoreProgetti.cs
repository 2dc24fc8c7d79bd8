/*
 * Wraps a late-bound COM object created from the GestoreProgetti.clsGestoreProgetti ProgID and
 * calls its methods by name through reflection. The constructor creates the object and caches its
 * runtime Type, which later InvokeMember calls use. The two list methods split the returned
 * pipe-delimited text into lowercase entries, and Dispose releases the COM reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elvetia.Sylenor.Contract;
using System.Reflection;

namespace DAO.ProjectsManager
{
    class GestoreProgetti : IDisposable
    {
        private Type ole_gestoreprogettiType = null;
        private object ole_gestoreprogetti = null;

        public GestoreProgetti()
        {
            // If the ProgID is not registered, CreateObject throws.
            ole_gestoreprogetti = Microsoft.VisualBasic.Interaction.CreateObject("GestoreProgetti.clsGestoreProgetti");
            ole_gestoreprogettiType = ole_gestoreprogetti.GetType();
        }

        public List<string> GetListaProgetti(string nomeprogetto, string codicefiscale)
        {
            // The tax code is passed twice, filling the second and third arguments of
            // getListaProgetti.
            object[] args = new object[] {nomeprogetto, codicefiscale,codicefiscale};

            // A non-string return makes the cast throw InvalidCastException; a null return is
            // accepted.
            string progetti = (string)ole_gestoreprogettiType.InvokeMember("getListaProgetti", 
                                                  BindingFlags.InvokeMethod,
                                                  null,
                                                  ole_gestoreprogetti,
                                                  args);
            List<string> lista_progetti = new List<string>();

            // Text is lowercased before it is split on '|'. Example: "SOLE|Siss" becomes the
            // pieces "sole" and "siss". Null or empty text keeps the new empty list.
            if (!string.IsNullOrEmpty(progetti))
                lista_progetti = Utils.StringToList (progetti.ToLower().Split('|'));

            return lista_progetti;
        }

        public List<string> GetListaProgettiAttivi(string nomeprogetto, string elenco_codici_fiscali)
        {
            // The list of tax codes travels as one string and is passed through unchanged.
            object[] args = new object[] { nomeprogetto, elenco_codici_fiscali };

            string progetti = (string)ole_gestoreprogettiType.InvokeMember("getListaProgettiAttivi",
                                                  BindingFlags.InvokeMethod,
                                                  null,
                                                  ole_gestoreprogetti,
                                                  args);
            List<string> lista_progetti = new List<string>();

            if (!string.IsNullOrEmpty(progetti))
                lista_progetti = Utils.StringToList(progetti.ToLower().Split('|'));

            return lista_progetti;
        }

        public string GetInfoProgettoWrap(string nomeprogetto, string nomeattributo)
        {
            object[] args = new object[] { nomeprogetto, nomeattributo };

            string value = (string)ole_gestoreprogettiType.InvokeMember("getInfoProgettoWrap",
                                                  BindingFlags.InvokeMethod,
                                                  null,
                                                  ole_gestoreprogetti,
                                                  args);

            // Returned as the COM method gave it, with no lowercasing or null handling.
            return value;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only a real COM object is released through ReleaseComObject; the field is then
            // cleared.
            if (Marshal.IsComObject(ole_gestoreprogetti))
                Marshal.ReleaseComObject(ole_gestoreprogetti);
            ole_gestoreprogetti = null;
        }

        #endregion
    }
}
