/*
 * Removes its object one second after it appears.
 */
using UnityEngine;

public class breck_line : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 1f);
	}
}
