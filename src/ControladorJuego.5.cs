using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;

namespace Drasarel
{
	public partial class ControladorJuego : Photon.MonoBehaviour {

		/****************/
		/* MENU HABILIDADES */
		/****************/
		void CargarFormacionesEnMenuHUD()
		{
			string rutaPadreListaFormaciones = "/Juego/GUI/Pausa/SubMenu/MenuFormacion/GridFormacion/Contenedor";

			for (int i = 0; i < gestorDatos.DameNumElementosInventario(); i++) {
				DatosInventario datosInventarioPos = gestorDatos.DameDatosInventarioPorPos (i);

				if (datosInventarioPos.tipo_producto == 1) { // Si es formacion


					DatosFormacion datosFormacion = gestorDatos.DameDatosFormacionPorId (datosInventarioPos.id_producto);

					GameObject formacion = Instantiate (Resources.Load ("Prefabs/FormacionJuego", typeof(GameObject))) as GameObject;
					formacion.name = datosFormacion.id.ToString ();
					formacion.transform.SetParent(objListaFormaciones.transform);
					formacion.GetComponent<RectTransform>().localPosition = new Vector3 (0f, 0f, 0f);
					formacion.GetComponent<RectTransform>().localScale    = new Vector3 (1f, 1f, 1f);

					ToggleGroup gToggle = objListaFormaciones.GetComponent<ToggleGroup> ();
					Toggle formacionToggle = formacion.GetComponent<Toggle> ();
					formacionToggle.name = datosFormacion.id.ToString ();
					formacionToggle.group = gToggle;


					// Cargamos el dibujo de la formacion que corresponda
					Sprite spriteFormacion = controladorDatos.DameSprite(datosFormacion.nombre_sprite,2);

					string rutaPadreFormacion = rutaPadreListaFormaciones + "/" + datosFormacion.id.ToString ();

					Image imaFormacion = GameObject.Find (rutaPadreFormacion + "/Formacion").GetComponent<Image>();
					imaFormacion.sprite = spriteFormacion;

					// Cargamos el nombre de la formacion
					Text textoNombre = GameObject.Find (rutaPadreFormacion + "/Nombre").GetComponent<Text>();
					textoNombre.text = datosFormacion.nombre;
				}
			}
		}

		private void MarcarFormacion(DatosFormacion pDatosFormacion)
		{
			Toggle[] liFormaciones = objListaFormaciones.GetComponentsInChildren<Toggle> ();

			for (int i = 0; i < liFormaciones.Length; i++) {
				if (liFormaciones [i].name.Equals (pDatosFormacion.id.ToString ())) {
					liFormaciones [i].isOn = true;
				} else {
					liFormaciones [i].isOn = false;
				}
			}
		}


		/****************/
		/* FIN MENU HABILIDADES */
		/****************/


		/*****************/
		/* GETTER Y SETTER*/
		/*****************/

		public void ContrarioSinConexion()
		{
		}


		public int DameTipoPartido()
		{
			return tipoPartido;
		}


		public bool SiEsFinPartido()
		{
			return finPartido;
		}


		/*************************/
		/* ESTADO SELECCION CHAPA*/
		/*************************/

		private int DameTiempoTurno()
		{
			int tiempo;

			if (SiEsMiTurno ()) {
				tiempo = 15 + habilidadTiempoTurnoPropio - 1;
			} else {
				tiempo = 15 + habilidadTiempoTurnoContrario - 1;
			}

			return tiempo;
		}


		private void EstadoSeleccionChapa()
		{
			if (modoTraining) {
				objMenuHabilidades.SetActive (true);
			}

			OcultarMarcadores();
			objPosInicialTurno.SetActive (false);
			objDireccionDisparo.SetActive (false);
			objIndicadorPotenciaDisparo.SetActive (false);
			objMarcasSeleccionChapa.MostrarMarcasTurno (IDTurno);
			simulacionHecha = false;
			habilidadGolEnPropiaPuertaGuente.Continuar();

			// Siguiente estado la espera a que el jugador seleccione chapa
			estado = Estado.ESPERANDO_SELECCION_JUGADOR;
		}


		private void MostrarLineaPotenciaDisparo()
		{
			Vector2 punto1 = pInicialDisparo - vDireccionDisparo*distPInicialAPSeleccionada;
			Vector2 punto2 = pInicialDisparo - vDireccionDisparo*distPInicialLinea;
			Vector2 punto3 = punto2 + vDireccionDisparo*distPInicialFlecha;
			Vector2 vDireccion;
			float distancia;
			int segmentos = 30;
			float distanciarPunto;


			distanciarPunto = (punto3 - punto1).magnitude;
			lineRenderer.positionCount = segmentos;
			for (int i=1; i<=segmentos; i++)
			{
				distancia = (float)i/(float)segmentos;
				vDireccion = punto1 - vDireccionDisparo*(distancia*distanciarPunto);
				lineRenderer.SetPosition (i-1, new Vector3 (vDireccion.x, 0.01f, vDireccion.y));
			}
			lineRenderer.enabled = true;
		
			objTriangulo.SetActive (true);
			objTriangulo.transform.position = new Vector3 (punto2.x, 0.01f, punto2.y);
		}


		IEnumerator DispararSimulacion(bool siSoyEquipoLocal)
		{
            yield return new WaitForSeconds(1.0f);
        }


		/*
		 * Se encarga de calcular la fuerza del disparo en funcion de la potencia del disparo y la 
		 * distancia disparo.
		 */
		private void ModificarFuerzaDisparo(Vector2 direccionDisparo, float potencia)
		{
			fuerzaDisparar = new Vector3 (direccionDisparo.x * potencia * 10, 0.01f, direccionDisparo.y * potencia * 10);
		}


