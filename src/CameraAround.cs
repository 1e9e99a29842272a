/*
 * Orbits this object around target about the world up axis each frame, with horizontal mouse
 * motion steering the spin while the left button is held.
 */
using UnityEngine;

public class CameraAround : MonoBehaviour {

	public Transform target;

	private float x ;
	private float y;
	public float speed=5 ;


	void Update () {

		if( Input.GetMouseButton(0))
		{

			x=Mathf.Lerp(x,Mathf.Clamp(Input.GetAxis("Mouse X"),-2,2)*speed,0.02f);

			Camera.main.fieldOfView=Mathf.Clamp(Camera.main.fieldOfView,50 ,60);
			
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView ,50,0.02f);
		}else{
			// Released, the per-frame angle eases toward speed*0.02, e.g. 0.1 degrees at speed 5.
			x=Mathf.Lerp(x , 0+ speed*0.02f,0.02f); 

			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView ,60,0.02f);
		}
		transform.RotateAround(target.position , Vector3.up,x);



	}


}
