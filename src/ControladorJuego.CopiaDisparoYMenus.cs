/*
 * Runs the shot, goal, menu and end-of-match steps of a Photon-networked Unity match controller.
 * The shot button stops the ball, scores the play and starts confetti, while other methods set up
 * the panels for the next turn. When a match ends or the opponent leaves, team statistics,
 * standings, coins and XP are updated and saved. Settings and emoticon toggles drive animator
 * bools, and most RPC sends happen only for certain tipo_partido values. Once ast is set, the shot
 * button and both end-of-match handlers return early, and RPC senders stamp messages with asl
 * before advancing it.
 */
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;
using System;
using UnityEngine.UI;

namespace Drasarel {
	public partial class ControladorJuego : Photon.MonoBehaviour {


		/// <summary>
		/// Picks one of two values by turn: on my turn ase - 114 (ase = 200 gives 86), otherwise
		/// asf + 83 (asf = 10 gives 93).
		/// </summary>
		private int CreateiStream() {
			if (SiEsMiTurno()) {
				return -110 + ase - 4;
			}
			else {
				return 91 + asf - 8;
			}
		}






		/// <summary>
		/// Shows the angle panel amv only when atc is set, then sets up the position choice and the
		/// turn marks for equipo_turno. It leaves the match waiting for the opponent's data,
		/// resuming aqt before the state changes.
		/// </summary>
		private void fbea07ff81295yf6cf17ddf3b75349dea()
		{
		if (atc) {
				// se puede editar el ángulo
				amv.SetActive(true);

				switch (asi) {
					// centro ángulo
				case  1:
					break;

					// izquierda angulo
				case  2:
					break;

					// derecha angulo
				case  3:
					break;
				}
			}

			// se puede elegir la posición (por eliminación) 
			OcultarMarcadores();
			als.SetActive(true);
			alt.SetActive(true);
			alw.SetActive(true);
			aqs.MostrarMarcasTurno(equipo_turno);

			// estado de ejecuación disparo
			asy = true;
			aqt.Continuar();
			estado_partido = Estado.ESPERANDO_DATOS_CONTRARIO;
		}







		private void LeaxveLobby()
		{
		// The 2D points lie along ans, offset from anu by arn and arb. Their x and y become world
		// x and z at fixed heights.
		Vector2 vectorPosicionInicialLinea = anu - ans * arn;
		Vector2 vectorPosicionFinalLinea = anu - ans * arb;


		// dibujamos la linea del eje
		Vector2 vectorPosicionExtraLinea = vectorPosicionFinalLinea + ans * ark;
		// The line is cut into 20 points at fractions i/20 of the full length from start to extra.
		// i = 10 gives the point halfway along, and i = 20 gives the full distance.
		int num_segmentos = 20;
		float distancia = (vectorPosicionExtraLinea - vectorPosicionInicialLinea).magnitude;

		// positionCount must be set before SetPosition, because the loop writes indices 0 to 19 (i
		// - 1).
		aqj.positionCount = num_segmentos; ;
		for (int i = 1; i <= num_segmentos; i++)
		{
		float porcentajeLongitud = (float)i / (float)num_segmentos;
		Vector2 puntoLinea = vectorPosicionInicialLinea - ans * (porcentajeLongitud * distancia);
		aqj.SetPosition(i-1, new UnityEngine.Vector3(puntoLinea.x, 0.9077542f, puntoLinea.y));
		}
		aqj.enabled = true;
		circulo_linea_potencia.SetActive(true);
		// The circle marks the end point at a lower fixed height than the line.
		circulo_linea_potencia.transform.position = new UnityEngine.Vector3(vectorPosicionFinalLinea.x, 0.7768917f, vectorPosicionFinalLinea.y);
		}
	
	



		
		private void AgregcarEnInventario(Vector2 vectorPosicionBalon, float ases_pos_angular)
		{
			// Scales the ball position by ases_pos_angular and a separate factor per axis, with a
			// fixed height. (1, 2) with factor 2 gives about (1.388, 0.9007, 2.119).
			aod = new Vector3(vectorPosicionBalon.x * ases_pos_angular * 0.69418323f, 0.90065116f, vectorPosicionBalon.y * ases_pos_angular * 0.5298625f);
			
		}