		public void VolumenEfectosSonido()
		{
			controladorDatos.VolumenEfectosSonido (sliderVolumenEfectos.value);
		}


		public void VolumenMusica()
		{
			controladorDatos.VolumenMusica (sliderVolumenMusica.value);
		}


		public void ActivarMusica()
		{
			controladorDatos.ActivarMusica (toggleActivarMusica.isOn);
		}


		public void ActivarEfectosSonido()
		{
			controladorDatos.ActivarEfectosSonido (toggleActivarEfectosSonido.isOn);
		}


		public void VolumenAmbientePartido()
		{
			controladorDatos.VolumenAmbientePartido (sliderVolumenAudienciaPartido.value);
		}


		public void ActivarAmbientePartido()
		{
			controladorDatos.ActivarAmbientePartido (toggleActivarAmbientePartido.isOn);
		}


		/**
		 * Se encarga de gestionar el estado GOL.
		 */
		public void Gol(string pEquipoGol)
		{
			if (modoTraining) {
				finTraining = false;
				if (pEquipoGol.CompareTo ("IPL") != 0) {
					finTraining = true;
				}
				return;
			}

			if (finPartido) {
				return;
			}

			if (finTraining) {
				return;
			}

			if (Application.isMobilePlatform) {
				Handheld.Vibrate ();
			}

			balonEntro = true;
			finTraining = true;

			switch (tipoPartido) {
			case (1):
				objBalon.DetenerBalon ();
				break;
			case (3):
				objBalon.DetenerBalon ();
				break;
			case (4):
				if (SiEsMiTurno ()) {
					objBalon.DetenerBalon ();
				}
				break;
			case (2):
				if (SiEsMiTurno ()) {
					objBalon.DetenerBalon ();
				}
				break;
			}


			accionHecha = Acciones.ACCION_ESPERANDO;
			estado = Estado.ESPERANDO;
			pitadoGol = false;
			pitadoFuera = false;

			if (pEquipoGol.CompareTo ("IPL") == 0) {
				IDEquipoGol = 10;		
			} else {
				IDEquipoGol = 20;	
			}
				
			if (siHabilidadGolGuenteActiva) {
				habilidadGolEnPropiaPuertaAplicada = true;
				// Modificamos marcadores
				controladorAudio.SonidoPitidoGolNulo ();
				marcadorFlotanteGolEnPropiaPuerta.SetActive (true);
				if (IDEquipoGol == 10) {
					ActualizarEscudoEquipo (marcadorFlotanteGolEnPropiaPuerta, spriteEscudoVisitante);
				} else {
					ActualizarEscudoEquipo (marcadorFlotanteGolEnPropiaPuerta, spriteEscudoLocal);
				}
				han_AnimacionPitidoGolNulo.SetBool ("activar", true);


			} else {	// GOOOLLLLLLLLLLLLLLLLLLLLLLLL!
				controladorAudio.SonidoGolComentarista ();
				controladorAudio.SonidoGolAmbiente ();
				habilidadGolEnPropiaPuertaAplicada = false;
				// Modificamos marcadores
				marcadorFlotanteGol.SetActive (true);
				if (IDEquipoGol == 10) {
					golesVisitante = golesVisitante + 1;
					ActualizarEscudoEquipo (marcadorFlotanteGol, spriteEscudoVisitante);
				} else {
					golesLocal = golesLocal + 1;
					ActualizarEscudoEquipo (marcadorFlotanteGol, spriteEscudoLocal);
				}
				han_AnimacionGol.SetBool ("activar", true);

				if (tipoPartido == 1){
					ActivarEfectoConfetti ();

				}else{
					if (IDEquipoGol == 20 && SiSoyEquipoLocal ()) {
						ActivarEfectoConfetti ();

					} else if (IDEquipoGol == 10 && SiSoyEquipoVisitante ()) {
						ActivarEfectoConfetti ();
					}
				}
			}
		}


		private void ActivarEfectoConfetti(){
			confettiLeft.Play ();
			confettiMid.Play ();
			confettiRight.Play();
		}


		public void IniciarEfectoBandaGol()
		{
			if (habilidadGolEnPropiaPuertaAplicada) {
				han_AnimacionPitidoGolNulo.SetBool ("activar", false);
				marcadorFlotanteGolEnPropiaPuerta.SetActive (false);
				controladorAudio.SonidoPitidoInicioPartido ();
			} else {
				han_AnimacionGol.SetBool ("activar", false);
				marcadorFlotanteGol.SetActive (false);
			}
			efectoBandaGol.SetActive (true);
			han_EfectoBandaGol.SetBool ("activar", true);
		}


		public void ContinuarPartido()
		{
			han_EfectoBandaGol.SetBool ("activar", false);
			objBalon.InicioJugada ();
			objBalon.AlCentro ();
			objMarcasSeleccionChapa.InicioJugada();

			// Recoloca chapas
			if(SiSoyEquipoLocal()){
				objMarcasSeleccionChapa.EnFormacion (datosFormacionJugadorActual, datosFormacionJugadorOponente);
			}else{
				objMarcasSeleccionChapa.EnFormacion (datosFormacionJugadorOponente, datosFormacionJugadorActual);
			}

			//Resetea marcadores
			marcadorIndividual_L.sprite = digitos_marcador [golesLocal];
			marcadorIndividual_V.sprite = digitos_marcador [golesVisitante];
		}


		public void BotonContinuarPantallaResultadoPartido()
		{
			AbandonarConexion ();
		}


