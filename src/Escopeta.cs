/*
 * Shotgun that can be taken once its cuadro is broken and that fires an instant raycast instead of
 * a projectile. Cartucho loads it through asignar_cartucho; disparar needs cargada, acts on
 * whatever the view's forward ray hits, and then unloads the gun, so each shell gives one shot.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Escopeta : Arma
{
    public Cuadro cuadro;
    private Jugador jugador;

    public LayerMask layersToCheckBones;

    protected override void Awake()
    {
        base.Awake();

        jugador = FindObjectOfType<Jugador>();
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar);
    }

    public override void accion_general()
    {
        if (cuadro.ya_esta_roto)
        {
            base.accion_general();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "E_Escopeta");
            Cartera.cartera.arma_en_mano = this;
        }

    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
        Cartera.cartera.arma_en_mano = null;
    }

    public override void disparar()
    {
        if (!cargada) return;
        RaycastHit hit;
        // The ray starts at the Vista position, reaches up to 100 units and tests only
        // layersToCheckBones; the return value is ignored and hit.collider is tested instead.
        Physics.Raycast(Vista.vista.transform.position, Vista.vista.transform.forward, out hit, 100, layersToCheckBones);

        // Hits have no effect once the player is dead, but the sound and the unloading below still
        // happen.
        if (hit.collider && !jugador.muerto)
        {
            // The result depends on the tag, and a hit on any other tag does nothing.
            if (hit.transform.gameObject.tag.Equals("Hueso"))
                MrMeatBehaviour.instance.OnShoot(hit.transform);
            else if (hit.transform.gameObject.tag.Equals("Gancho"))
            {
                hit.transform.GetComponent<Gancho>().destruir();
            }
            else if(hit.transform.gameObject.tag.Equals("CamaraDeVigilancia"))
            {
                hit.transform.GetComponent<CamaraDeVigilancia>().romper();
            }
            
        }

        MasterAudio.PlaySound("shotgun_shoot");

        ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "D_Escopeta");
        cargada = false;
    }

    public void asignar_cartucho()
    {
        cargada = true;
    }

}
