using UnityEngine;

/// <summary>
/// A nail of the wooden bar, pulled with the Tenaza. Pulling the last one drops the bar.
/// </summary>
public class Clavo : Elemento
{
    TrabaMadera traba;
    int clavos;

    protected override void Awake()
    {
        base.Awake();
        traba = GetComponentInParent<TrabaMadera>();
        clavos = traba.GetComponentsInChildren<Clavo>(true).Length;
    }

    void Update()
    {
        if (Cartera.cartera.contiene<Tenaza>())
        {
            asignar_accion(Accion.Agarrar);
        }
        else
        {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general()
    {
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.quitando_clavo, transform.position, 0.5f);
        gameObject.SetActive(false);
        traba.clavosSacados++;
        if (traba.clavosSacados == clavos)
        {
            traba.Caer();
        }
    }
}
