/*
 * Central sound player for the game. Awake stores this component in the static _instance, and
 * other scripts call its Play methods through it. Each Play method fires one clip set in the
 * Inspector through this object's AudioSource with PlayOneShot, so several clips can overlap.
 * StopBGM stops the source itself.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager _instance;

	public AudioClip shootSound;
	public AudioClip hookSound;
	public AudioClip releaseSound;
	public AudioClip smallStarSound;
	public AudioClip bigStarSound;
	public AudioClip deathSFX;
	public AudioClip panSFX;
	public AudioClip portalSound;
	public AudioClip jumpSound;

	public AudioClip clickSound;
	public AudioClip menuAppearSound;
	public AudioClip hintSound;
	public AudioClip errorSound;

	void Awake () {
		_instance = this;
	}

	public void PlayShootSFX () {
		audio.PlayOneShot(shootSound);
	}

	public void PlayHookSFX () {
		audio.PlayOneShot(hookSound);
	}

	/// <summary>
	/// A true canRelease plays the release clip and a false one plays the error clip, so the player
	/// always hears a response when trying to release.
	/// </summary>
	public void PlayReleaseSound (bool canRelease){
		if(canRelease){
			audio.PlayOneShot(releaseSound);
		}
		else if(!canRelease){
			audio.PlayOneShot(errorSound);
		}
	}

	public void PlayPortalSFX () {
		audio.PlayOneShot(portalSound);
	}

	public void PlayJumpSFX () {
		audio.PlayOneShot(jumpSound);
	}

	public void PlaySmallStarSFX () {
		audio.PlayOneShot(smallStarSound);
	}

	public void PlayBigStarSFX () {
		audio.PlayOneShot(bigStarSound);
	}

	public void PlayDeathSFX () {
		audio.PlayOneShot(deathSFX);
	}

	public void PlayPanningSFX () {
		audio.PlayOneShot(panSFX);
	}

	public void PlayClickSFX () {
		audio.PlayOneShot(clickSound);
	}

	public void PlayMenuSFX () {
		audio.PlayOneShot(menuAppearSound);
	}

	public void PlayHintSFX () {
		audio.PlayOneShot(hintSound);
	}

	public void StopBGM () {
		audio.Stop();
	}



}
