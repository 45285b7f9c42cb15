/*
 * Base for items that can be carried. Picking one up drops whatever is already held, stores this
 * item in Cartera.cartera and hides it. A drop shows it again at the camera and throws it with
 * physics. While arrojado is set, collisions play landing sounds and emit noise, and items that
 * rest in water are frozen.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

using I2.Loc;

public class Objeto : Elemento {
    public enum SonidoAlCaer { Solido, Vidrio }

    Rigidbody rb;
    bool arrojado;
    protected bool liviano;
    public SonidoAlCaer sonidoAlCaer;


    protected override void Awake() {
        base.Awake();
        rb = GetComponent<Rigidbody>();
        // Items start grabbable; subclasses that gate pickup override this later from Start or
        // Update.
        asignar_accion(Accion.Agarrar);
    }

    public override void accion_general() {
        if (Cartera.cartera.contiene_algo()) {                      //esto es para que en caso de que el jugador haga la accion primaria de agarrar un cuadro cuando tenga algo en la mano, el personaje suelte el objeto en mano antes de agarrar el cuadro
            Cartera.cartera.obtener_contenido().accion_secundaria(false);
        }
        agarrar_objeto();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        // Only the item actually held reacts, so this method does nothing when called on an item
        // lying in the world.
        if (Cartera.cartera.contiene_objeto() && Cartera.cartera.objeto_en_mano == this) {
            if (expulsarHaciaAdelante) {
                // A forward throw starts 0.1 below the camera at speed 5; a plain drop starts 0.3
                // below and falls at speed 1 along the camera's down direction.
                soltar_objeto(new Vector3(0, -0.1f, 0), Vista.vista.transform.forward, 5);
            } else {
                soltar_objeto(new Vector3(0, -0.3f, 0), -Vista.vista.transform.up, 1);
            }
        }
    }

    public void agarrar_objeto() {
        arrojado = false;
        Cartera.cartera.objeto_en_mano = this;
        // Deactivating the object also stops its Update, collisions and triggers until it is
        // dropped.
        gameObject.SetActive(false);
        MasterAudio.PlaySound("take_item");
    }

    public void soltar_objeto(Vector3 desfaseDeLaCamara, Vector3 direccion, float fuerza) {
        Cartera.cartera.objeto_en_mano = null;
        ObjetosEnMano.vaciar_manos();
        gameObject.SetActive(true);
        // The item is placed relative to the camera, not at where it was picked up.
        gameObject.transform.position = Vista.vista.transform.position + desfaseDeLaCamara;
        rb.isKinematic = false;
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        rb.useGravity = true;
        rb.velocity = direccion * fuerza;
        // These are integer arguments, so each axis gets a whole-number spin from -3 to 2.
        rb.angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));
        arrojado = true;
    }

    void OnCollisionEnter(Collision coll) {
        if (arrojado) {
            colision(coll);
        }
    }

    void colision(Collision coll) {
        string tag_objeto_colisionado = coll.gameObject.tag;

        // Water returns before arrojado is cleared, so later collisions can still play sounds.
        if (tag_objeto_colisionado.Equals("agua")) {
            // reprodudcir sonido espectro agua
            MasterAudio.PlaySound3DFollowTransformAndForget("item_fall_water", transform);
            return;
        } else
        if (tag_objeto_colisionado.Equals("wood") || tag_objeto_colisionado.Equals("Escalera")) {
            // liviano items make no noise and no sound here and keep arrojado set; any tag other
            // than agua, wood or Escalera is ignored.
            if (!liviano) {
                MrMeatBehaviour.instance.AddNoise(transform.position, 10, NoiseType.emmited);

                // reprodudcir sonido caida objeto solido

                arrojado = false;
                switch (sonidoAlCaer) {
                    case SonidoAlCaer.Solido:
                        MasterAudio.PlaySound3DFollowTransformAndForget("item_fall_solido", transform);
                        break;
                    case SonidoAlCaer.Vidrio:
                        MasterAudio.PlaySound3DFollowTransformAndForget("item_fall_vidrio", transform);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void dormir_rigidbody() {
        // The check is needed because the call runs 0.5 s late and the item may have been picked
        // up again by then.
        if (Cartera.cartera.objeto_en_mano == this)
            return;

        // Speculative detection is used because continuous dynamic detection is not supported on
        // kinematic bodies.
        rb.isKinematic = true;
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        rb.useGravity = false;
    }

    private void OnTriggerStay(Collider other) {

        if (other.gameObject.CompareTag("agua")) {
            if (!rb.isKinematic) {
                // The rb.isKinematic check stops new calls from being scheduled once the body has
                // been frozen.
                Invoke("dormir_rigidbody", 0.5f);
            }
            // Each call moves the height toward the water object's y by a fraction of the gap
            // equal to Time.deltaTime, so the item settles toward the water level.
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, other.transform.position.y, 1 * Time.deltaTime), transform.position.z);
        }

    }
}
