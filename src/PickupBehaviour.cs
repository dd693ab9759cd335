/*
 * Pickup that pulses in scale until the player touches it. It then plays a sound, raises the
 * shared starCounter, which each Start sets to zero, adds points to the score, and flies toward
 * the object named starTarget. That target is enlarged and is scaled back half a second later,
 * when the pickup destroys itself. Subclasses override the virtual methods and change points.
 */
using UnityEngine;
using System.Collections;

public class PickupBehaviour : MonoBehaviour {

    protected Transform target;
    protected bool seekTarget;
    public static int starCounter;

    protected int points = 20;

	// Use this for initialization
	protected virtual void Start () {
        starCounter = 0;
        target = GameObject.Find("starTarget").GetComponent<Transform>();

        GrowAnimation();
	}
	
	// Update is called once per frame
	protected virtual void Update () {

        if (seekTarget)
        {
            // 15 units per second, so 0.25 units per frame at 60 fps.
            transform.position = Vector3.MoveTowards(transform.position, target.position, 15 * Time.deltaTime);
        }

	}

    // Animations
    protected void GrowAnimation()
    {
        // Grow and Shrink name each other as oncomplete, so the pulse between scales 1.05 and 0.8
        // repeats until the pickup is destroyed.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "easeType", "easeInOutExpo", "time", 0.8f, "oncomplete", "ShrinkAnimation"));
    }

    protected void ShrinkAnimation()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", "easeInOutExpo", "time", 0.8f, "oncomplete", "GrowAnimation"));
    }

    // Collect Star
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name.Contains("Player"))
        {
            // seekTarget also marks the pickup as collected, so further player triggers while it
            // flies off count only once.
            if (!seekTarget)
            {
                CollectStar();
            }
        }
    }

    protected void CollectStar()
    {
        AudioManager._instance.PlaySmallStarSFX();
        starCounter++;
        seekTarget = true;
        iTween.ScaleTo(target.gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "easeOutExpo", "time", 0.5f));
        StartCoroutine("DestroyStar");
        AddScore();
    }

    protected IEnumerator DestroyStar()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(target.gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "easeOutExpo", "time", 0.5f));
        Destroy(this.gameObject);
    }

    protected void AddScore()
    {
        GameController._instance.AddScore(points);
    }

}
