/*
 * Drops a falling projectile once time has passed and it is 20–39 units past the camera; each drop
 * is removed after 4 seconds.
 */
using UnityEngine;

public class bomber : MonoBehaviour {
	private float timer;
	public float time = 2.0f;
	public GameObject tk;
	void FixedUpdate () {
		timer += 0.02f;
		if(timer > time){
		if(transform.position.z>Camera.main.transform.position.z+Random.Range(20,40)){
			var bomb = Instantiate(tk,transform.position,Quaternion.identity) as GameObject;
			bomb.rigidbody.AddForce(0,-200,0);
			Destroy(bomb,4);
			timer = 0;
			}
		}
	}
}
