/*
 * Row for one car brand: it is sized to screen width and labelled on Start, and a tap stores
 * car_name in AddCar and requests the models for car_id.
 */
using UnityEngine;

public class CarsListItem : MonoBehaviour {
	
	private GameObject CONTROLLER_OBJ;
	public GameObject CAR_NAME_LABEL, textureResize;
	public string car_id, car_name;
	
	void Start () {
		CONTROLLER_OBJ = GameObject.Find ("Controller");
		textureResize.GetComponent<UIWidget>().width = Screen.width;
		CAR_NAME_LABEL.GetComponent<UILabel>().text = car_name;
	}
	
	void OnClick()
	{
		CONTROLLER_OBJ = GameObject.Find ("Controller");
		CONTROLLER_OBJ.GetComponent<AddCar>().car_name = car_name;
		CONTROLLER_OBJ.GetComponent<Controller>().GetCarModels_Function(car_id);
	}
	
	void Update () {
	
	}
}
