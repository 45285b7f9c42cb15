/*
 * Lock with two cuts that both need a Pinza. Cortar1 comes from CajaDeFusibles, and Cortar2 comes
 * from this object's own action. Renderer slots 1 and 2 start red and each turns green when its
 * cut is done. Whichever cut completes the pair raises
 * PuertaFinal.puertaFinal.trabas_desbloqueadas and reports "electricidad".
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class TrabaElectricidad : Elemento {

    public GameObject cable_1, cable_2, cable_cortado_1, cable_cortado_2, caja;
    MeshRenderer rd;
    public Material caja_de_fusibles, rojo, verde;
    bool cortado_1, cortado_2, cortado;

    protected override void Awake() {
        base.Awake();
        rd = GetComponent<MeshRenderer>();
    } 

    protected override void Start() {
        base.Start();
        cable_1.SetActive(true);
        cable_2.SetActive(true);
        cable_cortado_1.SetActive(false);
        cable_cortado_2.SetActive(false);
        // Slot 0 keeps the housing material; slots 1 and 2 are the lights for the two cuts.
        rd.materials = new Material[] { caja_de_fusibles, rojo, rojo };
    }
    
    void Update() {
        // The cortado flag is set only by this object's own action, so a Cortar1 call from the
        // fuse box leaves this action offered.
        if (Cartera.cartera.contiene<Pinza>() && !cortado) {
            asignar_accion(Accion.Cortar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        if (!cortado) {
            Cortar2();
            cortado = true;
        }
    }

    public void Cortar1() {
        if (cortado_1) return;
        // Renderer.materials returns a copy, so changing a slot means assigning a whole new array.
        rd.materials = new Material[] { rd.materials[0], verde, rd.materials[2] };
        cortado_1 = true;
        // Each cut returns early when already done, so the counter is raised only once. Example:
        // if Cortar2 runs first, nothing is counted; a later Cortar1 sees both flags set and
        // counts once.
        if (cortado_1 && cortado_2) {
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
            OnUnlock();
        }
    }

    public void Cortar2() {
        if (cortado_2) return;
        // Only this cut swaps the cable models, and it swaps both cables at once.
        cable_1.SetActive(false);
        cable_cortado_1.SetActive(true);
        cable_2.SetActive(false);
        cable_cortado_2.SetActive(true);
        rd.materials = new Material[] { rd.materials[0], rd.materials[1], verde };
        cortado_2 = true;
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.cortar, transform.position, 0.3f);
        if (cortado_1 && cortado_2) {
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
            OnUnlock();
        }
    }
    public void OnUnlock()
    {
        AnalyticsManager.instance.OnProgressGameLocks("electricidad");
    }
}
