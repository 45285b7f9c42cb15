/*
 * Drives in-app purchase and ad behaviour through a Partida session, whose Jugar commands return
 * the log lines printed while they run, and checks those lines and the global flags. A purchase
 * fails as not paid until the next purchase is approved. ProcessPurchase is also called directly
 * with broken events and from an uninitialised manager. Interstitial timing is checked in ghost
 * mode with a shortened interval.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class AnunciosTests
    {
        [Fact]
        public void J19_RemoveAdsIsUnpaidUnlessApproved()
        {
            using var p = new Partida();
            string s = p.Jugar("wait 1", "tap BotonQuitarPublicidad");
            Assert.Contains("[show] VentanaIAP", s);
            Assert.Contains("[show] MensajeProcesando", s);
            // After a further 1.1 s the unapproved purchase resolves as not paid: the failure
            // message shows and removeAdsBought stays false.
            s = p.Jugar("wait 1.1");
            Assert.Contains("[store] purchase not paid: eliminar_publicidad", s);
            Assert.Contains("[show] MensajeFallo", s);
            Assert.False(VariablesGlobales.removeAdsBought);
            Assert.Contains("[hide] VentanaIAP", p.Jugar("tap CerrarIAP"));

            // Once the next purchase is approved, the retry completes; its analytics line must
            // carry context Menu, the 1.99 price and the product id.
            StoreStandIn.ApproveNextPurchase();
            s = p.Jugar("tap BotonQuitarPublicidad", "wait 1.1");
            Assert.Contains("[log] Processing transaction: ", s);
            Assert.Contains("[analytics] IAPTransaction {context: Menu, price: 1.99, item: eliminar_publicidad}", s);
            Assert.Contains("[show] MensajeCompletado", s);
            Assert.True(VariablesGlobales.removeAdsBought);
            // With removeAdsBought true, neither a day-over ad check nor another purchase attempt
            // may produce an interstitial line.
            AdsManager.instance.CheckAd(PlacementName.DAYOVER);
            Assert.DoesNotContain("[ads] interstitial shown", p.Jugar("tap BotonQuitarPublicidad", "wait 1.1"));
        }

        [Fact]
        public void ProcessPurchaseRefusesWithoutInitNameOrReceipt()
        {
            using var p = new Partida();
            p.Jugar("wait 1");
            var iap = IAPManager.instance;
            var producto = iap.available_products.Single();
            // Both malformed events are still answered Complete, so the refusal shows only in the
            // log: a null product gives unknown product, and a product without a receipt gives no
            // receipt.
            Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(null)));
            Assert.Contains("unknown product", p.Jugar());
            Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(producto)));
            Assert.Contains("no receipt", p.Jugar());
            // An IAPManager added to an inactive object has never run its start-up. Its UI fields
            // are copied from the live manager so the failure message has somewhere to show.
            var apagado = new GameObject("IAPSinIniciar"); apagado.SetActive(false);
            var otro = apagado.AddComponent<IAPManager>();
            (otro.window, otro.failedMessage, otro.completedMessage, otro.processingMessage, otro.restoringPurchasedMessage, otro.continueButton) =
                (iap.window, iap.failedMessage, iap.completedMessage, iap.processingMessage, iap.restoringPurchasedMessage, iap.continueButton);
            // With a receipt set, initialisation is the only condition left missing for this call.
            producto.receipt = "{}";
            otro.ProcessPurchase(new PurchaseEventArgs(producto));
            Assert.False(VariablesGlobales.removeAdsBought);
            Assert.Contains("[show] MensajeFallo", p.Todo);
        }

        [Fact]
        public void J20_InterstitialsEventsAndGhostModeAds()
        {
            using var p = new Partida();
            string s = p.Jugar("wait 1");
            // The ads start-up must print these four lines consecutively and in this order.
            Assert.Matches(@"\[ads\] init 8cb9cc95\n\[ads\] validate integration\n\[ads\] adapters debug True\n\[ads\] load interstitial", s);
            // A 10 s interval lets one wait 10 reach the first ghost-mode ad, and the next one
            // must follow within a further 16 s.
            AdsManager.instance.intervaloGhostMode = 10;
            p.AlJuego(0);
            Assert.Contains("[analytics] StartGame {mode: Fantasma}", p.Todo);
            // The joystick is still held when the ad shows, yet it must afterwards sit at its
            // origin, so no drag outlives the interstitial.
            s = p.Jugar("drag Joystick 40 0", "wait 10");
            Assert.Contains("[show] TextoGhostMode", s);
            Assert.Contains("[hide] TextoGhostMode", s);
            Assert.Matches(@"\[ads\] interstitial shown: GhostMode\n\[analytics\] ShowAd_ghostmode\n\[ads\] load interstitial", s);
            Assert.Equal(Vector3.zero, Joystick.instance.transform.localPosition);
            Assert.Contains("[ads] interstitial shown: GhostMode", p.Jugar("wait 16"));
            // After OnStopGhostModeAds, no GhostMode line may appear even across 20 s, which is
            // twice the interval.
            AdsManager.instance.OnStopGhostModeAds();
            Assert.DoesNotContain("GhostMode", p.Jugar("wait 20"));

            // Destroying the Gancho must raise a ProgressLocks event within 0.1 s, tagged with the
            // mode and the lock name gancho.
            Object.FindObjectOfType<Gancho>().destruir();
            s = p.Jugar("wait 0.1");
            Assert.Contains("[analytics] ProgressLocks {mode: Fantasma, lock_name: gancho}", s);
            AnalyticsManager.instance.OnShowAd(PlacementName.BACKTOMENU);
            Assert.Contains("[analytics] ShowAd_backtomenu", p.Jugar());
        }
    }
}
