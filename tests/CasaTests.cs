/*
 * Plays through the house scene in a Partida session: the intro and its skip, the start of each
 * difficulty mode, joystick movement, crouching and looking, taking and throwing items, the drawer
 * and door, the hiding spot, and physics cases for a falling object, a dart and a knocked-down
 * enemy. AlJuego, Estacion and Ir prepare the session, and Cuerpo and Get from EnLaCasa give the
 * body's transform and named scene objects for the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.EnLaCasa;

namespace Tests
{
    public class CasaTests
    {
        [Fact]
        public void J6_IntroActivatesTheHouseAfterTheSequenceOrASecondAfterSkip()
        {
            using var p = new Partida();
            // Opening the folder and tapping Jugar starts the background load of EscenaJuego while
            // the intro ambience plays. Saltar must be shown by 0.3 s after Jugar.
            string s = p.Jugar("wait 1", "tap BotonCarpeta", "tap Jugar", "wait 0.1");
            Assert.Contains("[scene] loading EscenaJuego in the background", s);
            Assert.Contains("[sound] exterior_ambient", s);
            Assert.Contains("[sound] dog_outside2", s);
            Assert.Contains("[show] Saltar", p.Jugar("wait 0.2"));
            // Totalling the waits after Jugar, the scene must not yet be loaded at 0.1 + 0.2 +
            // 12.3 = 12.6 s, but must be loaded by 12.9 s.
            Assert.DoesNotContain("EscenaJuego (build", p.Jugar("wait 12.3"));
            Assert.Contains("[scene] loaded EscenaJuego", p.Jugar("wait 0.3"));

            // The second session skips at 0.5 s. The ambience fades over 1 s, and the scene loads
            // between 0.9 and 1.05 s after the skip.
            using var q = new Partida();
            q.Jugar("wait 1", "tap BotonCarpeta", "tap Jugar", "wait 0.5");
            Assert.Contains("[sound] exterior_ambient fades out in 1 s", q.Jugar("tap Saltar", "wait 0.9"));
            Assert.Contains("[scene] loaded EscenaJuego", q.Jugar("wait 0.15"));
        }

        /// <summary>
        /// Mode 2 sets the far clip plane to 22 and mode 4 sets it to 5.5. Only mode 4 must spawn
        /// Soplete, Cano and Gancho and turn fog on.
        /// </summary>
        [Theory]
        [InlineData(2, 22f)]
        [InlineData(4, 5.5f)]
        public void J7_GameStartsWithTheBlinkItemsAndLocksOfTheMode(int modo, float lejos)
        {
            using var p = new Partida();
            // The movement controls are still absent 1.1 s after the skip. They must appear with
            // the blink, 2.1 to 7.9 s after the skip.
            p.Jugar("wait 1", "tap BotonCarpeta", "pick Dificultad " + modo, "tap Jugar", "wait 0.4", "tap Saltar", "wait 1.1");
            Assert.Null(GameObject.Find("ControlesMovimiento"));
            string s = p.Jugar("wait 1");
            Assert.Matches(@"\[anim\] MrMeat plays idle", s);
            // MrMeat must start idle within 0.6 units of one of two spawn points, (0,0,6) or
            // (-4,0,9).
            Assert.True(Vector3.Distance(MrMeatBehaviour.instance.transform.position, new Vector3(0, 0, 6)) < 0.6f || Vector3.Distance(MrMeatBehaviour.instance.transform.position, new Vector3(-4, 0, 9)) < 0.6f);
            s = p.Jugar("wait 5.8");
            Assert.Contains("[hide] Parpado", s);
            Assert.Contains("[show] ControlesMovimiento", s);
            Assert.True(PlayerMovement.instance.canControl && SimpleCamController.instance.canLook);
            // Exactly one object named with each group prefix plus an underscore may exist at the
            // start.
            foreach (var grupo in new[] { "Martillo", "Pinza", "Tenaza", "Codigo", "LlaveOxidada" })
                Assert.Equal(1, Object.FindObjectsOfType<Objeto>().Count(o => o.name.StartsWith(grupo + "_")));
            Assert.Equal(modo == 4, GameObject.Find("Soplete") != null && GameObject.Find("Cano") != null && GameObject.Find("Gancho") != null);
            Assert.Equal(modo == 4, RenderSettings.fog);
            Assert.Equal(lejos, Camera.main.farClipPlane);
            Assert.False(Cartera.cartera.contiene_algo());
            Assert.Null(GameObject.Find("Mano_Bambu"));
        }

        [Fact]
        public void J8_JoystickDeadZoneSpeedsLookCrouchAndSteps()
        {
            using var p = new Partida();
            p.AlJuego();
            // A 10-pixel drag stays inside the dead zone, so x remains 0. A 65-pixel drag held 1 s
            // moves the body 3.2 units. Crouched, the same drag the other way covers only 2 units,
            // from 3.2 to 1.2.
            p.Jugar("drag Joystick 10 10", "wait 0.5", "release Joystick");
            Assert.Equal(0f, Cuerpo.position.x, 2);
            string s = p.Jugar("drag Joystick 65 0", "wait 1", "release Joystick");
            Assert.Equal(3.2f, Cuerpo.position.x, 1);
            Assert.Contains("[sound] playerstep_wood", s);
            p.Jugar("tap Agacharse", "drag Joystick -65 0", "wait 1", "release Joystick");
            Assert.Equal(1.2f, Cuerpo.position.x, 1);
            p.Jugar("tap Agacharse");
            Assert.True(PlayerMovement.instance.standup);
            // Standing, the low ceiling stops the walk before x -3.75. Crouched, the player
            // reaches -5, and tapping Agacharse under that ceiling cannot stand him up, so standup
            // stays false.
            p.Ir(-4.3f);
            Assert.True(Cuerpo.position.x > -3.75f, "standing, the low ceiling stops the player");
            p.Jugar("tap Agacharse"); p.Ir(-5);
            Assert.Equal(-5f, Cuerpo.position.x, 1);
            p.Jugar("tap Agacharse");
            Assert.False(PlayerMovement.instance.standup);
            // Going on to -8 and then -11 crosses water and then stairs, and each surface must
            // give its own step sound.
            Assert.Contains("[sound] playerstep_water", p.Jugar("tap Agacharse") + p.Ir(-8) + p.Jugar("wait 1"));
            Assert.Contains("[sound] playerstep_stairs", p.Ir(-11) + p.Jugar("drag Joystick 0 65", "wait 0.6", "release Joystick"));
            // A 216-pixel horizontal drag turns the body exactly 90 degrees. A 1000-pixel downward
            // drag must stop desiredY at 90.
            p.Jugar("drag ZonaArrastre 216 0", "release ZonaArrastre", "wait 0.5");
            Assert.Equal(90f, Cuerpo.eulerAngles.y, 0);
            p.Jugar("drag ZonaArrastre 0 -1000", "release ZonaArrastre");
            Assert.Equal(90f, SimpleCamController.instance.desiredY);
            p.Jugar("key F1");
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        }

        [Fact]
        public void J9_LookTakeThrowAndLand()
        {
            using var p = new Partida();
            p.AlJuego();
            // Estacion(1) leaves the hammer in view as element 0. Accion takes it into the hand,
            // and Soltar throws it onto wood, recording the noise at about x 1.5.
            string s = p.Estacion(1);
            Assert.Contains("[text] TextoSeleccion: Hammer", s);
            Assert.Equal(0, Vista.vista.obtener_elemento());
            s = p.Jugar("tap Accion");
            Assert.Contains("[show] Mano_Martillo", s);
            Assert.True(Cartera.cartera.contiene<Martillo>());
            s = p.Jugar("tap Soltar", "wait 2");
            Assert.Contains("[sound] item_fall_solido", s);
            Assert.InRange(MrMeatBehaviour.instance.lastNoisePosition.x, 1.3f, 1.7f);
            Assert.False(Cartera.cartera.contiene_algo());

            p.Ir(-2);
            Assert.Null(Vista.vista.elemento_en_vista);
            // Crouching under the low ceiling to reach -8, standing, then looking 120 pixels down
            // brings the bottle behind the wall within reach. It is grabbed by calling
            // agarrar_objeto directly.
            p.Jugar("tap Agacharse"); p.Ir(-8); p.Jugar("tap Agacharse");
            p.Jugar("drag ZonaArrastre 0 -120", "release ZonaArrastre", "wait 0.5");
            var botella = Get<Botella>("BotellaTrasPared");
            botella.agarrar_objeto();
            s = p.Jugar("tap Soltar", "wait 2");
            s += p.Jugar("wait 2");
            // Over 4 s the bottle landing in water must give exactly one water sound and no solid
            // one, and it must end up kinematic.
            Assert.Single(s.Split((char)10), l => l.StartsWith("[sound] item_fall_water"));
            Assert.DoesNotContain("item_fall_solido", s);
            Assert.True(botella.GetComponent<Rigidbody>().isKinematic);
        }

        [Fact]
        public void J10_DrawerOpensOnceAndTheDoorSwings()
        {
            using var p = new Partida();
            p.AlJuego();
            // The first Accion at the drawer plays Abrir and puts the bottle in view. Taking and
            // dropping the bottle afterwards must not replay any drawer animation.
            p.Estacion(6);
            string s = p.Jugar("tap Accion", "wait 0.2");
            Assert.Contains("[anim] Cajon plays Abrir", s);
            Assert.Contains("[sound] abrir_cajon", s);
            Assert.Contains("[text] TextoSeleccion: Bottle", s);
            Assert.DoesNotContain("Cajon plays", p.Jugar("tap Accion", "tap Soltar", "wait 0.1"));

            var puerta = Get<ContainerBehaviour>("PuertaCuarto");
            // The enemy's door action clears the door's action while it swings. The door is
            // OPENING at 0.25 s and OPENED by 0.55 s at 270 degrees, and it then offers Agarrar
            // again.
            puerta.accion_comun_con_enemigo(true);
            Assert.Equal(Elemento.Accion.SinAccion, puerta.accion);
            p.Jugar("wait 0.25");
            Assert.Equal(ContainerBehaviour.containerState.OPENING, puerta.state);
            p.Jugar("wait 0.3");
            Assert.Equal(ContainerBehaviour.containerState.OPENED, puerta.state);
            Assert.Equal(270f, puerta.transform.localEulerAngles.y, 0);
            Assert.Equal(Elemento.Accion.Agarrar, puerta.accion);
        }

        [Fact]
        public void J16_HideInTheSpotAndLeave()
        {
            using var p = new Partida();
            p.AlJuego();
            p.Estacion(1); p.Jugar("tap Accion"); p.Ir(0);
            // 432 pixels is a half turn at the 216-per-90 rate seen in J8. A 0.15 s step does not
            // bring up the Esconderse image, while the thrown hammer still lands.
            string s = p.Jugar("drag ZonaArrastre 432 0", "release ZonaArrastre", "drag Joystick 0 65", "wait 0.15", "release Joystick", "tap Soltar", "wait 2");
            Assert.Contains("[sound] item_fall_solido", s);
            Assert.DoesNotContain("Esconderse shown", s);
            // Turning back and walking 0.6 s the other way reaches the hiding spot and shows the
            // button.
            s = p.Jugar("drag ZonaArrastre 432 0", "release ZonaArrastre", "drag Joystick 0 -65", "wait 0.6", "release Joystick", "wait 0.1");
            Assert.Contains("[image] Esconderse shown", s);
            // Hiding places the body at z -3.5 and removes movement and look. Leaving returns it
            // to z -2 with control. Walking away to 3.2 hides the button, and after that it takes
            // no tap.
            s = p.Jugar("tap Esconderse", "wait 0.2");
            Assert.Contains("[show] ControlesEscondido", s);
            Assert.Equal(-3.5f, Cuerpo.position.z, 1);
            Assert.False(PlayerMovement.instance.canControl || SimpleCamController.instance.canLook);
            Assert.True(Object.FindObjectOfType<Jugador>().playerIsHidden);
            s = p.Jugar("tap Esconderse", "wait 0.2");
            Assert.Contains("[hide] ControlesEscondido", s);
            Assert.Equal(-2f, Cuerpo.position.z, 1);
            Assert.True(PlayerMovement.instance.canControl);
            Assert.Contains("[image] Esconderse hidden", p.Ir(3.2f));
            Assert.Contains("[host] Esconderse takes no tap", p.Jugar("tap Esconderse"));
        }
    
        [Fact]
        public void TheUnstableObjectMakesNoiseOnlyOnItsFirstLanding()
        {
            using var p = new Partida();
            p.AlJuego(0);
            // With MrMeat blocked, the object at spot 18 falls and must play caida_objeto exactly
            // once. Thrown up again at 3 units/s, it must land below y 2 with caido already true
            // and no second sound.
            MrMeatBehaviour.instance.BlockMrMeat();
            string s = p.Estacion(18) + p.Jugar("wait 1.5");
            Assert.Single(s.Split((char)10), l => l.StartsWith("[sound] caida_objeto"));
            var inestable = Get<Inestable>("Inestable");
            Assert.True(inestable.caido);
            inestable.GetComponent<Rigidbody>().velocity = new Vector3(0, 3, 0);
            s = p.Jugar("wait 1.5");
            Assert.True(inestable.transform.position.y < 2);
            Assert.DoesNotContain("caida_objeto", s);
        }

        [Fact]
        public void AFastDartStopsAtAThinWall()
        {
            using var p = new Partida();
            p.AlJuego(2);
            MrMeatBehaviour.instance.BlockMrMeat();
            // Espejo.accion_general runs first, then Accion at spots 12 and 13 and Disparar. After
            // 0.5 s the dart must rest between z 2 and 2.9 instead of passing through the wall.
            Get<Espejo>("Espejo").accion_general();
            p.Estacion(12); p.Jugar("wait 0.1", "tap Accion");
            p.Estacion(13); p.Jugar("wait 0.1", "tap Accion", "tap Disparar", "wait 0.5");
            Assert.InRange(Get<Dardo>("Dardo").transform.position.z, 2, 2.9f);
        }

        [Fact]
        public void TheKnockedDownEnemyBlocksThePlayerWhoStaysOnTheFloor()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var meat = MrMeatBehaviour.instance;
            meat.BlockMrMeat();
            p.EscopetaCargada();
            p.Ir(0);
            // MrMeat is shot from 1.2 units ahead with the loaded shotgun. Pushing the joystick
            // four ways afterwards must keep the body at floor height 0.8 to 0.85 and within x
            // ±3.7, so the fallen enemy neither lifts the player nor pushes him past those bounds.
            meat.transform.position = new Vector3(0, 0, 1.2f);
            p.Jugar("wait 0.1", "tap Disparar", "wait 1");
            foreach (var (dx, dy) in new[] { (0, 65), (-65, 0), (65, 65), (0, -65) })
            {
                p.Jugar("drag Joystick " + dx + " " + dy, "wait 1", "release Joystick");
                Assert.InRange(Cuerpo.position.y, 0.8f, 0.85f);
                Assert.InRange(Cuerpo.position.x, -3.7f, 3.7f);
            }
        }
    }
}
