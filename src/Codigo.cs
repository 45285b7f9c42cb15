/// <summary>
/// Grabbable code note marked liviano, so when it lands on wood or Escalera it makes no noise and
/// no landing sound.
/// </summary>
public class Codigo : Objeto {

    protected override void Start() {
        base.Start();
        liviano = true;
    }

    public override void accion_general() {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.codigo, "E_Codigo");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
