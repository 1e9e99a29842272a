/*
 * Drives a player car forward along the z axis with the main camera following, and handles its
 * weapons, damage, pickups, HUD and end of run. It shares ammo, boost, money, time, health and
 * menu state with a MainMenu component on the object named "MainMenuActive", and most of that
 * exchange is skipped when that object is absent. Update turns keyboard input into raw steering
 * values and the boost toggle. FixedUpdate smooths those values into movement, fires the guns, and
 * runs the countdown, banner, death and finish timers. Collision and trigger callbacks apply
 * damage and pickups, and OnGUI clamps the shared values and draws the HUD.
 */
using UnityEngine;

public class Pcar : MonoBehaviour
{
	public  Transform       body;
	public  GameObject      breck_line;
	public  GameObject[]    hit_utility;
	public  GameObject      die_bomb;
	public  GameObject      lizer;
	public  GUISkin         line_skin;
	public  GUISkin         wave_skin;
	public  GUISkin         Start_skin;
	public  GameObject      bullet_hole;
	public  Texture2D[]     tex2d;
	public  GUITexture      healthGUI;

	public  Light[]         light;
	public  GameObject[]    guns1_bomb;
	public  Transform[ ]    wheels;
	/// <summary>
	/// The x and y values are offsets from the main camera's z that bound the car's z at the end of
	/// every fixed step; after the finish line y grows by 100 per step.
	/// </summary>
	public  Vector2         min_max_z;
	public  float           speed         = 5f;
	public  float           shot_speed    = 2f;
	public  float           shot_speed2   = 2f;
	/// <summary>
	/// Kept in 0..100 by the clamp in OnGUI; exactly 0 is the dead state that Update and
	/// FixedUpdate test for.
	/// </summary>
	public  float           health        = 100f;
	public  float           game_time     = 99f;
	public  float           die_time;
	public  float           wait_shot;
	public  float           wait_shot2;
	private float           money;
	private int             gun1_bul1     = 100;
	private int             gun1_bul2     = 100;
	/// <summary>
	/// Start sets at most one of these to 100, matching the menu's current_armor. While any of them
	/// is above zero, hits jolt the armor HUD instead of costing health.
	/// </summary>
	private int             armor1;
	private int             armor2;
	private int             armor3;
	private float           speed2;
	private float           speed3;
	/// <summary>
	/// Countdown clock, advanced by 0.02 per fixed step until it passes 2; movement, firing and
	/// engine pitch wait for that.
	/// </summary>
	private float           time;
	private float           x;
	private float           smoth_x;
	private float           y;
	private float           smoth_y;
	private float           xVelocity;
	private float           yVelocity;
	private float           road_line;
	/// <summary>
	/// X positions of the four right-side HUD counters. A hit or shot pushes one to
	/// Screen.width-160, and OnGUI eases it back toward Screen.width-140, giving a small jolt.
	/// </summary>
	private float           lerp1         = Screen.width - 140;
	private float           lerp2         = Screen.width - 140;
	private float           lerp3         = Screen.width - 140;
	private float           lerp4         = Screen.width - 140;
	private float           x_lerp;
	/// <summary>
	/// Banner clock, run from 0 to 5 in 0.02 steps and reset to 0 whenever a new wave banner
	/// starts.
	/// </summary>
	private float           time_text;
	/// <summary>
	/// Alpha of the red healthGUI overlay: 0.2 is added per damaging hit, and FixedUpdate decays
	/// it.
	/// </summary>
	private float           player_hit;
	/// <summary>
	/// Stays exactly 4 until the finish line; Update accepts steering only while it equals 4.
	/// </summary>
	private float           finishTime    = 4f;
	/// <summary>
	/// Used directly as the camera field of view, so its initial 0 makes the run open with the view
	/// widening toward 60.
	/// </summary>
	private float           camera_shock;
	private float           camera_rotate;
	private float           speeder;
	private int             cur_shot;
	private string          wave_num;
	private int             speeder_shot;



