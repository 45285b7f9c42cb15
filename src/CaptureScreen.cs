using UnityEngine;
using UnityEngine.UI;
using System.IO; //FileIO
using System;

public class CaptureScreen : MonoBehaviour
{
	
	//ADDED FOR CAPTURING SCREENSHOT DATE AND NAME
	public string preString ="";
	
    // Update is called once per frame
    void Update()
    {
        
    }
	
	//MODIFIED TO ACCOUNT FOR PARSING AND SLASHES ON THE FILE PATH
	public void Capture(){

		string currentDateTime = System.DateTime.Now.ToString();

		// DateTime.Now.ToString() follows the current culture; slashes, spaces and colons are
		// replaced to keep the name usable as a file name.
		currentDateTime = currentDateTime.Replace ("/", "-");
		currentDateTime = currentDateTime.Replace (" ", "_");
		currentDateTime = currentDateTime.Replace (":", "-");

		// preString is appended directly to persistentDataPath with no separator added.
		string path = Application.persistentDataPath + preString + "_" + currentDateTime + ".png";
		UnityEngine.ScreenCapture.CaptureScreenshot(path);

		Debug.Log("Foto guardada en " + path);

	}
}
