namespace Drasarel
{
	/// <summary>
	/// What the friends' profile panels show of one team (own team or a friend): name, badge sprite,
	/// country, rating, division, position and the five achievement lines.
	/// </summary>
	public class EquipoAmigoInfo
	{
		public string id;
		public string nombre;
		public string sprite;
		public string pais;
		public string elo;
		public string div;
		public int pos;
		public string descripcion_logro_1;
		public string descripcion_logro_2;
		public string descripcion_logro_3;
		public string descripcion_logro_4;
		public string descripcion_logro_5;
	}
}
