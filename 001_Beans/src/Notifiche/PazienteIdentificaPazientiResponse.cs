/*
 * Holds the fields of a reply as lowercase-named strings: identifiers, names, several dates,
 * sesso, errore, listasimili and usermmg. Nothing is parsed or validated, so data_nascita,
 * data_decesso and the mmg dates stay raw text. Any failure is visible only through errore.
 */
namespace Beans.Notifiche {
    public class PazienteIdentificaPazientiResponse {

	private string _id;
	private string _idmw;
	private string _identificativo;
	private string _codice_fiscale;
	private string _codice_sanitario;

	private string _cognome;
	private string _nome;
	private string _data_nascita;

	private string _mmg_data_scelta;
	private string _mmg_data_revoca;
	private string _mmg_motivo_revoca;

	private string _data_decesso;

	private string _sesso;

	/// <summary>
	/// Backs trovatoviaidentificativo, whose name differs from the field's.
	/// </summary>
	private string _trovatovia;
	/// <summary>
	/// The class has no separate success flag, so callers judge the outcome from this string alone;
	/// it is null when unset.
	/// </summary>
	private string _errore;
	private string _listasimili;
	private string _usermmg;

	public string id { get => _id; set => _id = value; }
	public string idmw { get => _idmw; set => _idmw = value; }
	public string identificativo { get => _identificativo; set => _identificativo = value; }
	public string codice_fiscale { get => _codice_fiscale; set => _codice_fiscale = value; }
	public string codice_sanitario { get => _codice_sanitario; set => _codice_sanitario = value; }
	public string cognome { get => _cognome; set => _cognome = value; }
	public string nome { get => _nome; set => _nome = value; }
	public string data_nascita { get => _data_nascita; set => _data_nascita = value; }
	public string mmg_data_scelta { get => _mmg_data_scelta; set => _mmg_data_scelta = value; }
	public string mmg_data_revoca { get => _mmg_data_revoca; set => _mmg_data_revoca = value; }
	public string mmg_motivo_revoca { get => _mmg_motivo_revoca; set => _mmg_motivo_revoca = value; }
	public string data_decesso { get => _data_decesso; set => _data_decesso = value; }
	public string sesso { get => _sesso; set => _sesso = value; }
	public string trovatoviaidentificativo { get => _trovatovia; set => _trovatovia = value; }
	public string errore { get => _errore; set => _errore = value; }
	public string listasimili { get => _listasimili; set => _listasimili = value; }
	public string usermmg { get => _usermmg; set => _usermmg = value; }
    }
}
