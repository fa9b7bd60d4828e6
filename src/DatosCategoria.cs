/*
 * Category record with a level range, Spanish and English names, sort order and trophy sprite.
 */
namespace Drasarel
{
	public class DatosCategoria
	{
		public int id;

		public int nivel_inferior;

		public int nivel_superior;

		public string nombre;

		public string nombre_ingles;

		public int orden;

		public string sprite_trofeo;
	}
}
