/*
 * Kit record with Spanish and English names, sprite and texture names, type, URL and three stats:
 * fuerza, tiempo and punteria.
 */
namespace Drasarel
{
	public class DatosEquipacion
	{
        public int id;

        public string nombre;

        public string nombre_ingles;

        public string nombre_sprite;

        public string nombre_textura;

        public int tipo;

        public string url;

        public int fuerza;

        public int tiempo;

        public int punteria;
    }
}
