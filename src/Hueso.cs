/*
 * A bone element the player can hold, which can also be switched between kinematic and
 * physics-driven states. Grabbing first triggers the satchel content's secondary action, then
 * records this bone as Cartera's hueso_en_mano and shows the grab hand. The secondary action
 * releases the bone only when this bone is the one held.
 */
using UnityEngine;

public class Hueso : Elemento {

    public enum Tipo { Agarrable, No_Agarrable}
    public Tipo tipo;

    Rigidbody rb;
    Collider cl;
    Vector3 rotacion;
	
    protected override void Awake()
	{
        base.Awake();
        rb = GetComponent<Rigidbody>();
        cl = GetComponent<Collider>();
    }
	
    protected override void Start()
    {
        base.Start();
        // Stored in Start so that ragdoll(false) can return the bone to this starting local
        // rotation.
        rotacion = transform.localEulerAngles;
    }

    void Update()
    {
    }

    public void ragdoll(bool estado)
    {
        // A true estado turns physics on (non-kinematic, gravity, ContinuousDynamic). A false
        // estado returns the bone to kinematic with speculative detection and restores its saved
        // rotation.
        rb.isKinematic = !estado;

        if(rb.isKinematic)
            rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
            
        else
            rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

        rb.useGravity = estado;

        if(!estado)
            transform.localEulerAngles = rotacion;
    }

    public override void accion_general()
    {
        if(Cartera.cartera.contiene_algo())
            Cartera.cartera.obtener_contenido().accion_secundaria(false);
        
        agarrarse();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        if(Cartera.cartera.hueso_en_mano != null && Cartera.cartera.hueso_en_mano == this)
            soltarse();
    }

    void agarrarse()
    {
        Cartera.cartera.hueso_en_mano = this;
        ObjetosEnMano.activar_elemento(ObjetosEnMano.agarrar, "E_Agarrar");
    }

    void soltarse()
    {
        Cartera.cartera.hueso_en_mano = null;
        ObjetosEnMano.vaciar_manos();
    }

    public void aplicar_fuerza(Vector3 direccion)
    {

        // Sets the velocity directly rather than adding force, scaled by 1.7. A unit direction
        // gives a speed of 1.7.
        rb.velocity = direccion * 1.7f; 
    }
}