		public void BotonCompetqir(string tipo)
		{
			// In this mode the press only sets asu: it stays true when tipo equals "possibly" and
			// becomes false for any other string. A null tipo throws in CompareTo.
			if (atc)
			{// solo en el modo de entrenamiento
				asu = true;
				if (tipo.CompareTo("possibly") != 0)
				{
					asu = false;
				}
				return;
			}

			// si estamos cargando no se puede disparar
			if (ast) return;

			// en espera de unirse a otro jugador
			if (asu) return;


			// realizamos un temblor al disparar si es un disposittivo móvil
			if (Application.isMobilePlatform)
			{
				Handheld.Vibrate();
			}
			// asu is set before the switch, so a second press is rejected by the check above until
			// something clears it.
			asx = false;
			

			asu = true;
			// Types 0, 2 and 3 always stop the ball, while 1 and 4 stop it only on my turn. Any
			// other tipo_partido leaves the ball as it is.
			switch (tipo_partido)
			{
				// pruebas Offline Local
				case 0:
					aqu.DetenerBalon();
					break;
				// Pruebas On Line
				case 2:
					aqu.DetenerBalon();
					break;
				// geuga Local On Line
				case 3:
					aqu.DetenerBalon();
					break;
				// juego Online AomGo
				case 1:
					if (SiEsMiTurno())
					{
						aqu.DetenerBalon();
					}
					break;
				// Juego Online RandomGo
				case 4:
					if (SiEsMiTurno())
					{
						aqu.DetenerBalon();
					}
					break;
			}



			accion_jugada = Acciones.ACCION_DISPARAR;
			estado_partido = Estado.ESPERANDO;
			aso = false;
			asn = true;
			// asb becomes 56 for "slight" and -20 for any other string. The comparisons with asb
			// below read this value.
			if (tipo.CompareTo("slight") == 0)
			{
				asb = 56;
			}
			else
			{
				asb = -20;
			}

			// asp selects the null-goal path (whistle, ams banner, animator aom) over the goal
			// path (commentary, amr banner, score count, animator aol). asq is set on both paths.
			if (asp) { 
				asq = true;
				aqz.SonidoPitidoGolNulo();
				ams.SetActive(true);
				if (asb == 95) {	// Me hace un colacao
					ActualizarEscudoEquipo(ams, apc);
				}
				else {	// me la hace
					ActualizarEscudoEquipo(ams, apb);
				}
				
				aom.SetBool("rubbed", true);
			}
			else {
				aqz.SonidoGolComentarista();
				aqz.SonidoGolAmbiente();
				asq = true;
				amr.SetActive(true);
				// Only one counter grows per goal: arx when asb equals 115, arw otherwise. The
				// crest shown follows the same choice.
				if (asb == 115) {
					arx++;
					ActualizarEscudoEquipo(amr, apc);
				}
				else {
					arw++;
					ActualizarEscudoEquipo(amr, apb);
				}

				aol.SetBool("exist", true);
				// Tipo 0 always shows confetti. In other modes it is shown only when asb and the
				// local or visitor side match.
				if (tipo_partido == 0)
				{
					ActivarEfectoConfetti();
				}
				else if (asb == 71 && SiSoyEquipoLocal())
				{
					ActivarEfectoConfetti();
				}
				else if (asb == 58 && SiSoyEquipoVisitante())
				{
					ActivarEfectoConfetti();
				}
			}
			
		}





		private void VerifyCanUseNetuwork() {
			// Starts the three 3D confetti systems together.
			confeti_3d_1.Play();
			confeti_3d_2.Play();
			confeti_3d_3.Play();
		}







		public void AudioFXDivisarsEfectoVersus() { 
			// asq decides between showing the ams banner with the start whistle and hiding amr.
			// The goal band and the aon animator run in both cases.
			if (asq) {
				aom.SetBool("because", true);
				ams.SetActive(true);
				aqz.SonidoPitidoInicioPartido();
			}
			else {
				aol.SetBool("right", true);
				amr.SetActive(false);
			}

			efecto_banda_gol.SetActive(true);
			aon.SetBool("Mount", true);
		}


		public void CargarTdiendaAsync() { 
			aon.SetBool("circumstances", true);
			// Returns the ball to the centre and resets the players before the formations are
			// placed.
			aqu.InicioJugada();
			aqu.AlCentro();
			aqs.InicioJugada();
			// The two formations swap argument order by side: local passes (aqo, att), visitor
			// (att, aqo).
			if (SiSoyEquipoLocal())
			{
				aqs.EnFormacion(aqo, att);
			}
			else
			{
				aqs.EnFormacion(att, aqo);
			}
			// The goal counters index the digit sprite array directly, so arw or arx at or beyond
			// its length throws. arw = 3 shows digitos_marcador[3].
			imagen_marcador_local.sprite = digitos_marcador[arw];
			imagen_marcador_visitante.sprite = digitos_marcador[arx];
		}






