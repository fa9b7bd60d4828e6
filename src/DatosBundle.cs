/*
 * Bundle record with id, type, version, URL and name, plus the loaded AssetBundle.
 */
using UnityEngine;
namespace Drasarel
{
	public class DatosBundle
	{
		public int id;

		public int tipo;

		public int version;

		public string url;

		public string nombre;

		public AssetBundle asset_bundle;
	}
}
