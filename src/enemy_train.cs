/*
 * Controls a train-style enemy with the same health bar, projectile damage, turret shooting and
 * raycast swerving as the enemy car, but it moves along its local negative X axis. Health is
 * shared the same way: OnTriggerEnter and OnCollisionEnter subtract from it, Update converts it to
 * a bar length for OnGUI, and FixedUpdate checks it for death. Unlike the car, it keeps no tint to
 * return to, drops nothing and counts no kill. Only player contact damages it on collision. Awake
 * must run first to cache the camera, the player and the starting health.
 */
using UnityEngine;

public class enemy_train : MonoBehaviour 
{
	public GameObject Detonator;
	
	public GameObject body_color;
	public Transform hiter;
	public GameObject horn;
	
	
	public bool rotate_disable1;	
	public bool shoot_bomb;
	public Transform roll;
	public Transform shooter;
	GameObject player;
	public GameObject bomb_shot;
	float time1;
	public bool police;
	public Light pol_light;
	
	public float speed = 2.0f; 
	public float health = 100.0f;
	public float time_destroy = 3.0f;
	public float healthb1 = 30;
	public float healthb2 = 60;
	public float healthb3 = 90;
	
	public float healthb21 = 51.0f;
	public float healthb22 = 101.0f;
	public float healthb23 = 151.0f;
	
	public float hit_distance = 6.0f;

	public float speed_roll = 2.0f; 
	public float time_shot = 1.0f; 
	public float speed_rotate = 5.0f; 
	public float distance = 2.0f; 
	
	

	public bool health_bar = true;
	public string playerName;
	public float adjustment = 2.3f;
	public Texture2D tex;
	
	public float maxHealth = 100f;
	
	public float size_bar = 2f;
	
	Transform myTransform; 

	Camera myCamera; 

	Vector3 worldPosition = new Vector3 (0.0f, 0.0f, 0.0f);

	Vector3 screenPosition = new Vector3 (0.0f, 0.0f, 0.0f);
	
	int healthBarHeight = 5;
	int healthBarLeft = 50;
	int barTop = 1;

	float healthBarLength = 50;
	int labelTop = 18;
	int labelWidth = 50;
	int labelHeight = 15;

	GUIStyle myStyle = new GUIStyle ();

	private int swerve=0;
	Vector3 curvolcity = Vector3.zero;
	Vector3 curvolcity2 = Vector3.zero;
	
	bool horn_active;
	
	private void Update()
	{	
		healthBarLength = Mathf.Clamp(healthBarLength, 0, 100);
		healthBarLength = (health / maxHealth) * 100;
	}
	
