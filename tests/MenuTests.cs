/*
 * Drives the main menu through Partida sessions: each test starts a session, feeds it scripted
 * commands such as tap, pick, show and wait, and asserts on the log text that Jugar returns and on
 * live scene objects. Menu builds a session and lets it run one second so the menu scene has
 * loaded before the caller's first command. Persistence tests pass the first session's Datos into
 * a second session and expect the saved mode or language to come back. Global state such as
 * EstadoJuego.estadoJuego and VariablesGlobales.language is read directly once the commands have
 * run.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// A null datos starts the session with no stored data. The one-second wait lets the menu
        /// scene load before the caller's first command.
        /// </summary>
        static Partida Menu(string datos = null) { var p = new Partida(datos); p.Jugar("wait 1"); return p; }

        [Fact]
        public void J1_BootLoadsTheMenuAndKeepsOneOfEachManager()
        {
            using var p = new Partida();
            string s = p.Jugar("wait 1");
            Assert.Contains("[scene] loaded EscenaMenu (build index 1)", s);
            Assert.Contains("[music] playlist Menu starts", s);
            Assert.Matches(@"\[anim\] MrMeatMenu plays idle[12]", s);
            var estado = Object.FindObjectOfType<EstadoJuego>();
            var idioma = Object.FindObjectOfType<LanguageManager>();

            // Reloading the menu must not duplicate the persistent managers. The EstadoJuego and
            // LanguageManager captured before the reload must be the same instances afterwards,
            // and each service manager must still exist exactly once.
            SceneManager.LoadScene("EscenaMenu");
            p.Jugar("wait 0.1");
            Assert.Single(Object.FindObjectsOfType<EstadoJuego>());
            Assert.Same(estado, Object.FindObjectOfType<EstadoJuego>());
            Assert.Same(idioma, Object.FindObjectOfType<LanguageManager>());
            foreach (var t in new[] { typeof(AnalyticsManager), typeof(IAPManager), typeof(MediationManager), typeof(AdsManager) })
                Assert.Single(Object.FindObjectsOfType(t));
        }

        [Fact]
        public void J2_ModeFolderShowsLocksAndKeepsTheMode()
        {
            using var p = Menu();
            string s = p.Jugar("tap BotonCarpeta");
            // Opening the folder logs the lock count last. Four is the Normal count without extra
            // locks.
            Assert.EndsWith("TextoCerradurasCartel: Door locks: 4", s.Trim());
            Assert.True(GameObject.Find("CuadroNormal").activeSelf);
            Assert.Contains("Door locks: 5", p.Jugar("tap BloqueosAdicionales"));
            // Index 4 forces extra locks on and disables the toggle, so the count is 6. Going back
            // to index 0 re-enables the toggle unchecked and shows the ghost count of 5.
            s = p.Jugar("pick Dificultad 4", "show BloqueosAdicionales");
            Assert.Contains("Door locks: 6", s);
            Assert.Contains("Toggle isOn=True interactable=False", s);
            s = p.Jugar("pick Dificultad 0", "show BloqueosAdicionales");
            Assert.Contains("Toggle isOn=False interactable=True", s);
            Assert.Contains("Door locks: 5", s);

            // The new session starts from the first session's Datos, so the last picked index, 0,
            // is restored together with the ghost panel.
            using var again = Menu(p.Datos);
            s = again.Jugar("tap BotonCarpeta");
            Assert.Contains("[dropdown] Dificultad = 0 (Ghost)", s);
            Assert.Contains("[show] CuadroFantasma", s);
        }

        [Theory]
        [InlineData(0, "5", "6")]
        [InlineData(1, "3", "4")]
        [InlineData(2, "4", "5")]
        [InlineData(3, "5", "6")]
        [InlineData(4, "6", "6")]
        public void LockCountPerModeWithAndWithoutExtraLocks(int modo, string sin, string con)
        {
            using var p = Menu();
            // Picking a different index first makes the final pick a real change even when modo
            // equals the current value, so the change handling runs for every case.
            p.Jugar("tap BotonCarpeta", "pick Dificultad " + (modo == 0 ? 1 : 0), "pick Dificultad " + modo);
            var texto = Object.FindObjectsOfType<TMPro.TextMeshProUGUI>().First(t => t.name == "TextoCerraduras");
            // Index 4 already includes the extra locks, so only its con value applies and the
            // toggle step is skipped.
            Assert.Equal("Door locks: " + (modo == 4 ? con : sin), texto.text);
            if (modo != 4) { p.Jugar("tap BloqueosAdicionales"); Assert.Equal("Door locks: " + con, texto.text); }
        }

        [Fact]
        public void J3_PlayStoresTheOptionsAndLoadsTheIntro()
        {
            using var p = Menu();
            string s = p.Jugar("tap BotonCarpeta", "pick Dificultad 3", "tap BloqueosAdicionales", "tap Jugar");
            var e = EstadoJuego.estadoJuego;
            Assert.Equal(EstadoJuego.Dificultad.Dificil, e.dificultad);
            // Index 3 is Dificil, with creaky floors on and ghost mode off. Index 0 in the second
            // session reverses both flags.
            Assert.True(e.bloqueosAdicionales && e.pisosCrujen && !e.modoFantasma);
            Assert.Contains("[android] com.example.ucad.ADManager.ShowInsert()", s);
            Assert.Contains("[analytics] StartGame {mode: Dificil}", s);
            Assert.Contains("[show] Cargando", s);
            Assert.Contains("[music] playlist Menu stops", s);
            Assert.Contains("[scene] loaded EscenaPatio", p.Jugar("wait 0.1"));

            using var g = Menu();
            g.Jugar("tap BotonCarpeta", "pick Dificultad 0", "tap Jugar");
            Assert.True(EstadoJuego.estadoJuego.modoFantasma && !EstadoJuego.estadoJuego.pisosCrujen);
        }

        [Fact]
        public void J4_PanelsAndLinks()
        {
            using var p = Menu();
            // Each tuple holds the opening button, the panel name and the closing button. Every
            // close must also play the button sound.
            foreach (var (abrir, panel, cerrar) in new[] { ("BotonOpciones", "Opciones", "CerrarOpciones"), ("BotonCreditos", "Creditos", "CerrarCreditos"), ("BotonIdiomas", "Idiomas", "CerrarIdiomas"), ("BotonCarpeta", "Carpeta", "CerrarCarpeta") })
            {
                Assert.Contains("[show] " + panel, p.Jugar("tap " + abrir));
                string s = p.Jugar("tap " + cerrar);
                Assert.Contains("[hide] " + panel, s);
                Assert.Contains("[sound] button", s);
            }
            Assert.Contains("[url] twitter://", p.Jugar("tap BotonTwitter"));
            Assert.Contains("[url] fb://", p.Jugar("tap BotonFacebook"));
            Assert.Contains("[url] instagram://", p.Jugar("tap BotonInstagram"));
            string evil = p.Jugar("tap BotonEvilNun");
            Assert.Contains("[analytics] Click_CrossPromo_EvilNun_Android", evil);
            Assert.Contains("[url] https://play.google.com/", evil);
            p.Jugar("tap BotonOpciones");
            Assert.Contains("[url] https://www.studio.example/privacy", p.Jugar("tap Privacidad"));
            Assert.Contains("Not supported on this platform", p.Jugar("tap Restaurar"));
            // After a short wait, the only lines allowed in the log are the mascot's idle
            // animations. Any other output here would come from a pending effect of the taps
            // above.
            Assert.Equal("", p.Jugar("wait 0.1").Replace("\n", "").Replace("\r", "").Replace("[anim] MrMeatMenu plays idle1", "").Replace("[anim] MrMeatMenu plays idle2", ""));
            // An unknown button id is ignored, so nothing is logged.
            Object.FindObjectOfType<EstadoMenu>().OnClickedMenuButton("desconocido");
            Assert.Equal("", p.Jugar());
            Assert.Contains("[quit]", p.Jugar("tap BotonSalir"));
            Assert.True(Example.Host.Quit);
        }

        [Fact]
        public void J5_LanguageFromTheWindowAndFromTheButtonIsKept()
        {
            using var p = Menu();
            // Checking the Spanish box updates the texts at once. The logo swap appears only after
            // the next wait.
            string s = p.Jugar("tap BotonIdiomas", "tap CheckEspanol");
            Assert.Contains("[text] Texto_jugar: Jugar", s);
            Assert.Contains("[show] LogoEspanol_Imagen", p.Jugar("wait 0.1"));
            Assert.Equal("Spanish", VariablesGlobales.language);
            // Exactly one language checkbox stays selected.
            Assert.True(Object.FindObjectsOfType<CustomCheckBoxBehaviour>().Count(c => c.seleccionado) == 1);
            p.Jugar("tap CerrarIdiomas");
            Assert.Contains("Cerraduras de la puerta: 4", p.Jugar("tap BotonCarpeta"));
            // Dropdown entries 2, 1 and 3 are the Normal, easy and hard options, here read in
            // Spanish.
            Assert.Equal("Normal,Fácil,Difícil", string.Join(",", new[] { 2, 1, 3 }.Select(i => Object.FindObjectOfType<TMPro.TMP_Dropdown>().options[i].text)));

            // A fresh session built from the saved data starts in Spanish. The English button then
            // switches the texts back and updates the global language.
            using var again = new Partida(p.Datos);
            Assert.Contains("[text] Texto_jugar: Jugar", again.Jugar("wait 1"));
            Assert.Contains("[text] Texto_jugar: Play", again.Jugar("tap BotonIngles"));
            Assert.Equal("English", VariablesGlobales.language);
        }
    }
}
