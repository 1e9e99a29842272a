/*
 * Each physics step, pulses the material between black and red on a 0.4-second cycle.
 */
using UnityEngine;

public class tanker_greate : MonoBehaviour 
{
	float timer; 
	private Color color1;

	void FixedUpdate () 
	{ 
		color1 = new Color(Mathf.PingPong(Time.time * 5f, 1f), 0, 0); 
		transform.renderer.material.color = color1;
	}
}
