/*
 * Plays the outside intro while the game scene loads in the background with activation held back.
 * Escena shows a skip button after 0.25 seconds. Unless Saltar has run, it then fades the ambience
 * and the screen 11 seconds later and activates the loaded scene about 1.5 seconds after that.
 * Saltar is a coroutine, so callers must start it with StartCoroutine; it sets saltado so the
 * timed path stops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Exterior : MonoBehaviour {

	public GameObject loading;
	public GameObject botonSaltar;
	public GameObject loadingText;

	bool saltado = false;

	PlaySoundResult ambient;
	PlaySoundResult dog;
	
	AsyncOperation load;
	// Use this for initialization
	void Start () {
		QualitySettings.SetQualityLevel(VariablesGlobales.qualityMode);
		loading.SetActive(true);
		loading.GetComponent<Image>().DOFade(0f, 0.5f);
		botonSaltar.SetActive(false);


		load = SceneManager.LoadSceneAsync("EscenaJuego");
		// Holding activation lets the scene load during the intro; the switch happens only once
		// allowSceneActivation becomes true.
		load.allowSceneActivation = false;
		ambient = MasterAudio.PlaySound("exterior_ambient");
		dog = MasterAudio.PlaySound("dog_outside2");
		StartCoroutine(Escena());
	}
	
	IEnumerator Escena()
	{
		yield return new WaitForSeconds(.25f);
		loadingText.SetActive(false);
		botonSaltar.SetActive(true);

		yield return new WaitForSeconds(11f);

		// Checked only after the 11-second wait, so a skip during that wait ends this path here
		// and Saltar finishes the switch.
		if (saltado)
		{
			yield break;
		}

		botonSaltar.SetActive(false);
		ambient.ActingVariation.FadeOutNow(1.5f);
		dog.ActingVariation.FadeOutNow(1.5f);
		loading.GetComponent<Image>().DOFade(1f, 0.25f);

		yield return new WaitForSeconds(0.25f);
		loadingText.SetActive(true);

		yield return new WaitForSeconds(1.25f);
		load.allowSceneActivation = true;
	}

	public IEnumerator Saltar()
    { 
		saltado = true;
		botonSaltar.SetActive(false);
		ambient.ActingVariation.FadeOutNow(1f);
		dog.ActingVariation.FadeOutNow(1.5f);
		loading.GetComponent<Image>().DOFade(1f, 1f);

		yield return new WaitForSeconds(1f);

		load.allowSceneActivation = true;
	}
}
