/*
 * Flies a missile along its local z and removes it 70 units past the camera. When fellow is set,
 * it locks onto a tagged enemy ahead and turns toward it on the horizontal plane.
 */
using UnityEngine;

public class guns2_bomb1 : MonoBehaviour {
	public GameObject hit;
	public float speed = 2.0f;
	public float speed_rotate = 2.0f;
	public bool fellow;
	public string hit_tag = "enemy_car1";
	private bool fallow;
	private GameObject fallow_enemy;
	void OnDestroy (){
		if(transform.name == "bomb_die"){
			Instantiate(hit,transform.position,Quaternion.identity);
		}
	}
	void FixedUpdate () {
		if(transform.position.z>Camera.main.transform.position.z+70){Destroy(gameObject);}
		
		if(fellow){
			var enemy = GameObject.FindGameObjectsWithTag(hit_tag);
		
		if(!fallow){
			foreach(GameObject t in enemy){
				if(t.name != "tanker(Clone)"){
				var A = transform.TransformDirection(Vector3.forward);
				var B = t.transform.position-transform.position;
				
				// The dot product with the unit forward vector gives the target's distance ahead,
				// so only enemies 15–20 units ahead qualify, and objects named tanker(Clone) are
				// skipped.
				if(Vector3.Dot(A,B)>15 && Vector3.Dot(A,B)<20){
						fallow_enemy = t;
						fallow = true;
				}
				}
			}
		}
			
			if(fallow_enemy != null){
			Vector3 targetDir = fallow_enemy.transform.position - transform.position;
			targetDir.y = 0f;
			Quaternion targetRotation = Quaternion.LookRotation(targetDir);
			// Within 3 units the lock drops; fallow stays true, so no new target is sought.
			if(Vector3.Distance(transform.position,fallow_enemy.transform.position)<3){fallow_enemy = null;}
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, speed_rotate*0.02f);

			}
		}
		
		transform.Translate(0,0,speed);
	}
}
