/*
 * Plays frame-sequence animations by picking, each fixed step, a frame of the selected gif
 * (currnetPlay is 1-based) from elapsed time and assigning it to a GUITexture or mesh material.
 */
using UnityEngine;
using System.Collections.Generic;

public class animatior : MonoBehaviour
{

	public float framesPerSecond = 10;

	[System.Serializable]
	public class Gifs
	{
		public Texture[] frames;
	}

	public int currnetPlay =1;

	public List<Gifs> gifs=new List<Gifs>();
		

	void FixedUpdate(){
	
		if( 0<currnetPlay && gifs.Count>(currnetPlay-1) ){
			// Elapsed frames wrap by frame count, e.g. 2.35 s at 10 fps over 8 frames gives 23.5 %
			// 8 = 7.5, index 7.
			int index = (int)( (Time.time*framesPerSecond)%gifs[currnetPlay-1].frames.Length );
		
			if( gifs[currnetPlay-1].frames.Length != 0 && gifs[currnetPlay-1].frames[index] != null ){
				if(transform.GetComponent<GUITexture>() ){
					//GUITexture texture
					guiTexture.texture = gifs[currnetPlay-1].frames[index];
				}
				if(transform.GetComponent<MeshRenderer>() ){
					//MeshRenderer texture
					renderer.sharedMaterial.mainTexture = gifs[currnetPlay-1].frames[index] ;
				}
			}
		}else{
			Debug.Log("Currnet Gif is Null!");
		}
		

		
			
	}

}