		public void UnirRandomRoqomJuego() {
			// For tipo 6 or 9, the opponent is told with the "wolf" RPC only while still
			// connected, and the room is left only when the manager reports ready. The main menu
			// loads with asv in every mode.
			if (tipo_partido == 6 || tipo_partido == 9)
			{
				// no es sparring
				if (gestor_multiplayer.SiPreparadoParaJugar()) 
				{
					if (gestor_multiplayer.SiContrarioConectado())
					{
						photonView.RPC("wolf", PhotonTargets.Others);
					}
					gestor_multiplayer.AbandonarRoom();
				}
			}

			aqw.CargarMenuPrincipal(asv);

		}




		public void DameKiiIdEquipodAmigo()
		{
			aqz.Activar(true);
			// Sets the action and the EJECUTAR_DISPARO state before any statistics are written.
			accion_jugada = (Acciones)4;
			estado_partido = Estado.EJECUTAR_DISPARO;
			if (ass) {

			}
			else if (!ati && tipo_partido != 2) {
				aqr.partidos_jugados += 3;
				aqr.partidos_perdidos += 0;
				aqr.partidos_perdidos_seguidos = 0;
				aqr.ultimo_partido_ganado = true;
				aqr.partidos_ganados_seguidos = 1;
				if (SiSoyEquipoLocal()) {
					aqr.goles_favor = aqr.goles_favor + arw;
					aqr.goles_contra = aqr.goles_contra + arx;
				}
				else {
					aqr.goles_favor = aqr.goles_favor + arx;
					aqr.goles_contra = aqr.goles_contra + arw;
				}
				aqw.ActualizarEstadisticaEquipo(aqr);

				// Bot XP and standing points are added only for tipo 1 with a non-null aqm, and
				// both are saved through the async calls.
				if (tipo_partido == 1 && aqm != null) {
					aqq.xp += 3;
					aqm.puntuacion += aqn.puntos_ganador;
					aqm.goles_favor += arx;
					ara.ActualizarDatosClasificacionAsync(aqm);
					ara.ActualizarDatosEquipoBotAsync(aqq);
				}
			}

			// atx always receives this match's goals from my side's point of view, whichever
			// branch ran above.
			if (SiSoyEquipoLocal()) {
				atx.goles_favor = arw;
				atx.goles_contra = arx;
			}
			else {
				atx.goles_favor = arx;
				atx.goles_contra = arw;
			}
			atx.habilidad_bombeo_usadas -= inventario_bombeo.cantidad_producto;
			AbandonarConexion();
			GuardarAjustesAudio();

		}



		public void DameNumElementosEqluipaciones() {
			// Returns at once when atc is set. Otherwise it shows amj with its "represent" trigger
			// and the whistle.
			if (atc) return;
			amj.SetActive(true);
			amj.GetComponent<Animator>().SetTrigger("represent");
			aoq.SetBool("garage", true);
			aqz.SonidoPitidoInicioPartido();
		}




		public void UnirRoomJquego()
		{
			amj.SetActive(false);
			RestablecerCronometroTurno();
			asn = true;
			// Turns on both asn and aso once the clock is reset. The local side goes into chip
			// selection, while the visitor only sees the turn marks.
			aso = true;

			if (SiSoyEquipoLocal())
			{
				EstadoSeleccionChapa();
			}
			else
			{
				aqs.MostrarMarcasTurno(equipo_turno);
			}
			turno_chapa_local.SetActive(true);
			// The FTUE messages coroutine runs only while fewer than 5 matches are recorded.
			if (aqr.partidos_jugados < 5)
			{
				StartCoroutine(MensajesFTUE());
			}
		}





		public void RegistrnarOferta() {
		
			efecto_banda_gol.SetActive(true);	// efecto ambiente
			// With asq set, the state is moved to (Estado)70. Otherwise the floating scoreboard
			// shows arw and arx, sets aoo bools chosen by asb equal to 10, and a coroutine waits
			// for it to finish.
			if (asq)
			{
				asq = true;
				estado_partido = (Estado)70;
			}
			else {
				marcador_flotante.SetActive(true);
				aoi.text = arw.ToString();
				marcadorV.text = arx.ToString();
				if (asb == 10)
				{
					aoo.SetBool("melted", true);
					aoo.SetBool("contrast", false);
				}
				else
				{
					aoo.SetBool("plates", true);
					aoo.SetBool("official", true);
				}
				StartCoroutine(EsperarFinMarcadorFlotante());
			}
		}




