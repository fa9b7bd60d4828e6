/*
 * Checks that the training carousel picks the picture whose local x lies nearest the centre.
 */
using UnityEngine;
using Xunit;

namespace Drasarel.Tests
{
    public class CarruselTests
    {
        [Fact]
        public void TheSelectedIdIsThePictureNearestTheCentre()
        {
            EngineLoop.Reset();
            var carrusel = new GameObject("Carrusel").AddComponent<CarruselEntrenamiento>();
            carrusel.Agregar(7, "bronce", null, 1);
            carrusel.Agregar(9, "plata", null, 1);
            carrusel.Agregar(11, "oro", null, 1);
            Transform contenedor = carrusel.transform.Find("Contenedor");
            // Pictures sit under Contenedor named by id; at x -300, 40 and -60, id 9 wins with
            // distance 40 against 60 and 300.
            contenedor.Find("7").localPosition = new Vector3(-300, 0, 0);
            contenedor.Find("9").localPosition = new Vector3(40, 0, 0);
            contenedor.Find("11").localPosition = new Vector3(-60, 0, 0);

            Assert.Equal(9, carrusel.DameIdSeleccionado());
        }
    }
}
