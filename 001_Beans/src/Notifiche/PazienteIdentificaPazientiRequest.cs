/*
 * Carries lowercase-named string properties plus a nested TitolareAnagrafica in one request
 * object; every value is null until set, and nothing is validated.
 */
namespace Beans.Notifiche {
    public class PazienteIdentificaPazientiRequest {

	private string _id;
	private string _fonte;
	private string _identificativo;
	private string _codice_fiscale;
	private string _codice_sanitario;

	private string _cognome;
	private string _nome;
	private string _dnascita;

	/// <summary>
	/// Null until assigned, so code reading titolare.codice_fiscale must check titolare first.
	/// </summary>
	private TitolareAnagrafica _titolare;

	
	public string id { get => _id; set => _id = value; }
	public string fonte { get => _fonte; set => _fonte = value; }
	/// <summary>
	/// The property is named identificativo_privato although its field is _identificativo; the
	/// matching response property is plain identificativo.
	/// </summary>
	public string identificativo_privato { get => _identificativo; set => _identificativo = value; }
	public string codice_fiscale { get => _codice_fiscale; set => _codice_fiscale = value; }
	public string codice_sanitario { get => _codice_sanitario; set => _codice_sanitario = value; }
	public string cognome { get => _cognome; set => _cognome = value; }
	public string nome { get => _nome; set => _nome = value; }
	/// <summary>
	/// dnascita is a string, so no date format is enforced here.
	/// </summary>
	public string dnascita { get => _dnascita; set => _dnascita = value; }
	public TitolareAnagrafica titolare { get => _titolare; set => _titolare = value; }
    }
}
