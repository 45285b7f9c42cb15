/*
 * Sets up a run's items and locks from the chosen difficulty and keeps the in-game hour. At Start
 * every item and lock is deactivated; then, based on EstadoJuego's difficulty and its
 * bloqueosAdicionales flag, one random copy of each multi-copy item and a difficulty-dependent set
 * of single items and locks are turned on. The set of extra locks grows with difficulty, and
 * Extrema enables all of them whatever the flag says. The hour starts at 0 and changes only
 * through SumarHora.
 */
using UnityEngine;

public class EstadoEscena : MonoBehaviour
{
    public static EstadoEscena estadoEscena;

    [Header("Elementos")]
    public GameObject[] pinzas;
    public GameObject[] martillos;
    public GameObject[] tenazas;
    public GameObject[] codigos;
    public GameObject[] llavesOxidadas;
    public GameObject soplete;
    public GameObject llaveRoja;
    public GameObject llaveAzul;
    public GameObject cajaDeMadera;

    [Header("Trabas")] 
    public GameObject electricidad;
    public GameObject madera; 
    public GameObject candadoRojo;
    public GameObject candadoAzul;
    public GameObject soga;
    public GameObject tubo;

    private int hora;

    private void Awake()
    {
        estadoEscena = this;
    }

    // Get the time of the day
    public int ObtenerHora()
    {
        return hora;
    }
    
    /// <summary>
    /// Hours 0 to 5 return false; from hour 6 on, SinVidas is true.
    /// </summary>
    public bool SinVidas()
    {
        if (hora <= 5)
        {
            return false;
        }
        return true;
    }
    
    // Obtain the time in a string format 
    public string ObtenerHoraEnTexto()
    {
        // A single zero is always prefixed, e.g. hour 5 gives "05:00".
        return "0" + hora + ":00";
    }

    public void SumarHora()
    {
        hora++;
    }

    void Start ()
    {
        // Everything starts off, so each difficulty branch only has to enable what it uses.
        desactivar_objetos(pinzas);
        desactivar_objetos(martillos);
        desactivar_objetos(tenazas);
        desactivar_objetos(codigos);
        desactivar_objetos(llavesOxidadas);
        soplete.SetActive(false);
        llaveRoja.SetActive(false);
        llaveAzul.SetActive(false);
        cajaDeMadera.SetActive(false);
        electricidad.SetActive(false);
        madera.SetActive(false);
        candadoRojo.SetActive(false);
        candadoAzul.SetActive(false);
        soga.SetActive(false);
        tubo.SetActive(false);

        switch (EstadoJuego.estadoJuego.dificultad)
        {
            // On Facil, llavesOxidadas, llaveAzul, cajaDeMadera and candadoAzul appear only with
            // bloqueosAdicionales.
            case EstadoJuego.Dificultad.Facil:

                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);

                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    activar_objetos_aleatoriamente(llavesOxidadas);
                    llaveAzul.SetActive(true);
                    cajaDeMadera.SetActive(true);
                    candadoAzul.SetActive(true);
                }

                llaveRoja.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                break;
        
            // Normal always adds llavesOxidadas and the blue set; soga is its only extra lock.
            case EstadoJuego.Dificultad.Normal:

                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);

                // BLOQUEOS ADICIONALES
                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    soga.SetActive(true);
                }

                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
                break;

            // Dificil and Fantasma share this setup; soga is always on, and soplete and tubo are
            // the extra locks.
            case EstadoJuego.Dificultad.Dificil:
            case EstadoJuego.Dificultad.Fantasma:

                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);

                //BLOQUEOS ADICIONALES
                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    soplete.SetActive(true);
                    tubo.SetActive(true);
                }

                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
                soga.SetActive(true);
                break;
            
            // Extrema ignores bloqueosAdicionales and enables every lock.
            case EstadoJuego.Dificultad.Extrema:

                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);

                soplete.SetActive(true);
                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
                soga.SetActive(true);
                tubo.SetActive(true);
                break;
        }
    }

    void activar_objetos_aleatoriamente(GameObject[] objetos)
    {
        // The int form of Random.Range excludes the maximum, giving 0 to Length-1; an empty array
        // makes the next line throw.
        int objectSelected = Random.Range(0, objetos.Length);
        objetos[objectSelected].SetActive(true);
       
    }

    void desactivar_objetos(GameObject[] objetos)
    {
        for (int i = 0; i < objetos.Length; i++)
        {
            objetos[i].SetActive(false);
        }
    }  
}
