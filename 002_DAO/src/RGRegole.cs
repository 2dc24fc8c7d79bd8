/*
 * Declares two native entry points in rgregole.dll that convert exemption codes in opposite
 * directions, each also taking a region code. Both return raw sbyte pointers, so callers need
 * unsafe code to read the result.
 */
using System.Runtime.InteropServices;

namespace DAO
{
    internal class RGRegole
    {
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_libretto_to_mw")]
        internal unsafe static extern sbyte* codice_esenzione_libretto_to_mw(string cod_ese_libretto, string codice_regione);
        
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_mw_to_libretto")]
        internal unsafe static extern sbyte* codice_esenzione_mw_to_libretto(string cod_ese_mw, string icd9_mw, string codice_regione);
    }
}
