/*
 * A click stores car_name as AddCar's car_model on the Controller object, then opens the
 * combustibil panel.
 */
using UnityEngine;

public class SelectModel : MonoBehaviour {

	private GameObject CONTROLLER_OBJ;
	public string car_id;
    public string car_name;

	void OnClick () {
        CONTROLLER_OBJ = GameObject.Find("Controller");
        CONTROLLER_OBJ.GetComponent<AddCar>().car_model = car_name;
        CONTROLLER_OBJ.GetComponent<Controller>().CombustibilPanel();
	}
	
	void Start () {
	
	}
	void Update () {
	
	}
}
