namespace Drasarel
{
    /// <summary>
    /// Constantes de espera que usa el GestorApp con los retos entre amigos.
    /// </summary>
    public static class DatosGestorApp
    {
        // Intentos de cargar los datos del equipo que reta antes de anular el reto (uno por operación terminada).
        public const int TIEMPO_ESPERA_INTENTOS_ANULAR_RETO = GestorApp.INTENTOS;

        // Segundos que se muestra el aviso de reto cancelado antes de volver al menú principal.
        public const float SEGUNDOS_ESPERA_RETO_CANCELADO_POR_AMIGO = 3f;
    }
}
