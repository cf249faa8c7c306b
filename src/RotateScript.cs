/*
 * Spins the object about y at 50 degrees per second times counterwise.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {

	public int counterwise = 1;
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(0, 50 * Time.deltaTime*counterwise, 0);
	}
}