		public void AbandonarConexion()
		{
			if (tipoPartido == 2 || tipoPartido == 4) {
				if (controladorConexion.SiPreparadoParaJugar ()) {
					if (controladorConexion.SiContrarioConectado ()) {
						photonView.RPC ("PUNRPC_O", PhotonTargets.Others, new object[]{});

					}
					controladorConexion.AbandonarRoom ();
				}
			}
			controladorDatos.CargarMenuPrincipal (EscenaOrigenPrincipal);
		}


		/**
		 * Se encarga de tratar el abandono de partido.
		 */
		public void AbandonarJuego()
		{
			controladorAudio.Activar (false);
			accionHecha = Acciones.ACCION_ESPERANDO;
			estado = Estado.ESPERANDO;

			// Si es partido ya comenzado
			if (!simulacionPartido && !partidoControlIA && (tipoPartido != 1)) {
				// Incrementamos partidos jugados
				datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1;
				// Incrementamos partidos perdidos
				datosInventario.partidos_perdidos = datosInventario.partidos_perdidos + 1;
				datosInventario.partidos_perdidos_seguidos = datosInventario.partidos_perdidos_seguidos + 1;
				datosInventario.ultimo_partido_ganado = false;
				// Reiniciamos partidos ganados seguidos
				datosInventario.partidos_ganados_seguidos = 0;
				// Actualizamos goles favor
				if (SiSoyEquipoLocal ()) {
					datosInventario.goles_favor = datosInventario.goles_favor + golesLocal;
					datosInventario.goles_contra = datosInventario.goles_contra + golesVisitante;
				} else {
					datosInventario.goles_favor = datosInventario.goles_favor + golesVisitante;
					datosInventario.goles_contra = datosInventario.goles_contra + golesLocal;
				}
				controladorDatos.ActualizarEstadisticaEquipo (datosInventario);
				// Guardamos resultados bot
				if (tipoPartido == 3 && datosClasificacionBot != null) {
					datosEquipoOponente.xp = datosEquipoOponente.xp + 1;
					datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + controladorPremioXP.puntos_ganador;
					datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;

					// Guardamos en la BD
					gestorDatos.ActualizarDatosClasificacionAsync(datosClasificacionBot);
					gestorDatos.ActualizarDatosEquipoBotAsync(datosEquipoOponente);
				}
			}

			// Guardamos goles favor y contra
			if (SiSoyEquipoLocal()) {
				habilidadOptenerInformacionPartidoGlobal.goles_favor = golesLocal;
				habilidadOptenerInformacionPartidoGlobal.goles_contra = golesVisitante;
			} else {
				habilidadOptenerInformacionPartidoGlobal.goles_favor = golesVisitante;
				habilidadOptenerInformacionPartidoGlobal.goles_contra = golesLocal;
			}

			habilidadOptenerInformacionPartidoGlobal.habilidad_bombeo_usadas = habilidadOptenerInformacionPartidoGlobal.habilidad_bombeo_usadas - datosProductoSeleccionadoGlobal.cantidad_producto;

			AbandonarConexion ();
			GuardarAjustesAudio ();
		}


		void MenuActivo()
		{
			menuActivo = true;
		}


		void MenuNoActivo()
		{
			menuActivo = false;
		}


		public void FinEfectoVersus()
		{
			
			efectoVersus.SetActive (false);
			habilidadGolEnPropiaPuertaGuente.EfectoInicial();
		}


		/*
		 * Activa el efecto de inicio de partido.
		 */
		public void InicioPartido()
		{
			if (modoTraining) {
				return;
			}
				
			efectoInicioPartido.SetActive (true);
			efectoInicioPartido.GetComponent<Animator> ().SetTrigger ("activar_inicio_partido");
			han_HUD.SetBool ("activar_HUD", true);

			controladorAudio.SonidoPitidoInicioPartido ();
		}




		public void FinInicioPartido()
		{
			efectoInicioPartido.SetActive (false);

			// Reiniciamos tiempo de turno
			RestablecerCronometroTurno();

			pitadoFuera = true;
			pitadoGol = true;

			if (SiSoyEquipoLocal()) {
				EstadoSeleccionChapa ();
			} else {
				objMarcasSeleccionChapa.MostrarMarcasTurno (IDTurno);
			}

			objNombreEquipoLocal.SetActive(true);

              // trigger training message if played less than 3 games
              if (datosInventario.partidos_jugados < 3)
              {
                  StartCoroutine(MensajesFTUE());
              }          
		}


		public void FinEfectoBandaGol()
		{
			efectoBandaGol.SetActive (false);
			// Evaluamos estado a llamar
			if (habilidadGolEnPropiaPuertaAplicada) {
				habilidadGolEnPropiaPuertaAplicada = false;
				estado = Estado.GOL;
			} else {
				marcadorFlotanteMarcador.SetActive (true);
				mf_m_on_GolesLocal.text = golesLocal.ToString ();
				mf_m_on_GolesVisitante.text = golesVisitante.ToString ();
				if (IDEquipoGol == 10) { // Si marca equipo visitante
					han_MarcadorGol.SetBool ("gol_local_activar", false);
					han_MarcadorGol.SetBool ("gol_visitante_activar", true);
				} else {// Si marca equipo local
					han_MarcadorGol.SetBool ("gol_visitante_activar", false);
					han_MarcadorGol.SetBool ("gol_local_activar", true);
				}
				StartCoroutine (EsperarFinMarcadorFlotante ());
			}	
		}


