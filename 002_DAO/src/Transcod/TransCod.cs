/*
 * Opens a table file through the native dedfox.dll and looks up rows by code. The constructor
 * creates a handle, registers four ascending, non-unique index tags built from upper-cased
 * TIPO_COD plus code or code-and-branch columns, opens the file and selects TRA_CB_MW. Callers
 * then pick a tag, call Seek with a key built the same way and read fields with Get. The integer
 * handle is shared by every call and freed in Dispose.
 */
using System;
using System.Runtime.InteropServices;
using Elvetia.Sylenor.Contract;

namespace DAO.Transcod
{
	public class TransCod : ITransCod, IDisposable
    {
        /// <summary>
        /// Every native call goes through this handle, so none should follow Dispose.
        /// </summary>
        private int handler = 0;
        
        [DllImport("dedfox.dll")]
        static extern int NewDbfObj();
       
        [DllImport("dedfox.dll")]
        static extern int ObjAddTag(int h_dbf,
                                    String s_nome_tag,
                                    String s_espressione,
                                    int i_unico,
                                    int i_descend);
        
        [DllImport("dedfox.dll")]
        static extern int ObjUse(int h_dbf, String fn_dbf);
        
        [DllImport("dedfox.dll")]
        static extern int ObjSetTag(int h_dbf, String s_nome_tag);

        [DllImport("dedfox.dll")]
        static extern int ObjSeek(int h_dbf, String s_seek);

        /// <summary>
        /// Returns a pointer to native text, which Get copies into a managed string.
        /// </summary>
        [DllImport("dedfox.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "ObjFieldGet")]
        internal unsafe static extern sbyte* ObjFieldGet(int h_dbf, String s_nome_campo);

        [DllImport("dedfox.dll")]
        static extern void DeleteDbfObj(int h_dbf);

        #region ITransCod Members
        
        public TransCod(string Filename)
        {
            handler = NewDbfObj();

            // Keys are the concatenation of upper-cased column values, so Seek must be given keys
            // in upper case and in the same column order.
            ObjAddTag(handler,
                      "TRA_CO_MW",
                      "UPPER(TIPO_COD)+UPPER(CODICE_MW)",
                      0,//Valori duplicati ammessi
                      0);//Ascend order

            ObjAddTag(handler,
                      "TRA_CO_ES",
                      "UPPER(TIPO_COD)+UPPER(CODICE_ES)",
                      0, //Valori duplicati ammessi
                      0); //Ascend order

            ObjAddTag(handler,
                      "TRA_CB_MW",
                      "UPPER(TIPO_COD)+UPPER(CODICE_MW)+UPPER(BRANCA_MW)",
                      0,//Valori duplicati ammessi
                      0); //Ascend order

            ObjAddTag(handler,
                      "TRA_CB_ES",
                      "UPPER(TIPO_COD)+UPPER(CODICE_ES)+UPPER(BRANCA_ES)",
                      0, //Valori duplicati ammessi
                      0); //Ascend order

            // The return values of ObjUse and ObjAddTag are not checked.
            ObjUse(handler, Filename);
            
            // TRA_CB_MW is the active tag after construction, so a Seek without a SetTag call
            // matches code-plus-branch keys.
            ObjSetTag(handler, "TRA_CB_MW");
        }

        public void SetTagCodiceMw()
        {
            ObjSetTag(handler, "TRA_CO_MW");
        }

        public void SetTagCodiceEs()
        {
            ObjSetTag(handler, "TRA_CO_ES");
        }

        public void SetTagCodiceBrancaEs()
        {
            ObjSetTag(handler, "TRA_CB_ES");
        }

        public void SetTagCodiceBrancaMW()
        {
            ObjSetTag(handler, "TRA_CB_MW");
        }

        public bool Seek(string value)
        {
            int res = ObjSeek(handler, value);

            // Zero means not found; any other result counts as a match.
            if (res == 0)
                return false;

            return true;
        }

        unsafe public string Get(string FieldName)
        {
         
            // new string(sbyte*) copies the native text up to its first null byte; the native
            // pointer is not freed here.
            string Val = new string(ObjFieldGet(handler, FieldName));
            
            if (!String.IsNullOrEmpty(Val))
                Val = Val.TrimEnd('\0');

            return Val;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Frees the native object, but handler keeps its old value.
            DeleteDbfObj(handler);
        }
        
        #endregion
    }
}
