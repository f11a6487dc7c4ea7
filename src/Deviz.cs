/*
 * Handles the deviz form for one car. SendDeviz sends the typed message with car_id through
 * Connect, returns to the connected panel and shows a confirmation; CancelDeviz only closes the
 * form. Controller, Connect and MessageBox must sit on the same GameObject.
 */
using UnityEngine;

public class Deviz : MonoBehaviour {
	public GameObject DevizWindow;
	public GameObject DevizList;
	public GameObject DevizMessage;
	/// <summary>
	/// Set by SelectCarDeviz.OnClick before the form opens.
	/// </summary>
	public string car_id;
	string messageDeviz;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void SendDeviz()
    {
		messageDeviz = DevizMessage.GetComponent<UIInput>().value;
		gameObject.GetComponent<Controller>().SetInactivePanels();
		gameObject.GetComponent<Controller>().CONNECTED_PANEL.SetActive(true);
		StartCoroutine(gameObject.GetComponent<Connect>().SendServiceDeviz(car_id,messageDeviz));
		DevizWindow.SetActive(false);
		DevizList.SetActive(true);
		// The confirmation appears as soon as the coroutine starts, without waiting for the server
		// reply.
		gameObject.GetComponent<MessageBox>().show_window("Cererea Dumneavoastra a fost inregistrata");	
    }
	
	public void CancelDeviz()
	{
		DevizWindow.SetActive(false);
		DevizList.SetActive(true);
	}
} 
