namespace Drasarel
{
	/// <summary>
	/// Competition rules: entry cost, prize, match length, points and XP for each result.
	/// </summary>
	public class DatosCompeticion
	{
		public int id;

		public int monedas_entrada;

		public string nombre;

		public string nombre_ingles;

		public int monedas_premio;

		public int duracion_partido;

		public int puntos_ganador;

		public int puntos_empate;

		public string nombre_sprite_boton;

		public bool carrusel;

		public string nombre_textura_campo;

		public int xp_ganador;

		public int xp_perdedor;

		public int xp_empate;

		public int tipo;

		public int goles_final;
	}
}
