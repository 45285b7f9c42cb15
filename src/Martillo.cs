/// <summary>
/// Hammer that is picked up and then shown in hand under "E_Martillo".
/// </summary>
public class Martillo : Objeto {

    public override void accion_general() {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.martillo, "E_Martillo");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
