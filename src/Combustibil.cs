/*
 * Row for one fuel type whose combustibil is set on the prefab by AddCar.CombustibilPanel before
 * cloning; a tap stores it in AddCar and reopens the first add-car panel.
 */
using UnityEngine;

public class Combustibil : MonoBehaviour
{
	private GameObject CONTROLLER_OBJ;
	public GameObject textureResize, combustibilLabel;
	public string combustibil;
	
	void OnClick()
	{
		CONTROLLER_OBJ = GameObject.Find ("Controller");
		CONTROLLER_OBJ.GetComponent<AddCar>().car_tip_combustibil = combustibil;
		CONTROLLER_OBJ.GetComponent<Controller>().AddCar_PanelOne();
	}
	
	void Start ()
	{
		combustibilLabel.GetComponent<UILabel>().text = combustibil;
		textureResize.GetComponent<UIWidget>().width = Screen.width;
	}
	
	void Update () {
	
	}
}
