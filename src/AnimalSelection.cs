/*
 * Stores the number of the clicked animal button in a static field and then loads the
 * level-selection scene; button names must parse as integers.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimalSelection : MonoBehaviour {


	public static int cur_Level;
	public static int cur_Animal;

	void Start () {
		cur_Animal = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	public void OnMyClick(GameObject button)
	{
		cur_Animal = int.Parse (button.name);
		Application.LoadLevel ("LevelSelection");
	}

}
