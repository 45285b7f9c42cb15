// EscenaSalida: the escape ending, with its end sign, rate prompt and the ending's animation events.
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        public static void Salida()
        {
            // Everything shown to the player, from the end sign to the rate prompt and its
            // buttons, is parented to ui, so it is made first.
            var ui = Obj("UICanvas"); ui.Add<Canvas>();
            ui.Add<UI_Canvas>(u => u.cartel_fin = Text("CartelFin", ui, "The end", false).gameObject);
            Obj("Ajustes").Add<SettingsController>(s => s.urlTienda = "market://details?id=com.example.ucad");
            var camara = At("CamaraSalida", new Vector3(0, 1.6f, 0));
            camara.Add<Camera>(); camara.Add<AudioSource>();
            // The only event sits at 10, the same as the clip's length argument, so cambiar_escena
            // is the clip's last step.
            camara.Add<Animator>(a => a.AddClip("CamaraEscapar", 10, WrapMode.Once, Ev(10, "cambiar_escena")));
            // The Button calls below read salida.buttons, which this setup fills, and pass its two
            // methods as click handlers.
            var salida = camara.Add<EstadoEscenaSalida>(e =>
            {
                e.camara = camara;
                e.rateMessage = Text("MensajeCalificar", ui, "Do you like the game? Rate it!", false).gameObject;
                e.buttons = Obj("BotonesCalificar", ui, null, false);
            });
            Button("Calificar", salida.buttons, salida.OnClickRateButton);
            Button("Volver", salida.buttons, salida.BackToMenu);

            // The ending's cinematic and the receivers of its animation events.
            var cine = At("CinematicaFinal", new Vector3(0, 0, 5));
            cine.Add<EventosAudio>();
            cine.Add<EventosObjetos>(e => e.objetos = new[] { Obj("Puerta", cine) });
            cine.Add<EventosCollider>(e => e.collider = cine.Box(Vector3.one, null, true));
            // The Animator is added here so EventosAnimacion holds it; GetComponent below fetches
            // this same one instead of adding another.
            cine.Add<EventosAnimacion>(e => { e.animator = cine.Add<Animator>(); e.material = new Material("piel"); e.colores = new[] { Color.white, Color.red }; });
            cine.Add<OnCompleteGameAnimationEvents>(o => o.mrMeatEnd = Obj("MrMeatFinal", cine));
            var anim = cine.GetComponent<Animator>();
            // Events rise from 1 to 9, the length argument, so desactivar_animator comes last; the
            // 0 and 1 arguments stay within objetos (one entry) and colores (two entries).
            anim.AddClip("Final", 9, WrapMode.Once, Ev(1, "reproducir_audio", 1), Ev(2, "desactivar_objeto", 0), Ev(3, "desactivar_is_trigger"),
                Ev(4, "cambiar_color_material", 1), Ev(5, "EnableMRMeat"), Ev(6, "PlaySound", 2), Ev(9, "desactivar_animator"));
            anim.defaultClip = "Final";
        }
    }
}
