/*
 * Covers features around play: photo and screenshot files, effect sliders, the cursor marker,
 * statues and look-at helpers, render buttons, the radio and dog sound zones, music fading,
 * animation events in the intro and ending scenes, the police siren timer, and how an exception
 * thrown by game code is reported without stopping the session.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.EnLaCasa;

namespace Tests
{
    public class ExtrasTests
    {
        [Fact]
        public void J21_PhotoAndScreenshotFiles()
        {
            using var p = new Partida();
            p.AlJuego(0);
            // Two quick photo taps must hide the canvases only once and then show them again. The
            // photo is written as shared img.png in p.Datos, and its first four bytes must match a
            // fixed header.
            string s = p.Jugar("tap BotonFoto", "tap BotonFoto", "wait 0.05");
            Assert.Single(s.Split((char)10), l => l.EndsWith(" hidden") && l.StartsWith("[canvas]"));
            Assert.Contains("[canvas] PatioCanvas shown".Replace("PatioCanvas", Object.FindObjectOfType<Canvas>().name), s);
            var foto = Path.Combine(p.Datos, "shared img.png");
            Assert.Contains("[file] " + foto, s);
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(foto).Take(4));
            s = p.Jugar("tap BotonCaptura");
            // The path is the [file] line minus its 7-character prefix. Its file name must contain
            // no spaces or colons.
            string ruta = s.Split('\n').First(l => l.StartsWith("[file] ")).Substring(7);
            Assert.StartsWith(p.Datos + "/captura_", ruta);
            Assert.DoesNotContain(" ", Path.GetFileName(ruta));
            Assert.DoesNotContain(":", Path.GetFileName(ruta));
            Assert.True(File.Exists(ruta));
            Assert.Contains("[log] Foto guardada en " + ruta, s);
        }

        [Fact]
        public void J22_EffectsAndHelpers()
        {
            using var p = new Partida();
            p.AlJuego(0);
            MrMeatBehaviour.instance.BlockMrMeat();
            // Drags of 50 and 80 pixels must set the noise and resolution values to 0.5 and 0.8.
            p.Jugar("drag SliderRuido 50 0", "drag SliderResolucion 80 0");
            Assert.Equal(0.5f, Object.FindObjectOfType<VHS_Effect>()._textureIntensity);
            Assert.Equal(0.8f, Object.FindObjectOfType<TV_Effect>()._resolution);

            // With the mouse at 640,360 the Cursor marker sits 1.5 above 1.575. Holding up for 1 s
            // raises it by 1.
            p.Jugar("mouse 640 360", "wait 0.1");
            var marcador = GameObject.Find("Cursor").transform.position;
            Assert.Equal(1.575f + 1.5f, marcador.y, 1);
            p.Jugar("hold up 1");
            Assert.Equal(1.575f + 2.5f, GameObject.Find("Cursor").transform.position.y, 1);
            var cabeza = GameObject.Find("Estatua1_Cuello").transform;
            p.Jugar("wait 2");
            // After 2 s the statue's neck must have turned between 1 and 80 degrees away from
            // identity.
            Assert.InRange(Quaternion.Angle(Quaternion.identity, cabeza.localRotation), 1f, 80f);

            // BotonRender1 disables every Pared renderer, and BotonRender2 leaves them with no
            // materials.
            var paredes = Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name.StartsWith("Pared")).ToList();
            p.Jugar("tap BotonRender1");
            Assert.All(paredes, r => Assert.False(r.enabled));
            p.Jugar("tap BotonRender2");
            Assert.All(paredes, r => Assert.Empty(r.materials));

            // The radio volume is 0.5 at x 0, drops to 0.1 at x -2 and returns to 0.5 back at 0,
            // each within 2 s.
            var radio = GameObject.Find("Radio").GetComponent<AudioSource>();
            p.Jugar("wait 1");
            Assert.Equal(0.5f, radio.volume, 2);
            p.Ir(-2); p.Jugar("wait 2");
            Assert.Equal(0.1f, radio.volume, 2);
            p.Ir(0); p.Jugar("wait 2");
            Assert.Equal(0.5f, radio.volume, 2);

            p.Ir(3);
            // From x 3, walking back for 0.6 s switches the Perro source on, and walking forward
            // 0.8 s switches it off.
            string s = p.Jugar("drag Joystick 0 -65", "wait 0.6", "release Joystick", "wait 0.1");
            Assert.Contains("[sound] Perro source on", s);
            Assert.Contains("[sound] Perro source off", p.Jugar("drag Joystick 0 65", "wait 0.8", "release Joystick", "wait 0.1"));

            var camara = Camera.main.transform;
            // Sombra, and Marcador after BotonPosicionar, sit at the camera. Linterna is a child
            // of the camera at (0.2, -0.2, 0.3), and Retrato faces the camera within 1 degree.
            Assert.Equal(camara.position, GameObject.Find("Sombra").transform.position);
            p.Jugar("tap BotonPosicionar");
            Assert.Equal(camara.position, GameObject.Find("Marcador").transform.position);
            Assert.Equal(new Vector3(0.2f, -0.2f, 0.3f), GameObject.Find("Linterna").transform.localPosition);
            Assert.Same(camara, GameObject.Find("Linterna").transform.parent);
            var retrato = GameObject.Find("Retrato").transform;
            Assert.True(Vector3.Angle(retrato.forward, camara.position - retrato.position) < 1);
            // Activating a Suave Mirar_A turns it to the camera within 0.3 s, removes look control
            // and narrows the view to between 25 and 59. By 1.6 s the view is back at 60.
            var ojo = Object.FindObjectsOfType<Mirar_A>().First(m => m.tipo == Mirar_A.Tipo.Suave);
            ojo.activado = true;
            p.Jugar("wait 0.3");
            Assert.True(Vector3.Angle(ojo.transform.forward, camara.position - ojo.transform.position) < 5);
            Assert.False(SimpleCamController.instance.canLook);
            Assert.InRange(Camera.main.fieldOfView, 25f, 59f);
            p.Jugar("wait 1.3");
            Assert.Equal(60f, Camera.main.fieldOfView);
            // On the Y axis alone, the eye starts at 330 degrees, 30 short of facing the camera.
            // After 0.1 s the x tilt must still be 20, and the gaps to the start and to the target
            // must add up to 30, so it turned the short way.
            float y = Quaternion.LookRotation(camara.position - ojo.transform.position).eulerAngles.y;
            ojo.eje = Mirar_A.Eje.Y;
            ojo.transform.eulerAngles = new Vector3(20, y + 330, 0);
            ojo.activado = true;
            p.Jugar("wait 0.1");
            var giro = ojo.transform.eulerAngles;
            Assert.Equal(20f, giro.x, 1);
            Assert.Equal(30f, Quaternion.Angle(Quaternion.Euler(0, y + 330, 0), Quaternion.Euler(0, giro.y, 0)) + Quaternion.Angle(Quaternion.Euler(0, giro.y, 0), Quaternion.Euler(0, y, 0)), 1);

            var musica = Musica.musica.fuente;
            // After DesvanecerMusica the volume is 0.5 at 1 s and at most 0 by 2.1 s.
            Musica.musica.DesvanecerMusica();
            p.Jugar("wait 1");
            Assert.Equal(0.5f, musica.volume, 1);
            p.Jugar("wait 1.1");
            Assert.True(musica.volume <= 0);
        }

        [Fact]
        public void J22_AnimationEventReceivers()
        {
            using var p = new Partida();
            // Twelve seconds of intro fire its animation events: enterhouse, then the dog and
            // police sounds in that order, then enterwater1, the Game playlist and palpitacion.
            p.Jugar("wait 1", "tap BotonCarpeta", "tap Jugar");
            string s = p.Jugar("wait 12");
            Assert.Matches(@"\[sound\] enterhouse\n\[sound\] dog_outside at [^\n]*\n\[sound\] police at ", s);
            Assert.Contains("[sound] enterwater1", s);
            Assert.Contains("[music] playlist Game starts", s);
            Assert.Contains("[sound] palpitacion", s);

            // Loading EscenaSalida directly runs the ending. By 9.2 s Puerta is hidden, the
            // cinematic's collider is no longer a trigger, its material is red, MrMeatFinal is
            // shown and its Animator is disabled.
            UnityEngine.SceneManagement.SceneManager.LoadScene("EscenaSalida");
            s = p.Jugar("wait 9.2");
            var cine = GameObject.Find("CinematicaFinal");
            Assert.Contains("[sound] StartCinematicSound1", s);
            Assert.Contains("[hide] Puerta", s);
            Assert.False(cine.GetComponent<Collider>().isTrigger);
            Assert.Equal(Color.red, cine.GetComponent<EventosAnimacion>().material.color);
            Assert.Contains("[show] MrMeatFinal", s);
            Assert.Contains("[sound] CompleteGameSound_2", s);
            Assert.False(cine.GetComponent<Animator>().enabled);
        }

        [Fact]
        public void PoliceSirenIntervals()
        {
            using var p = new Partida();
            p.AlJuego(0);
            MrMeatBehaviour.instance.BlockMrMeat();
            // Each one-second step that logs PatrullaPolicia records its time. Over 420 s, the
            // first siren must fall between 52 and 181 s, and the second must come 179 to 241 s
            // after it.
            var horas = new System.Collections.Generic.List<float>();
            float inicio = Time.time;
            for (int i = 0; i < 420; i++)
                if (p.Jugar("wait 1").Contains("[sound] PatrullaPolicia")) horas.Add(Time.time - inicio);
            Assert.InRange(horas[0], 52f, 181f);
            Assert.InRange(horas[1] - horas[0], 179f, 241f);
        }

        class Falla : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler
        {
            /// <summary>
            /// Reading the first element of an empty array throws IndexOutOfRangeException on every
            /// press.
            /// </summary>
            public void OnPointerDown(UnityEngine.EventSystems.PointerEventData e) { var a = new int[0]; _ = a[0]; }
        }

        [Fact]
        public void AGameExceptionIsPrintedAndTheGameGoesOn()
        {
            using var p = new Partida();
            p.Jugar("wait 1");
            new GameObject("Falla").AddComponent<Falla>();
            // tap Falla must reach the handler and print the exception, and the session carries
            // on. The bare tap then gets the host's missing-argument line.
            string s = p.Jugar("tap Falla", "tap", "wait 0.1");
            Assert.Contains("[exception] IndexOutOfRangeException", s);
            Assert.DoesNotContain("missing argument: tap Falla", s);
            Assert.Contains("[host] missing argument: tap", s);
        }
    }
}
