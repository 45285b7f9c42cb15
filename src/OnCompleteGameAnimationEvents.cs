/*
 * Hides the end-of-game object at start and offers public methods that show it again and play
 * numbered MasterAudio sounds.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class OnCompleteGameAnimationEvents : MonoBehaviour
{
    public GameObject mrMeatEnd;
    // Start is called before the first frame update
    void Start()
    {
        mrMeatEnd.SetActive(false);
    }

    public void EnableMRMeat()
    {
        mrMeatEnd.SetActive(true);
    }
    
    public void PlaySound(int id)
    {
        // The id is appended to the name, so id 2 plays "CompleteGameSound_2".
        MasterAudio.PlaySound("CompleteGameSound_"+id);
    }
}
