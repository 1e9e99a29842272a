/*
 * Scrolls the material's texture downward every physics step.
 */
using UnityEngine;

public class timer : MonoBehaviour {


	void FixedUpdate () {
		renderer.material.mainTextureOffset += new Vector2(0, -0.02f);
	
	}
}
