/*
 * Shows two logos in turn, then loads the next scene. The first sprite fades in, holds, and fades
 * out. iTween calls TeamLogo on this object when that fade finishes. TeamLogo swaps in the second
 * sprite, fades and scales it in, and reruns ReverseAnimation. On that second pass the fade-out's
 * completion calls ChangeLevel. After the first fade-out begins, DelaySkip waits two seconds and
 * then lets any key press jump straight to the next scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
    private SpriteRenderer renderer2D;
    public Sprite talsatorLogo;
    public Sprite teamLogo;
    private bool canSkip = false;
    // Use this for initialization
    void Start()
    {
        renderer2D = gameObject.GetComponent<SpriteRenderer>();
        renderer2D.sprite = talsatorLogo;

        iTween.FadeFrom(gameObject, iTween.Hash(
            "alpha", 0, "time", 1.5f, "easeType", "easeInOutExpo"));

        StartCoroutine("ReverseAnimation");
    }

    // Update is called once per frame
    void Update()
    {
        if (canSkip == true)
        {
            if (Input.anyKeyDown)
                ChangeLevel();
        }
    }

    IEnumerator ReverseAnimation()
    {
        yield return new WaitForSeconds(4.5f);
        // canSkip also marks which pass this is. It is false only on the first pass. By the second
        // pass, about six seconds later, DelaySkip has set it.
        if (canSkip == false)
        {
            iTween.FadeTo(gameObject, iTween.Hash(
                "alpha", 0, "time", 1.5f, "easeType", "easeInOutExpo", "oncomplete", "TeamLogo"));

            StartCoroutine("DelaySkip");
        }

        else
        {
            iTween.FadeTo(gameObject, iTween.Hash(
                "alpha", 0, "time", 1.5f, "easeType", "easeInOutExpo", "oncomplete", "ChangeLevel"));
        }
    }

    void TeamLogo()
    {
        renderer2D.sprite = teamLogo;
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 1.5f, "easeType", "easeInOutExpo"));
        iTween.ScaleTo(gameObject, iTween.Hash(
            "x", 1, "y", 1, "easeType", "easeOutExpo", "time", 1f));

        StartCoroutine("ReverseAnimation");
    }
    void ChangeLevel()
    {
        // Loads the scene that follows this one in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }


    IEnumerator DelaySkip()
    {
        yield return new WaitForSeconds(2f);
        canSkip = true;
    }
}
