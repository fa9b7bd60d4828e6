using UnityEngine;
using UnityEngine.UI;

namespace Drasarel
{
	/// <summary>
	/// Fills one team's card in the achievements or friends panel: name, country, rating, division,
	/// position (-1 for the own team) and the five achievement lines.
	/// </summary>
	public class GestorAmigoPerfil : MonoBehaviour
	{
		public void ActualizarPerfil(string panel, string nombre, string sprite, string pais, string elo, string div, int posicion,
			string logro1, string logro2, string logro3, string logro4, string logro5, bool esAmigo)
		{
			transform.Find("Nombre").GetComponent<Text>().text = nombre;
			transform.Find("Pais").GetComponent<Text>().text = pais;
			transform.Find("Elo").GetComponent<Text>().text = elo;
			transform.Find("Division").GetComponent<Text>().text = div;
			transform.Find("Posicion").GetComponent<Text>().text = posicion < 0 ? string.Empty : (posicion + 1).ToString();
			string[] logros = { logro1, logro2, logro3, logro4, logro5 };
			for (int i = 0; i < logros.Length; i++)
				transform.Find("Logro" + (i + 1)).GetComponent<Text>().text = logros[i];
			transform.Find("BotonRetar").gameObject.SetActive(esAmigo);
		}
	}
}