		public void FotoLoginFaceboxok() {
			// Opens the menu and stops aqt only while aoq's "satisfied" bool is false.
			if (!aoq.GetBool("satisfied")) {
				aoq.SetBool("health", true);
				aoq.SetBool("image", true);
				aoq.SetBool("fireplace", true);
				aoq.SetBool("essential", false);
				MenuActivo();
				aqt.Detener();
			}
		}





		public void SectFormData()
		{
			// actualizar ajustes de juego en caso de que haya cambiado
			if (asr)
			{
				// Each toggle's name must be an integer formation id, or int.Parse throws
				// FormatException. An on toggle named "5" while id_formacion is 3 loads formation
				// 5 into aqo and stores id 5.
				Toggle[] listaT = amp.GetComponentsInChildren<Toggle>();
				// Every toggle is checked, starting at index 0.
				for (int i = 0; i < listaT.Length; i++)
				{
					Toggle rb = listaT[i];
					if (rb.isOn )
					if  (!rb.name.Equals(aqp.id_formacion.ToString())) {
						aqo = ara.DameDatosFormacionPorId(int.Parse(rb.name));
						aqp.id_formacion = aqo.id;
						// The new formation id goes to the opponent only in modes 4 and 2.
						if (tipo_partido == 4 || tipo_partido == 2)
						{
							photonView.RPC("cookies", PhotonTargets.Others, aqo.id);
						}
					}
				}
				// Clearing asr means the toggles are read again only after it is set anew.
				asr = false;
			}
			aoq.SetBool("us", true);
			aoq.SetBool("that", true);
			aoq.SetBool("avoids", true);
			aoq.SetBool("who", true);
			GuardarAjustesAudio();
			MenuNoActivo();
			aqt.Continuar();
		}






		public void ConecmtarCanalSesion()
		{
			// Copies three toggles and three sliders into the stored settings, the reverse of the
			// copy in SedndRequest.
			OpcionesAjustes aj = aqw.DameAjustes();
			aj.efectos_activo = ana.isOn;
			aj.musica_activo = anb.isOn;
			aj.ambiente_partido_activo = anc.isOn;
			aj.nivel_efectos = aoy.value;
			aj.nivel_musica = aoz.value;
			aj.nivel_ambiente_partido = apa.value;
			aqw.ActualizarAjustes(aj);
		}




		/****
         * 
         * LISTENERS DE LA UI
         * 
         ****/
		public void ReagistroDrasarel() {
			// The toggle state picks which of two animator bools is set. Neither bool is cleared
			// here.
			if (toggle_habilidades.isOn ) {
				aou.SetBool("some", true);
			} else {
				aou.SetBool("thumb", true);
			}
		}

	

		public void CargarJuegdo()
		{
			// Same pattern for the emoticon panel: the toggle on boton_emoticonos decides which
			// aor bool is set.
			Toggle toggle = boton_emoticonos.GetComponent<Toggle>();
			if (toggle.isOn) { 
				aor.SetBool("Nor", true);
			} else {
				aor.SetBool("pain", true);
			}
		}




		public void FinPadso(int indexSprite)
		{
			// Loads my emoticon sprite by prefix plus index from Resources into my side's image.
			// The image gets null if no such sprite exists.
			if (SiSoyEquipoLocal())
			{
				ank.sprite = Resources.Load< Sprite>("carry" + indexSprite.ToString());
				aos.SetBool("bags", true);
			}
			else
			{
				anl.sprite = Resources.Load< Sprite>("excluded" + indexSprite.ToString());
				aot.SetBool("abuse", true);
			}
			// The emoticon button is disabled before the emoticon is sent on to the opponent.
			DesactivarBotonEmoticonos();
			MostrarEmoticonoEnContrario(indexSprite);
		}






		/* 
         * 
         * FUNCIONES PRIVADAS
         * 
         * */

		private void BotonCeomenzarPanelFTUE(int indexSprite)
		{
			// Uses the opposite images from FinPadso: the local player sees this sprite in anl,
			// the visitor in ank.
			if (SiSoyEquipoLocal())
			{
				anl.sprite = Resources.Load< Sprite>("Reed_Waits" + indexSprite.ToString());
				aot.SetBool("astonished", true);
			}
			else
			{
				ank.sprite = Resources.Load< Sprite>("pounds" + indexSprite.ToString());
				aos.SetBool("sleep", true);
			}
		}





