/*
 * Fades a hole toward yellow, unparents it after half a second, and removes it near the camera.
 */
using UnityEngine;

public class bullet_hole : MonoBehaviour {


	private float timedest;
	void FixedUpdate () {
		renderer.material.color = Color.Lerp(renderer.material.color,Color.yellow,0.04f);
		if(timedest > 0.5f){transform.parent = null;}else{timedest += 0.02f;}
		if(transform.position.z<Camera.main.transform.position.z+5){Destroy(gameObject);}
	}
}
