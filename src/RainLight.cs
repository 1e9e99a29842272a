/*
 * Eases the attached light toward a dim level each physics step, and flashes it bright with a
 * sound after each random countdown.
 */
using UnityEngine;

public class RainLight : MonoBehaviour {

	 private float timer  ;

	 void  Start ()
	{
		timer = Random.Range(5,15);
	}

	 void  FixedUpdate ()
	{
		light.intensity = Mathf.Lerp(light.intensity,0.6f,0.1f);
		timer = Mathf.MoveTowards(timer,0,0.02f);
		// MoveTowards lands exactly on 0, so this equality test does fire.
		if (timer == 0)
		{
			light.intensity = Random.Range(2.0f,3.0f);
			audio.Play();
			timer = Random.Range(5,15);
		}
	}
}
