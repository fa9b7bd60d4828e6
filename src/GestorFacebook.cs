/*
 * Initializes the Facebook SDK once and reports app activation, either at once if it is already
 * initialized or from the Iniciado callback.
 */
using Facebook.Unity;
using UnityEngine;

namespace Drasarel
{
  public class GestorFacebook : MonoBehaviour
  {
    void Start()
    {
      if (!FB.IsInitialized)
        FB.Init(Iniciado, null);
      else
        FB.ActivateApp();
    }

    void Iniciado()
    {
      FB.ActivateApp();
    }
  }
}
