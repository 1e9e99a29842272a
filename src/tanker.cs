/*
 * Every `time` seconds, counted as 0.02 per physics step, spawns tk with a random rotation.
 */
using UnityEngine;

public class tanker : MonoBehaviour 
{
	float timer; 
	public GameObject tk;
	public float time = 2f;
	
	void FixedUpdate () 
	{ 
		timer = timer + 0.02f;
		if (timer > time)
		{
			GameObject go = Instantiate (tk, transform.position, Quaternion.Euler(Random.Range(0,360), Random.Range(0,360), Random.Range(0,360)) ) as GameObject ;			
			// Each piece is pushed up and forward and spun, then destroyed after three seconds.
			go.rigidbody.AddForce(0f, 250f, 250f) ;
			go.rigidbody.AddTorque(100f, 100f, 100f) ; 
			Destroy(go, 3f);
			timer = 0;
		}

	}
}