	private void OnGUI()
	{		
		if(health > 0 && health_bar==true)
		{
			worldPosition = new Vector3(myTransform.position.x, myTransform.position.y+adjustment, myTransform.position.z);
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);

GUI.Box(new Rect(screenPosition.x - (healthBarLeft/2), Screen.height - screenPosition.y - barTop, 100/size_bar, healthBarHeight),string.Empty);			
GUI.DrawTexture(new Rect(screenPosition.x - (healthBarLeft/2), Screen.height - screenPosition.y - barTop, healthBarLength/size_bar, healthBarHeight), tex); 

			
			GUI.Label(new Rect(screenPosition.x - (labelWidth/2), Screen.height - screenPosition.y - labelTop, labelWidth, labelHeight), playerName, myStyle);
		
		}
	}	
	
	void Awake ()
	{
		// The inspector value of health becomes the full-bar reference for the health fraction.
		maxHealth = health;

		myTransform = transform;
		
		myCamera = Camera.main;
		
		myStyle.normal.textColor = Color.green;
		myStyle.fontSize = 12; 
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.clipping = TextClipping.Overflow;	
		
		// Cached once here; the shooting and police branches read it every physics step.
		player = GameObject.FindGameObjectWithTag ("Player");
	
		
		if (body_color != null)
		{
			// Random colour from 0 to 1 per channel. It is not stored, and no hit flash changes
			// it.
			body_color.transform.renderer.material.color = new Color ( Random.Range (0.0f, 100.0f) / 100.0f, Random.Range (0.0f, 100.0f) / 100.0f,Random.Range (0.0f, 100.0f) / 100.0f) ;	
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		// Each tag is checked separately. A matching projectile is renamed, destroyed and
		// subtracts its own damage amount.
		if (other.CompareTag("bomb1_1"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb1;	
		}
		
		if (other.CompareTag("bomb1_2"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb2;	
		}
		if (other.CompareTag("bomb1_3"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb3;				
		}
		
		if (other.CompareTag("bomb2_1"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb21;	
		}
		
		if (other.CompareTag("bomb2_2"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb22;
	
		}

		if (other.CompareTag("ebomb1_1"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb1;	
		}
		
		if (other.CompareTag("ebomb1_2"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
	
			health = health - healthb2;	
		}
		if (other.CompareTag("ebomb1_3"))
		{
			other.name = "bomb_die";	
			Destroy(other.gameObject) ;
			health = health - healthb3;	
		}		
	}
	
	void OnCollisionEnter(Collision collision)    
	{
		if(collision.gameObject.CompareTag ("Player")) 
		{
			// 1000 damage far exceeds the default health of 100, so player contact normally ends
			// the train on the next physics step.
			health = health - 1000.0f;
		}
	}
		
	void FixedUpdate()
	{    
		if (police == true)
		{
			pol_light.color = new Color(Mathf.PingPong(Time.time * 5f, 1f), 0, Mathf.PingPong(Time.time * 5f + 1f, 1f)); 
			pol_light.transform.localPosition = new Vector3 (Mathf.PingPong(Time.time * (-5f), 2f)-1f , pol_light.transform.localPosition.y, pol_light.transform.localPosition.z);
		} 	
		
		if (shoot_bomb == true)
		{
			Vector3 targetDir = player.transform.position - roll.position;
			targetDir.y = 0;
			Quaternion targetRot = Quaternion.LookRotation(targetDir);
			roll.rotation = Quaternion.Slerp(roll.rotation, targetRot, speed_roll * Time.deltaTime);		
			// The firing range is fixed at 40 units here rather than configurable.
			if (Vector3.Distance(transform.position, player.transform.position) < 40.0f)
			{
				// Counts 0.02 per step, so with time_shot 1 a shot fires after roughly 50 steps in
				// range.
				time1 = time1 + 0.02f;
				if (time1 > time_shot)
				{
					Instantiate(bomb_shot, shooter.position , shooter.rotation);
					time1 = 0;
				}
			}
		}
			
		// Moves 0.02 × speed units per step along local negative X.
		transform.Translate(speed*(-0.02f),0,0);

		if (rotate_disable1 == false)
		{
			RaycastHit hit;
			// The ray counts only while x is between -13 and 13. Otherwise swerve resets and the
			// train re-aligns or chases.
			if (hiter != null && Physics.Raycast (hiter.position, hiter.TransformDirection (-Vector3.forward), out hit, hit_distance) &&
				transform.position.x > -13.0f && transform.position.x < 13.0f)
			{
				if (hit.transform.CompareTag("Player") && horn != null && horn_active == false)
				{
					GameObject horn2 = Instantiate(horn,transform.position,Quaternion.identity) as GameObject;
					Destroy(horn2 , 2f);	
					horn_active = true;
				}

				if (hit.transform.CompareTag("enemy_car1"))
				{
					Vector3 left = hiter.TransformDirection (Vector3.left);	
					Vector3 enemyDir = hit.transform.position - transform.position;
					
					if (swerve == 0)
					{	
						
						// A positive dot product means the blocking car is on hiter's left, so the
						// train turns toward yaw 90. Otherwise it turns toward yaw 270, at 1
						// degree per step.
						if (Vector3.Dot(left, enemyDir) > 0)
						{
							swerve = 1;
						}
						else 
						{
							swerve = 2;
						}
					}	

					if (swerve == 1)
					{
						transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-90, 90, 0) , 1);	
					}

					if (swerve == 2)
					{
						transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-90, 270, 0) , 1); 
					}
				}
			}
			else 
			{
				swerve = 0;
				if (police == false)
				{
					// Without police mode, it eases back to yaw 180 at half a degree per step.
					transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-90, 180, 0) , 0.5f);
				}
				else 
				{
					Vector3 targetDir = player.transform.position - transform.position;
					targetDir.y = 0;
					Quaternion targetRot = Quaternion.LookRotation(targetDir);
					
					if (Vector3.Distance (transform.position, player.transform.position) > distance)
					{
						// Police mode turns toward the player at speed_rotate × 0.02 degrees per
						// step, but only while farther away than `distance`.
						transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot * Quaternion.Euler(-90, 0, 0), speed_rotate*0.02f);	
					}
				}
			}
		}
		
		if (health <= 0)
		{		
			// Death destroys only this object, not its root, and disabling the component prevents
			// repeats before removal.
			Instantiate(Detonator, transform.position, Quaternion.identity) ;
			Destroy (gameObject) ;
			enabled = false;
		}
			
		// Removed once its z is less than 3 units in front of the camera, which covers passing
		// behind the camera as well.
		if (transform.position.z < Camera.main.transform.position.z + 3.0f)
		{
			Destroy (transform.root.gameObject);			
		}

	}
}
