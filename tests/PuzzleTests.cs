/*
 * Plays through the house puzzles with Partida sessions that AlJuego places in the game scene.
 * Each step is checked against the sounds, animations and visibility changes it logs, and against
 * the unlocked lock count on the final door. Estacion walks the player to a numbered station, and
 * Usar adds a tap on the action button between short waits, so most puzzle steps are a single
 * call. Steps must run in the order the chain needs, because keys, tools and weapons collected at
 * one station are used at a later one, and PuertaFinal.puertaFinal counts each lock only once.
 * FinalTests covers how many locks each mode requires, the ending sequence, repeated unlock calls,
 * and the weapons used against MrMeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.EnLaCasa;

namespace Tests
{
    public class PuzzleTests
    {
        /// <summary>
        /// Shared counter on the final door. Every lock that opens increments it.
        /// </summary>
        static int Trabas => PuertaFinal.puertaFinal.trabas_desbloqueadas;
        /// <summary>Walks to station i and taps the action button.</summary>
        static string Usar(Partida p, int i, params string[] luego) => p.Estacion(i) + p.Jugar(new[] { "wait 0.1", "tap Accion", "wait 0.1" }.Concat(luego).ToArray());

        [Fact]
        public void J11_ThePuzzleChainUnlocksEveryLock()
        {
            using var p = new Partida();
            // MrMeat is blocked so the long chain runs without him interfering.
            p.AlJuego(0, true);
            MrMeatBehaviour.instance.BlockMrMeat();
            // First lock: the box is opened at station 7, and the hand appears at 8. Two taps at 9
            // break the box and then collect the blue key, which opens the padlock at 10.
            Usar(p, 5);
            Assert.Contains("[sound] open_box", Usar(p, 7));
            Assert.Contains("[show] Mano_Caja", Usar(p, 8));
            Usar(p, 9);
            string s = p.Jugar("tap Accion", "wait 0.1");
            Assert.Contains("[sound] break_box", s);
            Assert.Contains("[show] LlaveAzul", s);
            p.Jugar("tap Accion");
            Assert.True(Cartera.cartera.contiene<LlaveAzul>());
            Assert.Contains("[sound] padlock", Usar(p, 10));
            Assert.Equal(1, Trabas);

            // Second lock: break the mirror at 11, stop the steam and hide the deadly zone at 22,
            // and clear the danger zone at 23. The metal door at 14 then yields the red key for
            // the red padlock at 15.
            Usar(p, 1);
            Assert.Contains("[sound] break_mirror", Usar(p, 11));
            s = Usar(p, 22);
            Assert.Contains("[particles] Vapor stop", s);
            Assert.Contains("[hide] ZonaMortal", s);
            Assert.Contains("[hide] ZonaPeligrosa", Usar(p, 23));
            Usar(p, 4);
            Assert.Contains("[sound] open_metal_door", Usar(p, 14));
            p.Jugar("tap Accion", "wait 0.1");
            Assert.True(Cartera.cartera.contiene<LlaveRoja>());
            Assert.Contains("[anim] CandadoRojoBase plays Abrir", Usar(p, 15));
            Assert.Equal(2, Trabas);

            // Third lock: breaking the painting reveals an item that an extra tap collects. The
            // shotgun is reloaded at 17 and fired from station 29.
            Assert.Contains("[sound] break_painting", Usar(p, 16));
            p.Jugar("tap Accion", "wait 0.1");
            Assert.Contains("[sound] shotgun_reload", Usar(p, 17));
            Usar(p, 29, "tap Disparar", "wait 0.1");
            Assert.Equal(3, Trabas);

            // Station 2 knocks the unstable object down. Cutting the fuses at 18 and 19 opens the
            // fourth lock, and station 20 leaves the passage without electricity.
            Usar(p, 2);
            Assert.True(Get<Inestable>("Inestable").caido);
            Assert.Contains("[sound] caida_objeto", p.Todo);
            Assert.Contains("[anim] Fusibles plays Cortar", Usar(p, 18));
            Assert.Contains("[sound] cortar", Usar(p, 19));
            Assert.Equal(4, Trabas);
            Usar(p, 20);
            Assert.False(Get<Pasadiso>("Pasadiso").con_electricidad);
            // The jump at 21 leaves the body at z -3. Lerping the player through both passage
            // points must keep it there, and holding the joystick up for 0.9375 seconds then walks
            // out.
            Assert.Contains("[sound] jump_hole", Usar(p, 21, "wait 1.6"));
            Assert.Equal(-3f, Cuerpo.position.z, 1);
            var jugador = Object.FindObjectOfType<Jugador>();
            jugador.lerp(Get<Transform>("Pasadiso_Punto1"), 1.5f);
            p.Jugar("wait 0.5");
            jugador.lerp(Get<Transform>("Pasadiso_Punto2"), 0.5f);
            p.Jugar("wait 1.1");
            Assert.Equal(-3f, Cuerpo.position.z, 1);
            p.Jugar("drag Joystick 0 65", "wait 0.9375", "release Joystick");

            Usar(p, 3);
            Usar(p, 24); Usar(p, 25);
            // Stations 24 and 25 alone leave the count at 4. The wooden lock at 26 adds the fifth
            // lock only after the extra half second.
            Assert.Equal(4, Trabas);
            s = Usar(p, 26, "wait 0.5");
            Assert.Contains("[sound] madera_rompiendose", s);
            Assert.Equal(5, Trabas);

            // The blowgun taken at 12 is loaded at 13. Firing it from 27 knocks the torch more
            // than one unit away from where it rested.
            Usar(p, 12);
            Assert.True(Cartera.cartera.arma_en_mano is Bambu);
            Usar(p, 13);
            Assert.True(Cartera.cartera.arma_en_mano.cargada);
            s = p.Estacion(27) + p.Jugar("tap Disparar", "wait 3.5");
            Assert.Contains("[sound] blowgun_shoot", s);
            Assert.True(Vector3.Distance(GameObject.Find("Soplete").transform.position, new Vector3(40.5f, 1.55f, 1)) > 1);
            // Past the shelf, looking down at the torch where it fell.
            p.Ir(41.2f);
            // The joystick moves up for 0.66 seconds, and a drag turns the view down toward the
            // fallen torch before the pickup. The reverse drag and joystick move undo both, so
            // station 28 can burn the last lock.
            p.Jugar("drag Joystick 0 65", "wait 0.66", "release Joystick", "drag ZonaArrastre -113 -134", "release ZonaArrastre", "wait 0.2", "tap Accion", "wait 0.1");
            Assert.True(Cartera.cartera.contiene<Soplete>());
            p.Jugar("drag ZonaArrastre 113 134", "release ZonaArrastre", "drag Joystick 0 -65", "wait 0.66", "release Joystick");
            Assert.Contains("[sound] blowtorch", Usar(p, 28, "wait 1.1"));
            Assert.Equal(6, Trabas);
            // Six locks now equal the number the door requires in the session's mode.
            Assert.Equal(PuertaFinal.puertaFinal.trabas_a_desbloquear(), Trabas);

        }
    }
}

namespace Tests
{
    public class FinalTests
    {
        [Fact]
        public void J12_TheFinalDoorOpensAtTheCountAndTheEndingFollows()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var puerta = PuertaFinal.puertaFinal;
            // With 3 locks open, the door at station 30 offers nothing to select, so
            // obtener_elemento returns -1. At 4, the Normal count, tapping opens the door.
            puerta.trabas_desbloqueadas = 3;
            p.Estacion(30);
            Assert.Equal(-1, Vista.vista.obtener_elemento());
            puerta.trabas_desbloqueadas = 4;
            string s = p.Jugar("wait 0.1", "tap Accion", "wait 1.1");
            Assert.Contains("[anim] PuertaFinal plays Abrir", s);
            Assert.Contains("[sound] suspenso3", s);
            Assert.Contains("[hide] Jugador", s);
            Assert.Contains("[hide] MrMeat", s);
            Assert.Contains("[anim] CamaraFinal plays Cinematica_1", s);
            // The ending runs on timers: the black screen and exit scene appear after 8.1 seconds,
            // the end sign 6.8 seconds later, and the rating prompt with the completion event 5.3
            // seconds after that.
            s = p.Jugar("wait 8.1");
            Assert.Contains("[show] PantallaNegra", s);
            Assert.Contains("[scene] loaded EscenaSalida", s);
            Assert.Contains("[show] CartelFin", p.Jugar("wait 6.8"));
            s = p.Jugar("wait 5.3");
            Assert.Contains("[show] MensajeCalificar", s);
            Assert.Contains("[analytics] CompleteGame {mode: Normal}", s);
            // Rating stores the rate preference. When the exit scene is replayed, the prompt is
            // skipped and the game returns to the menu.
            s = p.Jugar("tap Calificar");
            Assert.Contains("[analytics] Click_Rate_Android", s);
            Assert.Contains("[url] market://details?id=com.example.ucad", s);
            Assert.True(PlayerPrefs.HasKey("rate"));

            UnityEngine.SceneManagement.SceneManager.LoadScene("EscenaSalida");
            s = p.Jugar("wait 12.1");
            Assert.DoesNotContain("MensajeCalificar", s);
            Assert.Contains("[scene] loaded EscenaMenu", s);
        }

        [Fact]
        public void LocksNeededPerModeAreMatchedExactly()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var e = EstadoJuego.estadoJuego;
            // Base counts per mode. Extra locks add one, except in Extrema, whose count already
            // includes them. For example, Dificil with extras needs 6, and Extrema with extras
            // still needs 6.
            var esperado = new[] { (EstadoJuego.Dificultad.Facil, 3), (EstadoJuego.Dificultad.Normal, 4), (EstadoJuego.Dificultad.Dificil, 5), (EstadoJuego.Dificultad.Fantasma, 5), (EstadoJuego.Dificultad.Extrema, 6) };
            foreach (var (modo, n) in esperado)
                foreach (var extra in new[] { false, true })
                {
                    e.dificultad = modo; e.bloqueosAdicionales = extra;
                    Assert.Equal(modo == EstadoJuego.Dificultad.Extrema || !extra ? n : n + 1, PuertaFinal.puertaFinal.trabas_a_desbloquear());
                }
            e.dificultad = EstadoJuego.Dificultad.Normal; e.bloqueosAdicionales = false;
            // Having more locks open than required, 5 of 4, leaves the door's action as SinAccion.
            PuertaFinal.puertaFinal.trabas_desbloqueadas = 5;
            p.Jugar("wait 0.1");
            Assert.Equal(Elemento.Accion.SinAccion, PuertaFinal.puertaFinal.accion);
        }

        [Fact]
        public void EachLockCountsOnce()
        {
            using var p = new Partida();
            p.AlJuego(4);
            var electricidad = Get<TrabaElectricidad>("TrabaElectricidad");
            // Cutting the second wire alone, even twice, counts nothing. The lock counts once
            // Cortar1 runs, and a repeated Cortar1 adds nothing more.
            electricidad.Cortar2(); electricidad.Cortar2();
            Assert.Equal(0, PuertaFinal.puertaFinal.trabas_desbloqueadas);
            electricidad.Cortar1(); electricidad.Cortar1();
            Assert.Equal(1, PuertaFinal.puertaFinal.trabas_desbloqueadas);
            var gancho = Get<Gancho>("Gancho");
            // Destroying the hook twice counts once. The wooden lock needs all three nails: two
            // pulled leave the count at 2 with clavosSacados at 2, and the third adds the lock.
            gancho.destruir(); gancho.destruir();
            Assert.Equal(2, PuertaFinal.puertaFinal.trabas_desbloqueadas);
            foreach (var n in new[] { "Clavo_1", "Clavo_2" }) Get<Clavo>(n).accion_general();
            Assert.Equal(2, PuertaFinal.puertaFinal.trabas_desbloqueadas);
            Assert.Equal(2, Get<TrabaMadera>("TrabaMadera").clavosSacados);
            Get<Clavo>("Clavo_3").accion_general();
            Assert.Equal(3, PuertaFinal.puertaFinal.trabas_desbloqueadas);
        }

        [Fact]
        public void J13_ShotgunAndBlowgun()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var meat = MrMeatBehaviour.instance;
            meat.BlockMrMeat();
            // Reloading without the shotgun in hand logs no reload, and the empty shotgun does not
            // fire.
            Assert.DoesNotContain("shotgun_reload", p.Estacion(17) + p.Jugar("tap Accion"));
            p.Estacion(16); p.Jugar("wait 0.1", "tap Accion", "wait 0.1", "tap Accion");
            var escopeta = (Escopeta)Cartera.cartera.arma_en_mano;
            Assert.DoesNotContain("shotgun_shoot", p.Jugar("tap Disparar"));
            p.Estacion(17); p.Jugar("wait 0.1", "tap Accion");
            Assert.True(escopeta.cargada);
            p.Ir(0);
            // With MrMeat at z 2 and the player at the origin, the shot hits him. He ends DEAD
            // with the ragdoll no longer kinematic, and the spent shotgun ignores a second
            // trigger.
            meat.transform.position = new Vector3(0, 0, 2);
            string s = p.Jugar("wait 0.1", "tap Disparar", "wait 0.1");
            Assert.Contains("[sound] shotgun_shoot", s);
            Assert.Contains("[anim] Mano_Escopeta plays D_Escopeta", s);
            Assert.Equal(MrMeatBehaviour.MrMeatState.DEAD, meat.state);
            Assert.False(meat.ragdollJoints[0].rb.isKinematic);
            Assert.False(escopeta.cargada);
            Assert.DoesNotContain("shotgun_shoot", p.Jugar("tap Disparar"));
        }

        [Fact]
        public void TheShotgunBreaksTheSurveillanceCamera()
        {
            using var p = new Partida();
            p.AlJuego(2);
            MrMeatBehaviour.instance.BlockMrMeat();
            // EscopetaCargada supplies a loaded shotgun. Firing from station 23 breaks the
            // surveillance camera and hides its danger zone.
            p.EscopetaCargada();
            string s = p.Estacion(23) + p.Jugar("wait 0.1", "tap Disparar", "wait 0.1");
            Assert.Contains("[sound] shotgun_shoot", s);
            Assert.Contains("[hide] ZonaPeligrosa", s);
            Assert.True(Get<CamaraDeVigilancia>("CamaraVigilancia").rota);
        }

        [Fact]
        public void J13_DartTranquilizesAndJ17_BoneIsPulled()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var meat = MrMeatBehaviour.instance;
            meat.BlockMrMeat();
            // The mirror action is called directly instead of walking to it, before the blowgun is
            // taken at 12 and loaded at 13.
            Get<Espejo>("Espejo").accion_general();
            p.Estacion(12); p.Jugar("wait 0.1", "tap Accion");
            p.Estacion(13); p.Jugar("wait 0.1", "tap Accion");
            p.Ir(0);
            // A dart hit at z 1.5 sets MrMeat to DEAD. After 2.5 more seconds, the wake-up
            // countdown text is shown.
            meat.transform.position = new Vector3(0, 0, 1.5f);
            string s = p.Jugar("wait 0.1", "tap Disparar", "wait 0.3");
            Assert.Contains("[sound] blowgun_shoot", s);
            Assert.Contains("[sound] cut", s);
            Assert.Equal(MrMeatBehaviour.MrMeatState.DEAD, meat.state);
            p.Jugar("wait 2.5");
            Assert.Contains("[text] TextoDespertar: He will wake up in 45 seconds", p.Todo);

            // Looking down brings the bone into view. Taking it shows the grabbing hand and the
            // throw button, and nothing else is selectable while the bone is held. Looking back up
            // and throwing clears hueso_en_mano and moves the bone to a larger z.
            p.Jugar("drag ZonaArrastre 0 -108", "release ZonaArrastre", "wait 0.5");
            Assert.True(Vista.vista.elemento_en_vista is Hueso);
            s = p.Jugar("tap Accion", "wait 0.1");
            Assert.Contains("[show] Mano_Agarrar", s);
            Assert.Contains("[image] Arrojar shown", s);
            var hueso = Cartera.cartera.hueso_en_mano;
            Assert.Equal(-1, Vista.vista.obtener_elemento());
            p.Jugar("drag ZonaArrastre 0 108", "release ZonaArrastre", "wait 0.5");
            Vector3 antes = hueso.transform.position;
            s = p.Jugar("tap Arrojar", "wait 0.1");
            Assert.Contains("[image] Arrojar hidden", s);
            Assert.Null(Cartera.cartera.hueso_en_mano);
            Assert.True(hueso.transform.position.z > antes.z);
        }
    }
}