		public void BotonMenuPausaActivar()
		{
			if (!han_HUD.GetBool ("activar_menu_pausa")) {
				han_HUD.SetBool ("activar_menu_pausa", true);
				han_HUD.SetBool ("desactivar_menu_pausa", false);
				han_HUD.SetBool ("activar_submenu_pausa", false);
				han_HUD.SetBool ("desactivar_submenu_pausa", false);
				MenuActivo ();
				habilidadGolEnPropiaPuertaGuente.Detener();
			}
		}
		

		public void BotonCerrarMenu()
		{
			if (siCambioFormacion) {
				Toggle[] liFormaciones = objListaFormaciones.GetComponentsInChildren<Toggle> ();
				for(int i = 0; i < liFormaciones.Length; i++){
					if (liFormaciones [i].isOn) {
						if (!liFormaciones [i].name.Equals (datosEquipo.id_formacion.ToString ())) {
							// Guardamos datosJugadorActual 
							datosFormacionJugadorActual = gestorDatos.DameDatosFormacionPorId (int.Parse (liFormaciones [i].name));
							datosEquipo.id_formacion = datosFormacionJugadorActual.id;

							// Avisamos a contrario de cambio
							if (tipoPartido == 2 || tipoPartido == 4) {
								photonView.RPC ("PUNRPC_B", PhotonTargets.Others, new object[]{ datosFormacionJugadorActual.id});
							}
						}
					}
				}
				siCambioFormacion = false;
			}

			han_HUD.SetBool ("activar_menu_pausa", false);
			han_HUD.SetBool ("desactivar_menu_pausa", true);
			han_HUD.SetBool ("activar_submenu_pausa", false);
			han_HUD.SetBool ("desactivar_submenu_pausa", true);
			GuardarAjustesAudio ();
			MenuNoActivo ();
			habilidadGolEnPropiaPuertaGuente.Continuar();
		}


		public void GuardarAjustesAudio()
		{
			OpcionesAjustes lAjustes = controladorDatos.DameAjustes ();
			lAjustes.efectos_activo = toggleActivarEfectosSonido.isOn;
			lAjustes.musica_activo = toggleActivarMusica.isOn;
			lAjustes.ambiente_partido_activo = toggleActivarAmbientePartido.isOn;
			lAjustes.nivel_efectos = sliderVolumenEfectos.value;
			lAjustes.nivel_musica = sliderVolumenMusica.value;
			lAjustes.nivel_ambiente_partido = sliderVolumenAudienciaPartido.value;
			controladorDatos.ActualizarAjustes (lAjustes);
		}


		public void BotonCambiarCamara()
		{
			habilidadGolEnPropiaPuertaGuente.CambiarCamara();
			StartCoroutine (EfectoBotonCamaraPulsado ());
		}


		public void BotonMenuHabilidadesActivar()
		{
			if (toggleMenuHabilidades.isOn) {
				han_MenuHabilidades.SetBool ("activar_menu_habilidades", true);
			} else {
				han_MenuHabilidades.SetBool ("activar_menu_habilidades", false);
			}
		}

		public void BotonMenuEmoticonosActivar()
		{
			if (menuEmoticonos.GetComponent<Toggle> ().isOn) {
				han_MenuEmoticonos.SetBool ("activar_menu_emoticonos", true);
			} else {
				han_MenuEmoticonos.SetBool ("activar_menu_emoticonos", false);
			}
		}

		/**
		 * Se llama cuando se realiza un cambio en la formacion, interruptor.
		 * 
		 */
		public void CambioEnFormacion()
		{
			siCambioFormacion = true;
		}


		/**
		 * Se encarga de mostrar el emoticono seleccionado por la persona.
		 *
		 */
		public void MostrarEmoticonoSeleccionado(int pId)
		{
			if (SiSoyEquipoLocal()) {
				spriteEmoticonoLocal.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			} else {
				spriteEmoticonoVisitante.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			}
			DesactivarBotonEmoticonos ();
			MostrarEmoticonoEnContrario (pId);
		}


		private void MostrarEmoticonoSeleccionadoPorContrario(int pId)
		{
			if (SiSoyEquipoLocal()) {
				spriteEmoticonoVisitante.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			} else {
				spriteEmoticonoLocal.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			}
		}


		public void MostrarEmoticonoEnContrario(int pId)
		{
			if (SiSoyEquipoLocal()) {
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			} else {
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			}
			// Avisamos a contrario de nuevo emoticono
			if (tipoPartido == 2 || tipoPartido == 4) {
				photonView.RPC ("PUNRPC_C", PhotonTargets.Others, new object[]{pId});
			}
		}


		IEnumerator EmoticonosEnPantalla()
		{
			yield return new WaitForSecondsRealtime (INTERVALO_SPAM_EMOTICONOS);
			objBotonEmoticono.GetComponent<Toggle> ().interactable = true;
			objBotonEmoticono.GetComponent<Toggle> ().isOn = false;
		}


		IEnumerator EfectoBotonCamaraPulsado()
		{
			yield return new WaitForSeconds (0.5f);

			if (datosClasificacionBot != null) {
				coinsPremioBot.monedas.Play ();
			}
		}

		IEnumerator EfectoFinPartido()
		{
			yield return new WaitForSeconds (1);
			if (golesLocal > golesVisitante) {
				if (SiSoyEquipoLocal ()) { // equipo local termina ganando el partido
					coinsLeftVictory.Play ();
					coinsRightVictory.Play ();
				}
			} else {
				if (SiSoyEquipoVisitante ()) { // equipo visitante termina ganando el partido
					coinsLeftVictory.Play ();
					coinsRightVictory.Play ();
				}
			}
		}


