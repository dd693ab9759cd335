/*
 * After waiting startDelay seconds, moves the object up at scrollSpeed units per second until its
 * y reaches upperBound. Then a thank-you text fades in, fades out five seconds later, and the
 * MainMenu scene loads 1.5 seconds after that fade starts. The startScrolling flag gates the
 * per-frame movement. The delay coroutine sets it and reaching the bound clears it, so the ending
 * sequence runs once.
 */
using UnityEngine;
using System.Collections;

public class Scrolling : MonoBehaviour
{
    public float scrollSpeed = 5f;
    public float startDelay = 3f;
    public float upperBound;
    public GUIText thanksText;
    private bool startScrolling;
    void Start()
    {
        StartCoroutine("DelayScroll");
    }

    IEnumerator DelayScroll()
    {
        yield return new WaitForSeconds(startDelay);
        startScrolling = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (startScrolling)
        {
            ScrollUp();
            CheckHeight();
        }
    }

    void ScrollUp()
    {
        Vector3 newPos = transform.position;
        // Scaling by deltaTime makes the speed per second rather than per frame.
        newPos.y += scrollSpeed * Time.deltaTime;
        transform.position = newPos;
    }

    void CheckHeight()
    {
        if (transform.position.y >= upperBound)
        {
            ShowText();
            startScrolling = false;
        }
    }

    void ShowText()
    {
        thanksText.text = "THANK YOU FOR PLAYING";
        iTween.FadeFrom(thanksText.gameObject, iTween.Hash("alpha", 0, "time", 1f));

        StartCoroutine("FadeOut");
    }
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(5f);
        iTween.FadeTo(thanksText.gameObject, iTween.Hash("alpha", 0, "time", 1f, "easeType", "easeOutExpo"));

        StartCoroutine("BackToMain");
    }

    IEnumerator BackToMain()
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("MainMenu");
    }
}
