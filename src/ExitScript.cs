using UnityEngine;

/// <summary>
/// On Android the back key sends Escape, so pressing back closes the app.
/// </summary>
public class ExitScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}
}
