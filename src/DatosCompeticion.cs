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

		// The values of tipo, as TipoPartido numbers them.
		public const int TIPO_NINGUNO = TipoPartido.NINGUNO, TIPO_ENTRENAMIENTO = TipoPartido.ENTRENAMIENTO, TIPO_RETO = TipoPartido.RETO,
			TIPO_COMPETICION_CONTRA_BOT = TipoPartido.CONTRA_BOT, TIPO_COMPETICION = TipoPartido.COMPETICION, TIPO_TUTORIAL = TipoPartido.FTUE;

		public int goles_final;

		// Seconds the result screen's coin total takes to count down.
		public float duracion_marcador_pp;

		// The coins of a match: comision is the share of each stake the house keeps, in percent.
		public MonedasPartida monedas_partida = new MonedasPartida();

		[System.Serializable]
		public class MonedasPartida
		{
			public int comision;
		}
	}
}
