/*
 * Spawns the Sportbike prefab for the chosen bike, where index 0 loads Sportbike1. It removes the
 * prefab's AIcontrol and publishes its Gamecontrol as Gamecontrol.Obj.
 */
using UnityEngine;

public class Createplayer : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GameObject Playerobj = Instantiate (Resources.Load ("Sportbike" + (Upgradepage.Bikeindexvalue + 1)) as GameObject, transform.position, Quaternion.identity);
		Playerobj.name = "Player";
		if(Playerobj.GetComponent<AIcontrol>())
		{
			Destroy(Playerobj.GetComponent<AIcontrol>());
		}
		if (Playerobj.GetComponent<Gamecontrol>()) {
			Gamecontrol.Obj=Playerobj.GetComponent<Gamecontrol>();
		}
	}
}
