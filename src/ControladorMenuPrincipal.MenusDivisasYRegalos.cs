/*
 * Drives the main menu's shop, offer, inventory and gifts panels, all through scene objects found
 * by absolute path. Monetizacion picks an offer by type, tries the team's category before category
 * 0, and records in baw whether a panel was shown. Equipment-upgrade offers go through
 * OfertaMejorasEquipacion, which puts the shared PanelComprarMejoraEquipacion into offer view; the
 * Activar and Mostrar methods put the same panel into its ON or OFF view and let
 * MarcarMejoraPanelComprarMejoraEquipacion paint the skill dots. The gift methods keep reward
 * cooldowns as UTC tick counts in estadistica_equipo and save them through azp. The toggle
 * handlers set bbb, bba and bal, which the Menu methods read later to choose between a popup and
 * the in-store grid.
 */
using UnityEngine;using UnityEngine.SceneManagement;using UnityEngine.UI;using System.Collections;using UnityEngine.Networking;using UnityEngine.Advertisements;using System;using UnityEngine.Purchasing.Security;using System.Collections.Generic;using Firebase.Storage;using Firebase.Database;using PlayerIOClient;
namespace Drasarel{public partial class ControladorMenuPrincipal:MonoBehaviour{void OfertaMejorasEquipacion(DatosOferta oferta,DatosInventario inventario){if(inventario.nivel_mejora==0){return;}
// Product ids map to stats as 1 fuerza, 3 punteria and 2 tiempo, and other ids are not checked.
// Each of the three slots is tested on its own against the current inventory, not added up. With
// fuerza 8 and cantidad_producto_1 3 the sum is 11, which exceeds the cap of 10, so the method
// returns and no panel opens. It has already returned for nivel_mejora 0.
if(oferta.id_producto_1==1){if(inventario.fuerza+oferta.cantidad_producto_1>10)return;}
else if(oferta.id_producto_1==3){if(inventario.punteria+oferta.cantidad_producto_1>10)return;}
else if(oferta.id_producto_1==2){if(inventario.tiempo+oferta.cantidad_producto_1>10)return;}
if(oferta.id_producto_2==1){if(inventario.fuerza+oferta.cantidad_producto_2>10)return;}
else if(oferta.id_producto_2==3){if(inventario.punteria+oferta.cantidad_producto_2>10)return;}
else if(oferta.id_producto_2==2){if(inventario.tiempo+oferta.cantidad_producto_2>10)return;}
if(oferta.id_producto_3==1){if(inventario.fuerza+oferta.cantidad_producto_3>10)return;}
else if(oferta.id_producto_3==3){if(inventario.punteria+oferta.cantidad_producto_3>10)return;}
else if(oferta.id_producto_3==2){if(inventario.tiempo+oferta.cantidad_producto_3>10)return;}
// Opens the panel through its Animator trigger, then hides both the ON and OFF views so that only
// the offer view is visible.
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("abrir_panel");
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON").SetActive(false);
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF").SetActive(false);
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta").SetActive(true);
// The price stays "---" when the Google store is not started or the offer has no store id.
// DamePrecio is asked only when both are present.
string precio="---";if(tienda_google.TiendaIniciada()&&!string.IsNullOrEmpty(oferta.id_google_store)){precio=tienda_google.DamePrecio(oferta.id_google_store);}
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta/Precio/Cantidad").GetComponent<Text>().text=precio;
// Gives the offer to the panel's GestorPanelOferta before starting a coroutine that receives both
// the offer and the inventory.
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<GestorPanelOferta>().DatosOferta(oferta);StartCoroutine(MarcarMejorasPanelOfertaMejorasEquipacion(oferta,inventario));}
/// <summary>
/// Does all of its work in the first frame and yields only once, at the end. Each "tiene" flag is
/// true exactly when the matching stat is non-zero. The flags are read at the end to hide the skill
/// sections.
/// </summary>
IEnumerator MarcarMejoraPanelComprarMejoraEquipacion(DatosInventario inventario){bool tieneFuerza;if(inventario.fuerza==0){tieneFuerza=false;}
else{tieneFuerza=true;}
bool tieneTiempo;if(inventario.tiempo==0){tieneTiempo=false;}
else{tieneTiempo=true;}
bool tienePunteria;if(inventario.punteria==0){tienePunteria=false;}
else{tienePunteria=true;}
// Each lookup gets the first dot of one bar, in the ON view and in the OFF view. The loops below
// walk on from these dots.
GameObject puntoFuerzaOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Punto_1");
GameObject puntoTiempoOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Punto_1");
GameObject puntoPunteriaOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Punto_1");
GameObject puntoFuerzaOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraFuerzaSkills/Punto_1");
GameObject puntoTiempoOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraTiempoSkills/Punto_1");
GameObject puntoPunteriaOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraPunteriaSkills/Punto_1");
// Each pass lights the current dot in both views, then moves to the sibling at index i+1 of the
// same parent. For fuerza 3 the code lights Punto_1, child 1 and child 2, and ends holding child
// 3. The parent therefore needs a child at the index equal to the stat value.
for(int i=0;i<inventario.fuerza;++i){puntoFuerzaOn.GetComponent<Image>().enabled=true;puntoFuerzaOff.GetComponent<Image>().enabled=true;puntoFuerzaOn=puntoFuerzaOn.transform.parent.GetChild(i+1).gameObject;puntoFuerzaOff=puntoFuerzaOff.transform.parent.GetChild(i+1).gameObject;}
// Same walk for tiempo, with the ON and OFF bars moving together.
for(int i=0;i<inventario.tiempo;++i){puntoTiempoOn.GetComponent<Image>().enabled=true;puntoTiempoOff.GetComponent<Image>().enabled=true;puntoTiempoOn=puntoTiempoOn.transform.parent.GetChild(i+1).gameObject;puntoTiempoOff=puntoTiempoOff.transform.parent.GetChild(i+1).gameObject;}
// Same walk for punteria.
for(int i=0;i<inventario.punteria;++i){puntoPunteriaOn.GetComponent<Image>().enabled=true;puntoPunteriaOff.GetComponent<Image>().enabled=true;puntoPunteriaOn=puntoPunteriaOn.transform.parent.GetChild(i+1).gameObject;puntoPunteriaOff=puntoPunteriaOff.transform.parent.GetChild(i+1).gameObject;}
// At nivel_mejora 10 there is no next level to preview. In both views, every stat keeps only its
// Nivel_1 row and Nivel_2 and Nivel_3 are hidden, and no fee data is read.
if(inventario.nivel_mejora==10){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_1").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_1").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_1").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraFuerzaSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraFuerzaSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraTiempoSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraTiempoSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraPunteriaSkills/Nivel_2").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraPunteriaSkills/Nivel_3").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraFuerzaSkills/Nivel_1").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraTiempoSkills/Nivel_1").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraPunteriaSkills/Nivel_1").SetActive(true);}
else{DatosInventario inventarioEquipacion=azr.DameDatosInventarioPorIdProducto(inventario.id_producto,2);Producto producto=new Producto();producto.id=inventarioEquipacion.id_producto;producto.tipo_producto=2;DatosNivelMejoraFee nivelFee=azr.DameDatosNivelMejoraFeePorNivelYProducto(inventario.nivel_mejora+1,producto);DatosSubproductoFee subproducto1=azr.DameDatosSubproductoFeePorId(nivelFee.id_subproducto_1);DatosSubproductoFee subproducto2=azr.DameDatosSubproductoFeePorId(nivelFee.id_subproducto_2);DatosSubproductoFee subproducto3=azr.DameDatosSubproductoFeePorId(nivelFee.id_subproducto_3);int fuerza1=inventario.fuerza+subproducto1.valor;int tiempo1=inventario.tiempo+subproducto1.valor;int punteria1=inventario.punteria+subproducto1.valor;int fuerza2=inventario.fuerza+subproducto2.valor;int tiempo2=inventario.tiempo+subproducto2.valor;int punteria2=inventario.punteria+subproducto2.valor;int fuerza3=inventario.fuerza+subproducto3.valor;int tiempo3=inventario.tiempo+subproducto3.valor;int punteria3=inventario.punteria+subproducto3.valor;if(fuerza1>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_1/Punto_"+fuerza1).GetComponent<Image>().enabled=true;}
// Below level 10, the else branch loads the fee data for level nivel_mejora+1 of this equipment
// (product type 2) and its three subproducts. It adds each subproduct's valor to all three stats,
// which gives nine values. A value v lights Punto_v in the Nivel_1 row when v > 0, in Nivel_2 when
// v > 1, and in Nivel_3 when v > 2. With fuerza 4 and valor 1, fuerza1 is 5, so Punto_5 lights in
// all three rows. Only the ON view gets these previews.
if(fuerza1>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_2/Punto_"+fuerza1).GetComponent<Image>().enabled=true;}
if(fuerza1>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_3/Punto_"+fuerza1).GetComponent<Image>().enabled=true;}
// The second subproduct's fuerza value, using the same thresholds per row.
if(fuerza2>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_1/Punto_"+fuerza2).GetComponent<Image>().enabled=true;}
if(fuerza2>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_2/Punto_"+fuerza2).GetComponent<Image>().enabled=true;}
if(fuerza2>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_3/Punto_"+fuerza2).GetComponent<Image>().enabled=true;}
// The third subproduct's fuerza value.
if(fuerza3>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_1/Punto_"+fuerza3).GetComponent<Image>().enabled=true;}
if(fuerza3>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_2/Punto_"+fuerza3).GetComponent<Image>().enabled=true;}
if(fuerza3>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills/Nivel_3/Punto_"+fuerza3).GetComponent<Image>().enabled=true;}
// Same three thresholds for tiempo, for each of the three subproduct values.
if(tiempo1>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_1/Punto_"+tiempo1).GetComponent<Image>().enabled=true;}
if(tiempo1>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_2/Punto_"+tiempo1).GetComponent<Image>().enabled=true;}
if(tiempo1>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_3/Punto_"+tiempo1).GetComponent<Image>().enabled=true;}
if(tiempo2>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_1/Punto_"+tiempo2).GetComponent<Image>().enabled=true;}
if(tiempo2>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_2/Punto_"+tiempo2).GetComponent<Image>().enabled=true;}
if(tiempo2>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_3/Punto_"+tiempo2).GetComponent<Image>().enabled=true;}
if(tiempo3>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_1/Punto_"+tiempo3).GetComponent<Image>().enabled=true;}
if(tiempo3>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_2/Punto_"+tiempo3).GetComponent<Image>().enabled=true;}
if(tiempo3>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills/Nivel_3/Punto_"+tiempo3).GetComponent<Image>().enabled=true;}
// Same three thresholds for punteria, for each of the three subproduct values.
if(punteria1>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_1/Punto_"+punteria1).GetComponent<Image>().enabled=true;}
if(punteria1>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_2/Punto_"+punteria1).GetComponent<Image>().enabled=true;}
if(punteria1>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_3/Punto_"+punteria1).GetComponent<Image>().enabled=true;}
if(punteria2>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_1/Punto_"+punteria2).GetComponent<Image>().enabled=true;}
if(punteria2>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_2/Punto_"+punteria2).GetComponent<Image>().enabled=true;}
if(punteria2>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_3/Punto_"+punteria2).GetComponent<Image>().enabled=true;}
if(punteria3>0){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_1/Punto_"+punteria3).GetComponent<Image>().enabled=true;}
if(punteria3>1){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_2/Punto_"+punteria3).GetComponent<Image>().enabled=true;}
if(punteria3>2){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills/Nivel_3/Punto_"+punteria3).GetComponent<Image>().enabled=true;}}
// Each skill section in both views is hidden when its stat is zero or the item's upgrade level is
// 0. This runs after the dots are set, so a hidden section can still hold lit dots.
GameObject fuerzaOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraFuerzaSkills");if(!tieneFuerza||inventario.nivel_mejora==0){fuerzaOn.SetActive(false);}
else{fuerzaOn.SetActive(true);}
GameObject tiempoOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraTiempoSkills");if(!tieneTiempo||inventario.nivel_mejora==0){tiempoOn.SetActive(false);}
else{tiempoOn.SetActive(true);}
GameObject punteriaOn=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Skills/MejoraPunteriaSkills");if(!tienePunteria||inventario.nivel_mejora==0){punteriaOn.SetActive(false);}
else{punteriaOn.SetActive(true);}
GameObject fuerzaOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraFuerzaSkills");if(!tieneFuerza||inventario.nivel_mejora==0){fuerzaOff.SetActive(false);}
else{fuerzaOff.SetActive(true);}
GameObject tiempoOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraTiempoSkills");if(!tieneTiempo||inventario.nivel_mejora==0){tiempoOff.SetActive(false);}
else{tiempoOff.SetActive(true);}
GameObject punteriaOff=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Skills/MejoraPunteriaSkills");if(!tienePunteria||inventario.nivel_mejora==0){punteriaOff.SetActive(false);}
else{punteriaOff.SetActive(true);}yield return null;}
/// <summary>
/// Shows the ON view. StartCoroutine runs a coroutine up to its first yield right away, so the dot
/// marking finishes within this call because its only yield is at the end.
/// </summary>
public void ActivarMejorasPanelComprarMejoraEquipacion(DatosInventario inventario){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("abrir_panel");
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON").SetActive(true);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF").SetActive(false);
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta").SetActive(false);StartCoroutine(FondoOKAbrirPanelEquipacion(inventario));StartCoroutine(MarcarMejoraPanelComprarMejoraEquipacion(inventario));}
/// <summary>
/// Identical to ActivarMejorasPanelComprarMejoraEquipacion, except that the OFF view is the one
/// shown.
/// </summary>
public void MostrarMejorasPanelComprarMejoraEquipacion(DatosInventario inventario){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("abrir_panel");
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON").SetActive(false);GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF").SetActive(true);
GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta").SetActive(false);StartCoroutine(FondoOKAbrirPanelEquipacion(inventario));StartCoroutine(MarcarMejoraPanelComprarMejoraEquipacion(inventario));}
/// <summary>
/// With the currency toggle on, bbb and bba become false, so MenuBilletes and MenuMonedas navigate
/// to the store grid instead of opening their popups. With the toggle off, both popups are used
/// again.
/// </summary>
public void ModificarComportamientoBotonesDivisas(){Toggle botonDivisas=GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonDivisas").GetComponent<Toggle>();if(botonDivisas.isOn){bbb=false;bba=false;}
else{bbb=true;bba=true;}}
/// <summary>
/// When bal is true, opens the drinks popup and reports the screen "tienda_energia". Otherwise it
/// disables the top-bar button and fires the grid button's onClick to reach the store section.
/// CargarTienda runs in both cases.
/// </summary>
public void MenuEnergia(){AnularTooltips();if(bal){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBebidas").GetComponent<Animator>().SetTrigger("abrir_panel");azp.PantallaActualDeltaDNA("tienda_energia");}else{GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas").GetComponent<Button>().enabled=false;GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasEnergeticas").GetComponent<Button>().onClick.Invoke();}
CargarTienda();}
/// <summary>
/// Toggle on sets bal to false, which sends MenuEnergia down its grid route.
/// </summary>
public void ModificarComportamientoBotonBebidas(){Toggle botonBebidas=GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonBebidas").GetComponent<Toggle>();if(botonBebidas.isOn){bal=false;}
else{bal=true;}}
/// <summary>
/// Same popup-or-grid choice as MenuEnergia, driven by bbb. AnularTooltips and the
/// "tienda_billetes" report run only on the popup route.
/// </summary>
public void MenuBilletes(){if(bbb){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBilletes").GetComponent<Animator>().SetTrigger("abrir_panel");AnularTooltips();azp.PantallaActualDeltaDNA("tienda_billetes");}else{GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Billetes").GetComponent<Button>().enabled=false;GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasBilletes").GetComponent<Button>().onClick.Invoke();}
CargarTienda();}
/// <summary>
/// Same pattern as MenuBilletes, driven by bba, for the coins panel and "tienda_oro".
/// </summary>
public void MenuMonedas(){if(bba){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelMonedas").GetComponent<Animator>().SetTrigger("abrir_panel");AnularTooltips();azp.PantallaActualDeltaDNA("tienda_oro");}else{GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Monedas").GetComponent<Button>().enabled=false;GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasMonedas").GetComponent<Button>().onClick.Invoke();}
CargarTienda();}
/// <summary>
/// Compares the screen's aspect ratio with 1280/720 (about 1.778). For 2340x1080 the ratio is 2.167
/// and the relation is about 1.22, above 1.06, so the canvas scaler matches height. A 1920x1080
/// screen gives 1.0 and leaves the scaler unchanged. The scaler is never set back here.
/// </summary>
void TratamientoCasoEspecialCamara(){float proporcionBase=1280f/720f;float proporcionPantalla=(float)Screen.width/(float)Screen.height;float relacion=proporcionPantalla/proporcionBase;if(relacion>1.06f){GameObject.Find("/MenuPrincipal/GUI").GetComponent<CanvasScaler>().matchWidthOrHeight=1f;}}
/// <summary>
/// baw is set true before any lookup and false on each branch that finds no offer to show. A tipo
/// with no case leaves it true. Type 1 stores its result in dOfertaTemporada and falls back from
/// the team's category to category 0.
/// </summary>
void Monetizacion(int tipo){baw=true;switch(tipo){case 1:dOfertaTemporada=azr.DameDatosOferta(1,datos_equipo.id_categoria);if(dOfertaTemporada!=null){MostrarPanelOferta(dOfertaTemporada);}
else{dOfertaTemporada=azr.DameDatosOferta(1,0);if(dOfertaTemporada!=null){MostrarPanelOferta(dOfertaTemporada);}
else{baw=false;}}
// Types 5 and 8 use only the team's category and have no fallback to category 0.
break;case 5:bcf=azr.DameDatosOferta(5,datos_equipo.id_categoria);if(bcf!=null){MostrarPanelOferta(bcf);}
else{baw=false;}
break;case 8:bcf=azr.DameDatosOferta(8,datos_equipo.id_categoria);if(bcf!=null){MostrarPanelOferta(bcf);}
else{baw=false;}
// Types 16 to 19 bucket the equipped kit by total points: 16 covers up to 6, 17 covers 7 to 12, 18
// covers 13 to 18, and 19 covers 19 to 24. For fuerza 3, tiempo 2 and punteria 2 the total is 7,
// so only case 17 looks up an offer. Each case asks for category 0. OfertaMejorasEquipacion can
// still return without opening a panel, and baw stays true in that case.
break;case 16:DatosInventario equipacion16=azr.DameDatosInventarioPorIdProducto(datos_equipo.id_equipacion,2);int puntos16=equipacion16.fuerza+equipacion16.tiempo+equipacion16.punteria;if(puntos16<=6){bcf=azr.DameDatosOferta(16,0);if(bcf!=null){OfertaMejorasEquipacion(bcf,equipacion16);}
else{baw=false;}}
else{baw=false;}
// Bucket for totals above 6 and up to 12.
break;case 17:DatosInventario equipacion17=azr.DameDatosInventarioPorIdProducto(datos_equipo.id_equipacion,2);int puntos17=equipacion17.fuerza+equipacion17.tiempo+equipacion17.punteria;if(puntos17>6&&puntos17<=12){bcf=azr.DameDatosOferta(17,0);if(bcf!=null){OfertaMejorasEquipacion(bcf,equipacion17);}
else{baw=false;}}
else{baw=false;}
// Bucket for totals above 12 and up to 18.
break;case 18:DatosInventario equipacion18=azr.DameDatosInventarioPorIdProducto(datos_equipo.id_equipacion,2);int puntos18=equipacion18.fuerza+equipacion18.tiempo+equipacion18.punteria;if(puntos18>12&&puntos18<=18){bcf=azr.DameDatosOferta(18,0);if(bcf!=null){OfertaMejorasEquipacion(bcf,equipacion18);}
else{baw=false;}}
else{baw=false;}
// Bucket for totals above 18 and up to 24.
break;case 19:DatosInventario equipacion19=azr.DameDatosInventarioPorIdProducto(datos_equipo.id_equipacion,2);int puntos19=equipacion19.fuerza+equipacion19.tiempo+equipacion19.punteria;if(puntos19>18&&puntos19<=24){bcf=azr.DameDatosOferta(19,0);if(bcf!=null){OfertaMejorasEquipacion(bcf,equipacion19);}
else{baw=false;}}
else{baw=false;}
break;}}
/// <summary>
/// Refreshes a card that already exists, found as a child named by id_producto under ruta. When
/// idioma is 1 the labels and name are Spanish. Any other value gives English and nombre_ingles.
/// </summary>
void ActualizarEquipacionEnPanelInventario(DatosInventario inventario,string ruta){ruta=ruta+"/"+inventario.id_producto.ToString();Text textoEquipar=GameObject.Find(ruta+"/BotonEquipar/Texto").GetComponent<Text>();DatosEquipacion equipacion=azr.DameDatosEquipacionPorId(inventario.id_producto);Text textoNombre=GameObject.Find(ruta+"/Nombre").GetComponent<Text>();if(idioma==1){GameObject.Find(ruta+"/Skills/FuerzaNombreSkills").GetComponent<Text>().text="Fuerza";GameObject.Find(ruta+"/Skills/TiempoNombreSkills").GetComponent<Text>().text="Tiempo";GameObject.Find(ruta+"/Skills/PunteriaNombreSkills").GetComponent<Text>().text="Punteria";GameObject.Find(ruta+"/MejorarON/Texto").GetComponent<Text>().text="¡TUNEAR!";textoEquipar.text="EQUIPAR";textoNombre.text=equipacion.nombre;}
else{GameObject.Find(ruta+"/Skills/FuerzaNombreSkills").GetComponent<Text>().text="Power";GameObject.Find(ruta+"/Skills/TiempoNombreSkills").GetComponent<Text>().text="Time";GameObject.Find(ruta+"/Skills/PunteriaNombreSkills").GetComponent<Text>().text="Aim";GameObject.Find(ruta+"/MejorarON/Texto").GetComponent<Text>().text="¡CUSTOMIZE!";textoEquipar.text="EQUIP";textoNombre.text=equipacion.nombre_ingles;}
// Binds the inventory to the card's controller, then lights dots by name from Punto_1 to Punto_n,
// where n is the stat value.
ControladorPrefabArticuloInventario controlador=GameObject.Find(ruta).GetComponent<ControladorPrefabArticuloInventario>();controlador.ProductoAsociado(inventario);GameObject barraFuerza=GameObject.Find(ruta+"/Skills/FuerzaBarraPuntoSkills");for(int i=1;i<=inventario.fuerza;i++){barraFuerza.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
GameObject barraTiempo=GameObject.Find(ruta+"/Skills/TiempoBarraPuntoSkills");for(int i=1;i<=inventario.tiempo;i++){barraTiempo.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
GameObject barraPunteria=GameObject.Find(ruta+"/Skills/PunteriaBarraPuntoSkills");for(int i=1;i<=inventario.punteria;i++){barraPunteria.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
// Above level 0, the data for the current level goes into the shared datos_nivel_actual. The
// upgrade button is live once goles_marcados reaches goles_necesarios. With 7 of 10 goals the OFF
// state shows "Goles 7/10" or "Goals 7/10". At level 0 both states are hidden.
GameObject mejorarOn=GameObject.Find(ruta+"/MejorarON");GameObject mejorarOff=GameObject.Find(ruta+"/MejorarOFF");if(inventario.nivel_mejora>0){datos_nivel_actual=azr.DameDatosNivelMejoraPorNivel(inventario.nivel_mejora);if(inventario.goles_marcados>=datos_nivel_actual.goles_necesarios){mejorarOn.SetActive(true);mejorarOff.SetActive(false);}
else{mejorarOn.SetActive(false);mejorarOff.SetActive(true);if(idioma==1){mejorarOff.transform.Find("Goles").GetComponent<Text>().text="Goles "+inventario.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();}
else{mejorarOff.transform.Find("Goles").GetComponent<Text>().text="Goals "+inventario.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();}}}
else{mejorarOn.SetActive(false);mejorarOff.SetActive(false);}}
/// <summary>
/// Creates the card from the Resources prefab and names it with equipacion.id, so that later
/// lookups by path can find it. SetParent keeps the world position by default, which is why the
/// local position and scale are reset after it. The equip toggles share the container's ToggleGroup
/// so that only one can be on at a time.
/// </summary>
void AgregarEquipacionEnPanelInventario(DatosInventario inventario,string ruta){DatosEquipacion equipacion=azr.DameDatosEquipacionPorId(inventario.id_producto);GameObject contenedor=GameObject.Find(ruta);GameObject articulo=(GameObject)Instantiate(Resources.Load("Prefabs/EquipacionInventario",typeof(GameObject)));articulo.tag="EquipacionInventario";articulo.name=equipacion.id.ToString();articulo.transform.SetParent(contenedor.transform);articulo.GetComponent<RectTransform>().localPosition=new Vector3(0,0,0);articulo.GetComponent<RectTransform>().localScale=new Vector3(1f,1f,1f);ToggleGroup grupo=contenedor.GetComponent<ToggleGroup>();ruta=ruta+"/"+equipacion.id.ToString();ControladorPrefabArticuloInventario controlador=GameObject.Find(ruta).GetComponent<ControladorPrefabArticuloInventario>();controlador.ProductoAsociado(inventario);Toggle botonEquipar=GameObject.Find(ruta+"/BotonEquipar").GetComponent<Toggle>();botonEquipar.group=grupo;Image imagen=GameObject.Find(ruta+"/Equipacion").GetComponent<Image>();Sprite sprite=azp.DameSprite(equipacion.nombre_sprite,1);imagen.overrideSprite=sprite;imagen.sprite=sprite;Text textoNombre=GameObject.Find(ruta+"/Nombre").GetComponent<Text>();Text textoEquipar=GameObject.Find(ruta+"/BotonEquipar/Texto").GetComponent<Text>();if(idioma==1){textoNombre.text=equipacion.nombre;GameObject.Find(ruta+"/Skills/FuerzaNombreSkills").GetComponent<Text>().text="Fuerza";GameObject.Find(ruta+"/Skills/TiempoNombreSkills").GetComponent<Text>().text="Tiempo";GameObject.Find(ruta+"/Skills/PunteriaNombreSkills").GetComponent<Text>().text="Punteria";GameObject.Find(ruta+"/MejorarON/Texto").GetComponent<Text>().text="¡TUNEAR!";textoEquipar.text="EQUIPAR";}
else{textoNombre.text=equipacion.nombre_ingles;GameObject.Find(ruta+"/Skills/FuerzaNombreSkills").GetComponent<Text>().text="Power";GameObject.Find(ruta+"/Skills/TiempoNombreSkills").GetComponent<Text>().text="Time";GameObject.Find(ruta+"/Skills/PunteriaNombreSkills").GetComponent<Text>().text="Aim";GameObject.Find(ruta+"/MejorarON/Texto").GetComponent<Text>().text="¡CUSTOMIZE!";textoEquipar.text="EQUIP";}
// Dot bars are filled by name, in the same way as in ActualizarEquipacionEnPanelInventario.
GameObject barraFuerza=GameObject.Find(ruta+"/Skills/FuerzaBarraPuntoSkills");for(int i=1;i<=inventario.fuerza;i++){barraFuerza.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
GameObject barraTiempo=GameObject.Find(ruta+"/Skills/TiempoBarraPuntoSkills");for(int i=1;i<=inventario.tiempo;i++){barraTiempo.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
GameObject barraPunteria=GameObject.Find(ruta+"/Skills/PunteriaBarraPuntoSkills");for(int i=1;i<=inventario.punteria;i++){barraPunteria.transform.Find("Punto_"+i.ToString()).GetComponent<Image>().enabled=true;}
// Unlike the update method, this one loads datos_nivel_actual before checking the level, so the
// lookup also runs for level 0. The goal-gating rule for the ON and OFF states is the same.
datos_nivel_actual=azr.DameDatosNivelMejoraPorNivel(inventario.nivel_mejora);GameObject mejorarOn=GameObject.Find(ruta+"/MejorarON");GameObject mejorarOff=GameObject.Find(ruta+"/MejorarOFF");if(inventario.nivel_mejora>0){if(inventario.goles_marcados>=datos_nivel_actual.goles_necesarios){mejorarOn.SetActive(true);mejorarOff.SetActive(false);}
else{mejorarOn.SetActive(false);mejorarOff.SetActive(true);if(idioma==1){mejorarOff.transform.Find("Goles").GetComponent<Text>().text="Goles "+inventario.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();}
else{mejorarOff.transform.Find("Goles").GetComponent<Text>().text="Goals "+inventario.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();}}}
else{mejorarOn.SetActive(false);mejorarOff.SetActive(false);}}
/// <summary>
/// Accounts with tipo_cuenta 1 get the aze panel instead. Other accounts switch the main animator
/// to the challenge menu and reset the pending main-menu and glow triggers so that these do not
/// fire afterwards. When baz is set, the background is locked with a loading effect while the
/// friends list refreshes.
/// </summary>
public void MenuRetar(){AnularTooltips();if(datos_equipo.tipo_cuenta==1){aze.GetComponent<Animator>().SetTrigger("abrir_panel");}
else{aPrincipal.SetTrigger("activar_menu_retar");aPrincipal.ResetTrigger("activar_menu_principal");GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").GetComponent<Animator>().ResetTrigger("activar_brillos_menu");if(baz){azp.BloquearFondo();azp.ActivarEfectoCargando();RefrescarListaAmigos();}}}
/// <summary>
/// Steps the match length through 2, 4, 6 and 8 minutes and back to 2. A value of 0 only serves as
/// the start. Any value outside the cycle is left unchanged but still displayed as "N MIN.".
/// </summary>
public void BotonTiempoEntrenamiento(){switch(bbk){case 0:bbk=2;break;case 2:bbk=4;break;case 4:bbk=6;break;case 6:bbk=8;break;case 8:bbk=2;break;}
GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/DuracionPartido/TextoMinutos").GetComponent<Text>().text=bbk.ToString()+" MIN.";}
/// <summary>
/// Both buttons start disabled. When baq is false, the minutes left are rounded up: 90 s gives
/// TotalMinutes 1.5, which truncates to 1, and the positive seconds add 1, so the countdown runs
/// for 2 minutes. Under one second, or a time already past, counts as 0 minutes and enables the
/// button at once. When baq is true the button stays disabled.
/// </summary>
public void AbrirPanelRegalos(){azf.transform.Find("Ventana/MonedasGratis/BotonMonedasGratis").GetComponent<Button>().interactable=false;azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable=false;if(!baq){DateTime proximaMonedas=new DateTime(estadistica_equipo.proxima_recogida_regalo_monedas);TimeSpan restanteMonedas=proximaMonedas.Subtract(DateTime.UtcNow);int minutosMonedas=(int)restanteMonedas.TotalMinutes;if((int)restanteMonedas.TotalSeconds>0){minutosMonedas++;}
if(minutosMonedas>0){StartCoroutine(HabilitarBotonRecogerMonedasGratisPanelRegalos(minutosMonedas));}
else{azf.transform.Find("Ventana/MonedasGratis/BotonMonedasGratis").GetComponent<Button>().interactable=true;}}
// Same round-up countdown for the video reward, gated by bar.
if(!bar){DateTime proximoVideo=new DateTime(estadistica_equipo.proxima_recogida_ver_video);TimeSpan restanteVideo=proximoVideo.Subtract(DateTime.UtcNow);int minutosVideo=(int)restanteVideo.TotalMinutes;if((int)restanteVideo.TotalSeconds>0){minutosVideo++;}
if(minutosVideo>0){StartCoroutine(HabilitarBotonVerVideoPanelRegalos(minutosVideo));}
else{azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable=true;}}
// The panel opens only after the button states are set, and then the screen "regalos" is reported.
azf.GetComponent<Animator>().SetTrigger("abrir_panel");AnularTooltips();azp.PantallaActualDeltaDNA("regalos");}
/// <summary>
/// Undoes the lock from BotonVerVideoPanelRegalos: the button is re-enabled, the countdown is
/// hidden and the background is unlocked.
/// </summary>
public void ErrorAds(){azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable=true;azf.transform.Find("Ventana/VerVideo/RecogerEn").gameObject.SetActive(false);azp.DesbloquearFondo();}
/// <summary>
/// A finished video plays sound 7, starts a 10-minute countdown, adds
/// datos_app.regalo_monedas_ver_video coins, counts the view and saves the next time as now plus 10
/// minutes in UTC ticks. The countdown and the saved time use the same 10 minutes. An unfinished
/// video restores the button in the same way as ErrorAds. The background is unlocked in both cases.
/// </summary>
public void FinAds(bool completado){if(completado){AudioFX(7);StartCoroutine(HabilitarBotonVerVideoPanelRegalos(10));azf.transform.Find("Ventana/VerVideo").GetComponent<GestorSistemaParticulas>().Play();AumentarMonedasEquipo(datos_app.regalo_monedas_ver_video);estadistica_equipo.videos_vistos++;estadistica_equipo.proxima_recogida_ver_video=DateTime.UtcNow.AddMinutes(10).Ticks;azp.ActualizarEstadisticaEquipo(estadistica_equipo);}
else{azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable=true;azf.transform.Find("Ventana/VerVideo/RecogerEn").gameObject.SetActive(false);}
azp.DesbloquearFondo();}
/// <summary>
/// Locks the background and disables the button before requesting the video. FinAds and ErrorAds
/// are the methods here that release this lock.
/// </summary>
public void BotonVerVideoPanelRegalos(){azp.BloquearFondo();azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable=false;GameObject.Find("/App/UnityAds").GetComponent<GestorAds>().MostrarVideo();}
/// <summary>
/// The coroutine's 60-minute countdown matches the next collection time saved as now plus 60
/// minutes in UTC ticks. The coins are added before the statistics are saved.
/// </summary>
public void BotonRecogerMonedasGratisPanelRegalos(){azp.BloquearFondo();azf.transform.Find("Ventana/MonedasGratis/BotonMonedasGratis").GetComponent<Button>().interactable=false;AudioFX(7);StartCoroutine(HabilitarBotonRecogerMonedasGratisPanelRegalos(60));AumentarMonedasEquipo(datos_app.regalo_monedas_gratis);estadistica_equipo.proxima_recogida_regalo_monedas=DateTime.UtcNow.AddMinutes(60).Ticks;azp.ActualizarEstadisticaEquipo(estadistica_equipo);azp.DesbloquearFondo();}
/// <summary>
/// Pushes the next free energy one day ahead and adds an inventory entry of type 5 for the type-1
/// drink, with the drink's energia as the quantity. Clears baw.
/// </summary>
public void CerrarPanelEnergiaGratis(){estadistica_equipo.proxima_energia_gratuita=DateTime.UtcNow.AddDays(1).Ticks;azp.ActualizarEstadisticaEquipo(estadistica_equipo);DatosBebida bebida=azr.DameDatosBebidaPorTipo(1);DatosInventario inventario=new DatosInventario();inventario.id_equipo=datos_equipo.id_equipo;inventario.id_producto=bebida.id;inventario.tipo_producto=5;inventario.cantidad_producto=bebida.energia;AgregarEnInventario(inventario);baw=false;}
/// <summary>
/// nombrePanel is a child name under PanelesDinamicos, and the panel is closed through its
/// "cerrar_panel" trigger.
/// </summary>
void CerrarPanelOferta(string nombrePanel){GameObject panel=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelesDinamicos/"+nombrePanel);panel.GetComponent<Animator>().SetTrigger("cerrar_panel");}
/// <summary>
/// Records the offer as inventory of type 8 with quantity 1 and the offer id as product id. The
/// asynchronous add is started but not waited on here.
/// </summary>
void AgregarOfertaAInventario(DatosOferta oferta){DatosInventario inventario=new DatosInventario();inventario.id_equipo=datos_equipo.id_equipo;inventario.id_producto=oferta.id;inventario.tipo_producto=8;inventario.cantidad_producto=1;azr.AgregarDatosInventarioAsync(inventario);}
/// <summary>
/// The card is looked up by the inventory row's id. Unity destroys it at the end of the frame, so
/// it can still be found until then.
/// </summary>
void EliminarDeInventarioEnMenu(DatosInventario inventario,string ruta){ruta=ruta+"/"+inventario.id.ToString();GameObject articulo=GameObject.Find(ruta);Destroy(articulo);}
/// <summary>
/// Both buttons are disabled first so that the purchase cannot be used twice. Then the inventory
/// held by the panel's GestorPanelCompraRealizada is passed on as the selected item, with null as
/// the second argument.
/// </summary>
public void BotonUsarPanelCompraRealizada(){GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonContinuar").GetComponent<Button>().interactable=false;GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonUsar").GetComponent<Button>().interactable=false;GameObject panel=GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada");GestorPanelCompraRealizada gestor=panel.GetComponent<GestorPanelCompraRealizada>();ArticuloInventarioSeleccionado(gestor.DameDatosInventario(),null);}}}
