/*
 * Wraps Unity Ads for rewarded videos. Iniciar starts the SDK when it is supported and not yet
 * running. MostrarVideo shows an ad if one is ready and reports the outcome to the main menu
 * controller through FinVideo, or calls ErrorAds straight away if none is ready. The menu
 * controller is found by name and kept in a field that the show methods and the result callback
 * share.
 */
using UnityEngine;
using UnityEngine.Advertisements;


namespace Drasarel
{
    public class GestorAds : MonoBehaviour
    {
        /// <summary>
        /// Set by the show methods before any ad plays, so the result callback can reach the menu
        /// when the SDK reports back.
        /// </summary>
        ControladorMenuPrincipal controlador_menu;
        private void Awake()
        {

        }
        public void Iniciar()
        {
            // Checking isInitialized makes repeated calls to Iniciar harmless.
            if (Advertisement.isSupported && !Advertisement.isInitialized)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            }
        }

        public void MostrarVideo()
        {

            if (Advertisement.IsReady())
            {
                // Looked up again on every shown ad so the callback reports to the menu instance
                // that currently exists.
                controlador_menu = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
                Advertisement.Show(new ShowOptions
                {
                    resultCallback = FinVideo
                });
            }
            else
            {
                // Looked up only when nothing is cached yet; a root object named MenuPrincipal
                // must exist or GetComponent on null throws.
                if (controlador_menu == null)
                {
                    controlador_menu = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
                }
                controlador_menu.ErrorAds();
            }

        }

        /// <summary>
        /// Called by the ads SDK when the ad ends; only a finished ad calls FinAds(true), while
        /// skipped and failed both end in ErrorAds.
        /// </summary>
        private void FinVideo(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    controlador_menu.FinAds(true);

                    break;
                case ShowResult.Skipped:
                    controlador_menu.ErrorAds();
                    break;
                case ShowResult.Failed:
                    controlador_menu.ErrorAds();
                    break;
            }
        }
        /// <summary>
        /// Same flow as MostrarVideo, but the controller comes from an object named instant
        /// anywhere in the scene (no leading slash), and results still go to FinVideo.
        /// </summary>
        public void MostrarVideoCopia()
        {

            if (Advertisement.IsReady())
            {
                controlador_menu = GameObject.Find("instant").GetComponent<ControladorMenuPrincipal>();
                Advertisement.Show(new ShowOptions
                {
                    resultCallback = FinVideo
                });
            }
            else
            {
                if (controlador_menu == null)
                {
                    controlador_menu = GameObject.Find("instant").GetComponent<ControladorMenuPrincipal>();
                }
                controlador_menu.ErrorAds();
            }

        }
        /// <summary>
        /// Same result mapping as FinVideo, passing true to FinAds only for a finished ad.
        /// </summary>
        private void FinVideoCopia(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    bool recibir_regalo = true;
                    controlador_menu.FinAds(recibir_regalo);
                    break;
                case ShowResult.Skipped:
                    controlador_menu.ErrorAds();
                    break;
                case ShowResult.Failed:
                    controlador_menu.ErrorAds();
                    break;
            }
        }
    }
}
