/*
 * Controls one enemy car. Each physics step it drives forward and uses a raycast to swerve around
 * other enemy cars. When enabled, it also turns a turret toward the player and fires, or chases
 * the player as a police car. Health is the shared state: trigger and collision handlers subtract
 * from it, Update turns it into a bar length that OnGUI draws, and FixedUpdate checks it for
 * death, which spawns an explosion, may drop pickups and counts the kill. Awake must run first,
 * because it caches the transform, camera, player and starting health that the other methods read.
 */
using UnityEngine;

public class enemy_car1 : MonoBehaviour 
{
	/// <summary>
	/// Prefab spawned at the car's position when health reaches zero.
	/// </summary>
	public GameObject Detonator;
	
	public GameObject body_color;
	/// <summary>
	/// Pickup prefabs. The death code reads coin[drop] for drops 0, 2, 3, 4 and 6, and coin[1] for
	/// the three-piece ring, so it can read indices up to 6.
	/// </summary>
	public GameObject[] coin;
	/// <summary>
	/// When true, the car is not removed for falling 15 units behind the camera.
	/// </summary>
	public bool time_destroy;
	/// <summary>
	/// Origin of the obstacle raycast, which is cast along this transform's local back direction.
	/// </summary>
	public Transform hiter;
	public GameObject horn;
	
	
	/// <summary>
	/// When true, all steering is skipped: no swerving, re-aligning or chasing.
	/// </summary>
	public bool rotate_disable1;	
	public bool shoot_bomb;
	public Transform roll;
	public Transform shooter;
	GameObject player;
	public GameObject bomb_shot;
	float time1;
	/// <summary>
	/// Switches on the flashing light, the chase steering and the siren volume fade.
	/// </summary>
	public bool police;
	public Light pol_light;
	
	public float speed = 2.0f; 
	public float health = 100.0f;
	/// <summary>
	/// Damage taken per projectile tag: bomb1_n and ebomb1_n use healthb1 to healthb3, and bomb2_1
	/// and bomb2_2 use healthb21 and healthb22.
	/// </summary>
	public float healthb1 = 30;
	public float healthb2 = 60;
	public float healthb3 = 90;
	
	public float healthb21 = 51.0f;
	public float healthb22 = 101.0f;
	public float healthb23 = 151.0f;
	
	public float hit_distance = 6.0f;

	public float shot_distance = 40.0f; 
	public float speed_roll = 2.0f; 
	public float time_shot = 1.0f; 
	public float speed_rotate = 5.0f; 
	public float distance = 2.0f; 
	
	

	public bool health_bar = true;
	public string playerName;
	public float adjustment = 2.3f;
	public Texture2D tex;
	
	/// <summary>
	/// Overwritten in Awake with the starting health, so the bar always shows a fraction of the
	/// health the car spawned with.
	/// </summary>
	public float maxHealth = 100f;
	
	/// <summary>
	/// Divides the bar width: a full bar is 100 / size_bar pixels, which is 50 with the default of
	/// 2.
	/// </summary>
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

	/// <summary>
	/// Random tint chosen in Awake; FixedUpdate eases the body back to it after a red hit flash.
	/// </summary>
	private Color bodycolor;
	/// <summary>
	/// Swerve state: 0 means not yet decided, 1 turns toward yaw 90 and 2 toward yaw 270. It stays
	/// latched while the other car is still in the ray and resets to 0 once the ray is clear.
	/// </summary>
	private int swerve=0;
	Vector3 curvolcity = Vector3.zero;
	Vector3 curvolcity2 = Vector3.zero;
	
	/// <summary>
	/// Set after the first horn and never cleared, so the horn sounds at most once per car.
	/// </summary>
	bool horn_active;
	
	private void Update()
	{	
		healthBarLength = Mathf.Clamp(healthBarLength, 0, 100);
		// The last assignment wins. For example, health 40 with maxHealth 100 gives 40, which
		// OnGUI draws as 20 pixels with size_bar 2.
		healthBarLength = (health / maxHealth) * 100;
	}
	
