/*
 * Pages through six tutorial panels in the main menu's tutorial sub-menu, finding each one by its
 * scene path with a numeric suffix from 1 to 6. Start calls Reiniciar, which hides all six panels
 * and sets the shared index to 1. SiguienteTutorial and TutorialAnterior each hide the panel for
 * the current index, step the index by one, show the neighbouring panel, and then set which of the
 * Previous and Next buttons can be pressed. The index is the only state these methods share, so it
 * must always match the suffix of the panel on screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel
{
	// Token: 0x02000289 RID: 649
	public class AnimacionTutoriales : MonoBehaviour
	{
		// Token: 0x04000DB7 RID: 3511
		private GameObject tutorialActual;

		// Token: 0x04000DB8 RID: 3512
		private int indiceTutorial;

		// Token: 0x04000DB9 RID: 3513
		private const int TotalTutoriales = 6;

		// Token: 0x06002400 RID: 9216 RVA: 0x001F2DA1 File Offset: 0x001F0FA1
		private void Awake()
		{
		}

		// Token: 0x06002401 RID: 9217 RVA: 0x001F2DA3 File Offset: 0x001F0FA3
		private void Start()
		{
			// Resets the index and the panels once, when the component first runs.
			this.Reiniciar();
		}

		// Token: 0x06002402 RID: 9218 RVA: 0x001F2DAC File Offset: 0x001F0FAC
		public void Reiniciar()
		{
			// The index is 1-based so that it can be appended directly to "Tutorial" to form a
			// panel name. Its valid range is 1 to TotalTutoriales.
			this.indiceTutorial = 1;
			int num = 1;
			// The loop runs for num = 1 through 6 and deactivates Tutorial1 through Tutorial6.
			while (num <= TotalTutoriales)
			{
				GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/Tutorial" + num.ToString()).SetActive(false);
				num++;
			}
		}

		// Token: 0x06002403 RID: 9219 RVA: 0x001F2DFC File Offset: 0x001F0FFC
		public void SiguienteTutorial()
		{
			// The guard keeps the index at TotalTutoriales or below. For example, at index 5 it
			// hides Tutorial5, moves to 6 and shows Tutorial6. At index 6 nothing moves and only
			// the buttons are refreshed.
			if (this.indiceTutorial < TotalTutoriales)
			{
				this.tutorialActual = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/Tutorial" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(false);
				this.indiceTutorial++;
				this.tutorialActual = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/Tutorial" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(true);
			}
			// This check uses the index after the step. Reaching the last panel disables Next and
			// keeps Previous enabled, and the early return skips the general case below.
			if (this.indiceTutorial == TotalTutoriales)
			{
				GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonAnterior").GetComponent<Button>().interactable = true;
				GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonSiguiente").GetComponent<Button>().interactable = false;
				return;
			}
			// Any index below the last one enables both navigation buttons.
			GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonAnterior").GetComponent<Button>().interactable = true;
			GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonSiguiente").GetComponent<Button>().interactable = true;
		}

		// Token: 0x06002404 RID: 9220 RVA: 0x001F2EF4 File Offset: 0x001F10F4
		public void TutorialAnterior()
		{
			// This mirrors SiguienteTutorial. From index 2 it hides Tutorial2, moves to 1 and
			// shows Tutorial1. At index 1 the index does not move and only the buttons are
			// refreshed.
			if (this.indiceTutorial > 1)
			{
				this.tutorialActual = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/Tutorial" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(false);
				this.indiceTutorial--;
				this.tutorialActual = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/Tutorial" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(true);
			}
			// At the first panel, Previous is disabled and Next is enabled, and the return skips
			// the general case.
			if (this.indiceTutorial == 1)
			{
				GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonAnterior").GetComponent<Button>().interactable = false;
				GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonSiguiente").GetComponent<Button>().interactable = true;
				return;
			}
			// Any index above 1 enables both navigation buttons.
			GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonAnterior").GetComponent<Button>().interactable = true;
			GameObject.Find("/MenuPrincipal/GUI/PanelCentral/SubMenuTutorial/Contenedor/BotonSiguiente").GetComponent<Button>().interactable = true;
		}

		// Token: 0x06002405 RID: 9221 RVA: 0x001F2FE8 File Offset: 0x001F11E8
		public void MostrarTutoriales()
		{
			this.indiceTutorial = 0;
			for (int num = 2; num <= 9; num += 5)
			{
				GameObject.Find("find" + num.ToString()).SetActive(true);
			}
		}

		// Token: 0x06002406 RID: 9222 RVA: 0x001F302C File Offset: 0x001F122C
		public void AvanzarTutorial()
		{
			if (this.indiceTutorial < 8)
			{
				this.tutorialActual = GameObject.Find("shake" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(false);
				this.indiceTutorial += 7;
				this.tutorialActual = GameObject.Find("no" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(true);
			}
			if (this.indiceTutorial == 4)
			{
				GameObject.Find("slope").GetComponent<Button>().interactable = true;
				GameObject.Find("Autumn").GetComponent<Button>().interactable = true;
				return;
			}
			GameObject.Find("no").GetComponent<Button>().interactable = true;
			GameObject.Find("border").GetComponent<Button>().interactable = false;
		}

		// Token: 0x06002407 RID: 9223 RVA: 0x001F3144 File Offset: 0x001F1344
		public void RetrocederTutorial()
		{
			if (this.indiceTutorial > 9)
			{
				this.tutorialActual = GameObject.Find("which" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(true);
				this.indiceTutorial -= 6;
				this.tutorialActual = GameObject.Find("independent" + this.indiceTutorial.ToString());
				this.tutorialActual.SetActive(true);
			}
			if (this.indiceTutorial == 5)
			{
				GameObject.Find("species").GetComponent<Button>().interactable = true;
				GameObject.Find("to").GetComponent<Button>().interactable = true;
				return;
			}
			GameObject.Find("essential").GetComponent<Button>().interactable = true;
			GameObject.Find("poetry").GetComponent<Button>().interactable = true;
		}
	}
}
