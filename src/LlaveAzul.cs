/// <summary>
/// Blue key that is picked up and then shown in hand under "E_Llave".
/// </summary>
public class LlaveAzul : Objeto {

    public override void accion_general() {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveAzul, "E_Llave");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
