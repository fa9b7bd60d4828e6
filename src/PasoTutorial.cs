using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que avisa al juego del final de un paso del tutorial.
    /// </summary>
    public class PasoTutorial : MonoBehaviour
    {
        /// <summary>
        /// Método que se ejecuta cuando finaliza el paso del tutorial, no lo finaliza, sino que hace aparecer el
        /// botón de continuidad.
        /// </summary>
        public void FinPaso()
        {
            // Only signals the controller, which shows the continue button; the step itself is not
            // closed here.
            GameObject.Find("/Juego").GetComponent<ControladorJuego>().FinPasoTutorial();
        }
    }

    #endregion Class
}
