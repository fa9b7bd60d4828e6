namespace Drasarel
{
    /// <summary>
    /// Constantes del inicio del menú principal (CargarMenuPrincipal): tipos de cuenta (los valores de
    /// TipoCuenta) y la ventana con la que se abre el menú.
    /// </summary>
    public static class Constantes
    {
        public enum TipoCuenta { ANONIMO = Drasarel.TipoCuenta.INVITADO, REGISTRO_NORMAL = Drasarel.TipoCuenta.DRASAREL, REGISTRO_FACEBOOK = Drasarel.TipoCuenta.FACEBOOK }

        // INICIO: el menú de siempre; TUTORIAL_*: la ventana del FTUE que ve un equipo nuevo (comenzar, entrenar, competir).
        public enum ImagenPrincipal { INICIO, TUTORIAL_INICIO, TUTORIAL_ENTRENAMIENTO, TUTORIAL_COMPETICION }
    }
}
