/*
 * Runs the menus and the hunt rounds from one component, branching on the loaded scene. Awake and
 * the toggles keep music and sound in step with the PlayerPrefs keys "music" and "sound". In scene
 * "level1", Start takes a time limit and kill target from AnimalSelection.cur_Animal and
 * LevelSelection.cur_Level and activates that many animals, and Update counts down. A round ends
 * by timeout, by cur_target reaching target, or by PlayerDie driving Player_hp below zero; each
 * shows a panel after two seconds and freezes time. btnAction maps button names to actions
 * according to which named panel object is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleMobileAds.Common;
public class timer : MonoBehaviour
{
	public Text myTarget, myTime, hunts, text1;
	public GameObject text_btn;
	public GameObject gun;
	public float timeLeft;
	/// <summary>
	/// Static, so the value is shared by every instance and survives scene loads; Start resets it
	/// to false in level1.
	/// </summary>
	public static bool attack;
	public int Player_hp = 100;
	public GameObject player;
	/// <summary>
	/// Panel indices as used below: 0 pause, 1 level complete, 2 game over, 3 exit confirmation.
	/// bears, Fox and Rabbit need at least nine entries because level 4 activates nine, and
	/// player_Pos needs one spawn per animal, indexed by cur_Animal minus one.
	/// </summary>
	public GameObject[] panel, bears, Fox, Rabbit, player_Pos;
	/// <summary>
	/// Kills needed this round, set by Start; Update compares cur_target with it and shows them as
	/// cur_target/target.
	/// </summary>
	private int target = 0;
	public int cur_target;
	/// <summary>
	/// levelup and isOver each latch once per round, so the end branches in Update and PlayerDie
	/// fire a single time.
	/// </summary>
	private bool levelup;
	private bool playerDie;
	private bool isOver;
	private string text;
	public GameObject hitPlayer;
	public Toggle music;
	public Toggle sound;
	public AudioSource BackgroundMusic;
	public AudioClip CSound;
	/// <summary>
	/// Centisecond counter for the clock, cycled from 0 to 99 apart from timeLeft.
	/// </summary>
	private float milliSeconds;
	/// <summary>
	/// A missing "music" key reads as 0, so music stays stopped until the toggle stores 1; toggle
	/// widgets are only written in scene index 0.
	/// </summary>
	void Awake()
	{
		CheckSoundToggle();
		if (PlayerPrefs.GetInt("music") == 1)
		{
			if (Application.loadedLevel == 0)
				music.isOn = true;
			BackgroundMusic.Play();
		}
		else
		{
			if (Application.loadedLevel == 0)
				music.isOn = false;
			BackgroundMusic.Stop();
		}
	}
	/// <summary>
	/// Copies the stored sound flag onto the toggle in scene index 0; Click reads the flag itself
	/// each time it plays.
	/// </summary>
	void CheckSoundToggle()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			if (Application.loadedLevel == 0)
				sound.isOn = true;
		}
		else
		{
			if (Application.loadedLevel == 0)
				sound.isOn = false;
		}
	}
	void Start()
	{
		// timeScale is global and persists across scene loads, so it is reset here after a pause
		// or end panel left it at 0.
		Time.timeScale = 1;
		
		if (Application.loadedLevel == 0)
		{
			hunts.text = PlayerPrefs.GetInt("hunts").ToString();
		}
		if (Application.loadedLevelName == "level1")
		{
			// Requests an interstitial as the round starts; the end and pause paths later call
			// ShowInterstitial on the same Admob object.
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
			gun.SetActive(true);
		}
		if (Application.loadedLevelName == "level1")
		{
			Time.timeScale = 1;
			attack = false;
			isOver = false;
			player = GameObject.Find("Player");
            hitPlayer.SetActive(false);
            
            // cur_Animal 1 to 3 selects spawn 0 to 2, e.g. Fox (2) uses player_Pos[1].
            player.transform.position = player_Pos[AnimalSelection.cur_Animal -1].transform.position;
			player.transform.rotation = player_Pos[AnimalSelection.cur_Animal -1].transform.rotation;
          
            playerDie = false;
			levelup = false;
            Debug.Log("Animal : " + AnimalSelection.cur_Animal);
			// All three animals use the same level table (seconds/kills): 1 45/3, 2 75/5, 3 90/7,
			// 4 120/9, 5 75/7, 6 60/5, 7 60/7, 8 45/5. A level outside 1 to 8 leaves timeLeft,
			// target and the briefing text unchanged.
			if (AnimalSelection.cur_Animal == 1)
			{
				if (LevelSelection.cur_Level == 1)
				{
					timeLeft = 45f;
					target = 3;
					// Briefing such as "kill 3 bears in 45 seconds"; deactiveTargetText hides its
					// container three seconds later.
					text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					// Only the first target entries are enabled, and entries past target are left
					// untouched.
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 2)
				{		
					timeLeft = 75f;
					target = 5;
					text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 3)
				{		
					timeLeft = 90.0f;
					target = 7;text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 4)
				{		
					timeLeft = 120f;
					target = 9;
					text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 5)
				{	
					timeLeft = 75f;
					target = 7;
					text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 6)
				{	
					timeLeft = 60f;
					target = 5;text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 7)
				{	
					timeLeft = 60f;
					target = 7; 
					text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 8)
				{	
					timeLeft = 45f;
					target = 5;text1.text="kill "+target+" bears in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						bears[i].SetActive(true);
					}
				}
			}
			// Same table as for bears, applied to the Fox array.
			if (AnimalSelection.cur_Animal == 2)
			{
				if (LevelSelection.cur_Level == 1)
				{
					timeLeft = 45f;
					target = 3; text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 2)
				{		
					timeLeft = 75f;
					target = 5; text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 3)
				{		
					timeLeft = 90.0f;
					target = 7; 
					text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 4)
				{		
					timeLeft = 120f;
					target = 9;  text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText()); 
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 5)
				{	
					timeLeft = 75f;
					target = 7;
					text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 6)
				{	
					timeLeft = 60f;
					target = 5; 
					text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 7)
				{	
					timeLeft = 60f;
					target = 7; 
                    text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 8)
				{	
					timeLeft = 45f;
					target = 5;
					text1.text="kill "+target+" Fox in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Fox[i].SetActive(true);
					}
				}
			}
			// Same table again, applied to the Rabbit array.
			if (AnimalSelection.cur_Animal == 3)
			{
				if (LevelSelection.cur_Level == 1)
				{
					timeLeft = 45f;
					target = 3;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 2)
				{		
					timeLeft = 75f;
					target = 5;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 3)
				{		
					timeLeft = 90.0f;
					target = 7;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 4)
				{		
					timeLeft = 120f;
					target = 9;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 5)
				{  timeLeft = 75f;
					target = 7; text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 6)
				{ timeLeft = 60f;
					target = 5;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 7)
				{ timeLeft = 60f;
					target = 7;
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
				else if (LevelSelection.cur_Level == 8)
				{ timeLeft = 45f;
					target = 5; 
					text1.text="kill "+target+" Rabbit in "+timeLeft+" seconds";
					StartCoroutine(deactiveTargetText());
					for (int i = 0; i < target; i++)
					{
						Rabbit[i].SetActive(true);
					}
				}
			}
		}
	}
	/// <summary>
	/// Only level1 runs the clock and the round-end checks; the Escape check at the end runs in
	/// every scene.
	/// </summary>
	void Update()
	{
		if (Application.loadedLevelName == "level1")
		{
			// Counts down while the round is live; once levelup or isOver is set, the last clock
			// text stays on screen.
			if (timeLeft > 0 && !levelup && !isOver)
			{
				timeLeft -= Time.deltaTime;
				// E.g. timeLeft 75.4 gives minutes 1 and seconds floor(75.4 - 60) = 15.
				float minutes = Mathf.Floor(timeLeft / 60);
				float seconds = Mathf.Floor(timeLeft - minutes * 60);
				// Grows about 100 per second and wraps after 99, so the third field loops without
				// following timeLeft.
				milliSeconds+=Time.deltaTime*100;
				if(milliSeconds>99){milliSeconds = 0;}
				myTarget.text = cur_target + "/" + target;
				// Each value is padded to two digits, e.g. 1, 15 and 42.7 display as 01:15:43.
				myTime.text = string.Format("{00:00}:{01:00}:{02:00}", minutes, seconds, milliSeconds);
			}
			else if (timeLeft < 0 && !isOver && !levelup)
			{
				// Setting isOver first keeps this branch, the completion check and PlayerDie from
				// ending the round again.
				isOver = true;
				myTime.text = "Time's UP";
				Debug.Log("game over");
				Debug.Log(timeLeft);
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
				// In scene index 3 the gun is also hidden when time runs out.
				if (Application.loadedLevel == 3)
				{
					gun.SetActive(false);
				}
				// Opens the game-over panel two seconds later.
				StartCoroutine(myMenuesPopUps(2));
			}
		
			// Runs after the timer branch, so if time runs out on the same frame as the last kill,
			// isOver is already set and the round counts as lost.
			if (cur_target == target && !levelup && !isOver)
			{
				if(levelup)
					return;

				levelup = true;
				if (Application.loadedLevel == 3)
				{
					gun.SetActive(false);
				}
				Debug.Log("compelete");
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
				// Unlocks the next level for this animal. Keys look like "2level_3" for animal 2,
				// level 3. GetInt returns 0 for a missing key, so current 1 and next 0 differ by 1
				// and next is set to 1. An already unlocked next level gives a difference of 0 and
				// is left alone.
				if(PlayerPrefs.GetInt(AnimalSelection.cur_Animal+"level_"+LevelSelection.cur_Level)-PlayerPrefs.GetInt(AnimalSelection.cur_Animal+"level_"+(LevelSelection.cur_Level+1).ToString())==1){
					PlayerPrefs.SetInt(AnimalSelection.cur_Animal+"level_"+(LevelSelection.cur_Level+1).ToString(),1);
				}
				hitPlayer.SetActive(false);
				// Opens the level-complete panel two seconds later.
				StartCoroutine(myMenuesPopUps(1));
				
			}
		}
		// Escape opens the exit panel (panel 3) only in scene index 0.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevel == 0)
			{
				panel[3].SetActive(true);
			}
		}
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so the two-second wait runs at normal speed before
	/// timeScale 0 freezes play behind the panel. After this, anything waiting on scaled time needs
	/// timeScale restored first.
	/// </summary>
	IEnumerator myMenuesPopUps(int myIndex)
	{
		yield return new WaitForSeconds(2F);
		panel[myIndex].SetActive(true);
		Time.timeScale = 0f;
	}
	/// <summary>
	/// Called through SendMessage by attacking animals with 1 damage per frame. From 100, hp drops
	/// below zero on the 101st hit, and the isOver check lets the game-over path run once even as
	/// hits keep arriving.
	/// </summary>
	public void PlayerDie(int damage)
	{
		Player_hp = Player_hp - damage;
		// Each hit starts a new flash coroutine, so with hits every frame the indicator is
		// switched on again every frame.
		StartCoroutine (hit_player ());
		if(Player_hp<2)
		{
			hitPlayer.SetActive(false);
		}
		if (Player_hp < 0 && !isOver)
		{
			Debug.Log("Plyar_die");
			Debug.Log("game over");
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			isOver=true;
			hitPlayer.SetActive(false);
			if (Application.loadedLevel == 3)
			{
				gun.SetActive(false);
			}
			StartCoroutine(myMenuesPopUps(2));
		}
	}
	/// <summary>
	/// Plays the click clip on the attached audio source only when the stored sound flag is 1.
	/// </summary>
	void Click()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
			audio.PlayOneShot(CSound, 1.0f);
    }
	/// <summary>
	/// The 0.2 s wait counts scaled time, which is why callers leaving a frozen state set timeScale
	/// to 1 before starting this coroutine.
	/// </summary>
	IEnumerator loading(string level)
	{
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevelAsync(level);
	}
	/// <summary>
	/// Buttons pass a name, and its meaning depends on which named object GameObject.Find can see;
	/// Find returns only active objects. The blocks are not exclusive, so one call can act in
	/// several blocks when several of these objects are active. Every call first plays the click
	/// sound.
	/// </summary>
	public void btnAction(string name)
	{
		Click();
		// Scene selection stores the chosen animal in the static AnimalSelection.cur_Animal, which
		// Start later reads in level1 for the spawn point and targets.
		if (GameObject.Find("SceneSelection"))
		{
			if (name == "BearScene")
			{
				AnimalSelection.cur_Animal = 1;
				StartCoroutine(loading("LevelSelection"));
			}
			else if (name == "FoxScene")
			{
				AnimalSelection.cur_Animal = 2;
				StartCoroutine(loading("LevelSelection"));
			}
			else if (name == "RabbitScene")
			{
				AnimalSelection.cur_Animal = 3;
				StartCoroutine(loading("LevelSelection"));
			}
			else if (name == "menu")
			{
				Time.timeScale = 1;
				StartCoroutine(loading("MainMenu"));
			}
		}
		if (GameObject.Find("LevelSelection"))
		{
            if (name == "menu")
            {
                Time.timeScale = 1;
                StartCoroutine(loading("MainMenu"));
            }
            else if (name == "Scene")
            {
                StartCoroutine(loading("SceneSelection"));
            }
        }
		if (GameObject.Find("MainMenu"))
		{
			if (name == "play")
			{
				
				StartCoroutine(loading("SceneSelection"));
			}
			else if (name == "Rate")
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.jungle.animal.hunter");
			}
			else if (name == "More")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
			}
		}
		if(GameObject.Find("Hood"))
		{
			if (name == "pause")
			{
				// Pause is ignored while the pause, game-over or level panel is already up, and
				// the return leaves btnAction entirely.
				if(GameObject.Find("pausePanel")||GameObject.Find("GameOverPanel")||GameObject.Find("levelPanel"))
					return;
				else
					GameObject.Find("M24_Gun").SendMessage("zomm");
				// Freezes play before showing the ad and the pause panel; resume undoes the freeze
				// and the panel.
				Time.timeScale = 0;
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
				panel[0].SetActive(true);
			}	
		}
		if(GameObject.Find("pausePanel"))
		{
			if (name == "retry")
			{
				Time.timeScale = 1;
				StartCoroutine(loading(Application.loadedLevelName));
			}
			else if (name == "resume")
			{
				Time.timeScale = 1;
				panel[0].SetActive(false);
				// Resume requests a new interstitial after the one shown on pause.
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
			}
			else if (name == "menu")
			{
				Time.timeScale = 1;
				StartCoroutine(loading("MainMenu"));
			}
		}
		if(GameObject.Find("levelPanel"))
		{
			if (name == "menu")
			{
				Time.timeScale = 1;
				StartCoroutine(loading("MainMenu"));
			}
			else if (name == "next")
			{
				Time.timeScale = 1;
				// next returns to the LevelSelection scene instead of loading a level directly.
				StartCoroutine(loading("LevelSelection"));
			}
			else if (name == "retry")
			{
				Time.timeScale = 1;
				StartCoroutine(loading(Application.loadedLevelName));
			}
		}
		if(GameObject.Find("GameOverPanel"))
		{
			if (name == "retry")
			{
				Time.timeScale = 1;
				StartCoroutine(loading(Application.loadedLevelName));
			}
			else if(name == "menu")
			{
				Time.timeScale = 1;
				StartCoroutine(loading("MainMenu"));
			}
		}
		if(GameObject.Find("ExitPanel"))
		{
			if (name == "yes")
			{
				Application.Quit();
			}
			else if(name == "no")
			{
				// no hides panel 3, the same exit panel that Escape opened.
				panel[3].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Stores the toggle as "music" 1 or 0. Turning it off pauses the source, while Awake uses Stop
	/// when a scene loads with music off.
	/// </summary>
	public void ToggleMusic()
	{
		if (music.isOn)
		{
			Click();
			PlayerPrefs.SetInt("music", 1);
			BackgroundMusic.Play();
		}
		else
		{
			PlayerPrefs.SetInt("music", 0);
			BackgroundMusic.Pause();
		}
	}
	/// <summary>
	/// The flag is saved before Click because Click reads the saved flag, so switching sound on
	/// plays the click at once.
	/// </summary>
	public void ToggleSound()
	{
		if (sound.isOn)
		{
			PlayerPrefs.SetInt("sound", 1);
			Click();
		}
		else
		{
			PlayerPrefs.SetInt("sound", 0);
		}
	}
	/// <summary>
	/// Hides the briefing after a three-second scaled wait; Start runs this once per round.
	/// </summary>
	IEnumerator deactiveTargetText()
	{
		yield return new WaitForSeconds(3);
		text_btn.SetActive(false);
		
	}
	/// <summary>
	/// Shows the hit indicator for two seconds; overlapping runs each hide it when their own wait
	/// ends.
	/// </summary>
	IEnumerator hit_player()
	{
		hitPlayer.SetActive (true);
		yield return new WaitForSeconds(2);
		hitPlayer.SetActive(false);

	}
}
