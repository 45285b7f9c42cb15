/*
 * Runs the main menu. It starts the menu playlist, routes button keys to panel open and close
 * actions and to external links, and manages the difficulty folder. The difficulty dropdown's
 * index drives the difficulty value, the creaking-floor and ghost flags, and the lock count shown
 * in the localized texts. Jugar hands these to the persistent EstadoJuego before loading the yard
 * scene. The last chosen index is kept in PlayerPrefs under "lastgamemode", so the folder reopens
 * on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using CjLib;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class EstadoMenu : MonoBehaviour {

	public Toggle bloqueosAdicionalesCheck;
	public UI_Cuadro difficulty_texts;
	public GameObject cargando;
	public GameObject carpeta;
	public GameObject opciones;
	public GameObject idiomas;
	public GameObject creditos;
	public GameObject codigoCartel;
	public GameObject restorePurchasesButton;

	public const string privacy_policy_url = "https://www.studio.example/privacy";
	public const string evilnun_playstore = "https://play.google.com/store/apps/details?id=com.sybevel.evilnun";
	public const string evilnun_appstore = "https://itunes.apple.com/es/app/id1410194646";
	public const string twitter_url = "twitter://user?user_id=0000000000000000000";
	public const string facebook_url = "fb://page/000000000000000";
	public const string instagram_url = "instagram://user?username=example_game";

	public TMP_Dropdown difficultySelection;

	public List<TextMeshProUGUI> locks_texts;

	/// <summary>
	/// Creaking floors are on only for dropdown indices 3 and 4 (hard and extreme); every other
	/// index returns false.
	/// </summary>
	private bool PisosCrujen()
	{

		switch (difficultySelection.value)
		{
			case 3:
				return true;
			case 4:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Ghost mode is tied to dropdown index 0, the same value EstadoJuego treats as
	/// Dificultad.Fantasma.
	/// </summary>
	private bool ModoFantasma()
	{
		if (Dificultad() == 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Hides the restore-purchases button, fades the first playlist controller's menu playlist to
	/// 0.6 volume over one second, and sets quality level 2. Exterior later switches to
	/// VariablesGlobales.qualityMode.
	/// </summary>
	void Start()
	{
		restorePurchasesButton.SetActive(false);
		
		PlaylistController.Instances[0].StartPlaylist("Menu");
		PlaylistController.Instances[0].FadeToVolume(0.6f, 1f);

		QualitySettings.SetQualityLevel(2);
    }

    /// <summary>
    /// The five option slots are expected in the order ghost, easy, normal, hard, extreme, matching
    /// the index checks in PisosCrujen and CalcularBloqueos. A dropdown with fewer than five
    /// options makes these indexers throw.
    /// </summary>
    public void UpdateDropdownLanguage()
    {
		difficultySelection.options[0].text = I2.Loc.LocalizationManager.GetTranslation("ghost");
		difficultySelection.options[1].text = I2.Loc.LocalizationManager.GetTranslation("easy");
		difficultySelection.options[2].text = I2.Loc.LocalizationManager.GetTranslation("normal");
		difficultySelection.options[3].text = I2.Loc.LocalizationManager.GetTranslation("hard");
		difficultySelection.options[4].text = I2.Loc.LocalizationManager.GetTranslation("extreme");
	}

    /// <summary>
    /// Keys are lowercased before matching, so "Jugar" and "JUGAR" both start the game. A key that
    /// matches no case does nothing.
    /// </summary>
    public void OnClickedMenuButton(string key)
    {
        switch (key.ToLower())
        {   
			case "jugar":
				Jugar();
				break;

			case "opciones":
				Opciones();
				break;

			case "cerraropciones":
				CerrarOpciones();
				break;

			case "idiomas":
				Idiomas();
				break;

			case "cerraridiomas":
				CerrarIdiomas();
				break;

			case "abrircarpeta":
				AbrirCarpeta();
				break;

			case "cerrarcarpeta":
				CerrarCarpeta();
				break;

			case "creditos":
				Creditos();
				break;

			case "cerrarcreditos":
				CerrarCreditos();
				break;

			case "salir":
				SalirDelJuego();
				break;

			case "cerrar_iap":
				IAPManager.instance.OnCloseWindow();
				break;

			case "privacidad":
				OnClickPrivacyPolicy();
				break;

			case "restaurar":
				OnClickRestorePurchases();
				break;

			case "twitter":
				OnClickTwitter();
				break;

			case "facebook":
				OnClickFacebook();
				break;

			case "instagram":
				OnClickInstagram();
				break;

			case "evilnun":
				OnClickEvilNun();
				break;

			case "default":
				Debug.Log("No se ha encontrado el caso...");
				break;


		}
    }

	public void Jugar()
	{
		// Options are read from the UI at this moment, so the checkbox and dropdown must already
		// hold their final values. The loading panel is switched on before the synchronous scene
		// load.
		EstadoJuego.estadoJuego.EstablecerOpciones(Dificultad(), bloqueosAdicionalesCheck.isOn, PisosCrujen(), ModoFantasma());
		cargando.SetActive(true);
		MasterAudio.FadePlaylistToVolume("PlaylistController", 0.0f, 1.0f);
		PlaylistController.Instances[0].StopPlaylist(false);
		SceneManager.LoadScene("EscenaPatio");
	}

	/// <summary>
	/// -1 means the folder has not been opened yet. OnSelectDifficulty checks for it before
	/// applying the uncheck-on-leaving-extreme rule.
	/// </summary>
	int lastDiff = -1;
	private void AbrirCarpeta()
	{
		carpeta.SetActive(true);
		UpdateLocksTexts();
        UpdateDropdownLanguage();
		// Defaults to index 2 (normal) when no earlier choice is stored.
		int lGameMode = PlayerPrefs.GetInt("lastgamemode", 2);
		difficultySelection.value = lGameMode;
		// Setting lastDiff here makes the next selection compare against the restored index.
		lastDiff = lGameMode;
	}
	public void CerrarCarpeta()
	{
		carpeta.SetActive(false);
		MasterAudio.PlaySound("button");

	}

	public void CerrarOpciones()
	{
		opciones.SetActive(false);
		MasterAudio.PlaySound("button");
	}

	public void CerrarIdiomas()
	{
		idiomas.SetActive(false);
		MasterAudio.PlaySound("button");
	}

	public void Opciones()
	{
		opciones.SetActive(true);
	}
	public void CerrarCreditos()
	{
		creditos.SetActive(false);
		MasterAudio.PlaySound("button");
	}

	public void Creditos()
	{
		creditos.SetActive(true);
	}

	public void Idiomas()
	{
		idiomas.SetActive(true);
	}

	public int Dificultad()
	{
		return difficultySelection.value;
	}

	public int BloqueosPorDificultad()
	{
		return CalcularBloqueos();
	}

	/// <summary>
	/// Lock counts per index are: extreme 6 fixed, hard 5, normal 4, easy 3, ghost 5, plus one for
	/// the non-extreme levels when extra locks are checked. For example, normal with the checkbox
	/// on gives 4 + 1 = 5. An index outside 0–4 returns -1.
	/// </summary>
	private int CalcularBloqueos()
	{
		int bloqueos_adicionales = bloqueosAdicionalesCheck.isOn ? 1 : 0;

		int newLocks = -1;

		switch (difficultySelection.value)
		{
			case 4:
				newLocks = 6;
				break;

			case 3:
				newLocks = 5 + bloqueos_adicionales;
				break;

			case 2:
				newLocks = 4 + bloqueos_adicionales;
				break;

			case 1:
				newLocks = 3 + bloqueos_adicionales;
				break;

			case 0:
				newLocks = 5 + bloqueos_adicionales;
				break;
		}
		return newLocks;
	}

	public void OnClickDifficultyDropdown()
    {
		MasterAudio.PlaySound("button");
	}

	public void OnSelectDifficulty()
    {
		MasterAudio.PlaySound("button");
		difficulty_texts.ActivarCuadroSeleccionado();
		UpdateLocksTexts();

		// Extreme forces extra locks on and makes the checkbox read-only. Leaving extreme unticks
		// it, while moving between other levels keeps the player's choice: 4 then 2 unticks, but 1
		// then 2 keeps it.
		if (difficultySelection.value == 4)
		{
			bloqueosAdicionalesCheck.isOn = true;
			bloqueosAdicionalesCheck.interactable = false;
		}
		else
		{
			bloqueosAdicionalesCheck.interactable = true;
            if (lastDiff != -1 && difficultySelection.value != 4 && lastDiff == 4)
            {
				bloqueosAdicionalesCheck.isOn = false;
			}
		}

		lastDiff = difficultySelection.value;
		// Saved on every selection so AbrirCarpeta can restore it the next time the folder opens.
		PlayerPrefs.SetInt("lastgamemode", lastDiff);
	}

	public void UpdateLocksTexts()
    {
		int newLocks = CalcularBloqueos();

		foreach (TextMeshProUGUI ui_text in locks_texts)
		{
			// The "door_locks" translation is expected to contain a {0} placeholder, which is
			// replaced by the count. With 5 locks, "{0}" becomes "5".
			ui_text.text = I2.Loc.LocalizationManager.GetTranslation("door_locks").Replace("{0}", newLocks.ToString());
		}
    }

	public void OnClickPrivacyPolicy()
    {
		Application.OpenURL(privacy_policy_url);
    }

	public void OnClickRestorePurchases()
    {
		IAPManager.instance.RestorePurchases();
    }

	public void OnClickTwitter()
    {
		Application.OpenURL(twitter_url);
	}

	public void OnClickFacebook()
	{
		Application.OpenURL(facebook_url);
	}

	public void OnClickInstagram()
	{
		Application.OpenURL(instagram_url);
	}

	public void OnClickEvilNun()
	{
		AnalyticsManager.instance.OnClickEvilNun("Android");
		Application.OpenURL(evilnun_playstore);
	}

	public void SalirDelJuego()
	{
		Application.Quit();
	}

	public void Update()
	{
	}
}
