/*
 * Drink record with Spanish and English name and description, sprite name, type and energy.
 */
namespace Drasarel
{
	public class DatosBebida
	{
		public int id;

		public string nombre;

		public string descripcion;

		public string nombre_ingles;

		public string descripcion_ingles;

		public string nombre_sprite;

		public int tipo;

		public int energia;
	}
}
