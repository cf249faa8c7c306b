/*
 * In multiplayer only, spawns a random Sportbike prefab numbered 1 to 9 as the AI rider. It
 * removes its Gamecontrol and publishes its AIcontrol as AIcontrol.Obj.
 */
using UnityEngine;

public class CreateAIplayer : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		if (Menupage.IsMultiplayer) {
			GameObject AIplayerobj = Instantiate (Resources.Load ("Sportbike" + Random.Range(1,10)) as GameObject, transform.position, Quaternion.identity);
			AIplayerobj.name = "AIPlayer";
			if(AIplayerobj.GetComponent<Gamecontrol>())
			{
				Destroy(AIplayerobj.GetComponent<Gamecontrol>());
			}
			if(AIplayerobj.GetComponent<AIcontrol>())
			{
				AIcontrol.Obj=AIplayerobj.GetComponent<AIcontrol>();
			}
		}
	}
}
