// The scenes in build order, each built in code with the inspector values the scripts need.
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Build index 0: loads the menu; the persistent managers start here, so they exist once.</summary>
        public static void Boot()
        {
            Obj("MenuLoader").Add<MenuLoader>();
            var musica = Obj("PlaylistController");
            musica.Add<PlaylistController>();
            // Only the music object is marked to survive scene loads in this method; every other
            // object made here belongs to this scene.
            Object.DontDestroyOnLoad(musica);
            Obj("AnalyticsManager").Add<AnalyticsManager>();
            Obj("MediationManager").Add<MediationManager>(m => m.testMode = true);
            // Four placements, each pairing a PlacementName value with its own placementKey
            // string.
            Obj("AdsManager").Add<AdsManager>(a => a.placements = new List<AdPlacementData>
            {
                new AdPlacementData { placement = PlacementName.DAYOVER, placementKey = "DayOver" },
                new AdPlacementData { placement = PlacementName.GAMEOVER, placementKey = "GameOver" },
                new AdPlacementData { placement = PlacementName.BACKTOMENU, placementKey = "BackToMenu" },
                new AdPlacementData { placement = PlacementName.GHOSTMODE, placementKey = "GhostMode" },
            });
            // The IAP object carries its own Canvas, so its window and messages have a canvas to
            // sit under without any other scene object.
            var iap = Obj("IAPManager");
            iap.Add<Canvas>();
            var window = Obj("VentanaIAP", iap, null, false);
            // window is made before this setup because the four messages are created as its
            // children.
            var m = iap.Add<IAPManager>(i =>
            {
                i.window = window;
                i.failedMessage = Text("MensajeFallo", window, "The purchase could not be completed", false).gameObject;
                i.completedMessage = Text("MensajeCompletado", window, "Purchase completed: ads removed", false).gameObject;
                i.processingMessage = Text("MensajeProcesando", window, "Processing...", false).gameObject;
                i.restoringPurchasedMessage = Text("MensajeRestaurando", window, "Restoring purchases...", false).gameObject;
            });
            // Set after Add returns, once window exists. The click looks for an EstadoMenu when it
            // is pressed rather than now, so it reaches the menu scene's object and sends it
            // cerrar_iap.
            m.continueButton = Button("CerrarIAP", window, () => Object.FindObjectOfType<EstadoMenu>().OnClickedMenuButton("cerrar_iap"));
        }
    }
}
