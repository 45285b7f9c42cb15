/*
 * Keeps the chosen language across scenes and pushes it to UI texts. Only the first instance
 * survives scene loads, and later copies destroy themselves. Start reads the saved index from
 * PlayerPrefs and applies it: this sets I2's current language and VariablesGlobales.language,
 * saves the index and reinitializes every UI_Traducir found. ElementoTraducido entries hold
 * Spanish and English strings per key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager instance;

    [HideInInspector]
    public int idioma;
    UI_Traducir[] textos;

    public List<ElementoTraducido> elementos;

    private void Awake()
    {
        // A copy created in a later scene destroys itself, so the first instance's elementos and
        // idioma stay in use.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    void Start()
    {
        idioma = PlayerPrefs.GetInt("language", 0); // 0 = inglés, 1 = español
        EstablecerIdioma(idioma);
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only refreshes the cached list on scene load; those texts are not reinitialized here.
        textos = FindObjectsOfType<UI_Traducir>();
    }

    public void EstablecerIdioma(int language)
    {
        textos = FindObjectsOfType<UI_Traducir>();
        idioma = language;
        // The index selects from I2's language list, so its order must match 0 and 1 here; an
        // index past the end throws.
        VariablesGlobales.language = LocalizationManager.CurrentLanguage = LocalizationManager.GetAllLanguages()[idioma];
        PlayerPrefs.SetInt("language", idioma);
        InicializarTextos();
    }

    void InicializarTextos()
    {
        foreach (UI_Traducir t in textos)
        {
            t.InicializarTexto();
        }
    }
    public ElementoTraducido ObtenerTraduccion(string key)
    {
        // Returns the first entry with this key, or null when none matches.
        ElementoTraducido elemento = elementos.Find(e => e.key == key);
        if (elemento != null)
        {
            return elemento;
        }
        else
        {
            return null;
        }
    }
}

[System.Serializable]
public class ElementoTraducido
{
    public string key;
    public string español;
    public string ingles;

    public string traduccion
    {
        get
        {
            // Any index other than 0 gives the Spanish text.
            if (LanguageManager.instance.idioma == 0)
                return ingles;
            else
                return español; 
        }
    }
}
