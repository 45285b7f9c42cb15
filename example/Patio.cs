// EscenaPatio: the outdoor intro that loads the house in the background.
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        public static void Patio()
        {
            var canvas = Obj("PatioCanvas");
            canvas.Add<Canvas>();
            var ext = Obj("Exterior").Add<Exterior>();
            ext.loading = Obj("Cargando", canvas);
            ext.loading.Add<Image>().color = Color.black;
            ext.loadingText = Text("TextoCargando", canvas, "Loading...").gameObject;
            // Saltar is an enabled Image, so Host.Tap accepts it.
            ext.botonSaltar = Image("Saltar", canvas);
            ext.botonSaltar.Add<UI_Saltar>();
            var cam = At("CamaraExterior", new Vector3(0, 1.6f, -20));
            cam.Add<Camera>();
            cam.Add<Animator>(a =>
            {
                // One 12.5 second clip with events at 2, 8, 10 and 11 seconds, all before its end.
                // defaultClip is set to this same clip.
                a.AddClip("EntrarCasa", 12.5f, WrapMode.Once, Ev(2, "OnEnterHouse"), Ev(8, "OnEnterHouse2"), Ev(10, "OnEnterHouse3"), Ev(11, "OnEnterHouse4"));
                a.defaultClip = "EntrarCasa";
            });
            cam.Add<CameraAnimationEvents>();
        }
    }
}