	private void OnGUI()
	{		
		if(health > 0 && health_bar==true)
		{
			// Anchors the bar `adjustment` units above the car's pivot before projecting it to the
			// screen.
			worldPosition = new Vector3(myTransform.position.x, myTransform.position.y+adjustment, myTransform.position.z);
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);

// GUI y runs down from the top, so screen y is flipped with Screen.height. The empty box is the
// full-width background, and the texture drawn over it shrinks with health.
GUI.Box(new Rect(screenPosition.x - (healthBarLeft/2), Screen.height - screenPosition.y - barTop, 100/size_bar, healthBarHeight),string.Empty);			
GUI.DrawTexture(new Rect(screenPosition.x - (healthBarLeft/2), Screen.height - screenPosition.y - barTop, healthBarLength/size_bar, healthBarHeight), tex); 

			
			GUI.Label(new Rect(screenPosition.x - (labelWidth/2), Screen.height - screenPosition.y - labelTop, labelWidth, labelHeight), playerName, myStyle);
		
		}
	}	
	
	void Awake ()
	{
		// The inspector value of health becomes the full-bar reference.
		maxHealth = health;

		myTransform = transform;
		
		myCamera = Camera.main;
		
		myStyle.normal.textColor = Color.green;
		myStyle.fontSize = 12; 
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.clipping = TextClipping.Overflow;	
		
		// Cached once here; the shooting and police branches dereference it every step.
		player = GameObject.FindGameObjectWithTag ("Player");
	
		
		if (body_color != null)
		{
			// Each channel is a random value from 0 to 1.
			bodycolor = new Color ( Random.Range (0.0f, 100.0f) / 100.0f, Random.Range (0.0f, 100.0f) / 100.0f,Random.Range (0.0f, 100.0f) / 100.0f) ;	
			body_color.transform.renderer.material.color = bodycolor ;
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (body_color != null)
		{
			// Any damaging tag tints the body red; FixedUpdate then lerps it back toward
			// bodycolor.
			if (other.CompareTag("bomb1_1") || other.CompareTag("bomb1_2") || other.CompareTag("bomb1_3") || 
				other.CompareTag("bomb2_1") || other.CompareTag("bomb2_2") || other.CompareTag("ebomb1_1") || 
				other.CompareTag("ebomb1_2") || other.CompareTag("ebomb1_3")  )
			{
				body_color.renderer.material.color = Color.red ;
			}
		}
	
		// Each tag is checked separately. A matching projectile is renamed, destroyed and
		// subtracts its damage.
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
			// 1000 is far above the default health of 100, so touching the player or a train clone
			// normally kills the car on that step.
			health = health - 1000.0f;
		}
		if(collision.gameObject.name == "enemy_train(Clone)") 
		{
			health = health - 1000.0f;
		}
		
		// A tanker clone hitting an enemy_car1-tagged object loses 10000. Any other car hit by a
		// tanker clone loses healthb2.
		if(gameObject.name == "tanker(Clone)" && collision.gameObject.tag == "enemy_car1") 
		{
			health = health - 10000.0f;
		}
		
		if(gameObject.name != "tanker(Clone)" && collision.gameObject.name == "tanker(Clone)") 
		{
			health = health - healthb2;
		}
		
	}
		
	void FixedUpdate()
	{    
		if (body_color != null)
		{
			// Moves 10% of the remaining way to bodycolor each step, so the red flash fades over a
			// few steps.
			body_color.transform.renderer.material.color = Color.Lerp(body_color.transform.renderer.material.color, bodycolor, 0.1f) ;
		}
		
		if (police == true)
		{
			// Red and blue ping-pong out of phase, and the light slides along local x between -1
			// and 1.
			pol_light.color = new Color(Mathf.PingPong(Time.time * 5f, 1f), 0, Mathf.PingPong(Time.time * 5f + 1f, 1f)); 
			pol_light.transform.localPosition = new Vector3 (Mathf.PingPong(Time.time * (-5f), 2f)-1f , pol_light.transform.localPosition.y, pol_light.transform.localPosition.z);
		} 	
		
		if (shoot_bomb == true)
		{
			// Flattened to the horizontal plane so the turret only yaws toward the player.
			Vector3 targetDir = player.transform.position - roll.position;
			targetDir.y = 0;
			Quaternion targetRot = Quaternion.LookRotation(targetDir);
			roll.rotation = Quaternion.Slerp(roll.rotation, targetRot, speed_roll * Time.deltaTime);		
			if (Vector3.Distance(transform.position, player.transform.position) < shot_distance)
			{
				// Counts a fixed 0.02 per physics step instead of reading Time.deltaTime. With
				// time_shot 1, a shot fires after roughly 50 steps in range, and the counter then
				// restarts at 0.
				time1 = time1 + 0.02f;
				if (time1 > time_shot)
				{
					Instantiate(bomb_shot, shooter.position , shooter.rotation);
					time1 = 0;
				}
			}
		}
			
		// Moves 0.02 × speed units per step along local negative Y, which is 0.04 with the default
		// speed.
		transform.Translate(0,speed*(-0.02f),0);

		if (rotate_disable1 == false)
		{
			RaycastHit hit;
			// A hit counts only while the car's x is between -13 and 13. Outside that band, the
			// else branch runs: it clears swerve and re-aligns or chases.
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
					// A positive dot product means the other car lies on hiter's left, which picks
					// swerve 1. Otherwise swerve 2 is picked.
					Vector3 left = hiter.TransformDirection (Vector3.left);	
					Vector3 enemyDir = hit.transform.position - transform.position;
					
					if (swerve == 0)
					{	
						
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
						// Turns at most 1 degree per step toward the fixed swerve heading.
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
					// Ordinary cars ease back to yaw 180 at 0.5 degrees per step.
					transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-90, 180, 0) , 0.5f);
				}
				else 
				{
					// Police cars steer toward the player on the flat plane, adding the same -90 X
					// tilt the fixed headings use, but only while farther away than `distance`.
					Vector3 targetDir = player.transform.position - transform.position;
					targetDir.y = 0;
					Quaternion targetRot = Quaternion.LookRotation(targetDir);
					
					if (Vector3.Distance (transform.position, player.transform.position) > distance)
					{
						transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot * Quaternion.Euler(-90, 0, 0), speed_rotate*0.02f);	
					}
				}
			}
		}
		
		if (health <= 0)
		{		
			// The menu object is optional. Main_Menu_scrip is null without it, and the kill count
			// is only updated when it exists.
			GameObject main = GameObject.Find("MainMenuActive") ; 
			MainMenu  Main_Menu_scrip = main ? main.GetComponent<MainMenu>() : null;
			
			if (coin.Length > 0)
			{
				// The integer Random.Range excludes its maximum, so drop is 0 to 7.
				int drop = Random.Range(0, 8);
				if (GameObject.Find("MainMenuActive"))
				{
					// Needs an object named PlayerCar1 with a Pcar component whenever the menu
					// object exists.
					Pcar Pcar_scrip = GameObject.Find("PlayerCar1").GetComponent<Pcar>();
					// && binds tighter than ||, so each drop value is paired with its own need
					// check. Drop 0 always spawns coin[0]. For example, drop 4 with speeder 30
					// spawns coin[4].
					if (drop == 0 || 
						drop == 2 && Main_Menu_scrip.current_gun1 != 0 && Main_Menu_scrip.bullets < 100 ||
						drop == 3 && Main_Menu_scrip.current_gun2 != 0 && Main_Menu_scrip.rokets < 50 ||
						drop == 4 && Main_Menu_scrip.speeder < 50 ||
						drop == 6 && Pcar_scrip.health < 50)
						{
							Instantiate (coin[drop], new Vector3 (transform.position.x, 5.0f, transform.position.z), Quaternion.identity);
						}					
				}
				
				// Only drop 7 skips the ring of three coin[1] pickups, which makes the ring a
				// 7-in-8 chance.
				if (drop == 0 ||
					drop == 1 || 
					drop == 2 || 
					drop == 3|| 
					drop == 4 ||
					drop == 5 || 
					drop == 6)
				{
					Instantiate (coin[1], new Vector3 (transform.position.x + 2.0f , 5.0f, transform.position.z), Quaternion.identity);	
					Instantiate (coin[1], new Vector3 (transform.position.x - 2.0f , 5.0f, transform.position.z), Quaternion.identity);	
					Instantiate (coin[1], new Vector3 (transform.position.x  , 5.0f, transform.position.z + 2.0f), Quaternion.identity);	
				}
			}

			Instantiate(Detonator, transform.position, Quaternion.identity) ;
			if (main)
			{
				Main_Menu_scrip.enemysKill = Main_Menu_scrip.enemysKill + 1;
			}
			// Destroys the whole root hierarchy. Disabling the component keeps later physics steps
			// from repeating the drops and kill count before the destroy takes effect.
			Destroy (transform.root.gameObject) ;
			enabled = false;
		}

		
		// Objects tagged plan follow the player's x and are removed 70 units ahead of the camera.
		// Other cars are removed once they are 15 units behind it.
		if (transform.tag != "plan")
		{
			if (transform.position.z < Camera.main.transform.position.z - 15.0f && time_destroy == false)
		 	{
				Destroy (transform.root.gameObject) ;			
			}
		}
		else
		{
			// Closes 2% of the x gap to the player each step.
			transform.position = new Vector3(Mathf.Lerp (transform.position.x, player.transform.position.x, 0.02f) , transform.position.y, transform.position.z ); 
			
			if (transform.position.z > Camera.main.transform.position.z + 70.0f)
		 	{
				Destroy (transform.root.gameObject) ;			
			}
		}
		
		// The siren fades toward silence behind the camera and toward full volume ahead of it, at
		// 2% per step.
		if (transform.position.z < Camera.main.transform.position.z )
		{
			if (police == true)	
			{
				pol_light.audio.volume = Mathf.Lerp (pol_light.audio.volume, 0f, 0.02f);    
			}
		}
		else 
		{
			if (police == true)	
			{
				pol_light.audio.volume = Mathf.Lerp (pol_light.audio.volume, 1f, 0.02f);    
			} 
		}		
	}
}
