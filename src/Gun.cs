using UnityEngine;
/// <summary>
/// The gun on M24_Gun. A shot, hit or miss, makes every animal chase the player; a hit animal loses
/// damage hp and at 0 hp dies, which counts a kill for the level and for the hunts total.
/// </summary>
public class Gun : MonoBehaviour
{
	public GameObject scope;
	public int damage = 50;
	public void zomm()
	{
		scope.SetActive(!scope.activeSelf);
	}
	public void Fire(GameObject hit)
	{
		wayPoints1.attack = true;
		if (hit == null)
			return;
		wayPoints1 animal = hit.GetComponent<wayPoints1>();
		animal.hp -= damage;
		if (animal.hp <= 0)
		{
			hit.SetActive(false);
			animal.time.cur_target++;
			PlayerPrefs.SetInt("hunts", PlayerPrefs.GetInt("hunts") + 1);
		}
	}
}
