using System;
namespace Drasarel
{
	/// <summary>
	/// One team's standing in a matchday; Clone is shallow, but every field is a value or a string.
	/// </summary>
	public class DatosClasificacion : ICloneable
	{
		public string id_equipo;

		public string nombre_equipo;

		public int id_jornada;

		public int puntuacion;

		public int id_categoria;

		public int ano_jornada;

		public int nivel_equipo;

		public int id_equipacion;

		public int goles_favor;

		// Rating of the team and the name shown for its next match (set for the tutorial's opponent).
		public int valoracion;

		public string siguiente_partido;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
