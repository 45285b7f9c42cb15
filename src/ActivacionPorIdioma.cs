using UnityEngine;

public class ActivacionPorIdioma : MonoBehaviour
{
    public enum Idioma {Ingles,Español }
    public Idioma idioma;

    GameObject objetivo;
    // Start is called before the first frame update
    void Start()
    {
        // Requires at least one child; the first child is the one toggled, so reordering children
        // changes which object follows the language.
        objetivo = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Enum order must match LanguageManager's numbering: Ingles is 0, Español is 1.
        if (LanguageManager.instance.idioma == (int)idioma)
        {
            if (!objetivo.activeSelf) objetivo.SetActive(true);
        }
        else
        {
            if (objetivo.activeSelf) objetivo.SetActive(false);
        }
    }
}
