namespace Beans
{
	/// <summary>
	/// Definisce le regioni italiane per l'integrazione con MW 
	/// (codici numerici)
	/// </summary>
	public class Regione
	{
		/// <summary>
		/// 130
		/// </summary>
		public const string ABRUZZO = "130";
		/// <summary>
		/// 170
		/// </summary>
		public const string BASILICATA = "170";
		/// <summary>
		/// 041
		/// </summary>
		public const string BOLZANO = "041";
		/// <summary>
		/// 180
		/// </summary>
		public const string CALABRIA = "180";
		/// <summary>
		/// 150
		/// </summary>
		public const string CAMPANIA = "150";
		/// <summary>
		/// 080
		/// </summary>
		public const string EMILIA_ROMAGNA = "080";
		/// <summary>
		/// 060
		/// </summary>
		public const string FRIULI_VENEZIA_GIULIA = "060";
		/// <summary>
		/// 120
		/// </summary>
		public const string LAZIO = "120";
		/// <summary>
		/// 070
		/// </summary>
		public const string LIGURIA = "070";
		/// <summary>
		/// 030
		/// </summary>
		public const string LOMBARDIA = "030";
		/// <summary>
		/// 110
		/// </summary>
		public const string MARCHE = "110";
		/// <summary>
		/// 140
		/// </summary>
		public const string MOLISE = "140";
		/// <summary>
		/// 010
		/// </summary>
		public const string PIEMONTE = "010";
		/// <summary>
		/// 160
		/// </summary>
		public const string PUGLIA = "160";
		/// <summary>
		/// 200
		/// </summary>
		public const string SARDEGNA = "200";
		/// <summary>
		/// 190
		/// </summary>
		public const string SICILIA = "190";
		/// <summary>
		/// 090
		/// </summary>
		public const string TOSCANA = "090";
		/// <summary>
		/// 042
		/// </summary>
		public const string TRENTO = "042";
		/// <summary>
		/// 100
		/// </summary>
		public const string UMBRIA = "100";
		/// <summary>
		/// 020
		/// </summary>
		public const string VALDAOSTA = "020";
		/// <summary>
		/// 050
		/// </summary>
		public const string VENETO = "050";
	}
}
