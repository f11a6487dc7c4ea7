using UnityEngine;

/// <summary>
/// One shared modal: it shows a given text and stays open until close_window is called.
/// </summary>
public class MessageBox : MonoBehaviour {
	public GameObject MESSAGE_BOX;
	public GameObject MESSAGE_LABEL;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void show_window(string message_text){
		MESSAGE_BOX.SetActive(true);
		MESSAGE_LABEL.GetComponent<UILabel>().text = message_text;
		
	}
	public void close_window(){
		MESSAGE_BOX.SetActive(false);
	}
}
