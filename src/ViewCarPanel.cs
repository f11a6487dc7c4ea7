/*
 * Shows one car's details and its devize list. viewCarDetails and viewCarteService show
 * GET_DATA_PANEL and start Connect coroutines for car_id. setCarData and GetDevize_Function read
 * replies from Connect.data slots 12 and 13, so those slots must be filled first. Replies are
 * split on tags: record fields on <next>, devize records on <nextdeviz>, and the count after
 * <devize>. Each method except setCarNoumber clears panels through Controller.SetInactivePanels
 * before activating one, and Controller and Connect must sit on this same GameObject.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ViewCarPanel : MonoBehaviour {
	
	public GameObject topLabel;
	public GameObject devizeList;
	public GameObject devizePrefab;
	
	public GameObject marcaLabel;
	public GameObject modelLabel;
	public GameObject numarLabel;
	public GameObject sasiuLabel;
	public GameObject putereLabel;
	public GameObject itpLabel;
	public GameObject asigLabel;
	
	public string car_id;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void viewCarDetails()
	{
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().GET_DATA_PANEL.SetActive(true);
		StartCoroutine(this.gameObject.GetComponent<Connect>().getCarData(car_id));
	}
	
	public void setCarData()
	{
		// Slot 12 must hold a <next>-separated record with at least seven fields, or an index
		// below throws.
		string masina_data = this.gameObject.GetComponent<Connect>().data[12];
		
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().CAR_DATA_PANEL.SetActive(true);
		
				
		// Fields 0 to 6 go to the labels in declared order, marca first and asig last.
		marcaLabel.GetComponent<UILabel>().text 	= Regex.Split(masina_data, "<next>")[0];
		modelLabel.GetComponent<UILabel>().text 	= Regex.Split(masina_data, "<next>")[1];
		numarLabel.GetComponent<UILabel>().text	= Regex.Split(masina_data, "<next>")[2];
		sasiuLabel.GetComponent<UILabel>().text	= Regex.Split(masina_data, "<next>")[3];
		putereLabel.GetComponent<UILabel>().text	= Regex.Split(masina_data, "<next>")[4];
		itpLabel.GetComponent<UILabel>().text 	= Regex.Split(masina_data, "<next>")[5];
		asigLabel.GetComponent<UILabel>().text 	= Regex.Split(masina_data, "<next>")[6];
		
	}
	
	public void viewCarteService()
	{
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().GET_DATA_PANEL.SetActive(true);
		StartCoroutine(this.gameObject.GetComponent<Connect>().getDevize(car_id));		
	}
	
	public void AddCarteService()
	{
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().COMPLETARE_CS_PANEL.SetActive(true);
	}
	
	
	
	public void setCarNoumber(string nr_inmatriculare)
	{
		topLabel.GetComponent<UILabel>().text = nr_inmatriculare;
	}
	
	//###################
	// Get DEVIZE 
	//###################
	
	public void GetDevize_Function()
	{
		// clear the existing items in the list
		if(devizeList)
			foreach (Transform child in devizeList.transform) {
				// Destroy only takes effect at the end of the frame, so the old rows are also
				// detached below, or Reposition would still lay them out.
				Destroy(child.gameObject);
				}
		devizeList.transform.DetachChildren();
		
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().DEVIZE_PANEL.SetActive(true);
		
	
		
		//display devize
		float width 	= Screen.width;
		// Row height follows screen width; a 1080-pixel-wide screen gives rows about 254 pixels
		// tall.
		float height 	= Screen.width/4.25f;
		// get all devize, when available
		string devize = this.gameObject.GetComponent<Connect>().data[13];
		
		
		int	nrDevize;
		// Part 0 is the record list and part 1 the count, so 'x<devize>2' gives a count of 2; a
		// reply without the tag throws here.
		string numar_devize = Regex.Split(devize, "<devize>")[1];
		
		// An unparsable count leaves nrDevize at 0, so no rows are added.
		int.TryParse(numar_devize, out nrDevize);
		
		if(nrDevize > 0)
		{
			string lista_devize = Regex.Split(devize, "<devize>")[0];
		
			for(int i=0; i<nrDevize; i++)
			{
				// Record i is the i-th <nextdeviz> piece, so the list needs at least nrDevize
				// pieces.
				string devize_fara_separator = Regex.Split(lista_devize, "<nextdeviz>")[i];

				// The prefab itself is edited before each AddChild, so each new row copies the
				// four newline-led fields set here.
				devizePrefab.GetComponent<DevizeListItem>().devizDetails 	= "\n" + Regex.Split(devize_fara_separator, "<next>")[0]+ "\n" 
																				+ Regex.Split(devize_fara_separator, "<next>")[1] + "\n" 
																				+ Regex.Split(devize_fara_separator, "<next>")[2]+ "\n" 
																				+ Regex.Split(devize_fara_separator, "<next>")[3];
																				
				// Collider size matches the grid cell size set below.
				devizePrefab.GetComponent<BoxCollider>().size 				= new Vector3(width, height, 1);
				
				NGUITools.AddChild(devizeList, devizePrefab);
				
			}
		}
		
		// reposition
		devizeList.GetComponent<UIGrid>().cellWidth = width;
		// Reposition lays out only the newly added rows, since the old ones were detached.
		devizeList.GetComponent<UIGrid>().cellHeight = height;
		devizeList.GetComponent<UIGrid>().Reposition();
		
		
	}
}
