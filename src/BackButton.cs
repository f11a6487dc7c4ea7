/*
 * Every frame, Escape hides all panels through the Controller and shows selectedWindow.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	private GameObject CONTROLLER_OBJ;
	public GameObject selectedWindow;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CONTROLLER_OBJ = GameObject.Find ("Controller");
			CONTROLLER_OBJ.GetComponent<Controller>().SetInactivePanels();
			this.selectedWindow.SetActive(true);
		}
	}
}
