/*
 * Links a team id to a friend team's id and name.
 */
namespace Drasarel
{
	public class DatosAmigo
	{
		public string nombre_equipo_amigo;

		public string id_equipo;

		public string id_equipo_amigo;
	}
}
