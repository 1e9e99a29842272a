/*
 * Runs a timed intro. Start's coroutine hides and locks the cursor, then raises a stage counter
 * that FixedUpdate reads each physics step to fade a grey full-screen overlay in, flash a red one
 * in and out, then fade both out. After that it loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class starting : MonoBehaviour {
	public GUITexture bg;
	public GUITexture helathBg;
	public GUITexture loadingBg;
	float lerp;
	float lerp2;
	int stage;
	void  FixedUpdate (){
		loadingBg.enabled = true;
		if ( stage == 1 ){
			lerp = Mathf.Lerp(lerp,2f,0.005f);
		}
		if ( stage == 2 ){
			lerp2 = Mathf.Lerp(lerp2,-1f,0.002f);
		}
		if ( stage == 3 ){
			lerp = Mathf.Lerp(lerp,-1f,0.005f);
			lerp2 = Mathf.Lerp(lerp2,-1f,0.002f);
			// The loading icon gets the color built on the previous step, because color is only
			// rebuilt below.
			loadingBg.color = color;
		}
		color = new Color(0.5f,0.5f,0.5f,lerp);
		color2 = new Color(1,0f,0f,lerp2);
		bg.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		// The 64-pixel icon sits 6 pixels in from the top-right corner, since 70 minus 64 is 6.
		loadingBg.pixelInset = new Rect(Screen.width-70,Screen.height-70,64,64);
		helathBg.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		bg.color = color;
		helathBg.color = color2;
	}
	IEnumerator  Start (){
		Screen.showCursor = false;
		Screen.lockCursor = true;
		yield return new WaitForSeconds (2);
		stage = 1;
		yield return new WaitForSeconds (2);
		stage = 2;
		lerp2 = 1;
		helathBg.audio.Play();
		yield return new WaitForSeconds (6);
		stage = 3;
		yield return new WaitForSeconds (4);
		Application.LoadLevel(1);
	}
	Color color ;
	Color color2 ;
}
