namespace Drasarel
{
    /// <summary>
    /// Nivel de mejora de pago de un producto (equipación): los tres subproductos que ofrece ese nivel.
    /// </summary>
    public class DatosNivelMejoraFee
    {
        public int nivel;
        public int id_producto;
        public int tipo_producto;
        public int id_subproducto_1;
        public int id_subproducto_2;
        public int id_subproducto_3;
    }
}
