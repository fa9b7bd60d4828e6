namespace Drasarel
{
    /// <summary>
    /// Mensajes de estado que el GestorApp muestra en la pantalla intermedia.
    /// </summary>
    public static class DatosDeltaDNA
    {
        public enum MensajesEstados
        {
            RETO_CANCELADO,
            RETO_CANCELADO_INGLES
        }

        public static string Val(this MensajesEstados mensaje)
        {
            switch (mensaje)
            {
                case MensajesEstados.RETO_CANCELADO:
                    return "TU AMIGO HA CANCELADO EL RETO";
                default:
                    return "YOUR FRIEND HAS CANCELED THE CHALLENGE";
            }
        }
    }
}
