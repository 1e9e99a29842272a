/*
 * Keeps one menu object alive across scene loads and uses it both as the front-end menu and garage
 * and as the in-game pause and game-over overlay. Start locks all shop items and binds the window
 * callbacks. Update re-applies the selected car, gun tiers and colors to scene objects on every
 * frame. OnGUI picks which windows to draw from the loaded scene name, menu_scelect and game_menu.
 * It then runs a logo curtain whose second pass loads the chosen level. Progress goes to
 * PlayerPrefs on each frame the garage is shown, and the Load button reads it back.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	
	public GameObject	create_car;	
	public AudioSource 	select_car;	
	public AudioSource 	select_guns;	
	public AudioSource 	button_click;
	public GameObject[]	cars;
	public string[]		quality1;
	public GUISkin		GarageSkin;	
	public GUISkin		gunsSkin;	
	public GUITexture	bgmenu;
	/// <summary>
	/// Multiplier on Screen.height that sets how far logoTimer may run: 1 only opens the curtain,
	/// while 2 also closes it again and then loads the level.
	/// </summary>
	float 				logoMode			= 1;
	/// <summary>
	/// Quality choice kept in the range 2..4. The selection grid works in 0..2, so the default 3
	/// shows the middle cell.
	/// </summary>
	int 				qmode				= 3;
	public Texture2D	logoUp;
	public Texture2D	logoDown;
	/// <summary>
	/// Counts up at 500 per second while the curtain animates; the in-game P key only pauses once
	/// it is past 200.
	/// </summary>
	public float		logoTimer;
	private float		logoLerp;
	/// <summary>
	/// Volume on a 0..100 scale, divided by 100 before it is applied to AudioListener.volume.
	/// </summary>
	public float		sndvolume			= 50;
	public GUISkin		mainmenu_skin;
	public GUISkin		mainmenu_skin2;
	public GUISkin		mainmenu_skin3;
	public int			money;
	string				my_name				= string.Empty;
	public int			bullets				= 100;
	public int			rokets				= 20;
	/// <summary>
	/// Each entry is "Lock" until bought and then "Free"; index i holds tier i + 1 of that item.
	/// </summary>
	private string[]	guns1_status;
	private string[]	guns2_status;
	private string[]	armor_status;
	/// <summary>
	/// The weapon and armor fields below hold a tier: 0 means nothing is equipped, and 1..3 pick
	/// Low, Normal or High.
	/// </summary>
	public int			current_car;
	public int			current_gun1;
	public int			current_gun2;
	public int			current_armor;
	public float		speeder;
	/// <summary>
	/// Which shop sub-window is open: 0 none, 1 guns, 2 rockets, 3 armor, 4 consumables.
	/// </summary>
	private int			current_guns;
	string 				menu_name			= "Main Menu";
	/// <summary>
	/// Slide-in positions for the garage windows. Off-screen start values are written back on Back
	/// so that the windows slide in again.
	/// </summary>
	float 				win_lerp			= -200;
	float				win_lerp1			= -200;
	float 				win_lerp2			= -200;
	float				win_lerp3			= Screen.width + 51 ;
	float				but_lerp			= -100;
	public float		level_game;
	public string		current_level;
	/// <summary>
	/// car_color tints body material 0; car_color2 tints materials 1 and 2.
	/// </summary>
	Color 				car_color			= Color.white;
	Color 				car_color2			= Color.white;
	public Texture2D	car_color_tex;	
	
	/// <summary>
	/// Per-car appearance data. pic_tex is the car's garage button image, car_skin_tex holds at
	/// least four body textures, and car_material needs at least three entries.
	/// </summary>
	[System.Serializable]
	public class car_skin{
		public Texture2D	pic_tex;
		public Texture2D[] 	car_skin_tex;
		public Material[] 	car_material;
	}
	public car_skin[]	carSkin;
	bool 				sound				= true;
	bool 				mousic				= true;
	bool 				effects				= true;
	public Texture2D[]	gun_tex;
	public GameObject 	car1;
	/// <summary>
	/// Top-level menu screen: 0 main menu, 1 garage, 2 level selection.
	/// </summary>
	int menu_scelect;
	/// <summary>
	/// Sub-page of the main menu window; 0 shows the root buttons.
	/// </summary>
	int manu_batton;
	float glow						= 1;
	float win_lerp4;
	float win_lerp5;
	/// <summary>
	/// Level picked in the selection grid (1..3); the scene loaded for it has build index
	/// currentGameLevel2 + 1.
	/// </summary>
	public int currentGameLevel2 	= 1;
	/// <summary>
	/// Page of the Color window: 0 buttons, 1 body sliders, 2 second-color sliders, 3 skin choice.
	/// </summary>
	int car_color_menu				= 0;
	
	/// <summary>
	/// Callbacks for GUI.Window, stored once in Start and reused on every OnGUI call.
	/// </summary>
	GUI.WindowFunction window_garage1;
	GUI.WindowFunction window_guns1;
	GUI.WindowFunction window_guns2;
	GUI.WindowFunction window_guns3;
	GUI.WindowFunction window_guns4;
	GUI.WindowFunction window_garage2;
	GUI.WindowFunction window_garage3;
	GUI.WindowFunction window_garage4;
	GUI.WindowFunction window_garage5;
	GUI.WindowFunction window_garage6;
	GUI.WindowFunction window_garage7;
	GUI.WindowFunction window_garage8;
	GUI.WindowFunction menu1;
	
	/// <summary>
	/// Scene gun objects for tiers 1..3, looked up by name in Update because they live in each
	/// loaded scene.
	/// </summary>
	public GameObject[]	guns1;
	public GameObject[]	guns2;
	/// <summary>
	/// In-game overlay state: 0 playing, 1 pause window, 2 game-over window. Any nonzero value also
	/// fades the sound out.
	/// </summary>
	[HideInInspector]
	public int			game_menu;

	/// <summary>
	/// Set to 1 once a gameplay scene runs. From then on Update destroys any object still named
	/// "MainMenu", so a second copy brought in by reloading the menu scene does not survive.
	/// </summary>
	int					menu_destroy;
	bool				load_menu;
	public bool			levels;
	string 				guns1_level 	= string.Empty;
	string 				guns2_level 	= string.Empty;
	string 				armor_level 	= string.Empty;
	string 				power_level 	= string.Empty;
	public float		power_car;
	Color 				bg_color;
	/// <summary>
	/// The counters below feed the game-over score.
	/// </summary>
	[HideInInspector]
	public int			enemysKill;
	[HideInInspector]
	public int			moneyKill;
	[HideInInspector]
	public int			time;
	[HideInInspector]
	public int			health;
	[HideInInspector]
	public int			bestScore;
	/// <summary>
	/// Highest unlocked level; 0 and 1 both unlock only the first level in Game_levels.
	/// </summary>
	public int			currentGameLevel;
	int					scoreLevel1;
	int					scoreLevel2;
	int					scoreLevel3;
	
	/// <summary>
	/// X position of the marker under the active shop tab, eased toward that tab's offset.
	/// </summary>
	float				x_pos1			= 0;

	/// <summary>
	/// Sets up the state that Update and OnGUI rely on, so it must run before either reads the
	/// arrays or the delegates.
	/// </summary>
	void Start () {

		Screen.showCursor			= true;
		Screen.lockCursor			= false;
		
		// All nine shop items start locked; New Game and Save reset them to "Lock" again.
		guns1_status 				= new string[3];
		guns2_status 				= new string[3];
		armor_status 				= new string[3];

		guns1_status[0] 			= ("Lock");
		guns1_status[1] 			= ("Lock");
		guns1_status[2] 			= ("Lock");
		guns2_status[0] 			= ("Lock");
		guns2_status[1] 			= ("Lock");
		guns2_status[2] 			= ("Lock");
		armor_status[0] 			= ("Lock");
		armor_status[1] 			= ("Lock");
		armor_status[2] 			= ("Lock");
				
		// Keeps this object and all its fields through Application.LoadLevel; every later scene
		// check depends on this.
		DontDestroyOnLoad(gameObject);
		// Fresh empty slots. Update fills them by name once all three gun objects of a group
		// exist.
		guns1						= new GameObject[3];
		guns2						= new GameObject[3];
		// The integer overload excludes its upper bound, so this picks car 0 or 1.
		current_car 				= Random.Range(0,2);
		// Starts the slider colors from the materials' present colors, so Update writes back the
		// same values at first.
		car_color					= carSkin[current_car].car_material[0].color;
		car_color2					= carSkin[current_car].car_material[1].color;
		
		window_garage1 				= Garage_Guns;
		window_guns1 				= car_guns1;
		window_guns2 				= car_guns2;
		window_guns3 				= car_guns3;
		window_guns4 				= car_guns4;
		window_garage2 				= Garage_Color;
		window_garage3 				= Garage_Money;
		window_garage4				= Garage_Level;
		window_garage5				= Garage_Menu;
		window_garage6				= Game_Menu;	
		window_garage7				= Game_levels;
		window_garage8				= Game_Finish;
		menu1						= Menu1;
	}
	
	/// <summary>
	/// Runs after each scene load. Build index 1 is the menu scene, where the car spawn anchor is
	/// found and a car respawn is flagged for Update.
	/// </summary>
	void OnLevelWasLoaded (int level) {
		if(level == 1){
			// A reference from an earlier scene compares equal to null once that object is
			// destroyed, so the anchor is looked up again after a reload.
			if(GameObject.Find("CreateCar") && create_car == null){
				create_car 	= GameObject.Find("CreateCar");
			}		
			load_menu	= true;
		}
	}
	
	/// <summary>
	/// Per-frame upkeep: clamps resources, fades audio, respawns the menu car and syncs gun
	/// visibility with the equipped tiers.
	/// </summary>
	void Update () {	
		
		// Caps bullets at 500, speeder at 200 and rockets at 100, whatever path raised them; for
		// example, 550 bullets become 500.
		bullets		= Mathf.Clamp(bullets,0,500);
		speeder		= Mathf.Clamp(speeder,0,200);
		rokets		= Mathf.Clamp(rokets,0,100);
		
		if(Input.GetKeyDown(KeyCode.F)){Screen.fullScreen = true;}
		/////////////////////  SOUND OPTION /////////////////////////////////
		if(sound && game_menu == 0){
			// Moves at most 0.02 per frame: at volume 50 the target is 0.5, so rising from 0 takes
			// 25 frames. While paused it heads to 0 instead.
			AudioListener.volume 	= Mathf.MoveTowards(AudioListener.volume,sndvolume / 100,0.02f);
		}
		else{
			AudioListener.volume 	= Mathf.MoveTowards(AudioListener.volume,0,0.02f);
		}
		if(mousic){
			// Background music comes from this object's own AudioSource and is restarted whenever
			// it has stopped.
			audio.mute	= false;
			if(!audio.isPlaying){	audio.Play();}
		}
		else{
			audio.mute	= true;	
			audio.Stop();
		}
		//////////////// set car power  ////////////////////////////
		power_car	= current_gun1 + current_gun2 + current_armor;
		// Turns each tier into a star string for the Level window: tier 2 gives "* *". Any value
		// outside 0..3 keeps the previous string.
		if(current_gun1 == 0){guns1_level		= string.Empty;}
		if(current_gun1 == 1){guns1_level		= "*";}
		if(current_gun1 == 2){guns1_level		= "* *";}
		if(current_gun1 == 3){guns1_level		= "* * *";}
		if(current_gun2 == 0){guns2_level		= string.Empty;}
		if(current_gun2 == 1){guns2_level		= "*";}
		if(current_gun2 == 2){guns2_level		= "* *";}
		if(current_gun2 == 3){guns2_level		= "* * *";}
		if(current_armor == 0){armor_level		= string.Empty;}
		if(current_armor == 1){armor_level		= "*";}
		if(current_armor == 2){armor_level		= "* *";}
		if(current_armor == 3){armor_level		= "* * *";}
		//////////////// create random car  ////////////////////////////
		if(load_menu){
			// Clears any car under the anchor, spawns the current car at a fixed world point with
			// the anchor's rotation, then parents it so the next clear removes it.
			foreach(Transform child in create_car.transform) {Destroy(child.gameObject);}			
			GameObject car	= Instantiate(cars[current_car],new Vector3(-5.3f,2,-9.5f),create_car.transform.rotation) as GameObject;
			car.transform.parent = create_car.transform;
			load_menu	= false;
		}
		/////////////  SET CAR GUNS AND COLOR  //////////////////////
		if(GameObject.Find("PlayerCar1(Clone)") && car1 == null){
			// Cached once and activated along with its children.
			car1	= GameObject.Find("PlayerCar1(Clone)");
			car1.SetActiveRecursively(true);
		}
		// Searches only until guns1[2] is set, and fills the group only when all three named
		// objects exist at once.
		if(GameObject.Find("Guns1_1") && GameObject.Find("Guns1_2") && GameObject.Find("Guns1_3") && guns1[2] == null){
			guns1[0]	= GameObject.Find("Guns1_1");
			guns1[1]	= GameObject.Find("Guns1_2");
			guns1[2]	= GameObject.Find("Guns1_3");
		}
		if(GameObject.Find("Guns2_1") && GameObject.Find("Guns2_2") && GameObject.Find("Guns2_3") && guns2[2] == null){
			guns2[0]	= GameObject.Find("Guns2_1");
			guns2[1]	= GameObject.Find("Guns2_2");
			guns2[2]	= GameObject.Find("Guns2_3");
		}
		
		///////////////  DESTROY MAIN MENU  /////////////////////////
		if(GameObject.Find("MainMenu") && menu_destroy == 1){
			// menu_destroy is set only in gameplay scenes, after this object has been renamed, so
			// the lookup cannot find this object.
			var mainmenu = GameObject.Find("MainMenu");
			Destroy(mainmenu);
		}
		/////////////////////  SET GUNS  ////////////////////////////
		if(Application.loadedLevelName == ("1MainMenu")){
			guns1[0].SetActiveRecursively(false);
			guns1[1].SetActiveRecursively(false);
			guns1[2].SetActiveRecursively(false);
			guns2[0].SetActiveRecursively(false);
			guns2[1].SetActiveRecursively(false);
			guns2[2].SetActiveRecursively(false);
			if(current_gun1 == 1){guns1[0].SetActiveRecursively(true);}
			if(current_gun1 == 2){guns1[1].SetActiveRecursively(true);}
			if(current_gun1 == 3){guns1[2].SetActiveRecursively(true);}
			if(current_gun2 == 1){guns2[0].SetActiveRecursively(true);}
			if(current_gun2 == 2){guns2[1].SetActiveRecursively(true);}
			if(current_gun2 == 3){guns2[2].SetActiveRecursively(true);}
			carSkin[current_car].car_material[0].color	= car_color;  
			carSkin[current_car].car_material[1].color	= car_color2;  
			carSkin[current_car].car_material[2].color	= car_color2;  		
		}
		else if(Application.loadedLevelName != ("0Starting")){
			gameObject.name	= ("MainMenuActive");
			menu_destroy	= 1;
			if(current_car == 0 && !GameObject.Find("PlayerCar1")){
				GameObject.Find("PlCar1").SetActiveRecursively(true);
			}
			else if(current_car == 1 && !GameObject.Find("PlayerCar1")){
				GameObject.Find("PlCar2").SetActiveRecursively(true);
			}
			// The player car and its Pcar component are looked up again each frame. Gun references
			// are refreshed without a null guard because each scene brings new objects.
			var player1	= GameObject.Find("PlayerCar1");
			var ppl		= player1.GetComponent<Pcar>();
			if(GameObject.Find("Guns1_1") && GameObject.Find("Guns1_2") && GameObject.Find("Guns1_3")){
				guns1[0]	= GameObject.Find("Guns1_1");
				guns1[1]	= GameObject.Find("Guns1_2");
				guns1[2]	= GameObject.Find("Guns1_3");
			}
			if(GameObject.Find("Guns2_1") && GameObject.Find("Guns2_2") && GameObject.Find("Guns2_3")){
				guns2[0]	= GameObject.Find("Guns2_1");
				guns2[1]	= GameObject.Find("Guns2_2");
				guns2[2]	= GameObject.Find("Guns2_3");
			}
			guns1[0].SetActiveRecursively(false);
			guns1[1].SetActiveRecursively(false);
			guns1[2].SetActiveRecursively(false);
			guns2[0].SetActiveRecursively(false);
			guns2[1].SetActiveRecursively(false);
			guns2[2].SetActiveRecursively(false);
			// Once the player's health reaches 0 every gun stays hidden, because all of them were
			// switched off just above.
			if(ppl.health != 0){
				if(current_gun1 == 1){guns1[0].SetActiveRecursively(true);}
				if(current_gun1 == 2){guns1[1].SetActiveRecursively(true);}
				if(current_gun1 == 3){guns1[2].SetActiveRecursively(true);}
				if(current_gun2 == 1){guns2[0].SetActiveRecursively(true);}
				if(current_gun2 == 2){guns2[1].SetActiveRecursively(true);}
				if(current_gun2 == 3){guns2[2].SetActiveRecursively(true);}		
			}
		}		
	}
	
	/// <summary>
	/// Draws whichever windows fit the scene: the menu flow in "1MainMenu" and the pause or
	/// game-over overlay elsewhere except "0Starting". The logo curtain is drawn in every scene.
	/// </summary>
	void OnGUI () {
	
	GUI.skin = GarageSkin;
	if(Application.loadedLevelName == ("1MainMenu")){
		// Garage screen. All progress is written to PlayerPrefs on every frame this screen is
		// drawn, so leaving it by any route leaves the save current.
		if(menu_scelect == 1){
			PlayerPrefs.SetInt("Money",money);
			PlayerPrefs.SetInt("Playerlevel",currentGameLevel);
			PlayerPrefs.SetInt("scoreLevel1",scoreLevel1);
			PlayerPrefs.SetInt("scoreLevel2",scoreLevel2);
			PlayerPrefs.SetInt("scoreLevel3",scoreLevel3);
			PlayerPrefs.SetFloat("PlayerColor1r",car_color.r);
			PlayerPrefs.SetFloat("PlayerColor1g",car_color.g);
			PlayerPrefs.SetFloat("PlayerColor1b",car_color.b);
			PlayerPrefs.SetFloat("PlayerColor2r",car_color2.r);
			PlayerPrefs.SetFloat("PlayerColor2g",car_color2.g);
			PlayerPrefs.SetFloat("PlayerColor2b",car_color2.b);
			PlayerPrefs.SetInt("Playergun1",current_gun1);
			PlayerPrefs.SetInt("Playergun2",current_gun2);
			PlayerPrefs.SetInt("Playergunarmor",current_armor);
			PlayerPrefs.SetInt("bullets",bullets);
			PlayerPrefs.SetInt("rokets",rokets);
			PlayerPrefs.SetFloat("speeder",speeder);
			PlayerPrefs.SetInt("current_car",current_car);
			PlayerPrefs.SetString("guns1_boy1",guns1_status[0]);
			PlayerPrefs.SetString("guns1_boy2",guns1_status[1]);
			PlayerPrefs.SetString("guns1_boy3",guns1_status[2]);
			PlayerPrefs.SetString("guns2_boy1",guns2_status[0]);
			PlayerPrefs.SetString("guns2_boy2",guns2_status[1]);
			PlayerPrefs.SetString("guns2_boy3",guns2_status[2]);
			PlayerPrefs.SetString("armor_boy1",armor_status[0]);
			PlayerPrefs.SetString("armor_boy2",armor_status[1]);
			PlayerPrefs.SetString("armor_boy3",armor_status[2]);
			
			// Eases 20% of the way toward the target each frame: from -200 toward 1 the value is
			// about -159.8 after one frame and -127.6 after two.
			win_lerp1 = Mathf.Lerp(win_lerp1,1,0.2f);
			GUI.skin = mainmenu_skin3;
			GUI.Window(0,new Rect(-10,win_lerp1,Screen.width + 50,100),window_garage1,("Guns"));
			GUI.skin = gunsSkin;
			// Only the sub-window picked in Garage_Guns is drawn, just below the Guns strip.
			if(current_guns == 1){GUI.Window(5,new Rect(1,101,500,95),window_guns1,string.Empty);}
			if(current_guns == 2){GUI.Window(6,new Rect(1,101,500,95),window_guns2,string.Empty);}
			if(current_guns == 3){GUI.Window(7,new Rect(1,101,500,95),window_guns3,string.Empty);}
			if(current_guns == 4){GUI.Window(8,new Rect(1,101,500,95),window_guns4,string.Empty);}
			GUI.skin = GarageSkin;
			win_lerp2 = Mathf.Lerp(win_lerp2,-15,0.2f);
			GUI.Window(1,new Rect(win_lerp2,Screen.height- 190,150,200),window_garage2,"Color");
				win_lerp3 = Mathf.Lerp(win_lerp3,Screen.width - 140,0.2f);
				GUI.skin = mainmenu_skin2;
				GUI.Window(2,new Rect(win_lerp3,Screen.height- 90,150,100),window_garage3,"Money");
				GUI.Window(3,new Rect(win_lerp3,Screen.height- 601,150,300),window_garage4,"Level");			
				// Back returns to the main menu and resets the slide positions, so the garage
				// windows slide in again next time.
				if(GUI.Button(new Rect(Screen.width / 2 - 155,Screen.height - 45,150,40),"( Back )") ){
					glow = 1;
					button_click.audio.Play();
					menu_scelect = 0;
					win_lerp1 = -200;
					win_lerp2 = -200;
					win_lerp3 = Screen.width + 51;
				}
				GUI.skin = mainmenu_skin;
				if(GUI.Button(new Rect(Screen.width / 2 + 55,Screen.height - 45,150,40),"( Next )") ){
					glow = 1;
					button_click.audio.Play();
					menu_scelect = 2;
				}
				bgmenu.enabled = false;
		}		
			
		else if(menu_scelect == 0){
				current_guns = 0;
				win_lerp = Mathf.Lerp(win_lerp,-20,0.2f);
				GUI.skin = mainmenu_skin;
				GUI.Window(4,new Rect(win_lerp,Screen.height / 2 - 100,170,330),window_garage5,menu_name);	
				GUI.Label(new Rect(Screen.width - 165,Screen.height- 20,150,50),("Design By Alex Rowan"));
				bg_color	= new Color(Mathf.PingPong(Time.time,0.5f) + 0.5f,0.5f,0.5f);
				bgmenu.color = bg_color;
				bgmenu.pixelInset = new Rect(Screen.width / 2 - 256,Screen.height - 300,512,296);
				bgmenu.enabled = true;
		}

		else if(menu_scelect == 2){
			GUI.skin = gunsSkin;
			bgmenu.enabled = false;
			current_guns = 0;
			GUI.Window(12,new Rect(Screen.width / 2 - 390,Screen.height / 2 - 284,780,560),window_garage7,("Levels"));
			GUI.skin = mainmenu_skin2;
			if(GUI.Button(new Rect(Screen.width / 2 - 155,Screen.height - 45,150,40),"( Back )") ){
				glow = 1;
				button_click.audio.Play();
				menu_scelect = 1;
				win_lerp1 = -200;
				win_lerp2 = -200;
				win_lerp3 = Screen.width + 51;
			}
			GUI.skin = mainmenu_skin;
			if(GUI.Button(new Rect(Screen.width / 2 + 55,Screen.height - 45,150,40),"( Next )") ){
				glow = 1;
				button_click.audio.Play();
				logoMode = 2;
			}
		}					
		// The kill and money counters are zeroed on every menu frame, so each run starts from
		// zero.
		enemysKill = 0;
		moneyKill = 0;
	}
	
	else if(Application.loadedLevelName != ("0Starting")){
		// && binds tighter than ||, so Escape pauses at any time while P needs logoTimer above
		// 200; both need game_menu to be 0.
		bgmenu.enabled = false;
		if((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) && logoTimer > 200) && game_menu == 0){
			button_click.audio.Play();
			game_menu	= 1;
		}
		if(game_menu == 1){
			Screen.showCursor	= true;
			Screen.lockCursor	= false;
			// Sets a near-zero time scale, which almost freezes time-scaled motion while the pause
			// window eases down 5% per frame.
			Time.timeScale		= 0.000001f;
			win_lerp4 			= Mathf.Lerp(win_lerp4,Screen.height /2 - 200,0.05f);
			GUI.Window(8,new Rect(Screen.width / 2 - 75,win_lerp4,150,200),window_garage6,("Puase"));
		}else{win_lerp4 	= 0;}
		// The game-over window shows game_menu 2 with the same slow-down; its position is zeroed
		// whenever it is hidden so it drops in again.
		if(game_menu == 2){
			Screen.showCursor	= true;
			Screen.lockCursor	= false;
			Time.timeScale		= 0.000001f;
			GUI.skin 			= gunsSkin;
			win_lerp5 			= Mathf.Lerp(win_lerp5,Screen.height /2 - 200,0.05f);
			GUI.Window(8,new Rect(Screen.width / 2 - 300,win_lerp5,600,400),window_garage8,("Game Over"));	
		}else{win_lerp5 	= 0;}
	}
	/////////////////////////////  LOGO  /////////////////////////////
	GUI.skin = mainmenu_skin;
	// With a 600-pixel screen and logoMode 1, the timer runs 0 to 600 in 1.2 s and PingPong slides
	// the two textures apart. With logoMode 2 it continues from about 600 to 1200 and closes them
	// again.
	if(logoTimer < Screen.height * logoMode){
			logoTimer += 500 * Time.deltaTime;
			logoLerp = Mathf.PingPong(logoTimer,Screen.height);
			GUI.depth = -1;
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0,-logoLerp,Screen.width,Screen.height),logoUp);
			GUI.DrawTexture(new Rect(0,logoLerp,Screen.width,Screen.height),logoDown);
	}
	/////////////////////////////////////////////////////////////
	if(logoMode == 2 && logoTimer > Screen.height * logoMode && Application.loadedLevel != 2){
			logoTimer = 0;
			logoMode = 1;
			Screen.showCursor	= false;
			Screen.lockCursor	= true;
			Application.LoadLevel(currentGameLevel2 + 1);
	}
	}
	
	void Menu1(int id0){
	}
	/// <summary>
	/// Three level tiles. Levels above currentGameLevel show texture 9 and do nothing when clicked,
	/// while unlocked ones set currentGameLevel2.
	/// </summary>
	void Game_levels(int id0){
		if(currentGameLevel == 0 || currentGameLevel == 1){	
			if(GUI.Button(new Rect(10,50,250,250),gun_tex[18]) 	){	currentGameLevel2 = 1;}
			if(GUI.Button(new Rect(265,50,250,250),gun_tex[9])){	}
			if(GUI.Button(new Rect(520,50,250,250),gun_tex[9])){	}	
		}
		else if(currentGameLevel == 2){	
			if(GUI.Button(new Rect(10,50,250,250),gun_tex[18]) ){	currentGameLevel2 = 1;}
			if(GUI.Button(new Rect(265,50,250,250),gun_tex[19]) ){	currentGameLevel2 = 2;}
			if(GUI.Button(new Rect(520,50,250,250),gun_tex[9])){	}	
		}
		else{	
			if(GUI.Button(new Rect(10,50,250,250),gun_tex[18])){	currentGameLevel2 = 1;	}
			if(GUI.Button(new Rect(265,50,250,250),gun_tex[19])){	currentGameLevel2 = 2; }
			if(GUI.Button(new Rect(520,50,250,250),gun_tex[20]	)){	currentGameLevel2 = 3;	}				
		}
		if(currentGameLevel2 != 0){
			// Preview tile for the chosen level: textures 18, 19 and 20 belong to levels 1, 2 and
			// 3, so 17 + currentGameLevel2 picks the matching one.
			if(GUI.Button(new Rect(265,305,250,250),gun_tex[17 + currentGameLevel2])){}
			GUI.skin = mainmenu_skin3;
			if(currentGameLevel2 == 1){
				GUI.Label(new Rect(305,350,250,250),scoreLevel1.ToString());
			}
			else if(currentGameLevel2 == 2){
				GUI.Label(new Rect(305,350,250,250),scoreLevel2.ToString());
			}else{
				GUI.Label(new Rect(305,350,250,250),scoreLevel3.ToString());
			}
		}
		// Writes each unlocked level's best score on its own tile.
		if(currentGameLevel == 0 || currentGameLevel == 1){
			GUI.Label(new Rect(50,95,250,250),scoreLevel1.ToString());
		}
		else if(currentGameLevel == 2){
			GUI.Label(new Rect(50,95,250,250),scoreLevel1.ToString());
			GUI.Label(new Rect(305,95,250,250),scoreLevel2.ToString());
		}
		else if(currentGameLevel == 3){
			GUI.Label(new Rect(50,95,250,250),scoreLevel1.ToString());
			GUI.Label(new Rect(305,95,250,250),scoreLevel2.ToString());
			GUI.Label(new Rect(560,95,250,250),scoreLevel3.ToString());
		}
	}
	/// <summary>
	/// Every button restores Time.timeScale to 1 before doing anything else, because the pause
	/// value would otherwise carry into the reloaded scene.
	/// </summary>
	void Game_Menu(int id0){
		if (GUI.Button (new Rect (25,50,100,30),"Play")) {
			button_click.audio.Play();
			Screen.showCursor	= false;
			Screen.lockCursor	= true;
			Time.timeScale 		= 1;
			game_menu			= 0;
		}
		if (GUI.Button (new Rect (25,90,100,30),"Restart")) {
			button_click.audio.Play();
			enemysKill	= 0;
			moneyKill	= 0;
			logoTimer = 0;
			logoMode = 1;
			Time.timeScale 		= 1;
			game_menu			= 0;
			// Restart reloads the current scene with cleared counters and logoTimer at 0, so the
			// curtain opens again.
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button (new Rect (25,130,100,30),"Menu")) {
			button_click.audio.Play();
			logoTimer = 0;
			logoMode = 1;
			menu_scelect = 1;
			Time.timeScale 		= 1;
			game_menu			= 0;
			// menu_scelect 1 makes the menu scene open directly on the garage instead of the main
			// menu.
			Application.LoadLevel("1MainMenu");
		}	
		
	}
	/// <summary>
	/// Game-over summary. bestScore is reloaded from the stored score of the current scene: scenes
	/// 2, 3 and 4 map to levels 1, 2 and 3, matching the LoadLevel(currentGameLevel2 + 1) rule.
	/// </summary>
	void Game_Finish(int id0){
		if(Application.loadedLevel == 2){
			bestScore = scoreLevel1;
		}
		else if(Application.loadedLevel == 3){
			bestScore = scoreLevel2;
		}
		else if(Application.loadedLevel == 4){
			bestScore = scoreLevel3;
		}
		
		GUI.color	= Color.black;
		GUI.Label(new Rect(20,50,600,20),("Enemys Kill --------------------------------------------------------------------------------------- (" + enemysKill + ")"));
		GUI.Label(new Rect(20,100,600,20),("Mony ---------------------------------------------------------------------------------------------- (" + moneyKill + "$)"));
		GUI.Label(new Rect(20,150,600,20),("Time ---------------------------------------------------------------------------------------------- (" + time + ")"));
		GUI.Label(new Rect(20,200,600,20),("Health -------------------------------------------------------------------------------------------- (" + health +"}"));
		
		GUI.color	= Color.yellow;
		// Integer math: kills 12, money 950 (giving 9), time 60 and health 79 make (12 + 9 + 60 +
		// 79) / 4 = 40.
		GUI.Label(new Rect(20,260,600,20),("Score --------------------------------------------------------------------------------------------- (" + ((enemysKill + (moneyKill / 100)) + time+ health) / 4 + ")"));
		
		GUI.color	= Color.green;
		GUI.Label(new Rect(20,300,600,20),("Best Score -------------------------------------------------------------------------------------- (" + bestScore + ")"));
	
		// Recomputed on each GUI call. A higher score is stored into the slot of the played level,
		// and a currentGameLevel2 of 0 counts as level 1.
		int score	= ((enemysKill + (moneyKill / 100)) + time+ health) / 4;
		if(bestScore < score){
			bestScore	= score;
			if(currentGameLevel2 == 1 || currentGameLevel2 == 0){
				scoreLevel1	= bestScore;
			}
			else if(currentGameLevel2 == 2){
				scoreLevel2	= bestScore;
			}else{
				scoreLevel3	= bestScore;
			}
		}
		
		// Same reset as the pause menu's Restart.
		if (GUI.Button (new Rect(30,360,100,30),"(Restart)")) {
			enemysKill	= 0;
			moneyKill	= 0;
			logoTimer = 0;
			logoMode = 1;
			Time.timeScale 		= 1;
			game_menu			= 0;
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button (new Rect(470,360,100,30),"(Menu)")) {
			logoTimer = 0;
			logoMode = 1;
			menu_scelect = 1;
			Time.timeScale 		= 1;
			game_menu			= 0;
			Application.LoadLevel("1MainMenu");
		}
		
	}
	
	/// <summary>
	/// Top strip of the garage. The four tabs open shop sub-windows, playing the select sound only
	/// when the tab changes.
	/// </summary>
	void Garage_Guns(int id0){
		GUI.skin = GarageSkin;
		         
		if(GUI.Button(new Rect(15,30,60,60),"Guns") ){
			if(current_guns != 1){select_guns.audio.Play();}
			current_guns = 1;
		}
		if(GUI.Button(new Rect(85,30,60,60),"Rokets") ){
			if(current_guns != 2){select_guns.audio.Play();}
			current_guns = 2;
		}
		if(GUI.Button(new Rect(155,30,60,60),"Armor") ){
			if(current_guns != 3){select_guns.audio.Play();}
			current_guns = 3;
		}
		if(GUI.Button(new Rect(225,30,60,60),"Other") ){
			if(current_guns != 4){select_guns.audio.Play();}
			current_guns = 4;
		}
		
		
		// Cycles between the two cars (1 wraps to 0), clears the anchor and spawns the new car
		// half a unit above it. The picture button below does the same.
		if(GUI.Button(new Rect(Screen.width / 2 - 50,30,100,60),"Select Car") ){

			select_car.audio.Play();
				current_car += 1;
				if(current_car > 1){current_car = 0;}
			
				foreach(Transform child in create_car.transform) {Destroy(child.gameObject);}	
				if(current_car == 0){
				GameObject car0 = Instantiate(cars[0],create_car.transform.position + (Vector3.up / 2),create_car.transform.rotation) as GameObject;
				car0.transform.parent = create_car.transform;
				}
				if(current_car == 1){
				GameObject car1 = Instantiate(cars[1],create_car.transform.position + (Vector3.up /2),create_car.transform.rotation) as GameObject;
				car1.transform.parent = create_car.transform;
				}
		}		
		
		if(GUI.Button(new Rect(Screen.width - 230,25,70,70),carSkin[current_car].pic_tex) ){

			select_car.audio.Play();
				current_car += 1;
				if(current_car > 1){current_car = 0;}
			
				foreach(Transform child in create_car.transform) {Destroy(child.gameObject);}	
				if(current_car == 0){
				GameObject car0 = Instantiate(cars[0],create_car.transform.position + (Vector3.up / 2),create_car.transform.rotation) as GameObject;
				car0.transform.parent = create_car.transform;
				}
				if(current_car == 1){
				GameObject car1 = Instantiate(cars[1],create_car.transform.position + (Vector3.up /2),create_car.transform.rotation) as GameObject;
				car1.transform.parent = create_car.transform;
				}
		}		
		
		// Shows a fixed three-line profile text for each of the two cars.
		if(current_car == 0){
			GUI.Label(new Rect(Screen.width - 150,30,150,50),("Name : John Connor"));
			GUI.Label(new Rect(Screen.width - 150,50,150,50),("Age : 40"));
			GUI.Label(new Rect(Screen.width - 150,70,150,50),("Sex : Iron Man"));
		}
		else if(current_car == 1){
			GUI.Label(new Rect(Screen.width - 150,30,150,50),("Name : Sarah Jeanette"));
			GUI.Label(new Rect(Screen.width - 150,50,150,50),("Age : 30"));
			GUI.Label(new Rect(Screen.width - 150,70,150,50),("Sex : Iron Woman"));
		}
	}
	

	/// <summary>
	/// Gun shop, tiers 1..3 for 500, 2000 and 5000. The marker slides under the first tab at x 25,
	/// and the small button closes the sub-window.
	/// </summary>
	void car_guns1(int id){
		x_pos1 = Mathf.Lerp(x_pos1,25,0.2f);
		GUI.Label(new Rect(x_pos1,1,100,20),gun_tex[13]);
			if(GUI.Button(new Rect(480,4,15,15),gun_tex[14])){
				current_guns = 0;
			}		
			GUI.Label(new Rect(75,25,100,20),("Low"));
			GUI.Label(new Rect(75,45,100,20),("Price: 500$"));
			if(guns1_status[0] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(75,65,100,20),("Status:" + guns1_status[0]));
			GUI.color =Color.white;
			GUI.Label(new Rect(240,25,100,20),("Normal"));
			GUI.Label(new Rect(240,45,100,20),("Price: 2000$"));
			if(guns1_status[1] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(240,65,100,20),("Status:" + guns1_status[1]));
			GUI.color = Color.white;
			GUI.Label(new Rect(405,25,100,20),("High"));
			GUI.Label(new Rect(405,45,100,20),("Price: 5000$"));
			if(guns1_status[2] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(405,65,100,20),("Status:" + guns1_status[2]));
			GUI.color = Color.white;
			
			
			// An owned tier is equipped at once. A locked tier is bought only when money covers
			// it: with 750 money, buying Low leaves 250, unlocks it and equips it. The sound plays
			// only when the equipped tier changes.
			if(GUI.Button(new Rect(10,25,60,60),gun_tex[0]) ){
				if(guns1_status[0] == "Free"){
					if(current_gun1 != 1){create_car.audio.Play();}
					current_gun1 = 1;
				}
				if(money >= 500 && guns1_status[0] != "Free"){
					guns1_status[0] = "Free";
					money = money - 500;
					if(current_gun1 != 1){create_car.audio.Play();}
					current_gun1 = 1;
				}
			}
			
			if(GUI.Button(new Rect(175,25,60,60),gun_tex[1]) ){
				if(guns1_status[1] == "Free"){
					if(current_gun1 != 2){create_car.audio.Play();}
					current_gun1 = 2;
				}
				if(money >= 2000 && guns1_status[1] != "Free"){
					guns1_status[1] = "Free";
					money = money - 2000;
					if(current_gun1 != 2){create_car.audio.Play();}
					current_gun1 = 2;
				}
			}
			
			if(GUI.Button(new Rect(340,25,60,60),gun_tex[2]) ){
				if(guns1_status[2] == "Free"){
					if(current_gun1 != 3){create_car.audio.Play();}
					current_gun1 = 3;
				}
				if(money >= 5000 && guns1_status[2] != "Free"){
					guns1_status[2] = "Free";
					money = money - 5000;
					if(current_gun1 != 3){create_car.audio.Play();}
					current_gun1 = 3;
				}
			}
	}
	
	/// <summary>
	/// Rocket shop, with the same buy-or-equip rules as the gun shop, at 1000, 5000 and 10000, and
	/// the marker at x 95.
	/// </summary>
	void car_guns2(int id){
		x_pos1 = Mathf.Lerp(x_pos1,95,0.2f);
		GUI.Label(new Rect(x_pos1,1,100,20),gun_tex[13]);
			if(GUI.Button(new Rect(480,4,15,15),gun_tex[14])){
				current_guns = 0;
			}		
			GUI.Label(new Rect(75,25,100,20),("Low"));
			GUI.Label(new Rect(75,45,100,20),("Price: 1000$"));
			if(guns2_status[0] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(75,65,100,20),("Status:" + guns2_status[0]));
			GUI.color =Color.white;
			GUI.Label(new Rect(240,25,100,20),("Normal"));
			GUI.Label(new Rect(240,45,100,20),("Price: 5000$"));
			if(guns2_status[1] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(240,65,100,20),("Status:" + guns2_status[1]));
			GUI.color = Color.white;
			GUI.Label(new Rect(405,25,100,20),("High"));
			GUI.Label(new Rect(405,45,100,20),("Price: 10000$"));
			if(guns2_status[2] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(405,65,100,20),("Status:" + guns2_status[2]));
			GUI.color =Color.white;
			
			
			if(GUI.Button(new Rect(10,25,60,60),gun_tex[3]) ){
				if(guns2_status[0] == "Free"){
					if(current_gun2 != 1){create_car.audio.Play();}
					current_gun2 = 1;
				}
				if(money >= 1000 && guns2_status[0] != "Free"){
					guns2_status[0] = "Free";
					money = money - 1000;
					if(current_gun2 != 1){create_car.audio.Play();}
					current_gun2 = 1;
				}
			}
			
			if(GUI.Button(new Rect(175,25,60,60),gun_tex[4]) ){
				if(guns2_status[1] == "Free"){
					if(current_gun2 != 2){create_car.audio.Play();}
					current_gun2 = 2;
				}
				if(money >= 5000 && guns2_status[1] != "Free"){
					guns2_status[1] = "Free";
					money = money - 5000;
					if(current_gun2 != 2){create_car.audio.Play();}
					current_gun2 = 2;
				}
			}
			
			if(GUI.Button(new Rect(340,25,60,60),gun_tex[5]) ){
				if(guns2_status[2] == "Free"){
					if(current_gun2 != 3){create_car.audio.Play();}
					current_gun2 = 3;
				}
				if(money >= 10000 && guns2_status[2] != "Free"){
					guns2_status[2] = "Free";
					money = money - 10000;
					if(current_gun2 != 3){create_car.audio.Play();}
					current_gun2 = 3;
				}
			}	
	}
	
	/// <summary>
	/// Armor shop, with the same rules as the gun shop, at 2500, 5000 and 10000, and the marker at
	/// x 165.
	/// </summary>
	void car_guns3(int id){
		x_pos1 = Mathf.Lerp(x_pos1,165,0.2f);
		GUI.Label(new Rect(x_pos1,1,100,20),gun_tex[13]);
			if(GUI.Button(new Rect(480,4,15,15),gun_tex[14])){
				current_guns = 0;
			}		
			GUI.Label(new Rect(75,25,100,20),("Low"));
			GUI.Label(new Rect(75,45,100,20),("Price: 2500$"));
			if(armor_status[0] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(75,65,100,20),("Status:" + armor_status[0]));
			GUI.color =Color.white;
			GUI.Label(new Rect(240,25,100,20),("Normal"));
			GUI.Label(new Rect(240,45,100,20),("Price: 5000$"));
			if(armor_status[1] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(240,65,100,20),("Status:" + armor_status[1]));
			GUI.color = Color.white;
			GUI.Label(new Rect(405,25,100,20),("High"));
			GUI.Label(new Rect(405,45,100,20),("Price: 10000$"));
			if(armor_status[2] == "Free"){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(405,65,100,20),("Status:" + armor_status[2]));
			GUI.color =Color.white;
			
			
			if(GUI.Button(new Rect(10,25,60,60),gun_tex[6]) ){
				if(armor_status[0] == "Free"){
					if(current_armor != 1){create_car.audio.Play();}
					current_armor = 1;
				}
				if(money >= 2500 && armor_status[0] != "Free"){
					armor_status[0] = "Free";
					money = money - 2500;
					if(current_armor != 1){create_car.audio.Play();}
					current_armor = 1;
				}
			}
			
			if(GUI.Button(new Rect(175,25,60,60),gun_tex[7]) ){
				if(armor_status[1] == "Free"){
					if(current_armor != 2){create_car.audio.Play();}
					current_armor = 2;
				}
				if(money >= 5000 && armor_status[1] != "Free"){
					armor_status[1] = "Free";
					money = money - 5000;
					if(current_armor != 2){create_car.audio.Play();}
					current_armor = 2;
				}
			}
			
			if(GUI.Button(new Rect(340,25,60,60),gun_tex[8]) ){
				if(armor_status[2] == "Free"){
					if(current_armor != 3){create_car.audio.Play();}
					current_armor = 3;
				}
				if(money >= 10000 && armor_status[2] != "Free"){
					armor_status[2] = "Free";
					money = money - 10000;
					if(current_armor != 3){create_car.audio.Play();}
					current_armor = 3;
				}
			}	
	}
	/// <summary>
	/// Consumables shop: ammunition can only be bought for an equipped weapon, and speeder needs
	/// either weapon. Each label turns green when that condition holds.
	/// </summary>
	void car_guns4(int id){
			x_pos1 = Mathf.Lerp(x_pos1,235,0.2f);
			GUI.Label(new Rect(x_pos1,1,100,20),gun_tex[13]);
			if(GUI.Button(new Rect(480,4,15,15),gun_tex[14])){
				current_guns = 0;
			}
			GUI.Label(new Rect(75,25,100,20),("Bullets"));
			GUI.Label(new Rect(75,45,100,20),("Price: 100$"));
			if(current_gun1 != 0){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(75,65,100,20),("Current:" + bullets));
			GUI.color =Color.white;
			GUI.Label(new Rect(240,25,100,20),("Rokets"));
			GUI.Label(new Rect(240,45,100,20),("Price: 250$"));
			if(current_gun2 != 0){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(240,65,100,20),("Current:" + rokets));
			GUI.color = Color.white;
			GUI.Label(new Rect(405,25,100,20),("Speeder"));
			GUI.Label(new Rect(405,45,100,20),("Price: 500$"));
			if(current_gun1 != 0 || current_gun2 != 0){
			GUI.color = Color.green;}else{GUI.color = Color.red;}
			GUI.Label(new Rect(405,65,100,20),("Current:" + (int)speeder));
			GUI.color =Color.white;
			
			
			if(GUI.Button(new Rect(10,25,60,60),gun_tex[15]) ){
				// Adds 100 bullets for 100 money. The check is made before adding, against the 500
				// cap that Update enforces.
				if(money >= 100 && bullets < 500){
					if(current_gun1 != 0){
						money = money - 100;
						bullets = bullets + 100;
						create_car.audio.Play();
					}
				}
			}	
			
			if(GUI.Button(new Rect(175,25,60,60),gun_tex[16]) ){
				// Adds 20 rockets for 250 money, checked against the 100 cap.
				if(money >= 250 && rokets < 100){
					if(current_gun2 != 0){
						money = money - 250;
						rokets = rokets + 20;
						create_car.audio.Play();
					}
				}
			}
			
			if(GUI.Button(new Rect(340,25,60,60),gun_tex[17]) ){
				// Adds 50 speeder for 500 money, checked against the 200 cap.
				if(money >= 500 && speeder < 200){
					if(current_gun1 != 0 || current_gun2 != 0){
						money = money - 500;
						speeder = speeder + 50;
						create_car.audio.Play();
					}
				}
			}
	}
	/// <summary>
	/// Color window. Edits car_color and car_color2 and the body texture of the current car; Update
	/// pushes the colors into the materials.
	/// </summary>
	void Garage_Color(int id1){
			if(car_color_menu == 0){	
				if(GUI.Button(new Rect(10,30,125,30),"Random")){
				// Each channel is a float in 0..100 scaled to 0..1. The texture index uses the
				// integer overload, so it is 0..3.
				car_color = new Color(Random.Range(0f,100f) / 100f,Random.Range(0f,100f) / 100f,Random.Range(0f,100f) / 100f);
				car_color2 = new Color(Random.Range(0f,100f) / 100f,Random.Range(0f,100f) / 100f,Random.Range(0f,100f) / 100f);
				carSkin[current_car].car_material[0].mainTexture= carSkin[current_car].car_skin_tex[Random.Range(0,4)];
				}
				if(GUI.Button(new Rect(10,70,125,30),"Body Color")){	car_color_menu = 1;	}
				if(GUI.Button(new Rect(10,110,125,30),"Roll Color")){	car_color_menu = 2;	}
				if(GUI.Button(new Rect(10,150,125,30),"Skin")){	car_color_menu = 3;	}
			}
		////////////////  COLOR 1  ////////////////////////
			if(car_color_menu == 1){
				// The swatch is tinted with the color being edited. Sliders are tinted red, green
				// and blue and each writes one channel in 0..1.
				GUI.color			= car_color;	
				GUI.Label(new Rect(55,110,200,200),car_color_tex);
				GUI.color 			= Color.red;
				car_color.r 		= GUI.HorizontalSlider(new Rect(20,50,120,10),car_color.r,0,1);
				GUI.color 			= Color.green;
				car_color.g 		= GUI.HorizontalSlider(new Rect(20,70,120,10),car_color.g,0,1);
				GUI.color 			= Color.blue;
				car_color.b 		= GUI.HorizontalSlider(new Rect(20,90,120,10),car_color.b,0,1);
				GUI.color 			= Color.white;
				if(GUI.Button(new Rect(10,150,125,40),"Back") ){	car_color_menu = 0;	}
			}
		////////////////  COLOR 2  ////////////////////////
			if(car_color_menu == 2){
				GUI.color			= car_color2;
				GUI.Label(new Rect(55,110,200,200),car_color_tex);
				GUI.color 			= Color.red;
				car_color2.r 		= GUI.HorizontalSlider(new Rect(20,50,120,10),car_color2.r,0,1);
				GUI.color 			= Color.green;
				car_color2.g 		= GUI.HorizontalSlider(new Rect(20,70,120,10),car_color2.g,0,1);
				GUI.color 			= Color.blue;
				car_color2.b 		= GUI.HorizontalSlider(new Rect(20,90,120,10),car_color2.b,0,1);
				GUI.color 			= Color.white;
				if(GUI.Button(new Rect(10,150,125,40),"Back") ){	car_color_menu = 0;	}
			}
		////////////////  SET SKINS  ////////////////////////
			if(car_color_menu == 3){
				// Buttons A to D put skin textures 0 to 3 straight onto body material 0 of the
				// current car.
				GUI.color				= new Color(1,1,1);
					if(GUI.Button(new Rect(16,28,60,60),"A"))
					{	carSkin[current_car].car_material[0].mainTexture= carSkin[current_car].car_skin_tex[0];	}
					if(GUI.Button(new Rect(77,28,60,60),"B"))
					{	carSkin[current_car].car_material[0].mainTexture= carSkin[current_car].car_skin_tex[1];	}
					if(GUI.Button(new Rect(16,88,60,60),"C"))
					{	carSkin[current_car].car_material[0].mainTexture= carSkin[current_car].car_skin_tex[2];	}
					if(GUI.Button(new Rect(77,88,60,60),"D"))
					{	carSkin[current_car].car_material[0].mainTexture= carSkin[current_car].car_skin_tex[3];	}
				GUI.color 				= Color.white;
				if(GUI.Button(new Rect(10,150,125,40),"Back") ){	car_color_menu = 0;	}
			}
	}
	void Garage_Money(int id2){
		GUI.Label(new Rect(10,50,205,40),("Money : " + money + " $"));
	}
	/// <summary>
	/// Shows the earned stars of each item, then draws the missing stars in black at the same spot.
	/// For tier 1 the filler "  * *" sits after the one earned star.
	/// </summary>
	void Garage_Level(int id3){
		GUI.skin = mainmenu_skin;
		GUI.Label(new Rect(-15,50,125,40),("Guns :"));
		GUI.skin = mainmenu_skin3;
		GUI.Label(new Rect(70,48,225,40),(guns1_level));
	
		GUI.skin = mainmenu_skin;
		GUI.Label(new Rect(-15,100,125,40),("Rokets :"));
		GUI.skin = mainmenu_skin3;
		GUI.Label(new Rect(70,98,225,40),(guns2_level));
	
		GUI.skin = mainmenu_skin;
		GUI.Label(new Rect(-15,150,125,40),("Armor :"));
		GUI.skin = mainmenu_skin3;
		GUI.Label(new Rect(70,148,225,40),(armor_level));
	
		GUI.skin = mainmenu_skin;
		GUI.Label(new Rect(8,216,125,40),("Car Power"));
		GUI.skin = mainmenu_skin3;
		// power_car is the sum of the three tiers (0..9), so tiers 2, 1 and 3 show 7/10.
		GUI.Label(new Rect(40,240,255,40),(power_car + 1) + "/10");
		
		GUI.color = Color.black;
		if(guns1_level == string.Empty){GUI.Label(new Rect(70,48,225,40),("* * *"));}
		else if(guns1_level == ("*")){GUI.Label(new Rect(70,48,225,40),("  * *"));}
		else if(guns1_level == ("* *")){GUI.Label(new Rect(70,48,225,40),("    *"));}
		
		if(guns2_level == string.Empty){GUI.Label(new Rect(70,98,225,40),("* * *"));}
		else if(guns2_level == ("*")){GUI.Label(new Rect(70,98,225,40),("  * *"));}
		else if(guns2_level == ("* *")){GUI.Label(new Rect(70,98,225,40),("    *"));}
		
		if(armor_level == string.Empty){GUI.Label(new Rect(70,148,225,40),("* * *"));}
		else if(armor_level == ("*")){GUI.Label(new Rect(70,148,225,40),("  * *"));}
		else if(armor_level == ("* *")){GUI.Label(new Rect(70,148,225,40),("    *"));}
	}
	
	/// <summary>
	/// Main menu pages chosen by manu_batton. Each page's buttons ease in from x -100 to 10, and
	/// leaving a page sets but_lerp back to -100.
	/// </summary>
	void Garage_Menu(int id4){
		if(manu_batton == 0){
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			menu_name = ("Main Menu");
		if(GUI.Button(new Rect(but_lerp,50,125,40),"NewGame") ){ manu_batton = 1; but_lerp = -100;	button_click.audio.Play(); }
		// Load responds only when a saved level exists; GetInt returns 0 for a missing key.
		if(GUI.Button(new Rect(but_lerp,100,125,40),"Load") && PlayerPrefs.GetInt("Playerlevel") != 0){ manu_batton = 2; but_lerp = -100;	button_click.audio.Play(); }
		if(GUI.Button(new Rect(but_lerp,150,125,40),"Options") ){ manu_batton = 3;	but_lerp = -100; button_click.audio.Play(); }
		if(GUI.Button(new Rect(but_lerp,200,125,40),"Credits") ){ Application.OpenURL("http://www.studio.example/"); 	button_click.audio.Play(); }
		}
		
		
		else if(manu_batton == 1){
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			menu_name = ("NewGame?");	
		// New Game resets money to 750, levels to 1, scores, tiers and ammunition, and locks every
		// item. It then opens the garage with the main window set to slide in again.
		if(GUI.Button(new Rect(but_lerp,50,125,40),"Yes") ){ glow = 1; 	
			currentGameLevel				= 1;
			currentGameLevel2				= 1;
			scoreLevel1	= 0;
			scoreLevel2	= 0;
			scoreLevel3	= 0;
			money				= 750;
			current_gun1		= 0;
			current_gun2		= 0;
			current_armor 		= 0;
			bullets				= 0;
			rokets				= 0;	
			speeder				= 0;
			guns1_status[0] 	= "Lock";
			guns1_status[1] 	= "Lock";
			guns1_status[2] 	= "Lock";
			guns2_status[0] 	= "Lock";
			guns2_status[1] 	= "Lock";
			guns2_status[2] 	= "Lock";
			armor_status[0] 	= "Lock";
			armor_status[1] 	= "Lock";
			armor_status[2] 	= "Lock";
			PlayerPrefs.SetString("PlayerName",("Player"));
			menu_scelect 		= 1;
			manu_batton			= 0;
			but_lerp			= -100;
			win_lerp			= -200;
			button_click.audio.Play();
		}
		
		if(GUI.Button(new Rect(but_lerp,100,125,40),"No") ){ 
			manu_batton 	= 0; 
			but_lerp		= -100;
			button_click.audio.Play(); 
			}
		}
		
		
		
		
		else if(manu_batton == 2 && PlayerPrefs.GetInt("Playerlevel") != 0){
			// Runs as soon as this page is entered. It reads every saved key back, sets the chosen
			// level to the highest unlocked one, respawns the saved car and opens the garage. A
			// missing status string reads as empty and counts as locked.
			menu_name = ("Check Points");
			glow 				= 1; 
			money				= PlayerPrefs.GetInt("Money");
			currentGameLevel 	= PlayerPrefs.GetInt("Playerlevel");
			currentGameLevel2	= currentGameLevel;
			scoreLevel1	= PlayerPrefs.GetInt("scoreLevel1");
			scoreLevel2	= PlayerPrefs.GetInt("scoreLevel2");
			scoreLevel3	= PlayerPrefs.GetInt("scoreLevel3");
			car_color.r			= PlayerPrefs.GetFloat("PlayerColor1r");
			car_color.g			= PlayerPrefs.GetFloat("PlayerColor1g");
			car_color.b			= PlayerPrefs.GetFloat("PlayerColor1b");
			car_color2.r		= PlayerPrefs.GetFloat("PlayerColor2r");
			car_color2.g		= PlayerPrefs.GetFloat("PlayerColor2g");
			car_color2.b		= PlayerPrefs.GetFloat("PlayerColor2b");
			current_gun1		= PlayerPrefs.GetInt("Playergun1");
			current_gun2		= PlayerPrefs.GetInt("Playergun2");
			current_armor 		= PlayerPrefs.GetInt("Playergunarmor");	
			current_car 		= PlayerPrefs.GetInt("current_car");	
			bullets				= PlayerPrefs.GetInt("bullets");
			rokets				= PlayerPrefs.GetInt("rokets");
			speeder				= PlayerPrefs.GetFloat("speeder");
			guns1_status[0] 	= PlayerPrefs.GetString("guns1_boy1");
			guns1_status[1] 	= PlayerPrefs.GetString("guns1_boy2");
			guns1_status[2] 	= PlayerPrefs.GetString("guns1_boy3");
			guns2_status[0] 	= PlayerPrefs.GetString("guns2_boy1");
			guns2_status[1] 	= PlayerPrefs.GetString("guns2_boy2");
			guns2_status[2] 	= PlayerPrefs.GetString("guns2_boy3");
			armor_status[0] 	= PlayerPrefs.GetString("armor_boy1");
			armor_status[1] 	= PlayerPrefs.GetString("armor_boy2");
			armor_status[2] 	= PlayerPrefs.GetString("armor_boy3");
			foreach(Transform child in create_car.transform) {Destroy(child.gameObject);}			
				if(current_car == 0){
				GameObject car0 = Instantiate(cars[0],create_car.transform.position + (Vector3.up /2),create_car.transform.rotation) as GameObject;
				car0.transform.parent = create_car.transform;
				}
				if(current_car == 1){
				GameObject car1 = Instantiate(cars[1],create_car.transform.position + (Vector3.up /2),create_car.transform.rotation) as GameObject;
				car1.transform.parent = create_car.transform;
				}
			menu_scelect 	= 1;
			manu_batton		= 0;
			but_lerp		= -100;
			win_lerp		= -200;
			button_click.audio.Play();
		GUI.color 		= Color.red;
		if(GUI.Button(new Rect(but_lerp,100,125,40),"Empety") ){	}
		GUI.color 		= Color.red;
		if(GUI.Button(new Rect(but_lerp,150,125,40),"Empety") ){	}
		GUI.color 		= Color.red;
		if(GUI.Button(new Rect(but_lerp,200,125,40),"Empety") ){	}
		GUI.color 		= Color.white;
		
		if(GUI.Button(new Rect(but_lerp,260,125,40),"Back") ){ manu_batton = 0;	but_lerp = -100; button_click.audio.Play(); 	}
		}
		
		
		else if(manu_batton == 3){
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			menu_name = ("Options");
			GUI.Label(new Rect(but_lerp + 10,40,100,50),("Video Quality"));
			// Turns the stored 2..4 into grid index 0..2 and back: picking the right cell gives 4,
			// which selects Fantastic. quality1 supplies the three captions.
			qmode = GUI.SelectionGrid(new Rect(but_lerp,70,150,30),qmode - 2,quality1,3) + 2;
			if(qmode == 2){QualitySettings.currentLevel = QualityLevel.Fastest;}
			if(qmode == 3){QualitySettings.currentLevel = QualityLevel.Simple;}
			if(qmode == 4){QualitySettings.currentLevel = QualityLevel.Fantastic;}
			// These toggles drive Update: sound gates the listener fade, and music mutes and stops
			// this object's AudioSource.
			sound = GUI.Toggle (new Rect(but_lerp + 10,150,150,20) , sound, " Play Sound");
			mousic = GUI.Toggle (new Rect(but_lerp + 10,170,150,20) , mousic, " Play Music");
			GUI.Label(new Rect(but_lerp + 10,210,100,50),("Vulome ( " + Mathf.Round(sndvolume) + " )"));
			sndvolume = GUI.HorizontalSlider	(new Rect(but_lerp + 10,235,140,30),sndvolume,0,100);
		if(GUI.Button(new Rect(but_lerp,260,125,40),"Back") ){ manu_batton = 0;	but_lerp = -100; button_click.audio.Play(); 	}
		}

		
		else if(manu_batton == 4){
			// Static credit text with a Back button.
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			GUI.Label(new Rect(but_lerp + 11,45,200,1000),("Terminator Car"));
			GUI.Label(new Rect(but_lerp,100,200,1000),("Enigne: Unity3d"));
			GUI.Label(new Rect(but_lerp,125,200,1000),("Imail: alexrowan@studio.example"));
			GUI.Label(new Rect(but_lerp,150,200,1000),("Developer: AlexRowan"));
			if(GUI.Button(new Rect(but_lerp,260,125,40),"Back") ){ manu_batton = 0;	but_lerp = -100; button_click.audio.Play(); 	}
		}
		
		
		else if(manu_batton == 5){
			// Quits after confirmation; No returns to the root page.
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			menu_name = ("Exit ?");	
		if(GUI.Button(new Rect(but_lerp,50,125,40),"Yes") ){ 
			Application.Quit();	}
		
		if(GUI.Button(new Rect(but_lerp,100,125,40),"No") ){ 
			manu_batton 	= 0; 
			but_lerp		= -100;
			
			button_click.audio.Play(); 
			}
		}
		
		
		
		else if(manu_batton == 6){
			// Name entry capped at 10 characters. Save acts only on a non-empty name and resets
			// money, tiers, ammunition and locks like New Game, but leaves levels and scores as
			// they are.
			but_lerp = Mathf.Lerp(but_lerp,10,0.2f);
			menu_name = ("Your Name");	
			my_name = GUI.TextField(new Rect(but_lerp + 17,50,125,30),my_name,10);
		if(GUI.Button(new Rect(but_lerp,100,150,40),"Save") ){ 
		if(my_name != string.Empty){		
			glow = 1; 		
			money				= 750;
			current_gun1		= 0;
			current_gun2		= 0;
			current_armor 		= 0;
			bullets				= 0;
			rokets				= 0;	
			speeder				= 0;
			guns1_status[0] 	= "Lock";
			guns1_status[1] 	= "Lock";
			guns1_status[2] 	= "Lock";
			guns2_status[0] 	= "Lock";
			guns2_status[1] 	= "Lock";
			guns2_status[2] 	= "Lock";
			armor_status[0] 	= "Lock";
			armor_status[1] 	= "Lock";
			armor_status[2] 	= "Lock";
			PlayerPrefs.SetString("PlayerName",my_name);
			menu_scelect 		= 1;
			manu_batton			= 0;
			but_lerp			= -100;
			win_lerp			= -200;
			button_click.audio.Play();
		}		
		}
		
		if(GUI.Button(new Rect(but_lerp,150,150,40),"Back") ){ 
			manu_batton 	= 0; 
			but_lerp		= -100;
			button_click.audio.Play(); 
			}
		}
	
	}
	
	
}
