/*
 * Spawner that jumps sideways each physics step and releases enemy prefabs while its z lies inside
 * the current band. Each enemys entry holds prefabs, a spawn interval, a z range and spawn
 * rotation. The spawner moves to the next band once its z passes max_z, wrapping back to the
 * first.
 */
using UnityEngine;

public class Creator : MonoBehaviour {
	//first point create
	public float[] points; //0 up,2  1 left 0 2 both, 3 right 0 3, 4 left & right 0 2 3
	private int cur_point;//interval
	
	//obstacle car params
	[System.Serializable]
	public class enemys{
		public GameObject[] enemy;
		public bool train;
		public bool train2;
		public float min_z;
		public float max_z;
		public float invers_rotatex = -90f;
		public float invers_rotatey = 180;
		public float invers_rotatez;
		public float time;
	}
	public enemys[] enemy_car;
	private float time1;
	public int current ;

	void FixedUpdate () {
		cur_point = Random.Range(0,points.Length);
		// If the first band's first prefab is tagged plan and a Player exists, the spawner follows
		// the player's x instead of a random lane.
		if(enemy_car[0].enemy[0].tag == "plan" && GameObject.FindWithTag("Player")){
			transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x,transform.position.y,transform.position.z);
		}else{		
		transform.position = new Vector3(points[cur_point],transform.position.y,transform.position.z);}
		
		for(int i = 0; i < enemy_car.Length; i++){
		if(transform.position.z > enemy_car[current].max_z){ current++;
			if(current>enemy_car.Length-1){current = 0;}
			}
		}
		
		if(transform.position.z > enemy_car[current].min_z){
			if(transform.position.z < enemy_car[current].max_z){
				
			time1+=0.02f;
			// time1 counts 0.02 per step as seconds. A band with train set spawns once and then
			// sets train2, which stops its spawning.
			if(enemy_car[current].time < time1 && !enemy_car[current].train2){
				if(enemy_car[current].train){enemy_car[current].train2 = true;}
			var Enemy = Instantiate(enemy_car[current].enemy[Random.Range(0,enemy_car[current].enemy.Length)],transform.position,Quaternion.Euler(enemy_car[current].invers_rotatex,enemy_car[current].invers_rotatey,enemy_car[current].invers_rotatez)) as GameObject;
				if(Enemy.name == "enemy_tank1(Clone)" || Enemy.name == "enemy_tank2(Clone)"){
				// Tank prefabs drop the x rotation.
				Enemy.transform.rotation = Quaternion.Euler(0,enemy_car[current].invers_rotatey,enemy_car[current].invers_rotatez);}
			time1 = 0;
			}
		}
		}
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position,1);
	}
}
