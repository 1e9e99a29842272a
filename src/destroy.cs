/*
 * Removes its object time_destroy seconds after it starts.
 */
using UnityEngine;

public class destroy : MonoBehaviour {

	public float time_destroy = 1.0f;
	void Start () {
	Destroy(gameObject,time_destroy);
	}
}
