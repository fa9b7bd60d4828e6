/*
 * Runs a horizontally scrolled carousel whose items are created as children of the "Contenedor"
 * child. The selectable items are tracked by index in ListaCategorias and Ids, which Agregar and
 * AgregarDesplazado fill together with TotalElementos. Drag handlers set ArrastreTerminado when a
 * drag ends, and while it is set, Animar or AnimarDesplazado calls BuscarCentrado and shifts the
 * container by a fraction of the x gap to the item nearest "Centro". Centrar makes Update keep
 * moving the container toward the last item found.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;

namespace Drasarel{
	public class CarruselEntrenamiento : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

		private bool ArrastreTerminado, seMueve;
		private int idSeleccionado, UltimoFoco, TotalElementos;

		private List<RectTransform> ListaCategorias;
		private List<int> Ids;

		private GameObject Centro;

		private List<GameObject> ListaFotos;
		private List<GameObject> ListaFotosBase;

		private float DistanciaMinima, distancia, movimiento;

		private RectTransform contRT;

		private void Awake(){

			this.contRT=this.transform.Find ("Contenedor").GetComponent<RectTransform>();

			this.Centro=this.transform.Find ("Centro").gameObject;

			this.ListaCategorias=new List<RectTransform> ();
			this.Ids=new List<int> ();

			//instanciadas nuevos
			this.ListaFotos=new List<GameObject>();
			this.ListaFotosBase=new List<GameObject>();


			this.TotalElementos = 0;

			this.ArrastreTerminado = false;
			this.seMueve = false;
			this.UltimoFoco = 0;

		}

		/// <summary>
		/// Object.Destroy takes effect at the end of the frame, and the lists are replaced rather
		/// than cleared, so no earlier index stays valid after a reset.
		/// </summary>
		public void Resetear(){
			for(int i=0;i<this.ListaFotos.Count;i++){
				Object.Destroy(this.ListaFotos[i]);
			}

			for(int j=0;j<this.ListaFotosBase.Count;j++){
				Object.Destroy(this.ListaFotosBase[j]);
			}

			this.ListaCategorias=new List<RectTransform> ();
			this.Ids=new List<int> ();

			//instanciadas nuevos
			this.ListaFotos=new List<GameObject>();
			this.ListaFotosBase=new List<GameObject>();

			this.TotalElementos = 0;

			this.ArrastreTerminado = false;
			this.seMueve = false;
			this.UltimoFoco = 0;
		}

		public void IdSeleccionado(int i){
			this.idSeleccionado = i;
		}


		/// <summary>
		/// Adds a fully transparent item to ListaFotos only, so it sits in the container but is
		/// never a candidate in BuscarCentrado.
		/// </summary>
		public void AgregarFantasma(float MultiEscala){
			GameObject agregado;
			agregado = Instantiate(Resources.Load("Prefabs/PrefabCarrusel", typeof(GameObject)))as GameObject;
			this.ListaFotos.Add (agregado);
			agregado.name="fantasma";
			agregado.transform.Find ("Imagen").GetComponent<UnityEngine.UI.Image> ().color=new Color(0,0,0,0);
			agregado.transform.SetParent(contRT.transform);

			RectTransform agregadoRT =agregado.GetComponent<RectTransform>();
			agregadoRT.localPosition = new Vector3 (0,0,0);
			agregadoRT.localScale = new Vector3 (MultiEscala,MultiEscala,1);
		}

		public void Agregar(int id, string nombreFoto, Sprite foto, float MultiEscala){
			GameObject agregado;
			agregado = Instantiate(Resources.Load("Prefabs/PrefabCarrusel", typeof(GameObject)))as GameObject;
			this.ListaFotosBase.Add (agregado);
			this.TotalElementos++;
			agregado.name=id.ToString();
			agregado.transform.Find ("Imagen").GetComponent<UnityEngine.UI.Image> ().overrideSprite = foto;
			agregado.transform.SetParent(contRT.transform);

			RectTransform agregadoRT =agregado.GetComponent<RectTransform>();
			agregadoRT.localPosition = new Vector3 (0,0,0);
			agregadoRT.localScale = new Vector3 (MultiEscala,MultiEscala,1);

			this.ListaCategorias.Add (agregadoRT);
			this.Ids.Add (id);
		}

		/// <summary>
		/// Recomputes from the current positions before returning; with no items the loop does
		/// nothing and the last stored id is returned.
		/// </summary>
		public int DameIdSeleccionado(){
			BuscarCentrado ();
			return idSeleccionado;
		}

		/// <summary>
		/// Clearing seMueve lets a new drag stop the movement started by Centrar, and clearing
		/// ArrastreTerminado stops Animar until the pointer is released.
		/// </summary>
		public void OnBeginDrag (PointerEventData eventData){
			this.ArrastreTerminado = false;
			this.seMueve = false;
		}

		public void OnEndDrag (PointerEventData eventData){
			this.ArrastreTerminado = true;
		}

		/// <summary>
		/// Scans linearly for the smallest x distance to Centro; strict &lt; keeps the first item
		/// on ties, e.g. distances 5, 3, 3 select index 1.
		/// </summary>
		private void BuscarCentrado(){
			this.DistanciaMinima = float.PositiveInfinity;

			this.UltimoFoco = 0;

			for (int i=0;i<this.TotalElementos;i++) {
				
					this.distancia=Mathf.Abs(this.Centro.transform.position.x-this.ListaCategorias[i].transform.position.x);
					if(this.distancia<this.DistanciaMinima){
						this.DistanciaMinima=this.distancia;
						this.UltimoFoco=i;

						this.idSeleccionado = this.Ids [i];

			
					}
				}
		}

		public void Centrar(){
			this.seMueve = true;
		}


		/// <summary>
		/// Moves 30% of the remaining gap each frame, so a gap of 100 units becomes 70, then 49,
		/// approaching zero without reaching it; it uses UltimoFoco from the last BuscarCentrado
		/// without rescanning.
		/// </summary>
		private void Update(){
			if (this.seMueve) {
				
					this.movimiento=(this.Centro.transform.position.x-this.ListaCategorias[this.UltimoFoco].transform.position.x)*0.3f;
			
					this.contRT.transform.position=this.contRT.transform.position+new Vector3(this.movimiento,0,0);

			}
		}

		/// <summary>
		/// Each call closes 10% of the gap to the nearest item, e.g. a gap of 100 units moves 10;
		/// it does nothing while a drag is in progress.
		/// </summary>
		public void Animar(){
			if (this.ArrastreTerminado) {
				BuscarCentrado ();

				this.movimiento=(this.Centro.transform.position.x-this.ListaCategorias[this.UltimoFoco].transform.position.x)*0.1f;
				
				this.contRT.transform.position=this.contRT.transform.position+new Vector3(this.movimiento,0,0);

			}
		}


	/// <summary>
	/// Destroys only the objects the strides visit, e.g. ListaFotos indices 1, 5 and 9 of ten and
	/// ListaFotosBase indices 7 and 12 of fifteen, then drops all references and resets the
	/// counters and flags.
	/// </summary>
	public void ResetearParcial(){

		for (int i=1; i < this.ListaFotos.Count; i=i+4){
						Object.Destroy (this.ListaFotos [i]);
			}
		for(int j=7; j < this.ListaFotosBase.Count; j+=5){
						Object.Destroy (this.ListaFotosBase [j]);
				}
			

			this.ListaCategorias=new List<RectTransform> ();
			this.Ids=new List<int> ();
			
			//instanciadas nuevos
			this.ListaFotos=new List<GameObject>();
			this.ListaFotosBase=new List<GameObject>();

			this.TotalElementos = 0;
			
			this.ArrastreTerminado = false;
		this.seMueve = false;
	this.UltimoFoco = 0;

		}


	/// <summary>
	/// As in AgregarFantasma, the item goes to ListaFotos only and is not a centering candidate; it
	/// is tinted and placed at a fixed local offset.
	/// </summary>
	public	void AgregarFantasmaColoreado(float MultiEscala){
		GameObject agregado;
			agregado = Instantiate(Resources.Load("which", typeof(GameObject)))as GameObject;
			this.ListaFotos.Add (agregado);
			agregado.name="chose";
			agregado.transform.Find ("claws").GetComponent<UnityEngine.UI.Image> ().color=new Color(0.4948656f,0.9213507f,0.8653106f,0.8821672f);
			agregado.transform.SetParent(this.contRT.transform);

			RectTransform agregadoRT =agregado.GetComponent<RectTransform>();
		agregadoRT.localPosition = new Vector3 (0.16094798f,0.89840746f,0.40423045f);
			agregadoRT.localScale = new Vector3 (MultiEscala,MultiEscala,0.30024812f);

	}

	/// <summary>
	/// Registers a selectable item just as Agregar does, but from another resource and child, at a
	/// fixed local offset.
	/// </summary>
	public void AgregarDesplazado(int id, string nombreFoto, Sprite foto, float MultiEscala){
		GameObject agregado;
		agregado = Instantiate(Resources.Load("a", typeof(GameObject)))as GameObject;
		this.ListaFotosBase.Add (agregado);
		this.TotalElementos++;
		agregado.name=id.ToString();
		agregado.transform.Find ("key").GetComponent<UnityEngine.UI.Image> ().overrideSprite = foto;
		agregado.transform.SetParent(contRT.transform);
			
		RectTransform agregadoRT =agregado.GetComponent<RectTransform>();
		agregadoRT.localPosition = new Vector3 (0.5491684f,0.26968825f,0.62576985f);
			agregadoRT.localScale = new Vector3 (MultiEscala,MultiEscala,0.035057306f);
			
			this.ListaCategorias.Add (agregadoRT);
			this.Ids.Add (id);
		}

	/// <summary>
	/// Makes the same gap step as Animar with a different fraction, and each call also adds a
	/// constant y and z shift to the container.
	/// </summary>
	public	void AnimarDesplazado(){
	if (this.ArrastreTerminado) {
		BuscarCentrado ();
		
		this.movimiento=(this.Centro.transform.position.x-this.ListaCategorias[this.UltimoFoco].transform.position.x)*0.22523543f;
		
		this.contRT.transform.position=this.contRT.transform.position+new Vector3(this.movimiento,0.7438849f,0.7257277f);
		
	}
	}


}
}
