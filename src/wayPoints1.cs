/*
 * Walks an animal through the Points waypoints. While the static attack flag is true it chases the
 * player instead and deals damage through the GameManager's timer component. Both modes use
 * distance bands: between range and range2 the animal only turns; within range but beyond stop it
 * turns and moves forward; within stop it moves on to the next waypoint or, when attacking,
 * strikes. walk and attack are static, so every instance shares them.
 */
using UnityEngine;
public class wayPoints1 : MonoBehaviour {
	public float moveSpeed = 3F;
	public int rotationSpeed = 120;
	/// <summary>
	/// With the defaults, range and range2 are both 100, so the turn-only band is exactly distance
	/// 100 and nothing happens farther out.
	/// </summary>
	public float range =100f,range2=100f,stop=2f;
	public int hp=100;
	private float next;
	public static bool walk,attack;
	public GameObject target;
	public Transform player;
	private Transform targetobj;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;
	private int index;
	public GameObject[] deadbody;
	public timer time;
	private Vector3 velositydamage;
	void Start () {
		myTransform = transform;
		index=0;
		walk=true;
		attack=false;
		// Points must not be empty; index 0 is the first destination.
		currentPoint=Points[index];
		targetobj = currentPoint.transform;
		player=GameObject.Find("Player").transform;
		Debug.Log(player.gameObject.name);
		
	}

	
	void Update () {
		if(!attack)
		{
			
			
			
				float pointDistance = Vector3.Distance(myTransform.position, targetobj.position);if (pointDistance <= range2 && pointDistance >= range)
				{
				Quaternion targetRotation = Quaternion.LookRotation(targetobj.position - myTransform.position);
				// Slerp clamps its factor to 1, so 120 times a 0.016 s frame (1.92) snaps straight
				// to the target rotation.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			}
				else if (pointDistance <= range && pointDistance > stop)
				{
				Quaternion targetRotation = Quaternion.LookRotation(targetobj.position - myTransform.position);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}
				else if (pointDistance <= stop) 
				{
					index++;
					if(index>Points.Length-1)
					{
						// After the last point, Start resets index and currentPoint to the first
						// waypoint, and it also sets the shared attack flag to false and walk to
						// true.
						Start();
						
					}
					else
					{
						currentPoint=Points[index];
					}
				targetobj = currentPoint.transform;
				
				Quaternion targetRotation = Quaternion.LookRotation(targetobj.position - myTransform.position);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			}
		}
		else if(attack)
		{
			if(gameObject.name=="FOX"||gameObject.name=="Bear")
			{

				// Objects named FOX or Bear switch to the run animation and speed 5 on each
				// attacking frame.
				myTransform.gameObject.animation.CrossFade("run");
				moveSpeed = 5;
			}
			float playerDistance = Vector3.Distance(myTransform.position, player.position);
			if (playerDistance <= range2 && playerDistance >= range)
			{
				Quaternion targetRotation = Quaternion.LookRotation(player.position - myTransform.position);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			}
			else if (playerDistance <= range && playerDistance > stop)
			{
				Quaternion targetRotation = Quaternion.LookRotation(player.position- myTransform.position);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}
			else if (playerDistance <= stop && Time.timeScale > 0)
			{
				
				if(gameObject.name=="Bear")
				{
					// While in stop distance and not frozen, this sends 1 damage every frame.
					GameObject.Find("GameManager").GetComponent<timer>().SendMessage("PlayerDie",1);
					gameObject.animation.Play("punchR");
				}
				if(gameObject.name=="FOX")
				{
					GameObject.Find("GameManager").GetComponent<timer>().SendMessage("PlayerDie",1);
					gameObject.animation.CrossFade("bite");
				}
			}
		}
		// A RABBIT instance clears the shared attack flag every frame, and every other instance
		// reads that same flag.
		if(gameObject.name=="RABBIT")
		{
			attack=false;
			walk=true;
		}
	}
}