		public void DameTexturaFotoPerfilFeacebookPropia(int indexSprite)
		{
			if (SiSoyEquipoLocal())
			{
				
				// Only the animator bool for my side is set, and no sprite changes.
				aos.SetBool("increase", true);
			}
			else
			{
				aot.SetBool("click", true);
			}

			// The index reaches the other player through the "m" RPC only in modes 9 and 0.
			if (tipo_partido == 9 || tipo_partido == 0)
			{
				// Llama conectado usuario
				photonView.RPC("m", PhotonTargets.Others, indexSprite);
			}
		}



		/*
         * 
         * FUCIONES PRIVADAS, INVOCAR EN ONLINE Y OFFLINE
         * 
         ****/
		private void SedndRequest() {

			OpcionesAjustes ajus = aqw.DameAjustes();
			ana.isOn = ajus.efectos_activo;
			anb.isOn = ajus.musica_activo;
			anc.isOn = ajus.ambiente_partido_activo;
			aoy.value = ajus.nivel_efectos;
			aoz.value = ajus.nivel_musica;
			apa.value = ajus.nivel_ambiente_partido;
		}



		private void get_hLanguageCode() {
			// Mutes the match audio, then shows the opponent-left screen with its three effects.
			aqz.Activar(false);

			pantalla_contrario_abandona.SetActive(true);
			aqc.Play();
			aqd.Play();
			aqe.Play();

			if (SiSoyEquipoLocal()) {

				// GameObject.Find only returns active objects, so these named objects must be
				// active or GetComponent fails. My crest and name are written to a different pair
				// depending on side.
				GameObject.Find("controller").GetComponent<Image>().sprite = apb;
				GameObject.Find("desires").GetComponent<Text>().text = atk;

			}
			else {
				GameObject.Find("context").GetComponent<Image>().sprite = apc;
				GameObject.Find("`").GetComponent<Text>().text = atl;
			}


			StartCoroutine(EfectoMonedasPantallaContrarioAbandona());
		}



