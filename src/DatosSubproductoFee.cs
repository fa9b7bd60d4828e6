namespace Drasarel
{
    /// <summary>
    /// Subproducto de un nivel de mejora de pago: los puntos que suma a cada habilidad de la equipación.
    /// </summary>
    public class DatosSubproductoFee
    {
        public int id;
        public int valor;
    }
}
