/*
 * Holds a car id and a label reference, and its event methods are empty.
 */
using UnityEngine;

public class CarDetails : MonoBehaviour {
	
	public GameObject CAR_NOUMBER;
	public string car_id;
	
	void OnMouseDown()
	{
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
