// EscenaJuego: the house. The player starts at the origin facing +z; the puzzle stations stand in a
// row at z = 1, one every 1.5 units along +x (see Puzzles.cs); the enemy's rooms lie behind the wall
// at z = 3, through a door; the test corners for moving lie along -x.
using System.Linq;
using DarkTonic.MasterAudio;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using static Example.B;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// One Sprite per name, kept in argument order.
        /// </summary>
        static Sprite[] Sprites(params string[] n) => n.Select(x => new Sprite(x)).ToArray();
        /// <summary>
        /// With no parent, pos is a world position. The box is centred on it and gets no body, so
        /// the object is a static collider, on Estatico unless another layer is given.
        /// </summary>
        static GameObject Solid(string name, Vector3 pos, Vector3 size, string layer = "Estatico", string tag = null, GameObject parent = null)
        {
            var g = At(name, pos, parent).Layer(layer, tag);
            g.Box(size);
            return g;
        }

        /// <summary>
        /// Everything the later builders take is made first: the player, camera and UI are passed
        /// into Puzzles, Enemigo and Extras. The path graph comes last, so its raycasts see every
        /// wall and shelf.
        /// </summary>
        public static void Juego()
        {
            var estado = Obj("EstadoEscena").Add<EstadoEscena>();
            var sonidos = Obj("Sonidos").Add<Sonidos>();
            // Every public AudioClip field gets a clip named after the field, and every AudioClip
            // array gets two clips ending in _1 and _2. A new field of either type is therefore
            // filled without any change here.
            foreach (var f in typeof(Sonidos).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(sonidos, new AudioClip(f.Name));
            foreach (var f in typeof(Sonidos).GetFields().Where(f => f.FieldType == typeof(AudioClip[]))) f.SetValue(sonidos, new[] { new AudioClip(f.Name + "_1"), new AudioClip(f.Name + "_2") });

            // Floors and walls.
            Solid("Suelo", new Vector3(20, -0.5f, 1), new Vector3(80, 1, 24), "PisoAgente", "wood");
            // Its top is at y 0.2, which is 0.2 above the main floor, across x -3.3 to -2.7.
            Solid("SueloCrujiente", new Vector3(-3, -0.3f, 0), new Vector3(0.6f, 1, 3), "PisoAgente", "creak").Add<PisoCrujiente>();
            Solid("SueloAgua", new Vector3(-8, -0.3f, 0), new Vector3(2, 1, 3), "PisoAgente", "agua");
            // A trigger tagged agua that spans y 0.15 to 0.55, over SueloAgua, whose top is at y
            // 0.2.
            At("Agua", new Vector3(-8, 0.35f, 0)).Tag("agua").Box(new Vector3(2, 0.4f, 3), null, true);
            Solid("SueloEscalera", new Vector3(-11, -0.3f, 0), new Vector3(1, 1, 3), "PisoAgente", "Escalera");
            // Its underside is at y 1.0, lower than the player's 1.65 controller height. It sits
            // on Techo, the layer given to PlayerMovement's techo mask.
            Solid("TechoBajo", new Vector3(-5, 1.25f, 0), new Vector3(2, 0.5f, 3), "Techo");
            // Spans y 1 to 2 and x -2.4 to -1.6 at z 0.8, in front of the bottle that Puzzles
            // places at (-2, 1.55, 1.2).
            Solid("ParedBaja", new Vector3(-2, 1.5f, 0.8f), new Vector3(0.8f, 1, 0.1f));
            // The left wall spans x -20 to -1 and the right wall x 0 to 60. That leaves a 1 unit
            // gap at x -1 to 0, which the door fills.
            Solid("ParedCuartoIzq", new Vector3(-10.5f, 1.5f, 3), new Vector3(19, 3, 0.2f));
            Solid("ParedCuartoDer", new Vector3(30, 1.5f, 3), new Vector3(60, 3, 0.2f));
            Solid("ParedFondo", new Vector3(20, 1.5f, 12), new Vector3(80, 3, 0.2f));
            var puerta = At("PuertaCuarto", new Vector3(-1, 0, 3)).Layer("ElementoConColision");
            // The pivot stands at x -1 and the box is centred half a unit to its right, so the
            // collider covers the gap and the pivot sits on the door's edge.
            puerta.Box(new Vector3(1, 2, 0.1f), new Vector3(0.5f, 1, 0));
            puerta.Add<ContainerBehaviour>(c =>
            {
                c.nameKey = "door"; c.type = ContainerBehaviour.containerType.DOOR; c.interactableByEnemie = true;
                c.startingState = c.state = ContainerBehaviour.containerState.CLOSED;
                c.rotationOpened = new Vector3(0, -90, 0); c.soundClip = "door_open";
                c.openCurve = c.closeCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            });

            // The player, its ragdoll and the camera rig.
            var jugador = At("Jugador", new Vector3(0, 0.825f, 0)).Layer("Jugador", "Jugador");
            var cc = jugador.Add<CharacterController>(c => { c.height = 1.65f; c.radius = 0.3f; c.stepOffset = 0.4f; });
            // Ojos is 0.75 above the player's centre, at world y 1.575, the same height as the
            // camera rig below. Pies is at world y 0.225.
            var ojos = At("Ojos", new Vector3(0, 0.75f, 0), jugador);
            var pies = At("Pies", new Vector3(0, -0.6f, 0), jugador);
            var movimiento = jugador.Add<PlayerMovement>(m =>
            {
                m.charController = cc; m.eyesTrans = ojos.transform; m.feetPosition = pies.transform;
                m.techo = LayerMask.GetMask("Techo"); m.standupIcons = Sprites("de_pie", "agachado");
            });
            // The ragdoll stands apart at the origin, not under the player. Each part gets a
            // kinematic body, a box and a PlayerRagDollPart.
            var muneco = At("RagdollJugador", Vector3.zero);
            GameObject Parte(string n, Vector3 p, Vector3 s) { var g = At(n, p, muneco); g.Body(); g.Box(s); g.Add<PlayerRagDollPart>(); return g; }
            var torso = Parte("RagdollTorso", Vector3.zero, new Vector3(0.4f, 0.6f, 0.25f));
            var cabeza = Parte("RagdollCabeza", new Vector3(0, 0.45f, 0), new Vector3(0.25f, 0.25f, 0.25f));
            var piernas = Parte("RagdollPiernas", new Vector3(0, -0.75f, 0), new Vector3(0.35f, 0.8f, 0.25f));
            var ragdoll = jugador.Add<PlayerRagDoll>(r =>
            {
                r.ragdoll = muneco; r.eyes = At("RagdollOjos", Vector3.zero, cabeza).transform; r.legs = new[] { piernas };
                // Only the joint built from cabeza is flagged as the head.
                r.ragdollJoints = new[] { torso, cabeza, piernas }.Select(g => new RagDollItem { rb = g.GetComponent<Rigidbody>(), head = g == cabeza }).ToList();
            });
            // The rig is a root object, not a child of the player; SimpleCamController is given
            // the player and eye transforms instead.
            var rig = At("CamaraJugador", new Vector3(0, 1.575f, 0));
            var animCam = Obj("AnimadorCamara", rig);
            var animador = animCam.Add<Animator>(a => { a.AddClip("Examinar", 5); a.AddClip("Pasar", 1.5f); a.enabled = false; });
            var camara = Obj("Camara", animCam).Tag("MainCamera");
            camara.Add<Camera>(); camara.Add<AudioListener>();
            camara.Add<Vista>(v => v.distancia_minima = 2);
            rig.Add<SimpleCamController>(s => { s.player = jugador.transform; s.eyesPosition = ojos.transform; s.camTransform = rig.transform; s.camaraAnimator = animador; });
            var enMano = Obj("ObjetosEnMano", camara);
            // Sixteen hand objects in a fixed order. GetChild(0) below relies on Mano_Bambu being
            // first, so reordering this list would put the Bambu component on another hand.
            foreach (var n in new[] { "Bambu", "Martillo", "Pinza", "Codigo", "LlaveOxidada", "LlaveRoja", "LlaveAzul", "Tenaza", "Caja", "Escopeta", "Agarrar", "Soplete", "Mujer", "Botella1", "Botella2", "Botella3" })
                Obj("Mano_" + n, enMano).Add<Animator>();
            enMano.Add<ObjetosEnMano>();
            var manoBambu = enMano.transform.GetChild(0).gameObject.Add<Bambu>(b => b.nameKey = "blowgun");
            Obj("Cartera").Add<Cartera>();
            jugador.Add<Jugador>(j =>
            {
                j.respawnTransform = At("PuntoRespawn", new Vector3(-14, 0.825f, 0)).transform;
                j.deadTransform = At("PuntoMuerte", new Vector3(-15, 0.825f, 0)).transform;
                j.cam = camara.GetComponent<Camera>(); j.camara_animator = animador; j.ragdoll = ragdoll; j.feetPosition = pies.transform;
            });

            // The UI.
            var ui = Obj("UICanvas"); ui.Add<Canvas>();
            var mov = Obj("ControlesMovimiento", ui);
            var joystick = Obj("Joystick", Obj("JoystickBase", mov)).Add<Joystick>();
            // PlayerMovement was built before the UI, so its joystick is set here, once the
            // joystick exists.
            movimiento.joystick = joystick;
            // Each control is an Image, so Host.Tap accepts it for as long as that Image stays
            // enabled.
            Image("ZonaArrastre", mov).Add<DraggingZone>();
            Image("Agacharse", mov).Add<UI_Agacharse>();
            Image("Soltar", mov).Add<Soltar>();
            Image("DejarCaer", mov).Add<DejarCaer>();
            Image("Disparar", mov).Add<Disparar>();
            Image("Arrojar", mov).Add<BotonArrojar>();
            Image("Configuracion", mov).Add<UI_Configuracion>();
            var accion = Image("Accion", mov);
            accion.Add<Controlador>(c =>
            {
                c.imagenPrincipal = accion.GetComponent<Image>(); c.imagenInferior = Image("IconoInferior", mov).GetComponent<Image>();
                c.imagenSuperiorIzquierda = Image("IconoAgacharse", mov).GetComponent<Image>();
                c.iconos = Sprites("agarrar", "romper", "cortar", "disparar", "sin_accion");
                c.puntero = Obj("Puntero", mov); c.texto_seleccion = Text("TextoSeleccion", c.puntero);
            });
            var config = Obj("CartelConfiguracion", ui, null, false);
            // These lambdas read GameSceneController.instance when tapped, not now. That matters
            // because the controller is only added further down.
            Button("Resumir", config, () => GameSceneController.instance.OnPause(false)).Add<BotonResumir>();
            Button("Menu", config, () => GameSceneController.instance.OnBackToMenu()).Add<BotonMenu>();
            var hora = Obj("Hora", ui, null, false); hora.Add<TMPro.TextMeshProUGUI>(); hora.Add<UI_Hora>();
            var parpado = Obj("Parpado", ui, null, false); parpado.Add<Animator>(a => a.AddClip("Parpado2", 5.3333f));
            ui.Add<UI_Canvas>(u =>
            {
                u.ui_movimiento = mov; u.ui_escondido = Obj("ControlesEscondido", ui, null, false);
                u.cartel_configuracion = config; u.hora = hora; u.parpado = parpado;
                // The hiding button's Image is turned off, so Host.Tap refuses it until something
                // enables the Image.
                u.esconderse = Button("Esconderse", ui, () => Controlador.controlador.Esconderse());
                u.esconderse.GetComponent<Image>().enabled = false;
                u.desvanecer = Image("Desvanecer", ui, false); u.pantalla_negra = Image("PantallaNegra", ui, false);
                u.punto = Image("Punto", ui); u.sangre = Image("Sangre", ui, false); u.sangreEstatica = Image("SangreEstatica", ui, false);
            });
            var controlador = Obj("GameSceneController");
            // Sensibilidad goes on the same object as the controller.
            controlador.Add<GameSceneController>(g => { g.pauseWindow = config; g.gameoverWindow = Image("VentanaGameOver", ui, false); g.sensibility = controlador.Add<Sensibilidad>(); });
            Obj("Parpadeo").Add<Parpadeo>();
            Obj("AvisoDespertar").Add<AvisoPsicopataDespierte>(a => a.texto = Text("TextoDespertar", ui, "", false));
            Obj("AvisoGhostMode").Add<AvisoGhostModeAd>(a => a.texto = Text("TextoGhostMode", ui, "Ghost mode: an ad follows", false));

            // The hiding spot, behind the start.
            var armario = At("Armario", new Vector3(0, 0, -2.5f));
            var trigger = At("ArmarioTrigger", new Vector3(0, 0.8f, 0), armario);
            trigger.Box(new Vector3(1.2f, 1.6f, 1), null, true); trigger.Add<FastHiddingTrigger>();
            armario.Add<FastHidding>(f => { f.hidePosition = At("PosEscondido", new Vector3(0, 0.825f, -1), armario).transform; f.leavePosition = At("PosSalida", new Vector3(0, 0.825f, 0.5f), armario).transform; });

            // These take the state, the hand's Bambu, the camera animator object, the camera, the
            // player and the UI made above.
            Puzzles(estado, manoBambu, animCam, camara);
            Enemigo(jugador);
            Extras(camara, ui);

            // The enemy's graph over the floor, after every wall stands: x at half units, z at whole ones.
            At("AStar", Vector3.zero).Add<AstarPath>().AddGrid(new Vector3(-19.5f, 0, -10), 78, 22, 1,
                p => !Physics.Raycast(p + Vector3.up * 5, Vector3.down, 4.6f, LayerMask.GetMask("Estatico", "Techo")));
        }

        static void Enemigo(GameObject jugador)
        {
            Obj("PositionsController").Add<PositionsController>();
            // Every point stands at y 0 and is named after its place and coordinates.
            void Punto(PositionPlace place, float x, float z, bool centro = false, bool inicio = false, bool siguiendo = false)
                => At("Punto_" + place + "_" + x + "_" + z, new Vector3(x, 0, z)).Add<PositionBehaviour>(p => { p.place = place; p.isCenter = centro; p.canStartMrMeat = inicio; p.onlyIfFollowingPlayer = siguiendo; });
            // The two Downstairs points that can start the enemy, at (0, 6) and (-4, 9), lie
            // behind the wall at z 3.
            Punto(PositionPlace.Downstairs, 0, 6, true, true); Punto(PositionPlace.Downstairs, 4, 9); Punto(PositionPlace.Downstairs, -4, 9, false, true);
            Punto(PositionPlace.Oficina, 10, 8, true); Punto(PositionPlace.Oficina, 14, 8);
            Punto(PositionPlace.SalonMediano, -7, -2, true); Punto(PositionPlace.SalonMediano, -10, -2);
            // The only point with onlyIfFollowingPlayer set.
            Punto(PositionPlace.habitacionMama, 6, -1.5f, true, false, true);

            var meat = At("MrMeat", new Vector3(0, 0, 8)).Layer("Enemigo");
            // The centre at 0.95 is half the 1.9 height, so this capsule's bottom is at the pivot.
            // The player is different: its pivot is its centre.
            meat.Add<CharacterController>(c => { c.height = 1.9f; c.radius = 0.3f; c.stepOffset = 0.4f; c.center = new Vector3(0, 0.95f, 0); });
            var anim = meat.Add<Animation>(a =>
            {
                a.AddClip("idle1", 3, WrapMode.Loop); a.AddClip("idle2", 2.5f); a.AddClip("idle3", 4);
                // Step events fall at half of each walk cycle, 0.5 of 1 and 0.35 of 0.7. The
                // attack and open events both fall at 0.6 of 1.2.
                a.AddClip("walk", 1, WrapMode.Loop, Ev(0.5f, "OnStep")); a.AddClip("walk_fast", 0.7f, WrapMode.Loop, Ev(0.35f, "OnStep"));
                a.AddClip("attack", 1.2f, WrapMode.Once, Ev(0.6f, "OnHitPlayer")); a.AddClip("scare", 1.5f); a.AddClip("open", 1.2f, WrapMode.Once, Ev(0.6f, "OnOpenDoorEvent"));
            });
            GameObject Hueso(string n, Vector3 p, Vector3 s)
            {
                var g = At(n, p, meat).Layer("Hueso", "Hueso");
                g.Body(); g.Box(s);
                // global:: is needed because inside this method the simple name Hueso means the
                // local function. As a type argument, as in Add<Hueso> above, the name still finds
                // the type.
                g.Add<Hueso>(h => { h.nameKey = "bone"; h.tipo = global::Hueso.Tipo.Agarrable; });
                g.Add<DispararRigidbody>();
                return g;
            }
            var huesos = new[] { Hueso("Hueso_Cadera", new Vector3(0, 1, 0), new Vector3(0.4f, 0.3f, 0.3f)), Hueso("Hueso_Torso", new Vector3(0, 1.35f, 0), new Vector3(0.45f, 0.4f, 0.3f)),
                Hueso("Hueso_Cabeza", new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f)), Hueso("Hueso_Pierna", new Vector3(0, 0.45f, 0), new Vector3(0.3f, 0.85f, 0.2f)) };
            meat.Add<MrMeatBehaviour>(m =>
            {
                m.anim = anim; m.eyesTrans = At("OjosMrMeat", new Vector3(0, 1.7f, 0.1f), meat).transform;
                m.eyesSkinned = Obj("MallaOjos", meat).Add<SkinnedMeshRenderer>();
                m.ragdollJoints = huesos.Select(h => new RagDollItem { rb = h.GetComponent<Rigidbody>() }).ToList();
                m.layersToCheckifSeePlayer = LayerMask.GetMask("Jugador", "Estatico", "ElementoConColision");
                m.layersToCheckDoors = LayerMask.GetMask("PisoAgente", "ElementoConColision");
                m.characterSpeed = 2.5f; m.sleepTime = 45; m.endReachedDistance = 0.3f;
            });
        }
    }
}
