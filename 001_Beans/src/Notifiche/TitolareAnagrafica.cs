/*
 * Holds two strings, codice_fiscale and codice_regionale, as plain properties that start null.
 */
namespace Beans.Notifiche {
    public class TitolareAnagrafica {

	string _codice_fiscale;
	string _codice_regionale;

	public string codice_fiscale { get => _codice_fiscale; set => _codice_fiscale = value; }
	public string codice_regionale { get => _codice_regionale; set => _codice_regionale = value; }
    }
}
