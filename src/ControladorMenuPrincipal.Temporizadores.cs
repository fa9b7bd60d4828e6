/*
 * Runs the main menu's timed UI coroutines: the offer countdown labels, the delayed closing of the
 * welcome panel, and the counter animations for coins and notes. The offer timer reschedules
 * itself every 3 seconds, so it keeps running until the menu's coroutines are stopped. The four
 * HUD animations share mCicloFinAutomatico and etiquetaIncrementoValores. They count from the
 * already-updated datos_equipo totals and finish with ActualizarHUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using PlayerIOClient;
using UnityEngine.Purchasing;
using Photon.Pun;
using Photon.Realtime;
using Firebase;
using Firebase.Auth;

namespace Drasarel{
	public partial class ControladorMenuPrincipal : MonoBehaviour {

		/// <summary>
		/// Sets the ranking duration label from datos_app.dia_final only once. Afterwards only the
		/// offer label keeps being refreshed.
		/// </summary>
		private IEnumerator ActualizarTimerResetOfertaRetardada(){
			Text textoInfoTiempoOferta = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Clasificacion/CajaDuracion/Duracion").GetComponent<Text>(); 
			
			textoInfoTiempoOferta.text = CalcularFinHito(datos_app.dia_final, true);
	
			yield return new WaitForSeconds(60f);
			// The offer refresh loop begins only after this wait, so when started through here the
			// offer label stays unchanged for the first minute.
			StartCoroutine(ActualizarTimerResetOferta());
		}

		private IEnumerator ActualizarTimerResetOferta(){
			Text textoInfoTiempoOferta = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Ofertas/CajaDuracion/Duracion").GetComponent<Text>(); 
			
			if(cOfertaMenuPrincipal != null){
				textoInfoTiempoOferta.text = CalcularFinHito(cOfertaMenuPrincipal.dia_fin, true);
			}else{
				// With no current offer, a placeholder is shown instead of a countdown.
				textoInfoTiempoOferta.text = "--- ---";
			}
			
			yield return new WaitForSeconds(3f);
			
			// Each pass starts a fresh coroutine and then ends, so one initial start keeps a
			// single loop alive, and the label is looked up again on every pass.
			StartCoroutine(ActualizarTimerResetOferta());
		}

		// Mostrar panel bienvenida anonimo
		private IEnumerator MostrarPanelBienvenidaTemporizado(){
			Animator animator;

			yield return new WaitForSeconds(1.5f);
			
			animator = gameObjectPanelAdMobBienvenida.GetComponent<Animator>();
			animator.SetTrigger("cerrar_panel");	
			panelPromocionAnonimoRegistradoAbierto = false;
			// The start-up waits on baw while the welcome window is open.
			baw = false;

			// Account type 1 gets the anonymous welcome amounts; every other type gets the
			// registered amounts.
			if(datos_equipo.tipo_cuenta == 1){
				SimularActualizacionMonedasHUD(datos_app.monedas_bienvenida_anonimo);
				SimularActualizacionBilletesHUD(datos_app.billetes_bienvenida_anonimo);
			}else{
				SimularActualizacionMonedasHUD(datos_app.monedas_bienvenida_registrado);
				SimularActualizacionBilletesHUD(datos_app.billetes_bienvenida_registrado);
			}
		}

        IEnumerator IncrementarHUDHorizontal(int monedas){
			int incremento_por_paso;

			// datos_equipo.monedas is expected to already include the gain, so the count starts
			// from the old total and climbs back to it.
			mValorMonedasActual = datos_equipo.monedas - monedas;
			etiquetaIncrementoValores.text = "+ " + monedas.ToString("# ### ### ");
			
			// The gain is shown in about 50 steps of at least 1: 120 coins gives a step of 2 and
			// 61 updates, while 30 coins gives a step of 1 and 31 updates.
			incremento_por_paso = monedas / 50;

			animatorTextoInfoMonedasFin.SetTrigger("activar_animacion");

			if(incremento_por_paso < 1){
				incremento_por_paso = 1;
			}

			mCicloFinAutomatico = 0;

			yield return new WaitForSeconds(0.2f);

			while(mCicloFinAutomatico <= monedas){
				txtMonedasJugador_FIN.text = (mValorMonedasActual + mCicloFinAutomatico).ToString("# ### ### ");
				mCicloFinAutomatico += incremento_por_paso;
				yield return new WaitForSeconds(0.001f);
			}

			// When the step does not divide the amount evenly (125 with step 2 stops at 124), this
			// call restores the exact total.
			ActualizarHUD();
		}

		IEnumerator IncrementarHUDVertical(int billetes){
			int incremento_por_paso;

			// Same scheme as the coin animation, applied to the notes counter and its label.
			mValorBilletesActual = datos_equipo.billetes - billetes;
			etiquetaIncrementoValores.text = "+ " + billetes.ToString("# ### ### ");

			incremento_por_paso = billetes / 50;

			animatorTextoInfoBilletesFin.SetTrigger("activar_animacion");

			if(incremento_por_paso < 1){
				incremento_por_paso = 1;
			}

			mCicloFinAutomatico = 0;


			yield return new WaitForSeconds(0.2f);

			while(mCicloFinAutomatico <= billetes){
				txtBilletesJugador_FIN.text = (mValorBilletesActual + mCicloFinAutomatico).ToString("# ### ### ");
				mCicloFinAutomatico += incremento_por_paso;
				yield return new WaitForSeconds(0.001f);
			}

			ActualizarHUD();
		}

		IEnumerator DisminuirHUDHorizontal(int monedas){
			int incremento_por_paso;

			// For a loss the stored total is already reduced, so the count starts from the total
			// plus the loss and runs down to it.
			mValorMonedasActual = datos_equipo.monedas + monedas;
			etiquetaIncrementoValores.text = "- " + monedas.ToString("# ### ### ");
			
			incremento_por_paso = monedas / 50;

			animatorTextoInfoMonedasFin.SetTrigger("activar_animacion");

			if(incremento_por_paso < 1){
				incremento_por_paso = 1;
			}

			mCicloFinAutomatico = 0;

			yield return new WaitForSeconds(0.2f);

			while(mCicloFinAutomatico <= monedas){
				txtMonedasJugador_FIN.text = (mValorMonedasActual - mCicloFinAutomatico).ToString("# ### ### ");
				mCicloFinAutomatico += incremento_por_paso;
				yield return new WaitForSeconds(0.001f);
			}

			ActualizarHUD();
		}

		IEnumerator DisminuirHUDVertical(int billetes){
			int incremento_por_paso;

			mValorBilletesActual = datos_equipo.billetes + billetes;
			etiquetaIncrementoValores.text = "- " + billetes.ToString("# ### ### ");

			incremento_por_paso = billetes / 50;

			animatorTextoInfoBilletesFin.SetTrigger("activar_animacion");

			if(incremento_por_paso < 1){
				incremento_por_paso = 1;
			}

			mCicloFinAutomatico = 0;

			yield return new WaitForSeconds(0.2f);

			while(mCicloFinAutomatico <= billetes){
				txtBilletesJugador_FIN.text = (mValorBilletesActual - mCicloFinAutomatico).ToString("# ### ### ");
				mCicloFinAutomatico += incremento_por_paso;
				yield return new WaitForSeconds(0.001f);
			}

			ActualizarHUD();
		}
	}
}
