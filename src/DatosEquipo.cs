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

		// Menú principal: aviso de fin de la clasificación semanal (hora GMT+1 del comienzo de la próxima jornada),
		// paso del FTUE alcanzado y valores del equipo que muestra el panel de reto.
		public bool mostrar_fin_clasificacion;

		public int hora_gmt1, minuto_gmt1, ftue;

		public int fuerza_equipo, defensa_equipo, control_equipo, pases_equipo;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