	/// <summary>
	/// On contact with an enemy car and with no armor left, health drops by 10..19 (the int
	/// Random.Range excludes its max), the overlay gains 0.2 and the field of view jumps by 3.
	/// </summary>
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.CompareTag("enemy_car1"))
		{

			if(armor1 == 0 && armor2 == 0 && armor3 == 0)
			{
				health -= Random.Range(10,20);
				player_hit += 0.2f;
				camera_shock += 3;
			}
			else
			{
				lerp1 = Screen.width - 160;
			}
			// All three armors lose points on every hit, including unused ones at 0; they may go
			// negative here until the next OnGUI clamps them back to 0.
			armor1 -= Random.Range(15,20);
			armor2 -= Random.Range(10,15);
			armor3 -= Random.Range(5,10);
			

			
		}
	}
	/// <summary>
	/// Projectile damage applies at any health, while pickups and coins count only while health is
	/// above 0.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("timer"))
		{
			// Red marks an unused timer; turning it green makes each timer add its 5..19 seconds
			// only once.
			if(other.renderer.material.color == Color.red)
			{
				other.audio.Play();
				game_time += Random.Range(5,20);
				other.renderer.material.color = Color.green;
			}
			

		}
		// The four enemy projectile tags share one pattern and differ only in health damage: 2..4,
		// 5..9, 10..19 and 10..19.
		if(other.CompareTag("ebomb1_1"))
		{		
			Destroy(other.gameObject);
			if(armor1 == 0 && armor2 == 0 && armor3 == 0)
			{
				health -= Random.Range(2,5);
				player_hit += 0.2f;
			}
			else
			{
				lerp1 = Screen.width - 160;
			}
			armor1 -= Random.Range(15,20);
			armor2 -= Random.Range(10,15);
			armor3 -= Random.Range(5,10);

				
		}
		if(other.CompareTag("ebomb1_2"))
		{
			
			Destroy(other.gameObject);
			if(armor1 == 0 && armor2 == 0 && armor3 == 0)
			{
				health -= Random.Range(5,10);
				player_hit += 0.2f;
			}
			else
			{
				lerp1 = Screen.width - 160;
			}
			armor1 -= Random.Range(15,20);
			armor2 -= Random.Range(10,15);
			armor3 -= Random.Range(5,10);

		}
		if(other.CompareTag("ebomb1_3"))
		{
			
			Destroy(other.gameObject);
			if(armor1 == 0 && armor2 == 0 && armor3 == 0)
			{
				health -= Random.Range(10,20);
					player_hit += 0.2f;
			}
			else
			{
				lerp1 = Screen.width - 160;
			}
			armor1 -= Random.Range(15,20);
			armor2 -= Random.Range(10,15);
			armor3 -= Random.Range(5,10);

				
		}
		if(other.CompareTag("ebomb2_2"))
		{
			other.name = "bomb_die";
			Destroy(other.gameObject);
			
			if(armor1 == 0 && armor2 == 0 && armor3 == 0)
			{
				health -= Random.Range(10,20);
				player_hit += 0.2f;
			}
			else
			{
				lerp1 = Screen.width - 160;
			}
			armor1 -= Random.Range(15,20);
			armor2 -= Random.Range(10,15);
			armor3 -= Random.Range(5,10);
				
		}

		if(health > 0)
		{
			if(other.CompareTag("utility"))
			{
				Instantiate(hit_utility[0], transform.position, Quaternion.identity);
				Destroy(other.gameObject);
				// Heals 10..19; any excess over 100 is trimmed by the clamp in OnGUI.
				health += Random.Range(10,20);
			}
			// Bullet, rocket, speeder and armor pickups are destroyed only inside this block, so
			// without MainMenu they stay in the scene.
			if(GameObject.Find("MainMenuActive"))
			{
				GameObject main = GameObject.Find("MainMenuActive");
				MainMenu mm     = main.GetComponent<MainMenu>();

			if(other.CompareTag("bullets"))
			{
				Instantiate(hit_utility[0], transform.position, Quaternion.identity);
				mm.bullets += 50;
				Destroy(other.gameObject);
			}
			if(other.CompareTag("rokets"))
			{
				Instantiate(hit_utility[0], transform.position, Quaternion.identity);
				mm.rokets += 10;
				Destroy(other.gameObject);
			}
			if(other.CompareTag("speeder"))
			{
				Instantiate(hit_utility[0], transform.position, Quaternion.identity);
				mm.speeder += 25;
				Destroy(other.gameObject);
			}
			if(other.CompareTag("armor"))
			{
				Instantiate(hit_utility[0], transform.position, Quaternion.identity);
				Destroy(other.gameObject);
			}

		}
			if(other.CompareTag("coin"))
			{
				// Sets the coin component's coin_hit flag; money and moneyKill rise by 25 here and
				// by 10 for coin2, but only when MainMenu exists.
				coin coin = other.GetComponent<coin>();
				coin.coin_hit = true;
				Instantiate(hit_utility[1], transform.position, Quaternion.identity);
				if(GameObject.Find("MainMenuActive"))
				{
					GameObject main = GameObject.Find("MainMenuActive");
					MainMenu mm     = main.GetComponent<MainMenu>();
					mm.money += 25;
					mm.moneyKill += 25;
				}
				
			}
			if(other.CompareTag("coin2"))
			{
				coin coin = other.GetComponent<coin>();
				coin.coin_hit = true;
				Instantiate(hit_utility[1], transform.position, Quaternion.identity);
				if(GameObject.Find("MainMenuActive"))
				{
					GameObject main = GameObject.Find("MainMenuActive");
					MainMenu mm     = main.GetComponent<MainMenu>();
					mm.money += 10;
					mm.moneyKill += 10;
				}
				
			}
		} 
	}
	void Start()
	{

		if(GameObject.Find("MainMenuActive"))
		{
			GameObject main = GameObject.Find("MainMenuActive");
			MainMenu mm     = main.GetComponent<MainMenu>();

			// A current_armor of 0 leaves every armor at 0, so hits go straight to health.
			if(mm.current_armor == 1)
			{
				armor1 = 100;
			}
			if(mm.current_armor == 2)
			{
				armor2 = 100;
			}
			if(mm.current_armor == 3)
			{
				armor3 = 100;
			}

		
		}

	}
	void OnGUI()
	{
		// These clamps are the only place the ranges are enforced, so values can sit outside them
		// between GUI calls.
		health = Mathf.Clamp(health,0,100);
		armor1 = Mathf.Clamp(armor1,0,100);
		armor2 = Mathf.Clamp(armor2,0,100);
		armor3 = Mathf.Clamp(armor3,0,100);
		camera_shock = Mathf.Clamp(camera_shock,0,60);

		GUI.skin = wave_skin;
		GUI.Label(new Rect(130,20, 100, 20), "Start");
		GUI.color = Color.green;
		GUI.Label(new Rect((Screen.width-80)/4+75,20, 100, 20), "(Wave-2)");
		GUI.color = Color.yellow;
		GUI.Label(new Rect((Screen.width-160)/2+50,20, 100, 20), "(Wave-3)");
		GUI.color = Color.red;
		GUI.Label(new Rect((Screen.width-160)/(1+1/3f)+5,20, 100, 20), "(Wave-4)");
		GUI.color = Color.white;
		GUI.Label(new Rect(Screen.width-160,20, 100, 20), "Finish");
		
		GUI.skin = line_skin;
		// The slider shows the car's z on a 0..4800 scale, while the wave checks below use twice
		// that value.
		GUI.HorizontalSlider(new Rect(150, 50, Screen.width-300, 10), road_line,0, 4800);

		// Each call closes 10% of the gap. For example, at width 1000 a jolted 840 becomes 842,
		// then 843.8, approaching 860.
		lerp1 = Mathf.Lerp(lerp1,Screen.width-140,0.1f);
		lerp2 = Mathf.Lerp(lerp2,Screen.width-140,0.1f);
		lerp3 = Mathf.Lerp(lerp3,Screen.width-140,0.1f);
		lerp4 = Mathf.Lerp(lerp4,Screen.width-140,0.1f);

		if(GameObject.Find("MainMenuActive"))
		{
						GameObject main = GameObject.Find("MainMenuActive");
						MainMenu mm     = main.GetComponent<MainMenu>();
						// Menu armor 0 and 1 draw the same icon and armor1, which stays 0 when no
						// armor was chosen.
						if(mm.current_armor == 0)
						{

							GUI.Label(new Rect(lerp1,Screen.height-245, 150, 100), tex2d[6]);
							GUI.Label(new Rect(lerp1+5,Screen.height-245, 150, 100), armor1.ToString());
						}
						if(mm.current_armor == 1)
						{
							
							GUI.Label(new Rect(lerp1,Screen.height-245, 150, 100), tex2d[6]);
							GUI.Label(new Rect(lerp1+5,Screen.height-245, 150, 100), armor1.ToString());
						}
						if(mm.current_armor == 2)
						{
							
							GUI.Label(new Rect(lerp1,Screen.height-245, 150, 100), tex2d[7]);
							GUI.Label(new Rect(lerp1+5,Screen.height-245, 150, 100), armor2.ToString());
						}
						if(mm.current_armor == 3)
						{
							
							GUI.Label(new Rect(lerp1,Screen.height-245, 150, 100), tex2d[8]);
							GUI.Label(new Rect(lerp1+5,Screen.height-245, 150, 100), armor3.ToString());
						}
						
		}
			GUI.Label(new Rect(lerp2,Screen.height-195, 150, 100), tex2d[5]);
			GUI.Label(new Rect(lerp2+5,Screen.height-195, 150, 100), ""+ Mathf.Round(speeder));
			GUI.Label(new Rect(lerp3,Screen.height-140, 150, 100), tex2d[1]);
			GUI.Label(new Rect(lerp3+5,Screen.height-140, 150, 100), gun1_bul1.ToString());
			GUI.Label(new Rect(lerp4,Screen.height-90, 150, 100), tex2d[0]);
			GUI.Label(new Rect(lerp4+5,Screen.height-90, 150, 100), gun1_bul2.ToString());

			if(GameObject.Find("MainMenuActive"))
			{
				GameObject main = GameObject.Find("MainMenuActive");
				MainMenu mm     = main.GetComponent<MainMenu>();
				money = mm.money;
			}
			GUI.Label(new Rect(-5,Screen.height-110, 150, 100), tex2d[2]);
			GUI.Label(new Rect(20,Screen.height-127, 100, 100), money.ToString()+"$");

			// Fades the green and blue channels with health; at health 25 the tint is (1, 0.25,
			// 0.25).
			GUI.color = new Color(1, health/100, health/100);
			GUI.Label(new Rect(5,1, 100, 100), tex2d[3]);
			GUI.color = new Color(1, 1, 1);
			GUI.Label(new Rect(-5,-5, 100, 100), health.ToString());
			GUI.Label(new Rect(Screen.width-100,1, 100, 100), tex2d[4]);
			GUI.Label(new Rect(Screen.width-130,-3, 150, 100), ((int)game_time).ToString());

		GUI.skin = Start_skin;
		if(time < 2)
		{
			// Rounds |time-3|: time 0 shows 3, time 1.0 shows 2 and time 1.9 shows 1.
			GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-100, 200, 200), "" + Mathf.Round(Mathf.Abs(time-3)));
			// Holding x_lerp at -600 makes the first banner slide in from off-screen left.
			x_lerp = -600;
		}
		else
		{
			// Each window is 10 wide in road_line*2, which is 5 units of z; for example, z 1252
			// doubles to 2504 and selects Wave-2. Each call inside a window resets the banner, so
			// the slide plays out after the car leaves it.
			if(road_line*2  < 2500)
			{
				wave_num = "Start";
			} 
			else if (road_line*2  > 2500 && road_line*2  < 2510 )
			{
				time_text = 0;
				x_lerp = -600;
				wave_num = "Wave-2";
			}
			else if (road_line*2  > 4800 && road_line*2  < 4810)
			{
				time_text = 0;
				x_lerp = -600;
				wave_num = "Wave-3";
			}
			else if (road_line*2  > 7100 && road_line*2  < 7110)
			{
				time_text = 0;
				x_lerp = -600;
				wave_num = "Wave-4";
			}
			else if (road_line*2  > 9650 && road_line*2  < 9660)
			{
				time_text = 0;
				x_lerp = -600;
				wave_num = "Finish";
			}

			// Outside the windows wave_num keeps its last value. "Finish" has no colour case and
			// keeps the white set above.
			if (wave_num == "Start")
			{
				GUI.color = Color.white;
			}
			else if(wave_num == "Wave-2")
			{
				GUI.color = Color.green;
			}
			else if(wave_num == "Wave-3")
			{
				GUI.color = Color.yellow;
			}
			else if(wave_num == "Wave-4")
			{
				GUI.color = Color.red;
			}
			
			GUI.Label(new Rect(x_lerp,Screen.height/2-100, 600, 200), wave_num);
		}


	}
	void Update()
	{
		// Space toggles the boost between 0 and 1 only while there is speeder stock, and the
		// toggle drops to 0 once the stock is empty.
		if(speeder > 0)
		{
			if(Input.GetKeyDown(KeyCode.Space))
			{
				speeder_shot ++;
				
				if(speeder_shot > 1)
				{
					speeder_shot = 0;
				}
			}
		}
		if(speeder <= 0)
		{
			speeder_shot = 0;
		}

		// Steering is taken only while alive and before the finish. x reaches ±0.25, and y is -0.9
		// at full forward, 0.1 with no input and 1.1 in full reverse. The camera yaw lerp from 0
		// toward h*10 at 0.1 yields h degrees.
		if(health != 0 && finishTime == 4)
		{

			Camera.main.transform.rotation = Quaternion.Euler(50, Mathf.Lerp(0,Input.GetAxis("Horizontal")*10,0.1f), 0);
			x =  Input.GetAxis("Horizontal")/4;
			y = -Input.GetAxis("Vertical") + 0.1f; 
			
		}
		else
		{
			x = 0;
			y = 0;
		}

		// Wheels spin unless reverse input is held, which instead switches on the two lights.
		if (Input.GetAxis("Vertical") > -0.1f) 
		{
			wheels[0].Rotate(-speed*2, 0, 0);
			wheels[1].Rotate(speed*2, 0, 0);
			wheels[2].Rotate(-speed*2, 0, 0);
			wheels[3].Rotate(speed*2, 0, 0);
			light[0].enabled = false;
			light[1].enabled = false;

		}
		else
		{
			light[0].enabled = true;
			light[1].enabled = true;
		}


			if(time > 2)
			{
				if(Input.GetAxis("Vertical") < 0.1f)
				{
					// Engine pitch eases toward 2, or toward 3 when vertical input is at least
					// 0.1.
					audio.pitch = Mathf.Lerp(audio.pitch, 2.0f, 0.05f);
				}
				else
				{
					audio.pitch = Mathf.Lerp(audio.pitch, 3.0f, 0.05f);
				}
				
				
			}
		
	

	}

	/// <summary>
	/// Timers here advance by fixed constants per step, not by Time.deltaTime.
	/// </summary>
	void FixedUpdate ()
	{
		GameObject main = GameObject.Find("MainMenuActive");
		// mm is null without MainMenu, and every block that checks mm is then skipped.
		MainMenu mm     = main ? main.GetComponent<MainMenu>() : null;
		if(mm)
		{
			// The gun and HUD checks read these copies, so a decrement of mm.bullets shows up in
			// gun1_bul1 on the next step.
			gun1_bul1 = mm.bullets;
			gun1_bul2 = mm.rokets;
			speeder = mm.speeder;
			mm.time = (int)game_time;
			mm.health = (int)health;
		}
		// Eases the field of view 5% toward 60 each step, so the +3 from a hit decays back.
		camera_shock = Mathf.Lerp(camera_shock,60,0.05f);
		Camera.main.fieldOfView = camera_shock;
		// The boost doubles the fire rate of both gun kinds and drains mm.speeder by 0.1 per step,
		// so a 25 pickup lasts 250 steps.
		if(speeder_shot == 1)
		{
			shot_speed = 10;
			shot_speed2 = 2;
			mm.speeder = Mathf.MoveTowards(mm.speeder, 0, 0.1f);
				lerp2 = Screen.width-160;
		}
		else
		{
			
			shot_speed = 5;
			shot_speed2 = 1;
		}
		if(health > 20)
		{
			// A single 0.2 hit clears in 40 steps above 20 health and in 80 steps at 20 or below.
			player_hit = Mathf.MoveTowards(player_hit, 0, 0.005f);
		}
		else
		{
			player_hit = Mathf.MoveTowards(player_hit, 0, 0.0025f);
		}

		healthGUI.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		if(player_hit != 0)
		{
			healthGUI.enabled = true;
		}
		else
		{
			healthGUI.enabled = false;
		}
		healthGUI.color = new Color(1f,0f,0f,player_hit);

		// time advances until it passes 2, then time_text advances; both stop once time_text
		// reaches 5.
		if(time_text < 5)
		{
			if(time > 2)
			{
				time_text += 0.02f;
			}
			else
			{
				time += 0.02f;
			}

			
			if(time_text < 3)
			{
				// Screen.width/2-300 centres the 600-wide label; after time_text reaches 3 the
				// banner slides off to the right.
				x_lerp = Mathf.Lerp(x_lerp,Screen.width/2-300, 0.05f);
			}
			else
			{
				x_lerp = Mathf.Lerp(x_lerp,Screen.width+600, 0.05f);
			}
		}

		if(health == 0)
		{
			
			healthGUI.color = new Color(1f,0f,0f,player_hit);
			// Speed loses 4% per step, so 5 falls below 1 after about 40 steps.
			speed = Mathf.Lerp(speed, 0, 0.04f);
			if(speed < 1)
			{
				foreach (Transform trans in transform) 
				{
					if (trans.name == "smoke") 
					{
						trans.gameObject.SetActive(false);
					}
					if(trans.GetComponent<MeshRenderer>())	
					{
						trans.gameObject.renderer.enabled = false;	
					}
				}
				foreach (Transform trans in body) 
				{
					if(trans.GetComponent<MeshRenderer>())	
					{
						trans.gameObject.active = false;	
					}
				}

				// Setting speed to 0 makes the explosion spawn only once and starts the 4-unit
				// die_time.
				if(speed != 0)
				{
					Instantiate(die_bomb, transform.position, Quaternion.identity);
					speed = 0;
					die_time = 4;
				}
			}
			if(die_time > 0)
			{
				// At 0.03 per step, die_time drops below 0 after 134 steps, and then the menu is
				// shown.
				die_time -= 0.03f;
			}
			
			
			
			if(speed == 0 && die_time < 0 && mm)
			{
				mm.button_click.audio.Play();
				mm.game_menu = 2;
				
			}
			
		}
		
		

		road_line = transform.position.z;

		if(time > 0.5f)
		{
			if(!audio.isPlaying)
				audio.Play();
		}
		if(time > 2)
		{
			// speed2 starts at 0 and closes 2% of the gap to speed each step, so car and camera
			// start slowly and also slow down on death.
			speed2 = Mathf.Lerp(speed2,speed,0.02f);
			
			if((int)game_time == 0)
			{
				player_hit = 1;
				health = 0;
			}
			
			if(health != 0 && mm)
			{
				// The mounted gun set is chosen by which named object exists in the scene.
				if(GameObject.Find("Guns1_1"))
				{
					
					GameObject gun1_1 = GameObject.Find("gun1-11");
					GameObject gun1_2 = GameObject.Find("gun1-12");
					if(Input.GetMouseButton(0) && gun1_bul1 > 0)
					{			
						// At shot_speed 5, holding the button adds 0.1 per step. Release sets 0.9,
						// so the first shot comes within about 2 steps. The left muzzle fires past
						// 1 and the right past 2, then wait_shot resets to 0, so a pair fires
						// roughly every 21 steps, or every 11 with boost.
						wait_shot += shot_speed*0.02f;
					
					}
					else
					{
						wait_shot = 0.9f;
					}
					if(wait_shot > 1 && cur_shot == 0)
					{
						Instantiate(guns1_bomb[0], gun1_1.transform.position+ Vector3.forward*2, Quaternion.identity);


						// Spawned pitched 90 degrees and pushed up and sideways, left for this
						// muzzle and right for the other, then parented so it moves with the car.
						GameObject bullet_hole1 = Instantiate(bullet_hole, gun1_1.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole1.rigidbody.AddForce(-50,200,0);
						bullet_hole1.transform.parent = transform;

						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 1;
					}
					if(wait_shot > 2 && cur_shot == 1)
					{
						Instantiate(guns1_bomb[0], gun1_2.transform.position+ Vector3.forward*2, Quaternion.identity);


						GameObject bullet_hole2 = Instantiate(bullet_hole, gun1_2.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole2.rigidbody.AddForce(50,200,0);
						bullet_hole2.transform.parent = transform;
						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 0;
						wait_shot = 0;
					}
				}

				if(GameObject.Find("Guns1_2"))
				{
					
					GameObject gun1_1 = GameObject.Find("gun1-21");
					GameObject gun1_2 = GameObject.Find("gun1-22");
					if(Input.GetMouseButton(0) && gun1_bul1 > 0)
					{			
						wait_shot += shot_speed*0.02f;
						
					}
					else
					{
						wait_shot = 0.9f;
					}
					if(wait_shot > 1 && cur_shot == 0)
					{
						Instantiate(guns1_bomb[1], gun1_1.transform.position+ Vector3.forward*2, Quaternion.identity);
						
						
						GameObject bullet_hole1 = Instantiate(bullet_hole, gun1_1.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole1.rigidbody.AddForce(-50,200,0);
						bullet_hole1.transform.parent = transform;
						
						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 1;
					}
					if(wait_shot > 2 && cur_shot == 1)
					{
						Instantiate(guns1_bomb[1], gun1_2.transform.position+Vector3.forward*2, Quaternion.identity);
						
						
						GameObject bullet_hole2 = Instantiate(bullet_hole, gun1_2.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole2.rigidbody.AddForce(50,200,0);
						bullet_hole2.transform.parent = transform;
						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 0;
						wait_shot = 0;
					}
				}
				if(GameObject.Find("Guns1_3"))
				{
					
					GameObject gun1_1 = GameObject.Find("gun1-31");
					GameObject gun1_2 = GameObject.Find("gun1-32");
					if(Input.GetMouseButton(0) && gun1_bul1 > 0)
					{			
						wait_shot += shot_speed*0.02f;
						
					}
					else
					{
						wait_shot = 0.9f;
					}
					if(wait_shot > 1 && cur_shot == 0)
					{
						Instantiate(guns1_bomb[2], gun1_1.transform.position+Vector3.forward*2, Quaternion.identity);
						
						
						GameObject bullet_hole1 = Instantiate(bullet_hole, gun1_1.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole1.rigidbody.AddForce(-50,200,0);
						bullet_hole1.transform.parent = transform;
						
						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 1;
					}
					if(wait_shot > 2 && cur_shot == 1)
					{
						Instantiate(guns1_bomb[2], gun1_2.transform.position+ Vector3.forward*2, Quaternion.identity);
						
						
						GameObject bullet_hole2 = Instantiate(bullet_hole, gun1_2.transform.position, Quaternion.Euler(90,transform.eulerAngles.y,transform.eulerAngles.z)) as GameObject;
						bullet_hole2.rigidbody.AddForce(50,200,0);
						bullet_hole2.transform.parent = transform;
						mm.bullets --;
						lerp3 = Screen.width-160;
						cur_shot = 0;
						wait_shot = 0;
					}
				}
				
				if (GameObject.Find("Guns2_1"))
				{
					GameObject gun2_1 = GameObject.Find("guns2-1");
					if(Input.GetMouseButton(1) && wait_shot2 == 0 && gun1_bul2 > 0)
					{
						// wait_shot2 is set to 1 only from 0, and the launch happens in the same
						// step. MoveTowards then drops it below 1, giving one launch per cooldown
						// of 50 steps, or 25 with boost.
						wait_shot2 = 1;
					}
					if(wait_shot2 == 1)
					{
						Instantiate(guns1_bomb[3], gun2_1.transform.position+ Vector3.forward*2, Quaternion.identity);
						mm.rokets --;
						lerp4 = Screen.width-160;
					}
					wait_shot2 = Mathf.MoveTowards(wait_shot2,0,shot_speed2*0.02f);
				}

				if (GameObject.Find("Guns2_2"))
				{
					GameObject gun2_1 = GameObject.Find("guns2-2");
					if(Input.GetMouseButton(1) && wait_shot2 == 0 && gun1_bul2 > 0)
					{
						wait_shot2 = 1;
					}
					if(wait_shot2 == 1)
					{
						Instantiate(guns1_bomb[4], gun2_1.transform.position+ Vector3.forward*2, Quaternion.identity);
						mm.rokets --;
						lerp4 = Screen.width-160;
					}
					wait_shot2 = Mathf.MoveTowards(wait_shot2,0,shot_speed2*0.02f);
				}

				if (GameObject.Find("Guns2_3"))
				{
					GameObject gun2_1 = GameObject.Find("guns2-3");
					// This fan of four needs more than 3 rockets and spends 4, offset ±0.25 and
					// ±0.5 sideways and turned ±2 and ±4 degrees.
					if(Input.GetMouseButton(1) && wait_shot2 == 0 && gun1_bul2 > 0 && mm.rokets > 3)
					{
						wait_shot2 = 1;
					}
					if(wait_shot2 == 1)
					{
						Instantiate(guns1_bomb[3], gun2_1.transform.position+ new Vector3(0.25f,0,1), Quaternion.Euler(0,2,0));
						Instantiate(guns1_bomb[3], gun2_1.transform.position+ new Vector3(0.5f,0,1), Quaternion.Euler(0,4,0));
						Instantiate(guns1_bomb[3], gun2_1.transform.position+ new Vector3(-0.25f,0,1), Quaternion.Euler(0,-2,0));
						Instantiate(guns1_bomb[3], gun2_1.transform.position+ new Vector3(-0.5f,0,1), Quaternion.Euler(0,-4,0));

						mm.rokets -= 4;
						lerp4 = Screen.width-160;
					}
					wait_shot2 = Mathf.MoveTowards(wait_shot2,0,shot_speed2*0.02f);
				}

				
			}

			// Braking (positive y) is halved and accelerating is quartered, so full forward gives
			// -0.225 and full reverse 0.55. Only Update rewrites y, so repeated fixed steps shrink
			// it again.
			if( y > 0)
			{
				y = y/2;
			}
			else
			{
				y = y/4;
			}
			smoth_x = Mathf.SmoothDamp(smoth_x, x, ref xVelocity, 0.05f);
			smoth_y = Mathf.SmoothDamp(smoth_y, y, ref yVelocity, 0.05f);
		}
		// z grows by speed2*deltaTime minus smoth_y, and x by smoth_x; until the countdown ends
		// all three are 0, so the car stays still.
		transform.position -= new Vector3 (-smoth_x,0, smoth_y - speed2*Time.deltaTime);

		// The finish is at z 4845. Until then game_time loses 0.02 per step, one unit every 50
		// steps.
		if(road_line*2 < 9690)
		{
			game_time = Mathf.MoveTowards(game_time, 0, 0.02f);
			Camera.main.transform.position -= new Vector3 (0,0, -speed2 * Time.deltaTime);
			speed3 = speed2;
		}
		else
		{
			// Raising the upper bound lets the car roll on ahead while the camera stops.
			min_max_z.y = min_max_z.y + 100;
			speed3 = Mathf.Lerp(speed3, 0, 0.1f);
			Camera.main.transform.position -= new Vector3 (0,0, -speed3 * Time.deltaTime);
			// finishTime takes 200 steps to go from 4 to 0, and it leaves 4 on the first step,
			// which blocks steering.
			finishTime = Mathf.MoveTowards(finishTime,0,0.02f);
			if(finishTime == 0 && mm)
			{
				// Records the highest level index reached, never storing level 4.
				if(mm.currentGameLevel < Application.loadedLevel && Application.loadedLevel != 4)
				{
					mm.currentGameLevel = Application.loadedLevel;
				}
				mm.game_menu = 2;
				mm.button_click.audio.Play();
			}
		}
		





		

		if(transform.position.x > -13 && transform.position.x < 13 && health != 0)
		{
			// Yaw follows steering, for example smoth_x 0.25 gives 205 degrees; the body pitches
			// by smoth_y*20 and rolls by smoth_x*40. At the lane edges or when dead, both ease
			// back to straight.
			transform.rotation = Quaternion.Euler(0,180 + smoth_x*100,0);
			body.rotation = Quaternion.Euler(smoth_y*20, transform.eulerAngles.y ,smoth_x*40);
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,180,0), 0.1f);
			body.rotation = Quaternion.Slerp(body.rotation , transform.rotation, 0.1f);
		}

		// Keeps the car within ±13 on x and inside the camera-relative z window.
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -13, 13),transform.position.y ,Mathf.Clamp(transform.position.z, Camera.main.transform.position.z + min_max_z.x, Camera.main.transform.position.z + min_max_z.y));
	}



}
