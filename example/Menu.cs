// EscenaMenu: the main menu with its mode folder, panels, languages window and links.
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        public static void Menu()
        {
            Obj("EstadoJuego").Add<EstadoJuego>();
            // Five entries, each holding the English and Spanish text for one key; the keys match
            // the Texto_ labels built below.
            Obj("LanguageManager").Add<LanguageManager>(l => l.elementos = new List<ElementoTraducido>
            {
                new ElementoTraducido { key = "jugar", ingles = "Play", español = "Jugar" },
                new ElementoTraducido { key = "opciones", ingles = "Options", español = "Opciones" },
                new ElementoTraducido { key = "idiomas", ingles = "Languages", español = "Idiomas" },
                new ElementoTraducido { key = "creditos", ingles = "Credits", español = "Créditos" },
                new ElementoTraducido { key = "salir", ingles = "Exit", español = "Salir" },
            });
            Obj("Ajustes").Add<SettingsController>(s => s.urlTienda = "market://details?id=com.example.ucad");

            var canvas = Obj("MenuCanvas");
            canvas.Add<Canvas>();
            var estado = Obj("EstadoMenu").Add<EstadoMenu>();
            // Every menu button does one thing: it forwards a fixed key string to the EstadoMenu
            // captured here.
            void Key(string name, GameObject parent, string key, bool active = true) => Button(name, parent, () => estado.OnClickedMenuButton(key), active);

            foreach (var k in new[] { "jugar", "opciones", "idiomas", "creditos", "salir" })
                Text("Texto_" + k, canvas).gameObject.Add<UI_Traducir>(t => t.key = k);
            Key("BotonCarpeta", canvas, "abrircarpeta");
            Key("BotonOpciones", canvas, "opciones");
            Key("BotonIdiomas", canvas, "idiomas");
            Key("BotonCreditos", canvas, "creditos");
            Key("BotonSalir", canvas, "salir");
            Key("BotonTwitter", canvas, "twitter");
            Key("BotonFacebook", canvas, "facebook");
            Key("BotonInstagram", canvas, "instagram");
            Key("BotonEvilNun", canvas, "evilnun");
            // IAPManager.instance and LanguageManager.instance are read when the button is tapped,
            // not while the scene is built.
            Button("BotonQuitarPublicidad", canvas, () => IAPManager.instance.BuyProductID("eliminar_publicidad"));
            Button("BotonIngles", canvas, () => LanguageManager.instance.EstablecerIdioma(0));
            Button("BotonEspanol", canvas, () => LanguageManager.instance.EstablecerIdioma(1));
            // A bare object with no Image or Button, so a tap on it reaches no click.
            estado.restorePurchasesButton = Obj("BotonRestaurarCompras", canvas);
            estado.codigoCartel = Obj("CartelCodigo", canvas, null, false);
            estado.cargando = Text("Cargando", canvas, "Loading...", false).gameObject;
            // Each logo is active with its image child inactive, and it carries the language it
            // belongs to.
            foreach (var (n, i) in new[] { ("LogoIngles", ActivacionPorIdioma.Idioma.Ingles), ("LogoEspanol", ActivacionPorIdioma.Idioma.Español) })
            {
                var logo = Obj(n, canvas);
                Obj(n + "_Imagen", logo, null, false);
                logo.Add<ActivacionPorIdioma>(a => a.idioma = i);
            }

            // The mode folder.
            var carpeta = estado.carpeta = Obj("Carpeta", canvas, null, false);
            var drop = Obj("Dificultad", carpeta);
            estado.difficultySelection = drop.Add<TMP_Dropdown>(d =>
            {
                // Options are indexed in this order, so "pick Dificultad 0" is Ghost and 4 is
                // Extreme, and value 2 starts on Normal. The listener is added after value is set,
                // so the start value does not call OnSelectDifficulty.
                foreach (var o in new[] { "Ghost", "Easy", "Normal", "Hard", "Extreme" }) d.options.Add(new TMP_Dropdown.OptionData(o));
                d.value = 2;
                d.onValueChanged.AddListener(v => estado.OnSelectDifficulty());
            });
            drop.Add<UI_SonidoAlClickear>();
            // Changing the toggle refreshes the two lock texts below.
            estado.bloqueosAdicionalesCheck = Obj("BloqueosAdicionales", carpeta).Add<Toggle>(t => t.onValueChanged.AddListener(v => estado.UpdateLocksTexts()));
            estado.locks_texts = new List<TextMeshProUGUI> { Text("TextoCerraduras", carpeta), Text("TextoCerradurasCartel", carpeta) };
            var cuadros = Obj("Cuadros", carpeta);
            estado.difficulty_texts = cuadros.Add<UI_Cuadro>(u =>
            {
                u.seleccion = estado.difficultySelection;
                // The five panels follow the dropdown's option order, and only CuadroNormal starts
                // active, matching the start value 2.
                u.cuadros = new[] { "Fantasma", "Facil", "Normal", "Dificil", "Extrema" }.Select(n => Obj("Cuadro" + n, cuadros, null, n == "Normal")).ToArray();
            });
            Key("Jugar", carpeta, "jugar");
            Key("CerrarCarpeta", carpeta, "cerrarcarpeta");

            // Options, credits and languages panels.
            estado.opciones = Obj("Opciones", canvas, null, false);
            Key("CerrarOpciones", estado.opciones, "cerraropciones");
            Key("Restaurar", estado.opciones, "restaurar");
            Key("Privacidad", estado.opciones, "privacidad");
            estado.creditos = Obj("Creditos", canvas, null, false);
            Key("CerrarCreditos", estado.creditos, "cerrarcreditos");
            var idiomas = estado.idiomas = Obj("Idiomas", canvas, null, false);
            Key("CerrarIdiomas", idiomas, "cerraridiomas");
            // A checkbox is an Image plus a CustomCheckBoxBehaviour whose mark child starts
            // inactive.
            CustomCheckBoxBehaviour Check(string n)
            {
                var g = Obj(n, idiomas);
                g.Add<Image>();
                return g.Add<CustomCheckBoxBehaviour>(c => c.marca = Obj(n + "_Marca", g, null, false));
            }
            Obj("ControladorIdiomas").Add<LanguageUIController>(l =>
            {
                l.window = idiomas;
                l.languages = new List<LanguageItem>
                {
                    new LanguageItem { item = Check("CheckIngles"), language = "English" },
                    new LanguageItem { item = Check("CheckEspanol"), language = "Spanish" },
                };
            });

            var mrmeat = Obj("MrMeatMenu");
            // idle1 loops, while idle2 and idle3 play once.
            mrmeat.Add<Animation>(a =>
            {
                a.AddClip("idle1", 2.5f, WrapMode.Loop);
                a.AddClip("idle2", 3f, WrapMode.Once);
                a.AddClip("idle3", 4f, WrapMode.Once);
            });
            mrmeat.Add<MRMeatMenu>();
        }
    }
}
