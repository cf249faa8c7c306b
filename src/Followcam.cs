using UnityEngine;

/// <summary>
/// Keeps this object a fixed distance behind and above the target, with no smoothing.
/// </summary>
public class Followcam : MonoBehaviour {

	public float Distance;
	public float Height;
	public GameObject Playeobj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = Playeobj.transform.position;
		pos.z-=Distance;
		pos.y+=Height;
		transform.position=pos;
	}
}
