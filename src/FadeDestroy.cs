/*
 * On Start, fades its object out over timeToFade seconds. FadeIn, reached through the static
 * _instance, fades it back in over two seconds. Either tween then calls DestroyMe, which destroys
 * the object only when destroy is true.
 */
using UnityEngine;

public class FadeDestroy : MonoBehaviour {
	public static FadeDestroy _instance;	
	public float timeToFade = 2;
	public bool destroy = true;
	void Awake () {
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", timeToFade, "easeType", "easeInExpo", "oncomplete", "DestroyMe"));
	}
	
	public void FadeIn () {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 2f, "easeType", "easeOutExpo", "oncomplete", "DestroyMe"));
	}
	
	private void DestroyMe () {
		if(destroy){
			Destroy(gameObject);
		}
	}
}
