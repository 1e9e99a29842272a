/*
 * Plays one random clip from the first `length` entries of hit_clip on start, then removes its
 * object after one second.
 */
using UnityEngine;

public class hit : MonoBehaviour {
	public AudioClip[] hit_clip;
	public int length=5;
	void Start()		
	{
		audio.clip = hit_clip[Random.Range(0, Mathf.Min(length, hit_clip.Length))];
		audio.Play();
		Destroy (gameObject, 1.0f);

	} 
}