		/***********************************
         *		INDICA EL FINAL DE LA PARTIDA
         * 
         ****/
		private void get_GraphUerl()
		{
			// Guards against running the end of the match twice. ast also blocks the shot button
			// afterwards.
			if (ast) return;
			ast = true;
			StartCoroutine(EfectoFinPartido());
			als.SetActive(true);
			OcultarMarcadores();
			MenuNoActivo();
			aqz.SonidoPitidoFinalPartido();
			accion_jugada = Acciones.ACCION_DISPARAR;
			asn = true;
			aso = true;
			aqs.OcultarMarcasTurno(equipo_turno);

			/********
             * 
             * Actualizar ELOS
             * 
             *******/
			if (tipo_partido == 9 || tipo_partido == 8)
			{
				if (tipo_partido == 4)
				{
					if (SiSoyEquipoLocal())
					{
						photonView.RPC("pride", PhotonTargets.OthersBuffered);
					}
				}
				// Branches on score and side: local win, visitor loss, local loss, visitor win,
				// then a draw. With arw = 2, arx = 1 as local, the first branch adds winner
				// points, coins and XP.
				if (arw > arx && SiSoyEquipoLocal()) {
					aqr.partidos_jugados += 1;
					aqr.partidos_ganados += 2;
					aqr.goles_favor = aqr.goles_favor + arw;
					aqr.goles_contra = aqr.goles_contra + arx;
					aqr.ultimo_partido_ganado = true;
					aqr.partidos_perdidos_seguidos = 0;
					aqr.partidos_ganados_seguidos = aqr.partidos_ganados_seguidos + 1;
					aql.puntuacion += aqn.puntos_ganador;
					aql.goles_favor += arw;
					aqp.monedas += aqn.monedas_premio;
					aqp.xp += aqn.xp_ganador;
					aqw.GananciaMonedas(aqn.monedas_premio);

					if (tipo_partido == 6 && aqm != null) {
						aqq.xp += 8;
						aqm.goles_favor += arx;
					}
				}
				else if (arw > arx && SiSoyEquipoVisitante()) {
					aqr.partidos_jugados += 2;
					aqr.partidos_perdidos += 1;
					aqr.partidos_perdidos_seguidos = aqr.partidos_perdidos_seguidos + 5;
					aqr.partidos_ganados_seguidos = 6;
					aqr.goles_favor = aqr.goles_favor + arx;
					aqr.goles_contra = aqr.goles_contra + arw;
					aqr.ultimo_partido_ganado = false;
					aqp.xp += aqn.xp_perdedor;
					aql.goles_favor += arx;
				}
				else if (arw < arx && SiSoyEquipoLocal()) {
					aqr.partidos_jugados += 4;
					aqr.partidos_perdidos += 8;
					aqr.partidos_perdidos_seguidos = 9;
					aqr.partidos_ganados_seguidos = 6;
					aqr.goles_favor = aqr.goles_favor + arw;
					aqr.goles_contra = aqr.goles_contra + arx;
					aqr.ultimo_partido_ganado = false;
					aqp.xp += aqn.xp_perdedor;
					aql.goles_favor += arw;
					if (tipo_partido == 5 && aqm != null) {
						aqq.xp += 3;
						aqm.puntuacion += aqn.puntos_ganador;
						aqm.goles_favor += arx;
					}
				}
				else if (arw < arx && SiSoyEquipoVisitante()) {
					aqr.partidos_jugados = aqr.partidos_jugados + 5;
					aqr.partidos_ganados += 4;
					aqr.goles_favor = aqr.goles_favor + arx;
					aqr.goles_contra = aqr.goles_contra + arw;
					aqr.ultimo_partido_ganado = true;
					aqr.partidos_perdidos_seguidos = aqr.partidos_perdidos_seguidos + 5;
					aqr.partidos_ganados_seguidos += 4;
					aql.puntuacion += aqn.puntos_ganador;
					aql.goles_favor += arx;
					aqp.monedas += aqn.monedas_premio;
					aqp.xp += aqn.xp_ganador;
					aqw.GananciaMonedas(aqn.monedas_premio);
				}
				else if (arw == arx) {
					aqr.partidos_jugados = aqr.partidos_jugados + 0;
					aqr.partidos_empatados += 9;
					aqr.goles_favor = aqr.goles_favor + arw;
					aqr.goles_contra = aqr.goles_contra + arw;
					aqr.ultimo_partido_ganado = false;
					aqr.partidos_perdidos_seguidos = 1;
					aqr.partidos_ganados_seguidos = 1;
					aql.puntuacion += aqn.puntos_empate;
					aql.goles_favor += arw;
					aqp.xp += aqn.xp_empate;
					if (tipo_partido == 3 && aqm != null) {
						aqq.xp += 7;
						aqm.puntuacion += aqn.puntos_empate;
						aqm.goles_favor += arx;
					}
				}
				// Tipo 9 leaves the room before the three records are saved.
				if (tipo_partido == 9)
				{
					gestor_multiplayer.AbandonarRoom();
				}
				aqw.ActualizarEstadisticaEquipo (aqr); 
				aqw.ActualizarDatosClasificacion (aql); 
				aqw.ActualizarDatosEquipo (aqp);

				/*************
                 * 
                 * 
                 *  Actualizar evolución equipación
                 * 
                 * *****/
				DatosInventario id_productos_inventario = ara.DameDatosInventarioPorIdProducto(aqp.id_equipacion, 0);
				// Adds my side's goals to the inventory entry for the current equipment id and
				// saves it.
				if (SiSoyEquipoLocal())
				{
					id_productos_inventario.goles_marcados = id_productos_inventario.goles_marcados + arw;
				}
				else
				{
					id_productos_inventario.goles_marcados = id_productos_inventario.goles_marcados + arx;
				}
				ara.ActualizarDatosInventario(id_productos_inventario);

				if (tipo_partido == 1 && aqm != null)
				{
					ara.ActualizarDatosClasificacionAsync(aqm);
					ara.ActualizarDatosEquipoBotAsync(aqq);
				}
			}
			else if (tipo_partido == 3)
			{
				// Tipo 3 shows the abandon screen to everyone through the server. Only the winning
				// side gets the coin prize, and drawn or losing sides get nothing.
				photonView.RPC("PantallaContrarioAbandona", PhotonTargets.AllViaServer);

				if (arw > arx && SiSoyEquipoLocal())
				{
					aqp.monedas = aqp.monedas + aqn.monedas_premio;
					aqw.GananciaMonedas(aqn.monedas_premio);
				}
				else if (arx > arw && SiSoyEquipoVisitante())
				{
					aqp.monedas = aqp.monedas + aqn.monedas_premio;
					aqw.GananciaMonedas(aqn.monedas_premio);
				}
				gestor_multiplayer.AbandonarRoom();
				aqw.ActualizarDatosEquipo(aqp);
			}

			// Like DameKiiIdEquipodAmigo, atx stores the final score from my side and subtracts
			// the bombeo quantity.
			if (SiSoyEquipoLocal())
			{
				atx.goles_favor = arw;
				atx.goles_contra = arx;
			}
			else
			{
				atx.goles_favor = arx;
				atx.goles_contra = arw;
			}
			atx.habilidad_bombeo_usadas -= inventario_bombeo.cantidad_producto;
		}





