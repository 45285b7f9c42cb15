/*
 * Caches the Animation component, starts an endless coroutine that plays idle clips at random, and
 * calls a static ShowBanner method on an Android Java class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MRMeatMenu : MonoBehaviour
{
    public Animation anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        StartCoroutine("AnimationBehaviour");
        using (var clase = new AndroidJavaClass("com.example.dalrodor.ADManager")) clase.CallStatic("ShowBanner");
    }

    public IEnumerator AnimationBehaviour()
    {
        while (true)
        {
            // Random.Range with integers excludes the maximum, so the clip is "idle1" or "idle2".
            string idleName = "idle" + Random.Range(1, 3).ToString();
            // A looping clip runs for 1 or 2 of its lengths, and any other clip waits 1 to 4
            // lengths; for example, a 2-second non-looping clip waits 2, 4, 6 or 8 seconds.
            float waitTime = anim[idleName].wrapMode == WrapMode.Loop ? anim[idleName].length * Random.Range(1, 3) : Random.Range(1, 5) * anim[idleName].length;
            anim.Play(idleName);
            yield return new WaitForSeconds(waitTime);
        }
    }
}
