using UnityEngine;

namespace Drasarel {
    #region Class

    /// <summary>
    /// Clase que muestra un cielo al azar del conjunto que asignen.
    /// </summary>
    public class RamdomSkybox : MonoBehaviour
    {
        #region Propiedades

        /// <summary>
        /// Conjunto de skyBox.
        /// </summary>
        [SerializeField]
        private Material[] skyBox;

        #endregion Propiedades

        #region Métodos

        /// <summary>
        /// Método que asigna un skybox al azar.
        /// </summary>
        void Awake()
        {
            // Random.Range with integer arguments excludes the max, so the index is always
            // 0..Length-1; an empty or unassigned array throws here.
            RenderSettings.skybox = skyBox[Random.Range(0, skyBox.Length)];
        }

        #endregion Métodos
    }

    #endregion Class
}
