/*
 * Drives the player's turret. Each frame, unless GameController disables controls, it aims at the
 * mouse and reads input for shooting, releasing, and moving and turning the tractor beam. A target
 * passed to SetTarget is pulled toward the beam and locked onto it after one second, copying the
 * beam's rotation. ReleaseTarget ends the capture. The static _instance, set in Awake, gives other
 * scripts the last awakened instance.
 */
using UnityEngine;
using System.Collections;

public class TractorBehaviour : MonoBehaviour 
{
    public static TractorBehaviour _instance;
    /// <summary>
    /// Distance moved per frame while the wheel turns; it is not scaled by time.
    /// </summary>
    private float tractorSpeed = 0.2f;
    //Bullet
    public GameObject bullet;
    private float timeBeforeShots = 0.5f;
    /// <summary>
    /// Counted down every frame. A shot is allowed at zero or below, and firing resets it to
    /// timeBeforeShots. This gives at most one shot per 0.5 s, and the same value is the bullet's
    /// lifetime.
    /// </summary>
    private float timeCurrent;

    //Tractor Beam
    public GameObject tractor;
    public GameObject origin;
    public GameObject player;
    //Target
    GameObject target;
    private float rotateSpeed = 50f;
    private bool targetHooked;
    public bool canRelease = true;

    void Awake()
    {
        _instance = this;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (GameController._instance.disableControls == false)
        {
            MouseRotation();
            PlayerInputs();
        }


        if (target != null)
        {
            Vector3 towardsTractor = tractor.transform.position;
            // Holds the target at z = -1 whatever the beam's depth.
            towardsTractor.z = -1;
            if (targetHooked == false)
            {
                // Before hooking, the target moves at 6 units per second. If it starts more than 6
                // units away, it has not arrived when the one-second hook snaps it onto the beam.
                target.transform.position = Vector3.MoveTowards(target.transform.position,
            towardsTractor, 6 * Time.deltaTime);
            }

            else
            {
                target.transform.position = towardsTractor;
            }
            target.transform.rotation = tractor.transform.rotation;
        }

        // This runs outside the controls check, so the cooldown keeps counting while controls are
        // disabled.
        timeCurrent -= Time.deltaTime;
	}

    void FireBullet()
    {
        if (timeCurrent <= 0)
        {
            AudioManager._instance.PlayShootSFX();
            GameObject newBullet = Instantiate(bullet, transform.position,transform.rotation) as GameObject;
            Destroy(newBullet, timeBeforeShots);
            timeCurrent = timeBeforeShots;
        }
    }
    public void SetTarget(GameObject go)
    {
        // A null argument only clears the field, with no sound or hook.
        target = go;
        if (target != null)
        {
            AudioManager._instance.PlayHookSFX();
            // The target is expected to carry an InteractorsBehaviour component.
            target.GetComponent<InteractorsBehaviour>().SetTractor();
            StartCoroutine("HookTarget");
        }
    }
    IEnumerator HookTarget()
    {
        yield return new WaitForSeconds(1);
        targetHooked = true;
    }
    public void ReleaseTarget()
    {
        if (target == null)
            return;
        AudioManager._instance.PlayReleaseSound(canRelease);
        target.GetComponent<InteractorsBehaviour>().ReleaseMe();
        // Stops a pending hook, so a release within the first second cannot later mark a new
        // target as hooked.
        StopCoroutine("HookTarget");
        targetHooked = false;
        target = null;
    }

    void MouseRotation()
    {
        Vector3 objPos = transform.position;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Angle from the object to the mouse in the xy plane. For example, a mouse at offset (1,
        // 1) gives π/4 rad, which is 45°.
        float AngleRad = Mathf.Atan2(mousePos.y - objPos.y, mousePos.x - objPos.x);
        float AngleDeg = (180 / Mathf.PI) * AngleRad;
        transform.rotation = Quaternion.Euler(0, 0, AngleDeg);
    }

    void PlayerInputs()
    {
        // Left click fires when nothing is held and releases when canRelease allows it. Otherwise
        // it only plays the release sound with canRelease false.
        if (Input.GetMouseButtonDown(0))
        {
            if (target == null)
                FireBullet();

            else if (canRelease == true && target != null)
                ReleaseTarget();

            else
                AudioManager._instance.PlayReleaseSound(canRelease);
        }

        // Scrolling down pulls the beam toward the player, and scrolling up pushes it toward
        // origin. MoveTowards stops at the end point instead of overshooting.
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            tractor.transform.position = Vector3.MoveTowards(tractor.transform.position,
            player.transform.position, tractorSpeed);
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            tractor.transform.position = Vector3.MoveTowards(tractor.transform.position,
            origin.transform.position, tractorSpeed);
        }

        if (Input.GetKey(KeyCode.Q))
        {
            // Q and E turn the beam at rotateSpeed degrees per second in opposite directions.
            tractor.transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.E))
        {
            tractor.transform.Rotate(Vector3.back * rotateSpeed * Time.deltaTime);
        }
    }
}
