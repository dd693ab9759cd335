using UnityEngine;
using System.Collections;

/// <summary>
/// Exit portal: gets no pulse or seek behaviour, because it never calls base.Start.
/// </summary>
public class PickupDoor : PickupBehaviour {

    private TractorBehaviour tractor;
    private bool enteredPortal;

	// Use this for initialization
	protected override void Start () {
        // Per-star multiplier for the final bonus, not a flat score.
        points = 4;
        this.target = null;
        tractor = GameObject.Find("tractorLine").GetComponent<TractorBehaviour>();
	}
	
	// Update is called once per frame
	protected override void Update () {
	
	}

    protected override void OnTriggerEnter2D(Collider2D collider)
    {


        if (collider.gameObject.name.Contains("Player"))
        {
            // The tractor hold is released on every player touch, even after the portal has
            // already been entered.
            tractor.ReleaseTarget();
            EnterPortal(collider);

        }
    }

    private void EnterPortal(Collider2D collider)
    {
        if (!enteredPortal)
        {
            AudioManager._instance.PlayPortalSFX();
            StartCoroutine("DelayEndSound");
            // Kinematic plus trigger stops physics from fighting the iTween move into the portal.
            collider.rigidbody2D.isKinematic = true;
            collider.isTrigger = true;

            // 4 points per net star, e.g. 6 stars and 2 deaths gives 4*(6-2)=16. More deaths than
            // stars gives a negative bonus.
            // Overwrites points with the bonus, so this must happen before AddScore. enteredPortal
            // keeps it from running twice.
            points = points * (PickupBehaviour.starCounter - PlayerBehaviour.deathCounter);
            AddScore();
            GameController._instance.Gameover();

            iTween.MoveTo(collider.gameObject, iTween.Hash("x", transform.position.x, "y", transform.position.y + 1, "time", 1.5f, "easeType", "easeOutExpo"));
            iTween.FadeTo(collider.gameObject, iTween.Hash("alpha", 0, "time", 1.5f, "easeType", "easeOutExpo"));
            enteredPortal = true;

        }

    }

    private IEnumerator DelayEndSound()
    {
        yield return new WaitForSeconds(2f);
        AudioManager._instance.StopBGM();
        this.audio.Play();
    }
}
