/*
 * A held bottle item: its main action, after the base action, shows one of three in-hand bottle
 * models according to tipo, passing along a key built from the type number.
 */
using UnityEngine;

public class Botella : Objeto
{
    public enum Tipo
    {
        Tipo_1,
        Tipo_2,
        Tipo_3
    }

    public Tipo tipo;

    public override void accion_general()
    {
        base.accion_general();

        // The number is the enum position plus one, so Tipo_2 (value 1) yields "E_Botella_2".
        string key = "E_Botella_" + ((int)tipo + 1).ToString();

        switch (tipo)
        {
            default:
                break;
            case Tipo.Tipo_1:
                ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_1, key); 
                break;
            case Tipo.Tipo_2:
                ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_2, key);
                break;
            case Tipo.Tipo_3:
                ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_3, key);
                break;
        }
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
