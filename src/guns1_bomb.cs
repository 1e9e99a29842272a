/*
 * Moves a projectile forward each physics step, optionally tumbling it, and destroys it 70 units
 * past the main camera. If its name is bomb_die, it leaves a hit effect when destroyed.
 */
using UnityEngine;

public class guns1_bomb : MonoBehaviour {
	public GameObject hit;//eksplozija
	public float speed = 2.0f;//brzina
	public bool lerp_rotate;//da li se vrti
	void Start () {
	}
	void OnDestroy (){
		if(transform.name == "bomb_die"){
			Instantiate(hit,transform.position,Quaternion.identity);
		}
	}
	void FixedUpdate () {
		transform.Translate(0,0,speed);
		if(lerp_rotate){transform.Rotate(speed*5,0,0);}
		if(transform.position.z>Camera.main.transform.position.z+70){Destroy(gameObject);}
	}
}