		IEnumerator EsperarFinMarcadorFlotante()
		{
			yield return new WaitForSeconds (1.0f);
			mf_m_on.SetBool("activar", true);
		}

		/**
		 *	Establece los elementos de la clase a los ajustes, recogidos de SharedPreferences o los por defecto,
		 * pertinentes.
		 */
		private void PersonalizarControlesSegunAjustes()
		{
			OpcionesAjustes lAjustes = controladorDatos.DameAjustes ();
			toggleActivarEfectosSonido.isOn = lAjustes.efectos_activo;
			toggleActivarMusica.isOn = lAjustes.musica_activo;
			toggleActivarAmbientePartido.isOn = lAjustes.ambiente_partido_activo;
			sliderVolumenEfectos.value = lAjustes.nivel_efectos;
			sliderVolumenMusica.value = lAjustes.nivel_musica;
			sliderVolumenAudienciaPartido.value = lAjustes.nivel_ambiente_partido;
		}


		/**
		 * Se encarga de actualizar el escudo del equipo del GameObject pGameObject.
		 */
		private void ActualizarEscudoEquipo(GameObject pGameObject, Sprite pSprite)
		{
			pGameObject.transform.Find("Escudo").gameObject.GetComponent<Image>().sprite = pSprite;
		}


		/**
		 * Se encarga de deshabilitar el botón de emoticonos un tiempo.
		 */
		private void DesactivarBotonEmoticonos()
		{
			StartCoroutine(EmoticonosEnPantalla());
		}


		/*
		 *	Se encarga de activar la secuencia del efecto versus al inicio del 
		 * partido con los nombres, escudos, etc.
		 */
		public IEnumerator ActivarEfectoVersus()
		{
			
			yield return new WaitForSecondsRealtime (0.5f);
			efectoVersus.SetActive (true);
		}


		private void PantallaContrarioAbandona()
		{
			controladorAudio.Activar (false);
			pantallaContrarioAbandona.SetActive (true);
			confettiContrarioAbandona.Play ();
			confettiContrarioAbandonaB.Play ();
			confettiContrarioAbandonaC.Play ();

			// Rellenamos escudo
			if (SiSoyEquipoLocal ()) { 
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/Escudo").GetComponent<Image> ().sprite = spriteEscudoLocal;
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/NombreEquipo").GetComponent<Text> ().text = nombreEquipoContrario;
			} else {
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/Escudo").GetComponent<Image> ().sprite = spriteEscudoVisitante;
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/NombreEquipo").GetComponent<Text> ().text = nombreEquipoLocal;
			}

			StartCoroutine (EfectoMonedasPantallaContrarioAbandona ());
		}


		IEnumerator EfectoMonedasPantallaContrarioAbandona()
		{
			yield return new WaitForSecondsRealtime (1.0f);
			coinSparkLeft.Play ();
			coinSparkRight.Play ();
		}


		/*****************************/
		/* FIN ESTADO SELECCION CHAPA*/
		/*****************************/


		public bool SiEsMiTurno()
		{
			return IDTurno == IDJugador;
		}


