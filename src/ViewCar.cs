/*
 * One row in the user's car list. Start fills the number and model labels, and a click opens
 * CAR_PANEL on the object named Controller.
 */
using UnityEngine;

public class ViewCar : MonoBehaviour {


    public GameObject CAR_NOUMBER;
    public GameObject CAR_MODEL;
    private GameObject CONTROLLER_OBJ;
    public GameObject textureResize;
	public string car_id;
    public string car_noumber;
	public string car_model;

    void Start () {
	textureResize.GetComponent<UIWidget>().width = Screen.width;
	CAR_NOUMBER.GetComponent<UILabel>().text = car_noumber;
    CAR_MODEL.GetComponent<UILabel>().text = car_model;
    }

    void OnClick()
    {
        CONTROLLER_OBJ = GameObject.Find("Controller");
        CONTROLLER_OBJ.GetComponent<Controller>().SetInactivePanels();
        CONTROLLER_OBJ.GetComponent<Controller>().CAR_PANEL.SetActive(true);
        // car_id is stored on ViewCarPanel before setCarNoumber runs with the car number.
        CONTROLLER_OBJ.GetComponent<ViewCarPanel>().car_id = car_id;
		CONTROLLER_OBJ.GetComponent<ViewCarPanel>().setCarNoumber(car_noumber);
    }

    void Update () {

    }
}