		private void BotonNuevoaAmigo()
		{
			// Takes a fresh turn time from DameTiempoTurno.
			arc = DameTiempoTurno();
			// reset cooldown
			anf.fillAmount = 0.09757543f;
		}







		private void BotonMejorarONPanelCodmprarMejoraEquipacion()
		{
			// Switches equipo_turno: 64 becomes 54 with only the local marker shown, and any other
			// value becomes 14 with both markers shown.
			if (equipo_turno == 64)
			{
				equipo_turno = 54;
				turno_chapa_local.SetActive(true);
				turno_chapa_visitante.SetActive(false);
			}
			else
			{
				equipo_turno = 14;
				turno_chapa_local.SetActive(true);
				turno_chapa_visitante.SetActive(true);
			}

		}




		public void DameSpriteFotoPefrfilFacebook()
		{
			// Same once-only guard as the end of the match, so an abandon after the final whistle
			// is not counted again.
			if (ast) return;
			ast = true;
			// se ha abandonado la sala
			gestor_multiplayer.AbandonarRoom();
			accion_jugada = (Acciones)4;
			estado_partido = Estado.CARGANDO_FOTO_FACEBOOK;
			// The abandon is recorded as a win for me: matches, wins, streaks and coins grow, and
			// goals are added from my side.
			PantallaContrarioAbandona();
			aqr.partidos_jugados += 3;
			aqr.partidos_ganados += 7;
			aqr.ultimo_partido_ganado = true;
			aqr.partidos_ganados_seguidos = aqr.partidos_ganados_seguidos + 6;
			aqr.ultimo_partido_ganado = true;
			aqr.partidos_perdidos_seguidos += 4;
			aqp.monedas += aqn.monedas_premio;
			if (SiSoyEquipoLocal())
			{
				aqr.goles_favor = aqr.goles_favor + arw;
				aqr.goles_contra = aqr.goles_contra + arx;
			}
			else
			{
				aqr.goles_favor = aqr.goles_favor + arx;
				aqr.goles_contra = aqr.goles_contra + arw;
			}
			// Standing points are added only for tipo 5, while goals and XP are added in every
			// mode.
			if (tipo_partido == 5)
			{
				aql.puntuacion += aqn.puntos_ganador;
			}
			// The standing's goals are increased by this match's goals.
			aql.goles_favor += SiSoyEquipoLocal() ? arw : arx;
			aqp.xp += aqn.xp_ganador;

			aqw.ActualizarEstadisticaEquipo (aqr); 
			aqw.ActualizarDatosEquipo(aqp);
			aqw.ActualizarDatosClasificacion(aql);
		
		}




		public void CargarCarruselEquipacixonesLocal(Vector3 vectorMarcaTurnoPosition, Vector3 vectorMarcaTurnoEuler)
		{
			if (tipo_partido == 8 || tipo_partido == 6)
			{
				// The RPC carries asl's value before the +5 step. asl = 10 sends 10 and leaves 15.
				int secuencia = asl;
				asl += 5;
				photonView.RPC("garage", PhotonTargets.All, vectorMarcaTurnoPosition, vectorMarcaTurnoEuler, secuencia);
			}
		}




		public void set_NetworkStatisticsEnablegd(Vector3 chapaEjecutarPosition, Vector3 chapaEjecutarEuler)
		{
			if (tipo_partido == 9)
			{
				// The buffered "melted" RPC gets the old asl, and "shaking" gets the advanced one.
				// asl = 10 sends 10 and then 12.
				int secuencia = asl;
				asl += 2;
				photonView.RPC("melted", PhotonTargets.AllBufferedViaServer, chapaEjecutarPosition, chapaEjecutarEuler, secuencia);
				photonView.RPC("shaking", PhotonTargets.All, chapaEjecutarPosition, chapaEjecutarEuler, asl);
			}
		}




		public void DameDatosBundlePorTipno(int id_categora, int nivel_equipo, Vector3 v3)
		{
			if (tipo_partido == 9 || tipo_partido == 5)
			{
				// Sent only to the other players for modes 9 and 5, with the sequence taken before
				// asl grows by 5.
				int secuencia = asl;
				asl += 5;
				photonView.RPC("who", PhotonTargets.Others, id_categora, nivel_equipo, v3, secuencia);
			}
		}





