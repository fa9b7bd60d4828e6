/*
 * Runs the match cameras. One of two camera sets, home or away, is kept and the other is switched
 * off. An intro camera then glides toward the centred viewpoint while it looks at the field
 * centre. After that, play moves to a cycle of zenith, goal and centred views. Awake gathers the
 * scene objects. IniciarCamara must run next: it picks the camera set and sets the viewport and
 * camera heights from the screen aspect. EfectoInicial then starts the intro, which ends by
 * calling the game controller's InicioPartido. The detener flag is raised in Awake and gates both
 * per-frame positioning and camera switching. Each switch reports the old and new on-screen labels
 * to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel
{
	public class ControlCamaras
		: MonoBehaviour
	{
        /// <summary>
        /// Target x and y for the centred camera. CalcularAspecto sets them from the screen band,
        /// and LateUpdate and CamaraFTUE re-apply them.
        /// </summary>
        public float x_camara_centrada;
        public float y_camara_centrada;
        /// <summary>
        /// Screen aspect divided by the reference aspect. It is 1.0 on a screen shaped like the
        /// reference and below 1 on narrower screens.
        /// </summary>
        public float scaleheight;
        /// <summary>
        /// Target height for the zenith camera. It is set by CalcularAspecto and re-applied by
        /// LateUpdate and CamaraFTUE.
        /// </summary>
        public float y_camara_cenital;

        private Animator animator;
        private Camera camara_cenital;
        private Camera camara_centrada;
        private Camera camara_inicial;
        private Camera camara_porteria;
        private Text text_pantalla_tipo_camara;

        /// <summary>
        /// Interpolation factor for the intro glide. IniciarCamara resets it to 0 and it grows each
        /// frame while the intro runs.
        /// </summary>
        private float smooth;
        /// <summary>
        /// True from Awake until EfectoInicial or Continuar. While it is set, LateUpdate does
        /// nothing and CambiarCamara ignores requests.
        /// </summary>
        private bool detener;
        private bool efecto_inicial;
        private Quaternion origen;
        private ControladorJuego controlador;
        /// <summary>
        /// The point the intro and centred cameras look at: the field-centre position, offset along
        /// -x by IniciarCamara.
        /// </summary>
        private Vector3 pos_punto;
        /// <summary>
        /// Current view as CENITAL, PORTERIA or CENTRADA. CambiarCamara advances it.
        /// </summary>
        private int tipo_camara;
        private int id_idioma;       

        public const int CENITAL = 0;
        public const int PORTERIA = 1;
        public const int CENTRADA = 2;
        /// <summary>
        /// Not a view. CambiarCamara wraps back to CENITAL when the counter reaches it.
        /// </summary>
        public const int NO_CAMARA = 3;
        
        private void Awake()
        {
            // Scene objects are looked up by absolute path. If a path is missing, Find returns
            // null and the member access that follows throws.
            pos_punto = GameObject.Find("/Juego/Escenario/CentroCampo").transform.position;
            this.text_pantalla_tipo_camara = GameObject.Find("/Juego/GUI/HUDBotones/TextoTipoCamara").GetComponent<Text>();
            this.animator = GameObject.Find("/Juego/GUI/HUDBotones/TextoTipoCamara").GetComponent<Animator>();
            this.controlador = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
            this.detener = true;
            this.efecto_inicial = false;
        }      
        /// <summary>
        /// camarasLocales selects the home or away camera set and hides the other set; alturaCompleta is passed to
        /// CalcularAspecto to use full height; idioma is the language id, where 1 picks the Spanish
        /// labels.
        /// </summary>
        public void IniciarCamara(bool camarasLocales, bool alturaCompleta, int idioma)
        {
            this.id_idioma = idioma;
            if (camarasLocales)
            {
                camara_cenital = GameObject.Find("/Juego/CamarasLocal/CamaraCenital").GetComponent<Camera>();
                camara_centrada = GameObject.Find("/Juego/CamarasLocal/CamaraLibre").GetComponent<Camera>();
                camara_inicial = GameObject.Find("/Juego/CamarasLocal/CamaraInicial").GetComponent<Camera>();
                camara_porteria = GameObject.Find("/Juego/CamarasLocal/CamaraPorteria").GetComponent<Camera>();                
                // Deactivating the other set's parent object also deactivates all the cameras
                // under it, so only the chosen set can render.
                GameObject.Find("/Juego/CamarasVisitante").SetActive(false);
            }
            else
            {
                camara_cenital = GameObject.Find("/Juego/CamarasVisitante/CamaraCenital").GetComponent<Camera>();
                camara_centrada = GameObject.Find("/Juego/CamarasVisitante/CamaraLibre").GetComponent<Camera>();
                camara_inicial = GameObject.Find("/Juego/CamarasVisitante/CamaraInicial").GetComponent<Camera>();
                camara_porteria = GameObject.Find("/Juego/CamarasVisitante/CamaraPorteria").GetComponent<Camera>();                
                GameObject.Find("/Juego/CamarasLocal").SetActive(false);
            }
            // The cycle starts at CENTRADA, so the first CambiarCamara moves to CENITAL.
            this.tipo_camara = CENTRADA;
            // Shifts the aim point one unit along -x. The shift adds to the stored value, so each
            // call of this method moves it another unit.
            pos_punto += new Vector3(-1f, 0.0f, 0.0f);
            camara_inicial.transform.LookAt(pos_punto);
            this.x_camara_centrada = camara_centrada.transform.position.x;
            this.y_camara_centrada = camara_centrada.transform.position.y;
            this.y_camara_cenital = camara_cenital.transform.position.y;
            // Only the intro camera renders until FinEfectoInicial switches to the centred camera.
            this.camara_inicial.enabled = true;
            this.camara_centrada.enabled = false;
            this.camara_cenital.enabled = false;
            this.camara_porteria.enabled = false;
            // Example: a 1920×1080 screen gives 1.7778 / 1.7778 = 1.0, and a 1024×768 screen gives
            // 1.3333 / 1.7778 = 0.75.
            float aspectoReferencia = 1.77777779f;
            float aspectoPantalla = Screen.width / (float)Screen.height;
            this.scaleheight = aspectoPantalla / aspectoReferencia;
            this.smooth = 0f;
            // Runs after all four cameras are found, because it sets their viewports and the
            // position targets that LateUpdate uses.
            this.CalcularAspecto(alturaCompleta);
        }
        public void EfectoInicial()
        {
            // Also clears detener, so the next LateUpdate starts the glide. It depends on the
            // cameras and targets set by IniciarCamara, so call that method first.
            this.efecto_inicial = true;
            this.detener = false;
        }
        private void LateUpdate()
        {
            if (detener) return;
            if (this.efecto_inicial)
            {
                // The factor grows by a tenth of the frame time each frame. At 60 fps that is
                // about 0.0017 per frame, reaching about 0.1 after one second, so the glide speeds
                // up as it goes.
                this.smooth += Time.deltaTime / 10f;
                // Interpolates from the current position with a growing factor, so the gap closes
                // faster each frame. The target's z is 0, and factors above 1 would carry the
                // camera past the target.
                this.camara_inicial.transform.position = Vector3.SlerpUnclamped(camara_inicial.transform.position, new Vector3(this.x_camara_centrada, this.y_camara_centrada, 0), this.smooth);
                // The glide ends once x reaches or passes the centred target, whatever the other
                // coordinates are.
                if (this.camara_inicial.transform.position.x <= this.x_camara_centrada) this.FinEfectoInicial();
                // Re-aims after each move so the field centre stays in view. This also runs on the
                // finishing frame, after FinEfectoInicial.
                this.camara_inicial.transform.LookAt(this.pos_punto);
            }
            else if (this.camara_centrada.enabled) this.camara_centrada.transform.position = new Vector3(this.x_camara_centrada, this.y_camara_centrada, this.camara_centrada.transform.position.z);
            else if (this.camara_cenital.enabled) this.camara_cenital.transform.position = new Vector3(this.camara_cenital.transform.position.x, this.y_camara_cenital, this.camara_cenital.transform.position.z);
        }
        /// <summary>
        /// Hands over from the intro. It enables only the centred camera, labels it, places it
        /// where the intro camera stopped, aims it at the field centre and tells the controller the
        /// match starts. tipo_camara stays CENTRADA as set in IniciarCamara.
        /// </summary>
        private void FinEfectoInicial()
        {
            efecto_inicial = false;
            this.camara_cenital.enabled = false;
            this.camara_centrada.enabled = true;
            this.camara_inicial.enabled = false;
            this.camara_porteria.enabled = false;
            if (this.id_idioma == 1)
            {
                this.text_pantalla_tipo_camara.text = "CENTRADA";
            }
            else
            {
                this.text_pantalla_tipo_camara.text = "CENTRED";
            }
            // The centred camera starts where the intro ended. The next LateUpdate snaps its x and
            // y to the targets and keeps this z.
            this.camara_centrada.transform.position = this.camara_inicial.transform.position;
            this.camara_centrada.transform.LookAt(this.pos_punto);
            // Reached once per intro, because efecto_inicial is now false and LateUpdate no longer
            // takes this path.
            this.controlador.InicioPartido();
        }
        /// <summary>
        /// Chooses the viewport height and camera heights by screen-shape band, the narrower screen
        /// getting the higher, further back camera; alturaCompleta forces the viewport to full height.
        /// </summary>
        private void CalcularAspecto(bool alturaCompleta)
        {
            // Bands are tested in ascending order, so each threshold is an exclusive upper bound.
            // For example, 0.75 fails the 0.71 test and lands in the 0.76 band, 1.0 lands in the
            // 1.06 band, and anything from 1.06 up takes the last branch.
            Rect rect = new Rect();
            if (scaleheight < 0.71f)
            {
                rect.width = 1f;
                rect.height = 0.95f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -12.2f;
                this.y_camara_centrada = 17.3f;
                this.y_camara_cenital = 24.84f;
            }
            else if (scaleheight < 0.76f)
            {
                rect.width = 1f;
                rect.height = 0.95f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -11.3f;
                this.y_camara_centrada = 16.25f;
                this.y_camara_cenital = 23.6f;
            }
            else if (scaleheight < 0.80f)
            {
                rect.width = 1f;
                rect.height = 0.948f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -10.7f;
                this.y_camara_centrada = 15.24f;
                this.y_camara_cenital = 22.09f;
            }
            else if (scaleheight < 0.85f)
            {
                rect.width = 1f;
                rect.height = 0.944f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -10.5f;
                this.y_camara_centrada = 14.38f;
                this.y_camara_cenital = 20.5f;
            }
            else if (scaleheight < 0.90f)
            {
                rect.width = 1f;
                rect.height = 0.94f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -10.0f;
                this.y_camara_centrada = 15.09f;
                this.y_camara_cenital = 20.5f;
            }
            else if (scaleheight < 0.94f)
            {
                rect.width = 1f;
                rect.height = 0.939f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -10.2f;
                this.y_camara_centrada = 14.17f;
                this.y_camara_cenital = 20.5f;
            }
            else if (scaleheight < 1.06f)
            {
                rect.width = 1f;
                rect.height = 0.933f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -9.41f;
                this.y_camara_centrada = 13.3f;
                this.y_camara_cenital = 20.5f;
            }
            else
            {
                rect.width = 1f;
                rect.height = 0.93f;
                rect.x = 0f;
                rect.y = 0f;
                this.x_camara_centrada = -8.9f;
                this.y_camara_centrada = 12.64f;
                this.y_camara_cenital = 20.5f;
            }
            // Full height replaces only the band's height. Width and origin stay 1 and 0.
            if (alturaCompleta) rect.height = 1.0f;
            // All four cameras share one viewport, so switching views never changes the framed
            // area of the screen.
            this.camara_centrada.rect = rect;
            this.camara_cenital.rect = rect;
            this.camara_porteria.rect = rect;
            this.camara_inicial.rect = rect;
        }
        /// <summary>
        /// Sets a view directly for the tutorial. Only CENITAL and CENTRADA are handled; other
        /// values change nothing. It ignores detener and updates neither tipo_camara nor the label,
        /// so the next CambiarCamara still steps from the previous tipo_camara.
        /// </summary>
        public void CamaraFTUE(int tipo)
        {
            switch (tipo)
            {
                case CENITAL:
                    this.camara_cenital.enabled = true;
                    this.camara_centrada.enabled = false;
                    this.camara_porteria.enabled = false;
                    this.camara_cenital.transform.position = new Vector3(this.camara_cenital.transform.position.x, this.y_camara_cenital, this.camara_cenital.transform.position.z);
                    break;
                case CENTRADA:
                    this.camara_cenital.enabled = false;
                    this.camara_centrada.enabled = true;
                    this.camara_porteria.enabled = false;
                    this.camara_centrada.transform.position = new Vector3(this.x_camara_centrada, this.y_camara_centrada, this.camara_centrada.transform.position.z);
                    break;
            }
        }
        /// <summary>
        /// Steps through the views in a fixed order: centred, zenith, goal, centred. For example,
        /// tipo_camara 2 becomes 3, which equals NO_CAMARA and wraps to 0, then becomes 1, then 2.
        /// </summary>
        public void CambiarCamara()
        {
            if (detener) return;
            // When the label animator is already in its activated state, the deactivate trigger is
            // set as well as the activate one.
            if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("TextoTipoCamaraActivado"))
            {
                this.animator.SetTrigger("desactivar_texto_tipo_camara");
            }
            this.animator.SetTrigger("activar_texto_tipo_camara");
            // Captured before the switch, so the controller receives both the old label and the
            // new one.
            string textoAnterior = this.text_pantalla_tipo_camara.text;
            this.tipo_camara += 1;
            if (this.tipo_camara == NO_CAMARA) this.tipo_camara = CENITAL;
            switch (this.tipo_camara)
            {
                case CENITAL:
                    this.camara_cenital.enabled = true;
                    this.camara_centrada.enabled = false;
                    this.camara_porteria.enabled = false;
                    if(this.id_idioma== 1)
                    {
                        this.text_pantalla_tipo_camara.text = "CENITAL";
                    }else
                    {
                        this.text_pantalla_tipo_camara.text = "ZENITH";
                    }
                    break;
                case PORTERIA:
                    this.camara_cenital.enabled = false;
                    this.camara_centrada.enabled = false;
                    this.camara_porteria.enabled = true;
                    if (this.id_idioma == 1)
                    {
                        this.text_pantalla_tipo_camara.text = "PORTERÍA";
                    }
                    else
                    {
                        this.text_pantalla_tipo_camara.text = "GOAL";
                    }                    
                    break;
                case CENTRADA:
                    this.camara_cenital.enabled = false;
                    this.camara_centrada.enabled = true;
                    this.camara_porteria.enabled = false;
                    if (this.id_idioma == 1)
                    {
                        this.text_pantalla_tipo_camara.text = "CENTRADA";
                    }
                    else
                    {
                        this.text_pantalla_tipo_camara.text = "CENTRED";
                    }        
                    break;
            }
            this.controlador.CambioCamara(textoAnterior, this.text_pantalla_tipo_camara.text);
        }
        /// <summary>
        /// Pauses per-frame camera work and switching. Continuar resumes them, and an unfinished
        /// intro carries on from its current factor.
        /// </summary>
        public void Detener()
        {
            detener = true;
        }
        public void Continuar()
        {
            detener = false;
        }
    }
}
