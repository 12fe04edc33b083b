/*
 * Plays a click sound when the Button on the same object is pressed, adding its own AudioSource at
 * start and staying silent while SoundManager reports sound off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class CickSound : MonoBehaviour {
	
	public AudioClip sound;

	Button button { get { return GetComponent<Button>(); } }
	AudioSource audioSource { get { return GetComponent<AudioSource>(); } }

	void Start () {
		gameObject.AddComponent<AudioSource>();
		audioSource.clip = sound;
		audioSource.playOnAwake = false;
		button.onClick.AddListener( () => {PlaySound() ;});
	}

	void PlaySound () {
		if(SoundManager.instance.audioSound)
		audioSource.PlayOneShot(sound);
	}



}
