/*
 * Eases a coin toward height -0.3 and a point max_z beyond its starting z. It is removed near the
 * camera or as soon as coin_hit is set.
 */
using UnityEngine;

public class coin : MonoBehaviour {
	public bool coin_hit;//кто-то подобрал
	private float cur_z;
	public float speed = 1.0f;//скорость исчезания перса
	public float max_z = 10.0f;//как далеко исчезает
	void Start () {
		cur_z = transform.position.z;
	}
	void FixedUpdate () {
		if(!coin_hit){
		transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x,-0.3f,cur_z+max_z), speed*0.02f);
		if(transform.position.z<Camera.main.transform.position.z+1){Destroy(gameObject);}
		}else{
		Destroy(gameObject);
		}
	}
}
