/*
 * App settings held as data: version, store link, counts of new messages and products, welcome
 * grants split by anonymous or registered account, and gift amounts.
 */
using System;
namespace Drasarel
{
	public class DatosApp : ICloneable
	{
		public string version_app;

		public string link_app_google_play;

		public string game_id;

		public int mensajes_nuevos;

		public int productos_nuevos;

		public int monedas_bienvenida_anonimo;

		public int dia_final;

		public int monedas_bienvenida_registrado;

		public int billetes_bienvenida_anonimo;

		public int billetes_bienvenida_registrado;

		public int habilidades_bombear_bienvenida_anonimo;

		public int habilidades_bombear_bienvenida_registrado;

		public int compilacion;

		public int habilidades_tiro_curvo_bienvenida_anonimo;

		public int habilidades_tiro_curvo_bienvenida_registrado;

		public int regalo_monedas_gratis;

		public int regalo_monedas_ver_video;

		// Idiomas (los valores de GestorApp) y reglas de las ofertas que carga el inicio del menú (ReglaMonetizacion).
		public enum Idiomas { ESPANOL = GestorApp.SPANISH, INGLES = GestorApp.ENGLISH }

		public enum TipoOferta { BILLETES = ReglaMonetizacion.OFERTA_GENERAL, PANEL_COMPRA_AUTO = ReglaMonetizacion.OFERTA_GENERAL }

		/// <summary>
		/// MemberwiseClone makes a shallow copy. Every field here is a value type or a string, so
		/// the copy shares no mutable state with the original.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
