using UnityEngine;

/// <summary>
/// One partner shop row. Its detail text is set before the row starts and shown in Start.
/// </summary>
public class PartenerListItem : MonoBehaviour {
	public GameObject detailsLabel;
	public string partenerDetails;
	public GameObject textureResize;
	
	
	// Use this for initialization
	void Start () {
	
		textureResize.GetComponent<UIWidget>().width = Screen.width;
		detailsLabel.GetComponent<UILabel>().text = partenerDetails;
		
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