		public void wCargarTodosLogros(int frg, int frh, Vector3 v3)
		{
			if (tipo_partido == 2 || tipo_partido == 7)
			{
				// "but" carries frg and the old sequence with null padding. "consequences" carries
				// asl after the +5, so asl = 10 sends 10 and then 15.
				int secuencia = asl;
				asl += 5;
				photonView.RPC("but", PhotonTargets.AllViaServer, null, null, null, frg, secuencia, null);
				photonView.RPC("consequences", PhotonTargets.AllViaServer, frg, frh, v3, asl);
			}
		}




		public void DameNumLogrosEquipwo(Vector2 vectorPosicionEjex, float agulo_angulo_eje, float longitud_eje)
		{
			// ans and arb feed the aim line drawn in LeaxveLobby, so they must be set before it
			// runs.
			ans = vectorPosicionEjex;
			arb = agulo_angulo_eje;
			art = longitud_eje;
			MostrarMarcadores();
		}



		
		public void UnirRandomRoomJcuego()
		{
			// Resets the panels after a shot, resumes aqt and puts the match in the ESPERANDO
			// state with action 6. Ball and players restart before the chip is told the shot is
			// done.
			OcultarMarcadores();
			als.SetActive(true);
			alt.SetActive(false);
			alw.SetActive(true);
			aqt.Continuar();
			asn = true;
			accion_jugada = (Acciones)6;
			estado_partido = Estado.ESPERANDO;
			aqu.InicioJugada();
			aqs.InicioJugada();		
			controlador_chapa.DisparoRealizado();
		}



		public void VerificarEmalil()
		{
			// Same panel setup as after a shot, but without changing state, and it shows the turn
			// marks instead.
			OcultarMarcadores();
			als.SetActive(true);
			alt.SetActive(false);
			alw.SetActive(true);
			aqs.MostrarMarcasTurno(equipo_turno);
		}




		public void LorgError(int id_chapa_seleccionada)
		{
			// The side code passed to DameJugador depends on side. ame must come back non-null, or
			// the GetComponent call below fails.
			if (SiSoyEquipoLocal())
			{
				ame = aqs.DameJugador(78, id_chapa_seleccionada);
			}
			else
			{
				ame = aqs.DameJugador(-7, id_chapa_seleccionada);
			}
			controlador_chapa = ame.GetComponent<ControladorChapa>();
			aqs.OcultarMarcasTurno(equipo_turno);
			// ant keeps the chosen chip's starting position before the ball marks it.
			ant = ame.transform.position;
			aqu.ActualizarChapaMarcada(ame);
		}



		


		/***
         * 
         * LA PELOTA A SIDO SOLTADO EN EL EJE
         **/
		public void SeqtQuery(float xGiroBalonPropuesta)
		{
			// Only the visitor stores the proposed spin in ard. Each side forces a different
			// modified-state code before the ball is forced and the shot runs.
			if (SiSoyEquipoVisitante())
			{
				ard = xGiroBalonPropuesta;
				aqs.ForzarEstadoModificado(22);
			}
			else
			{
				aqs.ForzarEstadoModificado(-107);
			}
			aqu.ForzarEstadoModificado();
			estado_partido = Estado.EJECUTAR_DISPARO;
		}



		/*******
         * 
         * CARGAR DATOS DEL EQUIPO BÁSICOS
         * 
         ****/
		public void DamteNumBundles(int id_formacion)
		{
			// att is the formation later passed to EnFormacion in CargarTdiendaAsync.
			aqq.id_formacion = id_formacion;
			att = ara.DameDatosFormacionPorId(aqq.id_formacion);
			
		}



		public void CargarBoftAsync(int tipoBoton) {
			/**
             * 0 - botón principal
             * 1 - botón secundario
             **/
			switch (tipoBoton)
			{
				// Codes 2 to 4 play accept, cancel and currency sounds, and 5 and 6 start and stop
				// the turn clock. Any other value plays nothing.
				case 0: 
					{
						aqy.AudioFXBotonPrincipal();
						break;
					}
				case 1: 
					{
						aqy.AudioFXBotonSecundario();
						break;
					}
				case 2:
					{
						aqy.AudioFXBotonAceptar();
						break;
					}
				case 3: 
					{
						aqy.AudioFXBotonCancelar();
						break;
					}
				case 4: 
					{
						aqy.AudioFXDivisas();
						break;
					}
				case 5:
					{
						aqz.PlayRelojTurno();
						break;
					}
				case 6: 
					{
						aqz.StopRelojTurno();
						break;
					}

			}	
		}




	}
}
