/*
 * One car row in the deviz list. Start fills the labels from fields set on the prefab before
 * cloning, and a click hands car_id to the Deviz form on the object named Controller and opens
 * DEVIZ_WINDOW.
 */
using UnityEngine;

public class SelectCarDeviz : MonoBehaviour {
	
    private GameObject CONTROLLER_OBJ; 
    public GameObject CAR_NOUMBER;
    public GameObject CAR_MODEL;
    public GameObject textureResize;
	public string car_id;
    public string car_noumber;
	public string car_model;

    void Start () {
	// Stretches the row to the screen width, matching the collider width Controller set.
	textureResize.GetComponent<UIWidget>().width = Screen.width;
	CAR_NOUMBER.GetComponent<UILabel>().text = car_noumber;
    CAR_MODEL.GetComponent<UILabel>().text = car_model;
    }

    void OnClick()
    {
        CONTROLLER_OBJ = GameObject.Find("Controller");
        CONTROLLER_OBJ.GetComponent<Deviz>().car_id = car_id;
        // Hides the car list while the form is open. CancelDeviz and SendDeviz show it again.
        CONTROLLER_OBJ.GetComponent<Controller>().setDevizList.SetActive(false);
        CONTROLLER_OBJ.GetComponent<Controller>().DEVIZ_WINDOW.SetActive(true);
        
    }

    void Update () {

    }
}
