using UnityEngine;

namespace Drasarel
{
    /// <summary>
    /// Panel FTUE del menú principal: a un equipo recién registrado que aún no ha empezado el tutorial ni jugado ningún partido le
    /// prepara la ventana de inicio, que abre la carga del menú (BotonComenzarPanelFTUE empieza entonces el partido tutorial).
    /// </summary>
    public static class ControladorPanelFTUE
    {
        public static void ComprobarFTUE(DatosEquipo datos_equipo)
        {
            GestorApp gestor_app = GameObject.Find("/App").GetComponent<GestorApp>();
            EstadisticaEquipo estadistica = gestor_app.DameEstadisticaEquipo();
            if (gestor_app.SiNuevoEquipoRegistrado() && datos_equipo.ftue == 0 && estadistica != null && estadistica.partidos_jugados == 0)
            {
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio").SetActive(true);
            }
        }
    }
}
