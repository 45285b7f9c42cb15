/*
 * Inherits the actions of Objeto unchanged and adds a screenshot routine. It hides the UI canvas,
 * reads the rendered frame and saves it as a PNG in persistentDataPath.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CamaraFotografica : Objeto
{
    /// <summary>
    /// Set for the whole capture, so repeated TomarFotografia calls start no second coroutine until
    /// the first finishes.
    /// </summary>
    bool fotografiando;



    public override void accion_general()
    {
        base.accion_general();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }

    public void TomarFotografia()
    {
        if (!fotografiando)
        {

            StartCoroutine(CapturarYCompartir());

        }
    }

    IEnumerator CapturarYCompartir()
    {
        fotografiando = true;
        // Waits one frame before hiding the canvas.
        yield return null;

        // FindObjectOfType returns only one Canvas, so only that one is left out of the shot; it
        // is re-enabled right after reading.
        GameObject.FindObjectOfType<Canvas>().enabled = false;


        // ReadPixels must run after the frame has finished rendering, or it would read an
        // incomplete buffer.
        yield return new WaitForEndOfFrame();

        //Tomar ScreenShot que guardamos en PersistentDataPath
        var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        GameObject.FindObjectOfType<Canvas>().enabled = true;

        //Obtenemos la ruta
        string fpath = Path.Combine(Application.persistentDataPath, "shared img.png");
        File.WriteAllBytes(fpath, texture.EncodeToPNG());

        File.Open(fpath, FileMode.Open).Dispose();
        //Liberamos memoria
        Destroy(texture);

        fotografiando = false;
    }


}
