/*
 * Exercises MrMeat inside a game session: hearing a noise and walking to it, seeing and attacking,
 * the death and next-hour sequence, game over on the sixth death, the hour counter, the rules for
 * adding up noise, blindness in ghost mode, being knocked down by a shot, and the pause menu. Meat
 * is short for MrMeatBehaviour.instance. Tests mix Partida commands with direct calls into MrMeat
 * and EstadoEscena.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.EnLaCasa;
using Estado = MrMeatBehaviour.MrMeatState;

namespace Tests
{
    public class EnemigoTests
    {
        static MrMeatBehaviour Meat => MrMeatBehaviour.instance;

        [Fact]
        public void J14_J15_TheEnemyHearsComesThroughTheDoorSeesAttacksAndThePlayerWakesAtTheNextHour()
        {
            using var p = new Partida();
            // Blood is switched on so the attack shows Sangre. In mode 3, MrMeat starts either
            // IDLE or RANDOM_WAY.
            VariablesGlobales.blood = true;
            p.AlJuego(3);
            Assert.True(Meat.state == Estado.IDLE || Meat.state == Estado.RANDOM_WAY, Meat.state.ToString());
            string s = p.Jugar("wait 3");
            Assert.Matches(@"\[anim\] MrMeat plays walk", p.Todo);
            // Stepping to -3.3 makes the floor creak, and the noise is recorded at the fixed point
            // (-3, -0.3, 0), not at the player's position.
            s = p.Ir(-3.3f) + p.Jugar("wait 0.3");
            Assert.Contains("[sound] floor_creak", s);
            Assert.Equal(new Vector3(-3, -0.3f, 0), Meat.lastNoisePosition);
            // Within 20 s he opens PuertaCuarto and attacks. The pattern requires scare, angry
            // sound, attack animation, hidden controls, scream and blood in exactly this order,
            // followed by the day-over ad and then the new hour with static blood, blink and
            // new-hour sound.
            s = p.Jugar("wait 20");
            Assert.Contains("[sound] door_open following PuertaCuarto", p.Todo);
            Assert.Matches(@"scare\n\[sound\] mrmeat_angry[^$]*plays attack\n\[hide\] ControlesMovimiento\n\[sound\] player_scream\n\[show\] Sangre", s);
            Assert.Contains("[sound] hit_player following RagdollJugador", s);
            Assert.Contains("[sound] body_fall", s);
            Assert.Matches(@"DayOver\n\[android\] com.example.ucad.ADManager.ShowInsert\(\)\n\[ads\] interstitial shown: DayOver", s);
            Assert.Matches(@"\[text\] Hora: 01:00[^$]*\[show\] SangreEstatica[^$]*\[show\] Parpado[^$]*\[sound\] new_hour[^$]*\[hide\] Hora", s);
            // On waking, the player stands at x -14 with control restored.
            Assert.Equal(-14f, Cuerpo.position.x, 1);
            Assert.True(PlayerMovement.instance.canControl);
        }

        [Fact]
        public void J15_TheSixthDeathEndsTheGame()
        {
            using var p = new Partida();
            p.AlJuego(0);
            // In ghost mode, each of five attacks ends 13.5 s later in a new hour with no Sangre
            // line, and the fifth is marked as the last hour. The sixth attack ends the game.
            for (int hora = 1; hora <= 5; hora++)
            {
                Meat.AttackPlayer();
                string s = p.Jugar("wait 13.5");
                Assert.Contains("[text] Hora: 0" + hora + ":00" + (hora == 5 ? " (last hour)" : ""), s);
                Assert.DoesNotContain("Sangre", s);
            }
            Meat.AttackPlayer();
            string fin = p.Jugar("wait 3");
            Assert.Contains("[analytics] GameOver {mode: Fantasma}", fin);
            Assert.Contains("[show] VentanaGameOver", fin);
            Assert.Contains("[hide] MrMeat", fin);
            // The menu scene must not have loaded by 3 + 10.2 = 13.2 s after the sixth attack, but
            // must load by 15.8 s, after the fade, the ad and the stop of all sounds.
            fin = p.Jugar("wait 10.2");
            Assert.Contains("[show] Desvanecer", fin);
            Assert.Contains("[ads] interstitial shown: GameOver", fin);
            Assert.Contains("[sound] all sounds stopped", fin);
            Assert.DoesNotContain("EscenaMenu", fin);
            Assert.Contains("[scene] loaded EscenaMenu", p.Jugar("wait 2.6"));
        }

        [Fact]
        public void J14_AThrownItemLandingOnWoodCallsTheEnemy()
        {
            using var p = new Partida();
            p.AlJuego(0);
            p.Estacion(1);
            // Looking 60 pixels down before throwing lands the hammer on wood at about x 1.5. At
            // 2.6 s after the throw MrMeat is following that point, and 8 s later he is within 3
            // units of it.
            string s = p.Jugar("tap Accion", "drag ZonaArrastre 0 -60", "release ZonaArrastre", "wait 0.3", "tap Soltar", "wait 1");
            Assert.Contains("[sound] item_fall_solido", s);
            var ruido = Meat.lastNoisePosition;
            Assert.InRange(ruido.x, 1.3f, 1.7f);
            p.Jugar("wait 1.6");
            Assert.Equal(Estado.FOLLOWING_LAST_HEARD_POSITION, Meat.state);
            p.Jugar("wait 8");
            Assert.True(Meat.GetDistanceBetween(Meat.transform.position, ruido) < 3, Meat.transform.position.ToString());

            // From z 2, past the passage (back on RealTimeLight once the player has left it), the camera zone's noise brings him to it.
            var zona = GameObject.Find("ZonaPeligrosa").transform.position;
            // The player goes to x 38 and MrMeat is placed at (20,0,2). Over 30 steps, the first
            // measured before any wait, the smallest flat distance to ZonaPeligrosa at the zone's
            // height must fall below 2.
            p.Ir(38);
            Meat.transform.position = new Vector3(20, 0, 2);
            float cerca = float.MaxValue;
            for (int i = 0; i < 30; i++, p.Jugar("wait 1")) cerca = Mathf.Min(cerca, Vector3.Distance(new Vector3(Meat.transform.position.x, zona.y, Meat.transform.position.z), zona));
            Assert.True(cerca < 2, cerca.ToString());
        }

        [Fact]
        public void HoursAndLegs()
        {
            using var p = new Partida();
            p.AlJuego(2);
            var e = EstadoEscena.estadoEscena;
            // After five hours the clock reads 05:00 with lives left. The sixth hour makes
            // SinVidas true.
            for (int i = 0; i < 5; i++) e.SumarHora();
            Assert.False(e.SinVidas());
            Assert.Equal("05:00", e.ObtenerHoraEnTexto());
            e.SumarHora();
            Assert.True(e.SinVidas());
            // If the player dies while crouched, no RagdollPiernas object may remain.
            p.Jugar("tap Agacharse");
            Object.FindObjectOfType<PlayerRagDoll>().OnDie(DieReason.MRMEAT);
            Assert.Null(GameObject.Find("RagdollPiernas"));
        }

        [Fact]
        public void NoiseAccumulatesNearTheLastOneAndResetsFarFromIt()
        {
            using var p = new Partida();
            p.AlJuego(2);
            Meat.state = Estado.IDLE;
            // A noise of 5 alone stays below HEAR_NOISE, and 5 more only 1 unit away reaches it. A
            // noise 6 units further sets currentNoiseDistance to 3. In ATTACK, another noise of 3
            // leaves it at 3.
            Meat.lastNoisePosition = Meat.transform.position + new Vector3(8, 0, 0);
            Meat.AddNoise(Meat.lastNoisePosition, 5);
            Assert.Equal(5, Meat.currentNoiseDistance);
            Assert.NotEqual(Estado.HEAR_NOISE, Meat.state);
            Meat.AddNoise(Meat.lastNoisePosition + new Vector3(0, 0, 1), 5);
            Assert.Equal(Estado.HEAR_NOISE, Meat.state);
            Meat.state = Estado.IDLE;
            Meat.AddNoise(Meat.lastNoisePosition + new Vector3(0, 0, 6), 3);
            Assert.Equal(3, Meat.currentNoiseDistance);
            Meat.state = Estado.ATTACK;
            Meat.AddNoise(Meat.lastNoisePosition, 3);
            Assert.Equal(3, Meat.currentNoiseDistance);

            // A height difference of 1 is ignored, giving the flat distance 3. A difference of 2
            // gives the full length, sqrt(9+4), plus 5.
            Assert.Equal(3f, Meat.GetDistanceBetween(new Vector3(0, 0, 0), new Vector3(3, 1, 0)), 3);
            Assert.Equal(Mathf.Sqrt(13) + 5, Meat.GetDistanceBetween(new Vector3(0, 0, 0), new Vector3(3, 2, 0)), 3);

            // In ATTACK and NONE, TryToSetTargetPosition leaves destination unchanged. In ATTACK
            // and DEAD, a change to IDLE has not taken effect 0.1 s later. The loop ends at NONE
            // before ChangeState is called.
            foreach (var estado in new[] { Estado.ATTACK, Estado.DEAD, Estado.NONE })
            {
                var destino = Meat.destination;
                Meat.state = estado;
                Meat.TryToSetTargetPosition(new Vector3(4, 0, 9), Estado.RANDOM_WAY);
                if (estado != Estado.DEAD) Assert.Equal(destino, Meat.destination);
                if (estado == Estado.NONE) break;
                Meat.ChangeState(Estado.IDLE);
                p.Jugar("wait 0.1");
                Assert.Equal(estado, Meat.state);
            }
        }

        [Fact]
        public void GhostModeNeverSeesThePlayer()
        {
            using var p = new Partida();
            p.AlJuego(0);
            // In mode 0, MrMeat faces the player from 1.8 units away, yet after 1 s canSeePlayer
            // is still false and the player keeps control.
            Meat.transform.position = new Vector3(0, 0, 1.8f);
            Meat.transform.LookAt(new Vector3(0, 0, 0));
            p.Jugar("wait 1");
            Assert.False(Meat.canSeePlayer);
            Assert.NotEqual(Estado.ATTACK, Meat.state);
            Assert.True(PlayerMovement.instance.canControl);
        }

        [Fact]
        public void J14_KnockedDownFor45SecondsThenIdle()
        {
            using var p = new Partida();
            p.AlJuego(2);
            // A shot on the second ragdoll joint knocks MrMeat down. He is still DEAD at 44.5 s,
            // and by 45.5 s he plays idle1 with every joint kinematic.
            Meat.OnShoot(Meat.ragdollJoints[1].rb.transform);
            p.Jugar("wait 44.5");
            Assert.Equal(Estado.DEAD, Meat.state);
            string s = p.Jugar("wait 1");
            Assert.Contains("[anim] MrMeat plays idle1", s);
            Assert.True(Meat.ragdollJoints.All(r => r.rb.isKinematic));
        }

        [Fact]
        public void J18_PauseResumeAndBackToMenu()
        {
            using var p = new Partida();
            p.AlJuego(0);
            // Configuracion sets timeScale to 0, so Time.time does not advance over a 2 s wait. A
            // Gancho destroyed and a MrMeat shot during the pause are, after 50 s of pause, still
            // present and still DEAD.
            string s = p.Jugar("tap Configuracion");
            Assert.Contains("[sound] button", s);
            Assert.Contains("[show] CartelConfiguracion", s);
            Assert.Equal(0, Time.timeScale);
            float t = Time.time;
            p.Jugar("wait 2");
            Assert.Equal(t, Time.time);
            Object.FindObjectOfType<Gancho>().destruir();
            MrMeatBehaviour.instance.OnShoot(MrMeatBehaviour.instance.ragdollJoints[0].rb.transform);
            p.Jugar("wait 50");
            Assert.NotNull(GameObject.Find("Gancho"));
            Assert.Equal(MrMeatBehaviour.MrMeatState.DEAD, MrMeatBehaviour.instance.state);
            // After Resumir, the Gancho is gone within 3.1 s. An application pause stops time
            // again, and Menu then shows the back-to-menu ad, stops all sounds, shows the banner
            // and loads the menu with timeScale back at 1.
            s = p.Jugar("tap Resumir");
            Assert.Contains("[hide] CartelConfiguracion", s);
            Assert.Equal(1, Time.timeScale);
            p.Jugar("wait 3.1");
            Assert.Null(GameObject.Find("Gancho"));
            s = p.Jugar("pause on");
            Assert.Contains("[ads] application pause True", s);
            Assert.Equal(0, Time.timeScale);
            s = p.Jugar("tap Menu", "wait 0.1");
            Assert.Contains("[ads] interstitial shown: BackToMenu", s);
            Assert.Contains("[sound] all sounds stopped", s);
            Assert.Contains("[android] com.example.ucad.ADManager.ShowBanner()", s);
            Assert.Contains("[scene] loaded EscenaMenu", s);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
