/*
 * Holds the chosen difficulty and the extra match options in a single instance that survives scene
 * loads. The menu fills it through EstablecerOpciones, which also starts ghost-mode ads when the
 * difficulty is Fantasma and reports the game start to analytics.
 */
using UnityEngine;
using CjLib;

public class EstadoJuego : MonoBehaviour {
	[HideInInspector]
	public Dificultad dificultad = Dificultad.Dificil;


    /** Opciones extra, aparte de las que se establecen automáticamente por el tipo de dificultad. **/
	public bool bloqueosAdicionales;
	public bool pisosCrujen;
	public bool modoFantasma;


    

    void Awake()
    {

        // The first instance claims the static slot and persists across loads. Any later copy,
        // such as one created when its scene is loaded again, destroys its own GameObject.
        if (estadoJuego == null)
        {
            estadoJuego = this;
            DontDestroyOnLoad(gameObject);
            
        }
        else if(estadoJuego != this)
        {
            Destroy(gameObject);
        }
    }

    public void EstablecerOpciones(int dif, bool bloqueosAdicionales, bool pisosCrujen, bool modoFantasma)
    {
        // The cast accepts any int. The menu passes the dropdown index, whose order matches these
        // enum values: index 0 is Fantasma and 4 is Extrema.
        dificultad = (Dificultad)dif;
        this.bloqueosAdicionales = bloqueosAdicionales;
        this.pisosCrujen = pisosCrujen;
        this.modoFantasma = modoFantasma;

        if(dificultad == Dificultad.Fantasma)
        {
            AdsManager.instance.OnStartGhostMode();
        }

        AnalyticsManager.instance.OnStartGame();
    }
    public static EstadoJuego estadoJuego;

    public enum Dificultad
    {
        Extrema = 4,
        Dificil = 3,
        Normal = 2,
        Facil = 1,
        Fantasma = 0
    }
}
