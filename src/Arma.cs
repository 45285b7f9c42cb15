/*
 * Base weapon: cargada marks it loaded, and disparar does nothing unless a subclass overrides it.
 */
using UnityEngine;


public class Arma : Objeto
{
    [HideInInspector]
    public bool cargada;

    public virtual void disparar()
    {

    }
}
