/*
 * Shows the parteneri list for a chosen judet. GetJudParteneri_Function shows GET_DATA_PANEL and
 * starts Connect.getParteneri, and GetParteneri_Function parses slot 11 of Connect.data into
 * PartenerListItem clones on an NGUI grid. The back buttons return to the connected or the judete
 * panel, and the judete one also empties the grid. Controller and Connect must sit on the same
 * GameObject.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class Parteneri : MonoBehaviour {
	public GameObject partenerPrefab;
	public GameObject partenerList;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void BackToConnP_Button()
	{
		gameObject.GetComponent<Controller>().SetInactivePanels();
		gameObject.GetComponent<Controller>().CONNECTED_PANEL.SetActive(true);	
	}

	public void BackToJudeteP_Button()
	{
		gameObject.GetComponent<Controller>().SetInactivePanels();
		gameObject.GetComponent<Controller>().JUDETE_PANEL.SetActive(true);

		// Emptying the grid here keeps old entries out of the next judet's list.
		if(partenerList)
		{
		 foreach (Transform child in partenerList.transform)
			{
			GameObject.Destroy(child.gameObject);
			}
		}

	}

	public void GetJudParteneri_Function(string judet_name)
	{
		gameObject.GetComponent<Controller>().SetInactivePanels();
		gameObject.GetComponent<Controller>().GET_DATA_PANEL.SetActive(true);
		StartCoroutine(gameObject.GetComponent<Connect>().getParteneri(judet_name));

	}

	public void GetParteneri_Function()
	{
		gameObject.GetComponent<Controller>().SetInactivePanels();
		gameObject.GetComponent<Controller>().PARTENERI_PANEL.SetActive(true);
	
		// Partner rows are taller than car rows at width / 4.25, so a 1080 width gives about
		// 254.1.
		float widthPart = Screen.width;
		float heightPart = Screen.width / 4.25f;
		
		// Format: count<parteneri>entry<nextpartener>entry…. Each entry needs at least four <next>
		// parts, which become the four lines of the label; a count that does not parse adds
		// nothing.
		string companyAll = gameObject.GetComponent<Connect>().data[11];
		
		int numberCompanies;
		 
		string countCompanies = Regex.Split(companyAll, "<parteneri>")[0];
		
		int.TryParse(countCompanies, out numberCompanies);

		if(numberCompanies > 0)
		{
			string companyNext = Regex.Split(companyAll, "<parteneri>")[1];
		for (int index = 0; index < numberCompanies; index++) 
			{
			string companyElement = Regex.Split(companyNext, "<nextpartener>")[index];
			partenerPrefab.GetComponent<PartenerListItem>().partenerDetails = Regex.Split(companyElement, "<next>")[0] + "\n" + Regex.Split(companyElement, "<next>")[1] + "\n" + Regex.Split(companyElement, "<next>")[2] + "\n" + Regex.Split(companyElement, "<next>")[3];
			partenerPrefab.GetComponent<BoxCollider> ().size = new Vector3(widthPart, heightPart, 1f);
			NGUITools.AddChild(partenerList,partenerPrefab);


			}
		}
	
		// The cell width is set too, so each entry fills a full row.
		partenerList.GetComponent<UIGrid>().cellWidth = widthPart;
		partenerList.GetComponent<UIGrid>().cellHeight = heightPart;
		partenerList.GetComponent<UIGrid>().Reposition();
	}
	
}
