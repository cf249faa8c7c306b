/*
 * Holds one trigger GameObject assigned in the Inspector.
 */
using UnityEngine;

public class Trackpiece : MonoBehaviour
{
  public GameObject Triggerobj;
}
