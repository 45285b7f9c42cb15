/// <summary>
/// Pincers that are picked up and then shown in hand under "E_Tenaza".
/// </summary>
public class Tenaza : Objeto {
    
    public override void accion_general() {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.tenaza, "E_Tenaza");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
