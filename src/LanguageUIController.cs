/*
 * Makes a group of checkboxes act as a single-choice language selector. On start it waits for the
 * localization manager to report a language, then picks the saved language or adopts the current
 * one. OnSwitchLanguage deselects the other boxes, selects one and passes its index in the I2
 * language list to LanguageManager.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using I2.Loc;

[System.Serializable]
public class LanguageItem
{
    public CustomCheckBoxBehaviour item;
    public string language;
}

public class LanguageUIController : MonoBehaviour
{
    public static LanguageUIController instance;

    public List<LanguageItem> languages;

    public LanguageItem selectedLanguage;
    public GameObject window;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (!string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
        {
            OnInitialize();
            return;
        }
        // Retries once after one second, invoked by method name, when no current language is set
        // yet.
        Invoke("OnInitialize", 1f);
    }

    public void OnInitialize()
    {
        if (!string.IsNullOrEmpty(VariablesGlobales.language))
        {
            selectedLanguage = GetLanguage(VariablesGlobales.language);
            OnSwitchLanguage(selectedLanguage.item, true);
        }
        else
        {
            VariablesGlobales.language = LocalizationManager.CurrentLanguage;
            selectedLanguage = GetLanguage(VariablesGlobales.language);
            OnSwitchLanguage(selectedLanguage.item, true);
        }
    }

    

    /// <summary>
    /// Returns null when no entry matches.
    /// </summary>
    public LanguageItem GetLanguage(string language)
    {
        return languages.Find(l => l.language == language);
    }

    public LanguageItem GetLanguage(CustomCheckBoxBehaviour language)
    {
        return languages.Find(l => l.item == language);
    }

    public void OnSwitchLanguage(CustomCheckBoxBehaviour target, bool state)
    {
        foreach (LanguageItem g in languages)
        {
            // With state false every box is deselected, including target.
            if (g.item != target || state == false)
            {
                g.item.OnDeselect();
            }
        }

        selectedLanguage = null;

        if (state)
        {
            selectedLanguage = GetLanguage(target);
        }

        // Unchecking a box, or passing a target that is not in the list, falls back to the saved
        // language's box.
        if (selectedLanguage == null)
        {
            selectedLanguage = GetLanguage(VariablesGlobales.language);
        }

        selectedLanguage.item.OnSelect();
        // IndexOf gives -1 if the name is not among the localization manager's languages.
        LanguageManager.instance.EstablecerIdioma(LocalizationManager.GetAllLanguages().IndexOf(selectedLanguage.language));
    }


}
