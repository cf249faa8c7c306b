/*
 * Recycles a ring of track pieces. Awake shows the first piece at the origin. Each Addtracknow
 * call activates the next piece, wrapping to index 0, and places it Addeddistance further along z,
 * so with 2000 the pieces sit at z 0, 2000, 4000 and so on. It also re-arms that piece's trigger.
 */
using UnityEngine;

public class Loopcontrol : MonoBehaviour {

	public GameObject[] Alltracks;
	public static Loopcontrol Obj;
	public int Currenttracknumber;
	public int Addeddistance=2000;
	Vector3 Trackpos;
	void Awake()
	{
		Obj = this;
		Currenttracknumber = 0;
		Alltracks[Currenttracknumber].SetActive (true);
		Alltracks [Currenttracknumber].transform.position = Vector3.zero;
		Trackpos = Alltracks[Currenttracknumber].transform.position;
	}

	public void Addtracknow()
	{
		if (Currenttracknumber < Alltracks.Length -1) {
			Currenttracknumber = Currenttracknumber+1;
		} else {
			Currenttracknumber=0;
		}

		Trackpos.z = Trackpos.z + Addeddistance;
		Trackpos.y = 0f;
		Alltracks [Currenttracknumber].SetActive (true);
		Alltracks [Currenttracknumber].transform.position = Trackpos;
		Alltracks[Currenttracknumber].GetComponent<Trackpiece>().Triggerobj.SetActive(true);

	}

}
