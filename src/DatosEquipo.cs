using System;

namespace Drasarel
{
	/// <summary>
	/// A team's account and progress record; Clone is shallow, so a copy shares its strings,
	/// including token_cuenta.
	/// </summary>
	public class DatosEquipo : ICloneable
	{
		public string nombre_unico;

		public string nombre;

		public string email;

		public int monedas;

		public int billetes;

		public int id_formacion;

		public int id_equipacion;

		public int energia;

		public int tipo_cuenta;

		public int nivel;

		public int xp;

		public int id_categoria;

		public string id_equipo;

		public string token_cuenta;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
