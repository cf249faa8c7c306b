using UnityEngine;

/// <summary>
/// Spawns the computer rider, only in multiplayer, using a random prefab Sportbike1 to Sportbike9;
/// the upper bound 10 is excluded.
/// </summary>
public class CreateAIplayer : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		if (Menupage.IsMultiplayer) {
			GameObject obj6 = Instantiate (Resources.Load ("Sportbike" + Random.Range(1,10)) as GameObject, transform.position, Quaternion.identity);
			obj6.name = "AIPlayer";
			// The prefab carries both controllers; removing Gamecontrol keeps the player singleton
			// and the player input off this bike.
			if(obj6.GetComponent<Gamecontrol>())
			{
				Destroy(obj6.GetComponent<Gamecontrol>());
			}
			if(obj6.GetComponent<AIcontrol>())
			{
				AIcontrol.Obj=obj6.GetComponent<AIcontrol>();
			}
		}
	}
}