		private void FinPartido()
		{
			if (finPartido) {
				return;
			}

			finPartido = true;
			StartCoroutine (EfectoFinPartido ());
			objPosInicialTurno.SetActive (false);
			OcultarMarcadores ();
			MenuNoActivo ();
			controladorAudio.SonidoPitidoFinalPartido ();
			accionHecha = Acciones.ACCION_ESPERANDO;
			pitadoFuera = false;
			pitadoGol = false;
			objMarcasSeleccionChapa.OcultarMarcasTurno (IDTurno);

			// ONLINE
			if (tipoPartido == 4 || tipoPartido == 3) {
				if(tipoPartido == 4){
					if(SiSoyEquipoLocal()){
						photonView.RPC ("PUNRPC_H", PhotonTargets.Others, new object[]{});
					}
				}

				if (golesLocal > golesVisitante) { // Maestro gana

					if(SiSoyEquipoLocal()){ // Ganador
						// Apunta victoria
						datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1 ;
						datosInventario.partidos_ganados = datosInventario.partidos_ganados + 1;
						datosInventario.goles_favor = datosInventario.goles_favor + golesLocal;
						datosInventario.goles_contra = datosInventario.goles_contra + golesVisitante;
						datosInventario.ultimo_partido_ganado = true;
						datosInventario.partidos_perdidos_seguidos = 0;
						datosInventario.partidos_ganados_seguidos = datosInventario.partidos_ganados_seguidos + 1;
						// Guardamos en ranking
						datosClasificacion.puntuacion = datosClasificacion.puntuacion + controladorPremioXP.puntos_ganador;
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
						// Guardamos en campaña
						datosEquipo.monedas = datosEquipo.monedas + controladorPremioXP.monedas_premio;
						datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_ganador;

						controladorDatos.GananciaMonedas(controladorPremioXP.monedas_premio);

						if (tipoPartido == 3 && datosClasificacionBot != null) {
							datosEquipoOponente.xp = datosEquipoOponente.xp + 1 ;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
						}

					}else if (SiSoyEquipoVisitante()){ // perdedor
						// Apunta derrota
						datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1 ;
						datosInventario.partidos_perdidos = datosInventario.partidos_perdidos + 1;
						datosInventario.partidos_perdidos_seguidos = datosInventario.partidos_perdidos_seguidos + 1;
						datosInventario.partidos_ganados_seguidos = 0;
						datosInventario.goles_favor = datosInventario.goles_favor + golesVisitante;
						datosInventario.goles_contra = datosInventario.goles_contra + golesLocal;
						datosInventario.ultimo_partido_ganado = false;
						// Guardamos en campaña
						datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_perdedor;
						// Guardamos en ranking
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesVisitante;
					}

				} else if (golesLocal < golesVisitante) { // Contrario gana
					if(SiSoyEquipoLocal()){ // Perdedor
						// Apunta derrota
						datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1;
						datosInventario.partidos_perdidos = datosInventario.partidos_perdidos + 1;
						datosInventario.partidos_perdidos_seguidos = datosInventario.partidos_perdidos_seguidos + 1;
						datosInventario.partidos_ganados_seguidos = 0;
						datosInventario.goles_favor = datosInventario.goles_favor + golesLocal;
						datosInventario.goles_contra = datosInventario.goles_contra + golesVisitante;
						datosInventario.ultimo_partido_ganado = false;
						// Guardamos en campaña
						datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_perdedor;
						// Guardamos en ranking
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
						if (tipoPartido == 3 && datosClasificacionBot != null) {
							datosEquipoOponente.xp = datosEquipoOponente.xp + 1 ;
							datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + controladorPremioXP.puntos_ganador;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
						}
					}else if (SiSoyEquipoVisitante()){ // ganador
						// Apunta victoria
						datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1 ;
						datosInventario.partidos_ganados = datosInventario.partidos_ganados + 1;
						datosInventario.goles_favor = datosInventario.goles_favor + golesVisitante;
						datosInventario.goles_contra = datosInventario.goles_contra + golesLocal;
						datosInventario.ultimo_partido_ganado = true;
						datosInventario.partidos_perdidos_seguidos = 0;
						datosInventario.partidos_ganados_seguidos = datosInventario.partidos_ganados_seguidos + 1;
						// Guardamos en ranking
						datosClasificacion.puntuacion = datosClasificacion.puntuacion + controladorPremioXP.puntos_ganador;
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesVisitante;
						// Guardamos en campaña
						datosEquipo.monedas = datosEquipo.monedas + controladorPremioXP.monedas_premio;
						datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_ganador;

						controladorDatos.GananciaMonedas(controladorPremioXP.monedas_premio);
					}

				} else if (golesLocal == golesVisitante) { // empate
					// Apuntamos empate
					datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1;
					datosInventario.partidos_empatados = datosInventario.partidos_empatados + 1;
					datosInventario.goles_favor = datosInventario.goles_favor + golesLocal;
					datosInventario.goles_contra = datosInventario.goles_contra + golesVisitante;
					datosInventario.ultimo_partido_ganado = false;
					datosInventario.partidos_perdidos_seguidos = 0;
					datosInventario.partidos_ganados_seguidos = 0;
					// Guardamos en ranking
					datosClasificacion.puntuacion = datosClasificacion.puntuacion + controladorPremioXP.puntos_empate;
					datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
					// Guardamos en campaña
					datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_empate;
					if (tipoPartido == 3 && datosClasificacionBot != null) {
							datosEquipoOponente.xp = datosEquipoOponente.xp + 1 ;
							datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + controladorPremioXP.puntos_empate;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
					}
				}

				// Cerramos room
				if (tipoPartido == 4) {
					controladorConexion.AbandonarRoom ();
				}
            
				// Guardamos datos inventarios
				controladorDatos.ActualizarEstadisticaEquipo (datosInventario);
				// Guardamos datosClasificacion
				controladorDatos.ActualizarDatosClasificacion (datosClasificacion);
				// Guardamos datosEquipaciones
				controladorDatos.ActualizarDatosEquipo (datosEquipo);

				// Actualizamos productos entrenamiento en inventario principal

				DatosInventario d = gestorDatos.DameDatosInventarioPorIdProducto (datosEquipo.id_equipacion, 2);
				if (SiSoyEquipoLocal ()) {
					d.goles_marcados = d.goles_marcados + golesLocal;
				} else {
					d.goles_marcados = d.goles_marcados + golesVisitante;
				}


				gestorDatos.ActualizarDatosInventario (d);

				// Guardamos resultados bot, si competimos contra bot PvEClas
				if (tipoPartido == 3 && datosClasificacionBot != null) {
					gestorDatos.ActualizarDatosClasificacionAsync (datosClasificacionBot);
					gestorDatos.ActualizarDatosEquipoBotAsync (datosEquipoOponente);
				}
            
			} else if (tipoPartido == 2) {
				// Enviamos finPartido
				photonView.RPC ("PUNRPC_H",PhotonTargets.Others, new object[]{});
				// Actualizar Monedas
				if (golesLocal > golesVisitante && SiSoyEquipoLocal()) { // Maestro gana
					datosEquipo.monedas = datosEquipo.monedas + controladorPremioXP.monedas_premio;
					controladorDatos.GananciaMonedas(controladorPremioXP.monedas_premio);
				} else if (golesLocal < golesVisitante && SiSoyEquipoVisitante()) { // Esclavo gana
					datosEquipo.monedas = datosEquipo.monedas + controladorPremioXP.monedas_premio;
					controladorDatos.GananciaMonedas(controladorPremioXP.monedas_premio);
				}

				// Desconectamos
				controladorConexion.AbandonarRoom ();

				// Guardamos datosEquipo
				controladorDatos.ActualizarDatosEquipo (datosEquipo);
			}

			// Guardamos goles favor y contra
			if (SiSoyEquipoLocal()) {
				habilidadOptenerInformacionPartidoGlobal.goles_favor = golesLocal;
				habilidadOptenerInformacionPartidoGlobal.goles_contra = golesVisitante;
			} else {
				habilidadOptenerInformacionPartidoGlobal.goles_favor = golesVisitante;
				habilidadOptenerInformacionPartidoGlobal.goles_contra = golesLocal;
			}
			
			habilidadOptenerInformacionPartidoGlobal.habilidad_bombeo_usadas = habilidadOptenerInformacionPartidoGlobal.habilidad_bombeo_usadas - datosProductoSeleccionadoGlobal.cantidad_producto;
		}


