/*
 * Button that records an estimate for the car shown in ViewCarPanel. It requires a mileage, sends
 * it with denumirePiesa through Connect, and returns to the single-car panel without waiting for
 * the reply.
 */
using UnityEngine;

public class AddDeviz : MonoBehaviour {
	private GameObject CONTROLLER_OBJ;
	public GameObject devizInput;
	public string denumirePiesa;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick() {
		CONTROLLER_OBJ = GameObject.Find ("Controller");
		string car_id = CONTROLLER_OBJ.GetComponent<ViewCarPanel>().car_id;
		string kilometri = devizInput.GetComponent<UIInput>().value;
		if(kilometri.Length == 0)
		{
			CONTROLLER_OBJ.GetComponent<MessageBox>().show_window("Va rugam sa completati numarul de kilometrii la data devizului");
		} else {
			CONTROLLER_OBJ.GetComponent<Connect>().StartCoroutine(CONTROLLER_OBJ.GetComponent<Connect>().SendDeviz(car_id, kilometri, denumirePiesa));
			CONTROLLER_OBJ.GetComponent<Controller>().SingleCarPanel();
		}
	}
}
