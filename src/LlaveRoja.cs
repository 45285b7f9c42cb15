/// <summary>
/// Red key that stays ungrabbable until the linked CajaFuerte reports abierta.
/// </summary>
public class LlaveRoja : Objeto {

    public CajaFuerte caja_fuerte;

    public override void accion_general() {
        // This repeats the Update check, so a call made before the safe opens does nothing.
        if (caja_fuerte.abierta) {
            base.accion_general();
            ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveRoja, "E_Llave");
        }
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }

    void Update() {
        if (caja_fuerte.abierta) {
            asignar_accion(Accion.Agarrar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }
}