		/**
		 * Restablece el cronometro del turno.
		 * 
		 */
		private void RestablecerCronometroTurno()
		{
			tiempoPorTurno = DameTiempoTurno();
			cronometroTurno.fillAmount = 1;
		}


		/**
		 * Cambia el turno del jugador.
		 * 
		 */
		private void CambioTurno()
		{
			if (IDTurno == 10) {
				IDTurno = 20;
			
				// HUD
				objNombreEquipoLocal.SetActive (false);
				objNombreEquipoVisitante.SetActive (true);
			} else {
				IDTurno = 10;

				// HUD
				objNombreEquipoLocal.SetActive (true);
				objNombreEquipoVisitante.SetActive (false);
			}
		}


		/*
		 *  Fin del turno actual.
		 *
		 */
		private void TurnoFinalizado()
		{
			estado = Estado.CAMBIO_TURNO;
		}


		/**
		 * Devuelve si soy equipo local en el
		 * partido.
		 */
		private bool SiSoyEquipoLocal()
		{
			return IDJugador == 10;
		}


		/**
		 * Devuelve si soy equipo visitante en el
		 * partido.
		 */
		private bool SiSoyEquipoVisitante()
		{
			return IDJugador == 20;
		}


		/**
		 * Marco como equipo local.
		 */
		private void MarcarComoEquipoLocal()
		{
			IDJugador = 10;
		}


		/**
		 * Marco como equipo visitante.
		 */
		private void MarcarComoEquipoVisitante()
		{
			IDJugador = 20;
		}
		

		public void ContrarioAbandonaJuego()
		{
			// Reinicio variables
			if (finPartido) {
				return;
			}
			finPartido = true;

			// Cerramos room
			controladorConexion.AbandonarRoom ();
				
			accionHecha = Acciones.ACCION_ESPERANDO;
			estado = Estado.ESPERANDO;

			// Apuntamos victoria
			PantallaContrarioAbandona ();
			datosInventario.partidos_jugados = datosInventario.partidos_jugados + 1;
			datosInventario.partidos_ganados = datosInventario.partidos_ganados + 1 ;
			datosInventario.ultimo_partido_ganado = true;
			datosInventario.partidos_ganados_seguidos = datosInventario.partidos_ganados_seguidos + 1;
			datosInventario.ultimo_partido_ganado = true;
			datosInventario.partidos_perdidos_seguidos = 0;
			datosEquipo.monedas = datosEquipo.monedas + controladorPremioXP.monedas_premio;
			if (SiSoyEquipoLocal ()) {
				datosInventario.goles_favor = datosInventario.goles_favor + golesLocal;
				datosInventario.goles_contra = datosInventario.goles_contra + golesVisitante;
			} else {
				datosInventario.goles_favor = datosInventario.goles_favor + golesVisitante;
				datosInventario.goles_contra = datosInventario.goles_contra + golesLocal;
			}

			// Guardamos en ranking
			if (tipoPartido == 4) {
				datosClasificacion.puntuacion = datosClasificacion.puntuacion + controladorPremioXP.puntos_ganador;
			}
			datosClasificacion.goles_favor = datosInventario.goles_favor;

			datosEquipo.xp = datosEquipo.xp + controladorPremioXP.xp_ganador;

			// Guardamos datos inventarios
			controladorDatos.ActualizarEstadisticaEquipo (datosInventario);

			// Guardamos datosEquipaciones
			controladorDatos.ActualizarDatosEquipo (datosEquipo);

			// Guardamos datosClasificacion
			controladorDatos.ActualizarDatosClasificacion (datosClasificacion);
		}


		public void EnviarEstadoBalon(Vector3 pPosicion, Vector3 pDireCorreccion)
		{
			if (tipoPartido == 4 || tipoPartido == 2) {
				photonView.RPC ("PUNRPC_N", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal++});
			}
		}


