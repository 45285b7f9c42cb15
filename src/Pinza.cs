/// <summary>
/// Pliers that are picked up and then shown in hand under "E_Pinza".
/// </summary>
public class Pinza : Objeto {

    public override void accion_general() {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.pinza, "E_Pinza");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
