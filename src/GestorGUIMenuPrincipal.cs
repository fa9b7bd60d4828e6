/*
 * Forwards the end of the main menu animation to the ControladorMenuPrincipal on the root
 * "MenuPrincipal" object, which is found once in Awake and cached.
 */
using UnityEngine;

namespace Drasarel
{
  public class GestorGUIMenuPrincipal : MonoBehaviour
  {
    private ControladorMenuPrincipal controlador_menu_principal;

    private void Awake()
    {
      controlador_menu_principal = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
    }

    public void FinAnimacionMenuPrincipal()
    {
      controlador_menu_principal.FinAnimacionMenuPrincipal();
    }
  }
}
