using UnityEngine;

/// <summary>
/// One row in the quotes list, filled from devizDetails when the row starts.
/// </summary>
public class DevizeListItem : MonoBehaviour {
	public GameObject detailsLabel;
	public string devizDetails;
	public GameObject textureResize;
	
	
	// Use this for initialization
	void Start () {
	
		// The row width follows the screen width.
		textureResize.GetComponent<UIWidget>().width = Screen.width;
		detailsLabel.GetComponent<UILabel>().text = devizDetails;
		
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
