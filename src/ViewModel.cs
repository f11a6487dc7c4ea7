using UnityEngine;

public class ViewModel : MonoBehaviour {

	private GameObject CONTROLLER_OBJ;
	public string car_id;
	public string car_name;

	private void OnClick(){
		
		// The scene object must be named "Controller", or Find returns null and the next line
		// throws.
		CONTROLLER_OBJ = GameObject.Find("Controller");
		
		CONTROLLER_OBJ.GetComponent<Controller>().GetCarModels_Function(car_id);
		
		}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
