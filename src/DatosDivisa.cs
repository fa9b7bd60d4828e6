/*
 * Currency record with id, sprite name, Spanish and English names and currency type.
 */
namespace Drasarel
{
	public class DatosDivisa
	{
		public int id;

		public string nombre_sprite;

		public string nombre;

		public string nombre_ingles;

		public int tipo_divisa; 
	}
}