		public void EnviarEstadoFinalBalon(Vector3 pPosicion, Vector3 pDireCorreccion)
		{
			if (tipoPartido == 4 || tipoPartido == 2) {
				photonView.RPC ("PUNRPC_M", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal++});
				photonView.RPC ("PUNRPC_M", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal});
			}
		}


		public void EnviarEstadoChapa(int pIDEquipo, int pIDJugador, Vector3 pPosicion)
		{
			if (tipoPartido == 4 || tipoPartido == 2) {
				photonView.RPC ("PUNRPC_L", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal++});
			}
		}


		public void EnviarEstadoFinalChapa(int pIDEquipo, int pIDJugador, Vector3 pPosicion)
		{
			if (tipoPartido == 4 || tipoPartido == 2) {
				photonView.RPC ("PUNRPC_K", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal++});
				photonView.RPC ("PUNRPC_K", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal});
			}

		}

		/****/
		/* RPCS */
		/****/

		[PunRPC]
		public void PUNRPC_P(Vector2 pDireccionDisparo, float pDistLin, float pDistMarcador)
		{
			vDireccionDisparo = pDireccionDisparo;
			distPInicialLinea = pDistLin;
			distPInicialMarcador = pDistMarcador;
			MostrarMarcadores ();
		}

		[PunRPC]
		public void PUNRPC_O()
		{
			ContrarioAbandonaJuego ();
		}

		[PunRPC]
		public void PUNRPC_N(Vector3 pPosicion, Vector3 pDireCorreccion, int pSync)
		{
			objBalon.NuevoEstadoBalon (pPosicion, pDireCorreccion, pSync);
		}

		[PunRPC]
		public void PUNRPC_M(Vector3 pPosicion, Vector3 pDireCorreccion, int pSync)
		{
			objBalon.EstadoFinalBalon (pPosicion, pDireCorreccion, pSync);
		}

		[PunRPC]
		public void PUNRPC_L(int pIDEquipo, int pIDJugador, Vector3 pPosicion, int pSync)
		{
			objMarcasSeleccionChapa.NuevoEstadoChapa (pIDEquipo, pIDJugador, pPosicion, pSync);
		}

		[PunRPC]
		public void PUNRPC_K(int pIDEquipo, int pIDJugador, Vector3 pPosicion, int pSync)
		{
			objMarcasSeleccionChapa.EstadoFinalChapa (pIDEquipo, pIDJugador, pPosicion, pSync);
		}

		[PunRPC]
		public void PUNRPC_J()
		{
			estado = Estado.NUEVA_JUGADA;
		}

		[PunRPC]
		public void PUNRPC_I()
		{
			OcultarMarcadores ();
			objPosInicialTurno.SetActive (false);
			objDireccionDisparo.SetActive (false);
			objIndicadorPotenciaDisparo.SetActive (false);
			habilidadGolEnPropiaPuertaGuente.Continuar();
			pitadoFuera = false;
			accionHecha = Acciones.ACCION_ESPERANDO;
			estado = Estado.ESPERANDO;
			objBalon.InicioJugada ();
			objMarcasSeleccionChapa.InicioJugada ();
			scriptDireccionDisparo.DisparoRealizado ();
		}

		[PunRPC]
		public void PUNRPC_H()
		{
			FinPartido ();
		}

		[PunRPC]
		public void PUNRPC_G(float pAnguloMarcado)
		{
			if (SiSoyEquipoVisitante()) {
				anguloMarcado = pAnguloMarcado;
			}
			TurnoFinalizado ();
		}

		[PunRPC]
		public void PUNRPC_F()
		{
			OcultarMarcadores ();
			objPosInicialTurno.SetActive (false);
			objDireccionDisparo.SetActive (false);
			objIndicadorPotenciaDisparo.SetActive (false);
			objMarcasSeleccionChapa.MostrarMarcasTurno (IDTurno);
		}

		[PunRPC]
		public void PUNRPC_E(int pIDJugadorMarcado)
		{
			if (SiSoyEquipoLocal()) {
				gOMarcadoActivado = objMarcasSeleccionChapa.DameJugador (20, pIDJugadorMarcado);
			} else {
				gOMarcadoActivado = objMarcasSeleccionChapa.DameJugador (10, pIDJugadorMarcado);
			}
			scriptDireccionDisparo = gOMarcadoActivado.GetComponent<ControladorChapa> ();
			// Ocultamos marcadores activos
			objMarcasSeleccionChapa.OcultarMarcasTurno (IDTurno);
			posicionInicialChapa = gOMarcadoActivado.transform.position;
			objBalon.ActualizarChapaMarcada (gOMarcadoActivado);
		}

		[PunRPC]
		public void PUNRPC_D(float pAnguloMarcado)
		{
			if (SiSoyEquipoVisitante()) {
				anguloMarcado = pAnguloMarcado;
				objMarcasSeleccionChapa.ForzarEstadoModificado(20);
			} else {
				objMarcasSeleccionChapa.ForzarEstadoModificado(10);
			}
			objBalon.ForzarEstadoModificado ();
			estado = Estado.ESPERANDO_FIN_JUGADA;
		}

		[PunRPC]
		public void PUNRPC_C(int pIdEmoticono)
		{
			MostrarEmoticonoSeleccionadoPorContrario (pIdEmoticono);
		}

		[PunRPC]
		public void PUNRPC_B(int pIdFormacionContrario)
		{
			datosEquipoOponente.id_formacion = pIdFormacionContrario;
			datosFormacionJugadorOponente = gestorDatos.DameDatosFormacionPorId(datosEquipoOponente.id_formacion);
		}

		[PunRPC]
		public void PUNRPC_A(int pTiempoTurno)
		{
			habilidadTiempoTurnoContrario = pTiempoTurno;
		}

		/****/
		/* FIN RPCS */
		/****/

		public void AudioFX(int pTipo)
		{
			switch (pTipo) {
			case 0:
				controladorAudioMenu.AudioFXBotonPrincipal ();
				break;
			case 1:
				controladorAudioMenu.AudioFXBotonSecundario ();
				break;
			case 2:
				controladorAudioMenu.AudioFXBotonAceptar ();
				break;
			case 3:
				controladorAudioMenu.AudioFXBotonCancelar ();
				break;
			case 4:
				controladorAudioMenu.AudioFXDivisas ();
				break;
			case 5:
				controladorAudio.PlayRelojTurno ();
				break;
			case 6:
				controladorAudio.StopRelojTurno ();
				break;
			}
		}

		public void iLoginPorEmail(){
			
			hayUsuarioRegistrado = true;
			usuarioRegistroCorrecto = false;
			finTraining = true;
		}

		private void iDameNombreRoom(){
			
			System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
			int nRandom = rnd.Next(1,548) ;

			if (nRandom<116){
				
				objBalon.HabilidadBombearBotActiva ();

			}
		}
	}
}
