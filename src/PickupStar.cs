using UnityEngine;

/// <summary>
/// Big star: the first contact also sets the respawn point to this star's position, then collects
/// like any pickup.
/// </summary>
public class PickupStar : PickupBehaviour {

    private bool checkpointSet;
	// Use this for initialization
	protected override void Start () {
        // Set before base.Start, which does not assign points, so the 50 survives.
        points = 50;
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
	
	}

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name.Contains("Player"))
        {
            SetCheckpoint();
        }
        // Runs even after collection has begun; the base seekTarget check stops double scoring.
        base.OnTriggerEnter2D(collider);
    }

    // Set Checkpoint on Collide with Player
    private void SetCheckpoint()
    {
        if (!checkpointSet)
        {
            AudioManager._instance.PlayBigStarSFX();
            GameController._instance.restartPoint = transform.position;
            checkpointSet = true;
        }
    }

}
