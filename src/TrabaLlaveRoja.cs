/*
 * The red-key lock on the final door. It offers Agarrar only while the Cartera holds a LlaveRoja
 * and the lock is still closed. Its action plays Abrir on the parent Animator, logs progress,
 * plays a padlock sound, and adds one to PuertaFinal's unlocked count.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class TrabaLlaveRoja : Elemento
{
    private Animator animator;
    private bool abierto;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponentInParent<Animator>();
    }

    private void Update()
    {
        if (Cartera.cartera.contiene<LlaveRoja>() && !abierto)
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        // The abierto flag ensures the door count rises only once per lock.
        if (!abierto)
        {
            animator.Play("Abrir");
            abierto = true;
            AnalyticsManager.instance.OnProgressGameLocks("llave_roja");
            MasterAudio.PlaySound3DFollowTransformAndForget("padlock", transform);
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
        }
    }
}
