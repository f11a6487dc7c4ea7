/*
 * Gathers a new car's details over several panels and submits them. Tapped list rows fill
 * car_name, car_model and car_tip_combustibil. step_two_car checks the first set of inputs before
 * opening panel two, and add_car_button checks the expiry dates before register_car passes every
 * field to Connect.addNewCar.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class AddCar : MonoBehaviour {
	
	public GameObject combustibilList, combustibilPrefab;
	public string car_name, car_model, car_nr_inmatriculare, car_serie_sasiu, car_cilindree, car_putere, car_tip_combustibil, car_nr_kilometri, car_exp_itp, car_exp_rca;
	public GameObject nr_inmatriculare_input, serie_sasiu_input, cilindree_input, putere_input, nr_kilometri_input, exp_itp_input, exp_rca_input;
	
	public void step_two_car()
	{
		string message_popup = string.Empty;
		car_nr_inmatriculare		=	nr_inmatriculare_input.GetComponent<UIInput>().value;
		car_serie_sasiu				=	serie_sasiu_input.GetComponent<UIInput>().value;
		car_cilindree				=	cilindree_input.GetComponent<UIInput>().value;
		car_putere					=	putere_input.GetComponent<UIInput>().value;
		car_nr_kilometri			=	nr_kilometri_input.GetComponent<UIInput>().value;
		// Messages accumulate, so an empty plate adds both this line and the plate line, because
		// length 0 also fails the range test below.
		if(car_nr_inmatriculare.Length==0 || car_serie_sasiu.Length==0 || car_cilindree.Length==0 || car_putere.Length==0 || car_nr_kilometri.Length==0) {
			message_popup = "Toate Campurile sunt obligatorii\n";
		}
		// Only plates of 6 or 7 characters pass: "B123ABC" (7) is accepted, while "B12ABCD9" (8)
		// is rejected.
		if(car_nr_inmatriculare.Length < 6 || car_nr_inmatriculare.Length > 7) {
			message_popup += "Numar de inmatriculare incorect\n";
		}
		if(message_popup.Length==0) {
			this.gameObject.GetComponent<Controller>().SetInactivePanels();
			this.gameObject.GetComponent<Controller>().AddCar_PanelTwo();
		} else {
			this.gameObject.GetComponent<MessageBox>().show_window(message_popup);
		}
	}
	
	public void add_car_button()
	{
		string message_popup = string.Empty;
		car_exp_itp					=	exp_itp_input.GetComponent<UIInput>().value;
		car_exp_rca					=	exp_rca_input.GetComponent<UIInput>().value;
		if(car_exp_itp.Length==0 || car_exp_rca.Length==0) {
			message_popup = "Toate Campurile sunt obligatorii\n";
		}
		// Only the length is checked here, at least 8 characters, so an empty date adds both the
		// required-fields line and its own line.
		if(car_exp_itp.Length < 8) {
			message_popup += "Data expirare ITP invalida\n";
		}
		if(car_exp_rca.Length < 8) {
			message_popup += "Data expirare asigurare invalida\n";
		}
		// register_car only starts the request, so the panel switches at once and Connect shows
		// the outcome message when the request ends.
		if(message_popup.Length==0) {
			register_car();
			this.gameObject.GetComponent<Controller>().SetInactivePanels();
			this.gameObject.GetComponent<Controller>().CONNECTED_PANEL.SetActive(true);
		} else {
			this.gameObject.GetComponent<MessageBox>().show_window(message_popup);
		}
	}
	
	public void register_car() {
		StartCoroutine(this.gameObject.GetComponent<Connect>().addNewCar(car_name, car_model, car_nr_inmatriculare, car_serie_sasiu, car_cilindree, car_putere, car_tip_combustibil, car_nr_kilometri, car_exp_itp, car_exp_rca));
	}
	
	public void CombustibilPanel()
	{
		if(combustibilList) {
			foreach(Transform child in combustibilList.transform) {
				Destroy(child.gameObject);
			}
			// Destroy takes effect at the end of the frame, so detaching first keeps the old rows
			// out of the Reposition call below.
			combustibilList.transform.DetachChildren();
		}
		
		this.gameObject.GetComponent<Controller>().SetInactivePanels();
		this.gameObject.GetComponent<Controller>().COMBUSTIBIL_PANEL.SetActive(true);
		float width = Screen.width;
		// Row height follows screen width: a 1080-pixel screen gives 1080/6.7 ≈ 161.2.
		float height = Screen.width/6.7f;
		string combustibilString  = "Motorina<next>Benzina<next>Electric";
		for(int i=0; i<3; i++)
		{
			// The prefab itself is edited before each AddChild, so each clone copies the values
			// set just before it: index 0 Motorina, 1 Benzina, 2 Electric.
			combustibilPrefab.GetComponent<Combustibil>().combustibil = Regex.Split(combustibilString, "<next>")[i];
			combustibilPrefab.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
			NGUITools.AddChild(combustibilList, combustibilPrefab);
		}
		
		combustibilList.GetComponent<UIGrid>().cellWidth=width;
		combustibilList.GetComponent<UIGrid>().cellHeight=height;
		combustibilList.GetComponent<UIGrid>().Reposition();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
