using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase de datos del jugador que guarda lo que se almacena en Firebase.
    /// </summary>
    [System.Serializable]
    public class PlayerData
    {

        #region Propiedades

        /// <summary>
        /// Versión de la aplicación que está instalada en el dispositivo.
        /// </summary>
        public string version_app;

        /// <summary>
        /// Identificador del token que gestiona KII.
        /// </summary>
        public string kii_token;

        /// <summary>
        /// Identificador del token del equipo en el que se conectó al servidor KII para los mensajes
        /// del programa de soporte.
        /// </summary>
        public string kii_id_equipo;

        /// <summary>
        /// Número de mensajes nuevos que tiene un usuario.
        /// </summary>
        public int mensajes_nuevos;

        /// <summary>
        /// Número de productos nuevos que se han ido desbloqueando de los externos.
        /// </summary>
        public int productos_nuevos;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b1;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b2;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b3;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b4;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b5;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b6;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b7;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b8;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b9;

        /// <summary>
        /// Número del bundle.
        /// </summary>
        public int b10;

        #endregion Propiedades

        #region Métodos Públicos

        /// <summary>
        /// Método que calcula la versión requerida del bundle que le pasa como parámetro.
        /// </summary>
        /// <param name="num_bundle">Número del bundle.</param>
        /// <returns>Versión del bundle requerida.</returns>
        public int DameVersionBundle(int num_bundle)
        {
            // Any bundle number outside 1..10 yields 0.
            int version = 0;
            // Bundle numbers are 1-based: 1 maps to b1 and 10 to b10.
            switch (num_bundle)
            {
                case 1:
                    version = this.b1;
                    break;
                case 2:
                    version = this.b2;
                    break;
                case 3:
                    version = this.b3;
                    break;
                case 4:
                    version = this.b4;
                    break;
                case 5:
                    version = this.b5;
                    break;
                case 6:
                    version = this.b6;
                    break;
                case 7:
                    version = this.b7;
                    break;
                case 8:
                    version = this.b8;
                    break;
                case 9:
                    version = this.b9;
                    break;
                case 10:
                    version = this.b10;
                    break;
            }
            return version;
        }

        /// <summary>
        /// Método que asigna una nueva versión al bundle que le pasa como parámetro.
        /// </summary>
        /// <param name="b">Bundle al que le quiere cambiar la versión.</param>
        /// <param name="v">Versión nueva del bundle.</param>
        public void NuevaVersionBundle(int b, int v)
        {
            // Numbers outside 1..10 are ignored and nothing changes.
            switch (b)
            {
                case 1:
                    this.b1 = v;
                    break;
                case 2:
                    this.b2 = v;
                    break;
                case 3:
                    this.b3 = v;
                    break;
                case 4:
                    this.b4 = v;
                    break;
                case 5:
                    this.b5 = v;
                    break;
                case 6:
                    this.b6 = v;
                    break;
                case 7:
                    this.b7 = v;
                    break;
                case 8:
                    this.b8 = v;
                    break;
                case 9:
                    this.b9 = v;
                    break;
                case 10:
                    this.b10 = v;
                    break;
            }
        }

        /// <summary>
        /// Método que obtiene la versión del bundle indicado con un índice que empieza en cero.
        /// </summary>
        /// <param name="indice_bundle">Índice del bundle, desde cero.</param>
        /// <returns>Versión del bundle requerido.</returns>
        public int DameVersionBundlePorIndice(int indice_bundle)
        {
            // Zero-based lookup: 0 maps to b1 and 9 to b10; any other index returns 8.
            int version = 8;
            switch (indice_bundle)
            {
                case 0:
                    version = this.b1;
                    break;
                case 1:
                    version = this.b2;
                    break;
                case 2:
                    version = this.b3;
                    break;
                case 3:
                    version = this.b4;
                    break;
                case 4:
                    version = this.b5;
                    break;
                case 5:
                    version = this.b6;
                    break;
                case 6:
                    version = this.b7;
                    break;
                case 7:
                    version = this.b8;
                    break;
                case 8:
                    version = this.b9;
                    break;
                case 9:
                    version = this.b10;
                    break;
            }
            return version;
        }

        /// <summary>
        /// Método que realiza la actualización del bundle que le pasa como parámetro y la nueva versión.
        /// </summary>
        /// <param name="b">Bundle.</param>
        /// <param name="v">Versión del bundle.</param>
        public void NuevaVersionBundleDesplazada(int b, int v)
        {
            // Offset mapping: 3 maps to b1 and 12 to b10; any other value is ignored.
            switch (b)
            {
                case 3:
                    this.b1 = v;
                    break;
                case 4:
                    this.b2 = v;
                    break;
                case 5:
                    this.b3 = v;
                    break;
                case 6:
                    this.b4 = v;
                    break;
                case 7:
                    this.b5 = v;
                    break;
                case 8:
                    this.b6 = v;
                    break;
                case 9:
                    this.b7 = v;
                    break;
                case 10:
                    this.b8 = v;
                    break;
                case 11:
                    this.b9 = v;
                    break;
                case 12:
                    this.b10 = v;
                    break;
            }
        }

        #endregion Métodos Públicos
    }

    #endregion Class
}
