using UnityEngine;

using I2.Loc;

/// <summary>
/// Base for anything the player can interact with. accion drives what the interaction prompt
/// offers.
/// </summary>
public class Elemento : MonoBehaviour {

    public enum Accion { Agarrar, Romper, Cortar, Disparar, SinAccion }

    [HideInInspector]
    public Accion accion;
    [Header("Interactuable por el enemigo?")]
    public bool interactableByEnemie;
    Informacion informacion;
    int layer_anterior;
    bool layer_cambiada;
    public string nameKey;
    public string traduccion;



    protected virtual void Awake() {
        informacion = GetComponent<Informacion>();
        traduccion = LocalizationManager.GetTranslation(nameKey);
    }

    protected virtual void Start() {
        Initialize();
    }



    public virtual void Initialize() {

    }

    public virtual void accion_general() {

    }

    public virtual void accion_secundaria(bool expulsarHaciaAdelante) {

    }

    public virtual void accion_comun_con_enemigo(bool byPlayer) {

    }
    
    /// <summary>
    /// On SinAccion the current layer is saved once and the object moves to RealTimeLight. A later
    /// action restores that layer and clears the cambiada flag, so the next SinAccion saves it again.
    /// </summary>
    public void asignar_accion(Accion accion, bool cambiar_layer = true) {
        if (accion == Accion.SinAccion) {
            if (!layer_cambiada) {
                layer_anterior = gameObject.layer;
                if (cambiar_layer) gameObject.layer = LayerMask.NameToLayer("RealTimeLight");
                layer_cambiada = true;
            }
        } else {
            if (layer_cambiada) gameObject.layer = layer_anterior;
            layer_cambiada = false;
        }
        this.accion = accion;
    }
}
