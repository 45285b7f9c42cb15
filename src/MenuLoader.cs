/*
 * Loads the scene at build index 1 as soon as this object starts, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuLoader : MonoBehaviour
{

    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
