/*
 * Finds the GestorApp component on the root "/App" object in Awake and forwards carousel-stopped
 * notifications to it.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

namespace Drasarel{
public class CarruselFotosOponentes : MonoBehaviour {

	private GestorApp gestor_app;
	private void Awake(){
		this.gestor_app =GameObject.Find("/App").GetComponent<GestorApp>();
	}

	public void CarruselParado(){
		this.gestor_app.CarruselParadoPantallaBuscandoAdversario();
	}
}
}
