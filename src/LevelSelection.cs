/*
 * Shows eight level buttons for the animal chosen earlier and loads the level scene when an
 * unlocked one is clicked. Unlock state is kept in PlayerPrefs under keys like "1level_3" (animal
 * 1, level 3); a value of 1 means unlocked. Buttons for unlocked levels get that animal's sprite
 * and the others get the lock sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public Sprite myLockedTexture;
	public Sprite[] myAnimalTexures;
    public static int cur_Level;
	AsyncOperation async;
	
	void Start () {
		GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		cur_Level = 1;
		// The first level of the current animal is marked unlocked on every visit.
		PlayerPrefs.SetInt (AnimalSelection.cur_Animal +"level_1", 1);
		for (int x = 1; x <= 8; x++) {
			if (GameObject.Find (x.ToString())) {
				// The sprite index is the animal number minus one, so animal 1 uses the first
				// sprite.
				GameObject.Find (x.ToString ()).GetComponent<Button>().image.sprite = myAnimalTexures [AnimalSelection.cur_Animal - 1];
				if (PlayerPrefs.GetInt (AnimalSelection.cur_Animal + "level_" + x) == 0) {
					GameObject.Find (x.ToString ()).GetComponent<Button>().image.sprite = myLockedTexture;
					Debug.Log (x + "  islocked.");
				}
			}
		}
		GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnMyClick(GameObject button)
	{
		SendMessage ("Click");
        cur_Level = int.Parse (button.name);
		// A missing key reads as 0, so a click on a locked level only sends the click message.
		if (PlayerPrefs.GetInt (AnimalSelection.cur_Animal + "level_" + cur_Level) == 1) {
			Application.LoadLevel ("level1");
			Debug.Log ( "name :" + cur_Level );
		}
	}

}
