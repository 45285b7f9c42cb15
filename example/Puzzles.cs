// The puzzle stations of EscenaJuego, one every 1.5 units along +x at z = 1, at eye height; and the
// photo, effect and helper components.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>The world position of station i, at eye height.</summary>
        public static Vector3 Estacion(int i, float z = 1) => new Vector3(1.5f * i, 1.55f, z);

        /// <summary>
        /// At creates the piece at the world position, and SetParent with worldPositionStays true
        /// keeps it there. pos is therefore always a world position, unlike Obj with a parent. The
        /// box is a cube of side size, on Elemento unless another layer is given.
        /// </summary>
        static GameObject Pieza(string name, Vector3 pos, GameObject parent = null, string layer = "Elemento", float size = 0.3f)
        {
            var g = At(name, pos).Layer(layer);
            if (parent != null) g.transform.SetParent(parent.transform, true);
            g.Box(Vector3.one * size);
            return g;
        }
        /// <summary>
        /// The shelf's top is 0.7 + 0.7 = 1.4, and a default 0.3 item at y 1.55 has its bottom at
        /// 1.4, so it rests on the shelf; a 0.1 item such as the dart ends 0.1 above it. Two items
        /// at one station get two shelves in the same place.
        /// </summary>
        static T Item<T>(string name, int estacion, string key, float z = 1, float size = 0.3f) where T : Objeto
        {
            var g = Pieza(name, Estacion(estacion, z), null, "Elemento", size);
            g.Body();
            Solid("Estante_" + name, new Vector3(1.5f * estacion, 0.7f, z), new Vector3(0.4f, 1.4f, 0.3f));
            return g.Add<T>(o => o.nameKey = key);
        }

        static void Puzzles(EstadoEscena estado, Bambu manoBambu, GameObject animCam, GameObject camara)
        {
            // Each pair shares one station and one position: hammers at x 1.5, pliers at 3,
            // pincers at 4.5, codes at 6 and rusty keys at 7.5.
            estado.martillos = new[] { Item<Martillo>("Martillo_1", 1, "hammer").gameObject, Item<Martillo>("Martillo_2", 1, "hammer").gameObject };
            estado.pinzas = new[] { Item<Pinza>("Pinza_1", 2, "pliers").gameObject, Item<Pinza>("Pinza_2", 2, "pliers").gameObject };
            estado.tenazas = new[] { Item<Tenaza>("Tenaza_1", 3, "pincers").gameObject, Item<Tenaza>("Tenaza_2", 3, "pincers").gameObject };
            estado.codigos = new[] { Item<Codigo>("Codigo_1", 4, "code").gameObject, Item<Codigo>("Codigo_2", 4, "code").gameObject };
            estado.llavesOxidadas = new[] { Item<LlaveOxidada>("LlaveOxidada_1", 5, "rusty_key").gameObject, Item<LlaveOxidada>("LlaveOxidada_2", 5, "rusty_key").gameObject };
            // Station -1 puts the shelf at x -1.5, z 1.2. The bottle is then moved to (-2, 1.55,
            // 1.2), behind ParedBaja and away from its shelf.
            Item<Botella>("BotellaTrasPared", -1, "bottle", 1.2f).transform.position = new Vector3(-2, 1.55f, 1.2f);

            // The drawer is not built with Item, so it has no shelf and no body. Its bottle, 0.05
            // in front of it, stays a child at its own world position.
            var cajon = Pieza("Cajon", Estacion(6, 1.1f));
            cajon.Add<Animator>(a => a.AddClip("Abrir", 0.5f));
            var botella = Pieza("BotellaDelCajon", Estacion(6, 1.05f), cajon, "Elemento", 0.2f);
            botella.Body(); botella.Add<Botella>(b => b.nameKey = "bottle");
            cajon.Add<Tirador>(t => { t.nameKey = "drawer"; t.tipo = Tirador.Tipo.Cajon; });

            var baulBase = At("BaulBase", Estacion(7)); baulBase.Add<Animator>(a => a.AddClip("Abrir", 1));
            // The chest is a child of the animated base, at the same station position.
            var baul = Pieza("Baul", Estacion(7), baulBase).Add<Baul>(b => b.nameKey = "chest");
            var caja = Pieza("CajaDeMadera", Estacion(8));
            caja.Body();
            // Offsets 0.1 * i - 0.2 give -0.1, 0 and 0.1 for i from 1 to 3. The pieces are on
            // Default, children of the box, each with a kinematic body.
            var trozos = Enumerable.Range(1, 3).Select(i => { var t = Pieza("Trozo_" + i, Estacion(8) + new Vector3(0.1f * i - 0.2f, 0, 0), caja, "Default", 0.1f); t.Body(); return t; }).ToArray();
            estado.cajaDeMadera = caja;
            // trozos and box_colliders are taken from the same pieces in the same order, so index
            // n in both belongs to one piece.
            caja.Add<CajaDeMadera>(c => { c.nameKey = "wooden_box"; c.baul = baul; c.trozos = trozos.Select(t => t.GetComponent<Rigidbody>()).ToArray(); c.box_colliders = trozos.Select(t => t.GetComponent<BoxCollider>()).ToArray(); });
            // The box is not built with Item, so its shelf at x 12, station 8, is made here.
            Solid("Estante_Caja", new Vector3(12, 0.7f, 1), new Vector3(0.4f, 1.4f, 0.3f));

            var morza = Pieza("Morza", Estacion(9, 1.1f));
            morza.Add<Animator>(a => a.AddClip("Cerrar", 1));
            // The blue key sits in the vise at z 0.9, 0.2 in front of it.
            var llaveAzul = Pieza("LlaveAzul", Estacion(9, 0.9f), morza, "Elemento", 0.1f);
            llaveAzul.Body(); llaveAzul.Add<LlaveAzul>(l => l.nameKey = "blue_key");
            estado.llaveAzul = llaveAzul;
            morza.Add<Morza>(m => { m.nameKey = "vise"; m.caja_de_madera = caja.GetComponent<CajaDeMadera>(); m.caja_posicion = new Vector3(0, 0.3f, 0); });

            var candadoAzul = Pieza("CandadoAzul", Estacion(10)); candadoAzul.Body();
            var candado = Pieza("Candado", Estacion(10, 0.95f), candadoAzul, "Default", 0.1f); candado.Body();
            candadoAzul.Add<TrabaLlaveAzul>(t => { t.nameKey = "blue_padlock"; t.candado = candado.GetComponent<Rigidbody>(); });
            estado.candadoAzul = candadoAzul;

            var espejo = Pieza("Espejo", Estacion(11));
            var vidrios = Enumerable.Range(1, 3).Select(i => { var v = Pieza("Vidrio_" + i, Estacion(11, 1.1f) + new Vector3(0.1f * i - 0.2f, 0, 0), espejo, "Default", 0.08f); v.Body(); return v.GetComponent<Rigidbody>(); }).ToArray();
            // The same Espejo goes to the hand's blowgun, the pickup blowgun and the safe.
            var esp = espejo.Add<Espejo>(e => { e.nameKey = "mirror"; e.vidrios = vidrios; });
            manoBambu.espejo = esp;
            Item<Bambu>("Cerbatana", 12, "blowgun").espejo = esp;
            // The dart points at the hand's Bambu, not at the pickup at station 12.
            Item<Dardo>("Dardo", 13, "dart", 1, 0.1f).bambu = manoBambu;

            var cajaFuerteBase = At("CajaFuerteBase", Estacion(14)); cajaFuerteBase.Add<Animator>(a => a.AddClip("Abrir", 1));
            // The safe and the red key share station 14. The key stands at z 1.3, 0.3 behind, on
            // its own shelf.
            var cajaFuerte = Pieza("CajaFuerte", Estacion(14), cajaFuerteBase).Add<CajaFuerte>(c => { c.nameKey = "safe"; c.espejo = esp; });
            var llaveRoja = Item<LlaveRoja>("LlaveRoja", 14, "red_key", 1.3f);
            llaveRoja.caja_fuerte = cajaFuerte;
            estado.llaveRoja = llaveRoja.gameObject;
            var candadoRojoBase = At("CandadoRojoBase", Estacion(15)); candadoRojoBase.Add<Animator>(a => a.AddClip("Abrir", 1));
            Pieza("CandadoRojo", Estacion(15), candadoRojoBase).Add<TrabaLlaveRoja>(t => t.nameKey = "red_padlock");
            // The state, and the exit door below, keep the padlock's animated base, not the
            // padlock piece.
            estado.candadoRojo = candadoRojoBase;

            var cuadro = Pieza("Cuadro", Estacion(16));
            Obj("CuadroSano", cuadro); Obj("CuadroRoto", cuadro);
            var cuad = cuadro.Add<Cuadro>(c => c.nameKey = "painting");
            // The shotgun shares station 16 with the painting, at z 1.3. Its mask holds Hueso
            // along with the item and solid layers.
            var escopeta = Item<Escopeta>("Escopeta", 16, "shotgun", 1.3f);
            escopeta.cuadro = cuad;
            escopeta.layersToCheckBones = LayerMask.GetMask("Hueso", "Elemento", "ElementoConColision", "Estatico", "RealTimeLight");
            Item<Cartucho>("Cartucho", 17, "cartridge");

            var fusibles = At("Fusibles", Estacion(18)); fusibles.Add<Animator>(a => a.AddClip("Cortar", 1));
            Pieza("CajaDeFusibles", Estacion(18), fusibles).Add<CajaDeFusibles>(c => c.nameKey = "fuse_box");
            // The piece sits 1.1 above station 18, at y 2.65, and gains a second box as a trigger.
            // Centre (0, -1.6, -0.9) puts that trigger at world y 1.05, z 0.1, spanning y -0.15 to
            // 2.25 and z -0.7 to 0.9, over the walkway in front of the station. Its first 0.3 cube
            // stays solid.
            var inestable = Pieza("Inestable", Estacion(18) + new Vector3(0, 1.1f, 0), fusibles, "Default");
            inestable.Box(new Vector3(1, 2.4f, 1.6f), new Vector3(0, -1.6f, -0.9f), true);
            inestable.Body(); inestable.Add<Inestable>();
            // The fuse box is not built with Item, so station 18's shelf at x 27 is made here.
            Solid("Estante_Fusibles", new Vector3(27, 0.7f, 1), new Vector3(0.4f, 1.4f, 0.3f));

            var traba = Pieza("TrabaElectricidad", Estacion(19));
            traba.Add<MeshRenderer>();
            traba.Add<TrabaElectricidad>(t =>
            {
                t.nameKey = "electric_lock";
                t.cable_1 = Obj("Cable1", traba); t.cable_2 = Obj("Cable2", traba); t.cable_cortado_1 = Obj("CableCortado1", traba); t.cable_cortado_2 = Obj("CableCortado2", traba);
                t.caja_de_fusibles = new Material("caja"); t.rojo = new Material("rojo"); t.verde = new Material("verde");
            });
            estado.electricidad = traba;

            var pasadisoGo = Pieza("Pasadiso", Estacion(21, 0.9f));
            var pasadiso = pasadisoGo.Add<Pasadiso>(p =>
            {
                p.nameKey = "passage"; p.camara = animCam;
                // Both points stand at x 31.5, station 21's x, at the player's centre height of
                // 0.825: one on the walkway at z 0, one at z -3.
                p.punto_1 = At("Pasadiso_Punto1", new Vector3(31.5f, 0.825f, 0)).transform; p.punto_2 = At("Pasadiso_Punto2", new Vector3(31.5f, 0.825f, -3)).transform;
            });
            // Set after the component's initializer has run.
            pasadiso.con_electricidad = true;
            var cortadorBase = At("CortadorBase", Estacion(20)); cortadorBase.Add<Animator>(a => a.AddClip("Cortar", 1));
            // The switch at station 20 is built after the passage, so it can refer to it.
            Pieza("Cortador", Estacion(20), cortadorBase).Add<CortadorDeElectricidad>(c => { c.nameKey = "switch"; c.pasadiso = pasadiso; });

            var calefon = Pieza("Calefon", Estacion(22));
            Obj("Vapor", calefon).Add<ParticleSystem>().Play();
            // Local (0, -0.8, -1) puts the trigger at world y 0.75, z 0, on the walkway at x 33;
            // its box spans y -0.05 to 1.55 and z -0.5 to 0.5. Station 23's danger zone below uses
            // the same offset, at x 34.5.
            var zonaMortal = At("ZonaMortal", new Vector3(0, -0.8f, -1), calefon); zonaMortal.Box(new Vector3(1.2f, 1.6f, 1), null, true); zonaMortal.Add<ZonaMortal>();
            calefon.Add<Calefon>(c => c.nameKey = "heater");

            var vigilancia = Pieza("CamaraVigilancia", Estacion(23)).Tag("CamaraDeVigilancia");
            Obj("CamaraSana", vigilancia); Obj("CamaraRota", vigilancia);
            var peligro = At("ZonaPeligrosa", new Vector3(0, -0.8f, -1), vigilancia); peligro.Box(new Vector3(1.2f, 1.6f, 1), null, true); peligro.Add<ZonaPeligrosa>();
            // The sparks object starts inactive.
            vigilancia.Add<CamaraDeVigilancia>(c => { c.nameKey = "camera"; c.particulas = Obj("Chispas", vigilancia, null, false).Add<ParticleSystem>(); });

            // The plank spans x 35.5 to 39.5 at z 1.15, 0.15 behind the three nails. The nails are
            // its children, at stations 24 to 26: x 36, 37.5 and 39.
            var madera = At("TrabaMadera", new Vector3(37.5f, 1.55f, 1.15f));
            madera.Box(new Vector3(4, 0.2f, 0.1f)); madera.Body();
            for (int i = 0; i < 3; i++) Pieza("Clavo_" + (i + 1), Estacion(24 + i, 1f), madera, "Elemento", 0.15f).Add<Clavo>(c => c.nameKey = "nail");
            madera.Add<TrabaMadera>();
            estado.madera = madera;

            var soplete = Pieza("Soplete", Estacion(27));
            soplete.Body();
            soplete.Add<Soplete>(s => s.nameKey = "blowtorch");
            // The blowtorch is not built with Item, so station 27's shelf at x 40.5 is made here.
            Solid("Estante_Soplete", new Vector3(40.5f, 0.7f, 1), new Vector3(0.4f, 1.4f, 0.3f));
            estado.soplete = soplete;
            var cano = Pieza("Cano", Estacion(28));
            cano.Add<TrabaSoplete>(t => { t.nameKey = "pipe"; t.caño_sano = Obj("CanoSano", cano); t.caño_cortado_1 = Obj("CanoCortado1", cano); t.caño_cortado_2 = Obj("CanoCortado2", cano); });
            estado.tubo = cano;
            var gancho = Pieza("Gancho", Estacion(29), null, "ElementoConColision").Tag("Gancho");
            gancho.Body(); gancho.Add<Gancho>();
            estado.soga = gancho;

            var puertaFinal = Pieza("PuertaFinal", Estacion(30));
            puertaFinal.Add<Animator>(a => a.AddClip("Abrir", 2));
            puertaFinal.Add<PuertaFinal>(p =>
            {
                p.nameKey = "exit_door"; p.traba_con_electricidad = traba; p.candado_rojo = candadoRojoBase;
                // The final psychopath and the closed room door start inactive; the woman in bed
                // and the open door start active.
                p.mujer_en_la_cama = Obj("MujerEnLaCama"); p.psicopataFinal = At("PsicopataFinal", Vector3.zero, null, false);
                p.puertaDeSalaAbierta = Obj("PuertaDeSalaAbierta"); p.puertaDeSalaCerrada = At("PuertaDeSalaCerrada", Vector3.zero, null, false);
            });
            var final = At("CamaraFinal", new Vector3(45, 1.6f, -1));
            // The animator starts disabled. Its last event falls at 8, the clip's full length.
            final.Add<Animator>(a => { a.AddClip("Cinematica_1", 8, WrapMode.Once, Ev(1, "DesvanecerMusica"), Ev(7, "activar_pantalla_negra"), Ev(8, "cambiar_de_escena")); a.enabled = false; });
            final.Add<CamaraFinal>();
            // Musica's fuente is a new AudioSource on the same object, added inside the
            // initializer.
            final.Add<Musica>(m => m.fuente = final.Add<AudioSource>());
        }

        static void Extras(GameObject camara, GameObject ui)
        {
            // Near the respawn point at x -14, with a body but no shelf.
            var fotos = Pieza("CamaraFotos", new Vector3(-14, 1.55f, 1)); fotos.Body();
            var camaraFotos = fotos.Add<CamaraFotografica>(c => c.nameKey = "camera");
            // The photo and capture buttons call the components captured here.
            Button("BotonFoto", ui, () => camaraFotos.TomarFotografia());
            var captura = Obj("Captura").Add<CaptureScreen>(c => c.preString = "/captura");
            Button("BotonCaptura", ui, () => captura.Capture());

            var vhs = Obj("EfectoVHS"); var vhsControl = vhs.Add<VHSCanvasControl>(c => c._vhs = vhs.Add<VHS_Effect>());
            var tv = Obj("EfectoTV"); var tvControl = tv.Add<TVCanvasControl>(c => c._tv = tv.Add<TV_Effect>());
            // One Slider per handler, each wired to one control method.
            void Deslizador(string n, UnityEngine.Events.UnityAction<float> f) => Obj(n, ui).Add<Slider>().onValueChanged.AddListener(f);
            Deslizador("SliderRuido", vhsControl.NoiseTexture); Deslizador("SliderVertical", vhsControl.VerticalOffset);
            Deslizador("SliderColor", vhsControl.OffsetColor); Deslizador("SliderDistorsion", vhsControl.OffsetDistortion);
            Deslizador("SliderResolucion", tvControl.Resolution);

            HeadLookController Cabeza(string n, float x)
            {
                // A statue at z 8 with a neck 1.5 up and a head 0.2 above the neck. Its one
                // bending segment runs from the neck to the head.
                var cuerpo = At(n, new Vector3(x, 0, 8));
                var cuello = At(n + "_Cuello", new Vector3(0, 1.5f, 0), cuerpo);
                var cabeza = At(n + "_Cabeza", new Vector3(0, 0.2f, 0), cuello);
                return cuerpo.Add<HeadLookController>(h =>
                {
                    h.segments = new[] { new BendingSegment { firstTransform = cuello.transform, lastTransform = cabeza.transform, responsiveness = 5 } };
                    h.nonAffectedJoints = new NonAffectedJoints[0];
                });
            }
            var cursor = At("Cursor", new Vector3(0, 1.5f, 8));
            // The two statues stand at x 30 and x 34.
            cursor.Add<CursorHit>(c => { c.headLook = Cabeza("Estatua1", 30); c.headLook2 = Cabeza("Estatua2", 34); });

            // The render buttons' own click does nothing; each carries a DesactivarElementos with
            // its type.
            Button("BotonRender1", ui, () => { }).Add<DesactivarElementos>(d => d.tipo = DesactivarElementos.Tipo.Tipo1);
            Button("BotonRender2", ui, () => { }).Add<DesactivarElementos>(d => d.tipo = DesactivarElementos.Tipo.Tipo2);
            // GameObject.Find needs both walls to exist and be active, so this has to run after
            // Juego builds them, and it does.
            foreach (var n in new[] { "ParedCuartoIzq", "ParedCuartoDer" }) GameObject.Find(n).Add<MeshRenderer>(r => r.materials = new[] { new Material("pared") });

            var radio = At("Radio", new Vector3(-2, 1, 1.2f));
            // The radio's AudioSource, at volume 0.5, is made inside the AudioCorrector
            // initializer.
            radio.Add<AudioCorrector>(a => a.fuentes = new[] { radio.Add<AudioSource>(s => s.volume = 0.5f) });
            var perro = At("Perro", new Vector3(3, 0.5f, -2));
            // The dog's AudioSource starts disabled, and its trigger zone is a child at the dog's
            // origin.
            perro.Add<AudioSource>().enabled = false;
            var zonaPerro = At("ZonaPerro", Vector3.zero, perro); zonaPerro.Box(new Vector3(2, 2, 3), null, true); zonaPerro.Add<ZonaPerro>();
            Obj("Policia").Add<PatrullaDePolicia>();

            // Sombra and Marcador both take the camera's position and rotation; Marcador's Copiar
            // is also called from a button.
            At("Sombra", new Vector3(0, 0, -5)).Add<Copiar>(c => { c.objetivo = camara.transform; c.copiar_posicion = true; c.copiar_rotacion = true; });
            var marcador = At("Marcador", new Vector3(0, 0, -6)).Add<Posicionar>(p => { p.objetivo = camara.transform; p.copiarPosicion = true; p.copiarRotacion = true; });
            Button("BotonPosicionar", ui, () => marcador.Copiar());
            At("Linterna", Vector3.zero).Add<Guardado>(g => { g.padre = camara.transform; g.posicion_local = new Vector3(0.2f, -0.2f, 0.3f); g.rotacion_local = new Vector3(0, 0, 90); });
            // The portrait and the eye both target the camera, one with the static type and one
            // with the smooth type.
            At("Retrato", new Vector3(3, 1.6f, -4)).Add<Mirar_A>(m => { m.tipo = Mirar_A.Tipo.Estatico; m.objetivo = camara.transform; });
            At("OjoSuave", new Vector3(-3, 1.6f, -4)).Add<Mirar_A>(m => { m.tipo = Mirar_A.Tipo.Suave; m.objetivo = camara.transform; });
        }
    }
}
