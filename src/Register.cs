/*
 * Runs a two-step sign-up. step_two checks the first form and opens the second panel;
 * register_button checks the phone and judet, then calls register, which starts
 * Connect.addNewUser. GetJudete_Function fills a judete list from slot 7 of Connect.data, and
 * choose_judet, called from a clicked row, records the pick. The public strings carry the entered
 * values between steps, so step_two must run before register.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class Register : MonoBehaviour {
	public GameObject JUDET_PANEL;
	public GameObject JUDET_LIST;
	public GameObject JUDET_PREFAB;
	public GameObject JUDET_BBUTTON;
	public GameObject nume_input;
	public GameObject prenume_input;
	public GameObject username_input;
	public GameObject pass_input;
	public GameObject pass2_input;
	public GameObject email_input;
	public GameObject judet_input;
	public GameObject telefon_input;
	public string nume;
	public string prenume;
	public string username;
	public string pass;
	public string conf_pass;
	public string email;
	public string judet;
	public string judet_name;
	public string telefon;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void step_two(){
		string messageErrorStepOne = string.Empty;
		// An empty slot 7 is treated as no server connection and stops this step before any field
		// is read.
		string checkConnection = gameObject.GetComponent<Connect>().data[7];
		if(string.IsNullOrEmpty(checkConnection))
		{
		gameObject.GetComponent<MessageBox>().show_window("Eroare:\nNu s-a putut realiza conectarea la server \nVerificati conexiunea la internet");
		}else{
		nume = nume_input.GetComponent<UIInput>().value;
		prenume = prenume_input.GetComponent<UIInput>().value;
		username = username_input.GetComponent<UIInput>().value;
		pass = pass_input.GetComponent<UIInput>().value;
		conf_pass = pass2_input.GetComponent<UIInput>().value;
		email = email_input.GetComponent<UIInput>().value;
		
		//Input validation in login register 
		if (nume.Length == 0 || prenume.Length == 0 || username.Length == 0 || pass.Length == 0 || conf_pass.Length == 0 || email.Length == 0)
		{
				messageErrorStepOne = "Toate Campurile sunt obligatorii\n";
		}
			if(pass.Length < 6)
			{
				messageErrorStepOne += "Parola este prea scurta\nMinim 6 caractere";
			}			
			if(pass != conf_pass)
			{
				messageErrorStepOne += "Confirmarea parolei nu se potriveste\n";
			}
			if(messageErrorStepOne.Length == 0){
				gameObject.GetComponent<Controller>().SetInactivePanels();
				gameObject.GetComponent<Controller>().REGISTER_PANEL_SECOND.SetActive(true);		    
			}else{
				gameObject.GetComponent<MessageBox>().show_window(messageErrorStepOne);	
			}
		}

		}
	
	public void register_button()
	{
		string messageErrorStepTwo = string.Empty;
		telefon = telefon_input.GetComponent<UIInput>().value;
		// judet_name is only set in choose_judet.
		judet = judet_name;
		
		// Because of the else if, an empty phone only reports the required message; a filled phone
		// must be exactly 10 characters, so 9 digits fails.
		if(telefon.Length == 0 || judet.Length == 0)
		{
			messageErrorStepTwo = "Toate Campurile sunt obligatorii\n";

		}else if(telefon.Length != 10)
		{
			messageErrorStepTwo = "Numarul de telefon este invalid\n";
		}

			if(messageErrorStepTwo.Length == 0){

				register();

			}else{
			    gameObject.GetComponent<MessageBox>().show_window(messageErrorStepTwo);	
			}
	}
    
    public void register(){
        gameObject.GetComponent<Controller>().SetInactivePanels();
        gameObject.GetComponent<Controller>().LOGGING_IN_PANEL.SetActive(true);
		StartCoroutine(gameObject.GetComponent<Connect>().addNewUser(nume,prenume,username,pass,email,judet,telefon));
	}

		/// <summary>
		/// Stores the chosen judet, shows it on the label, returns to the second form and empties
		/// the list, so GetJudete_Function rebuilds it next time.
		/// </summary>
		public void choose_judet(string judet)
	{
        gameObject.GetComponent<Controller>().SetInactivePanels();
		JUDET_PANEL.SetActive(false);
		judet_input.GetComponent<UILabel>().text = "Judetul " + judet;
		judet_name = judet;
		gameObject.GetComponent<Controller>().REGISTER_PANEL_SECOND.SetActive(true);
		
		if(JUDET_LIST)
		{
		 foreach (Transform child in JUDET_LIST.transform)
			{
			GameObject.Destroy(child.gameObject);
			}
		}
	}

    public void GetJudete_Register()
    {
       GetJudete_Function("register");
    }

    public void GetJudete_Parteneri()
    {
       GetJudete_Function("parteneri_service");
    }
    
    public void GetJudete_Function(string main_scope)
    {
       
        gameObject.GetComponent<Controller>().SetInactivePanels();
        JUDET_PANEL.SetActive(true);

		float widthArr = Screen.width;
		float heightArr = Screen.width / 6.7f;
		
		string judeteString = gameObject.GetComponent<Connect>().data[7];
		// Old rows are destroyed and detached, so the new 42 are the only children when the grid
		// repositions.
		foreach (Transform child in JUDET_LIST.transform)
			GameObject.Destroy(child.gameObject);
		JUDET_LIST.transform.DetachChildren();

		// Exactly 42 rows are built from the segments split at </option>, so the text must hold at
		// least 42 segments; each segment is used as the name unchanged.
		for (int index = 0; index < 42; index++) 
			{
			string judetName = Regex.Split(judeteString, "</option>")[index];
			JUDET_PREFAB.GetComponent<JudeteListItem>().judet_name = judetName;

			// The back button is hidden for register and shown for parteneri_service; the scope
			// string decides what JudeteListItem.OnClick calls.
			if(main_scope == "register")
			{
				JUDET_BBUTTON.SetActive(false);
				JUDET_PREFAB.GetComponent<JudeteListItem>().scope = "register";

			}else if (main_scope == "parteneri_service"){

				JUDET_BBUTTON.SetActive(true);
				JUDET_PREFAB.GetComponent<JudeteListItem>().scope = "parteneri_service";

			}

			JUDET_PREFAB.GetComponent<BoxCollider> ().size = new Vector3(widthArr, heightArr, 1f);
			NGUITools.AddChild(JUDET_LIST,JUDET_PREFAB);
			}
		JUDET_LIST.GetComponent<UIGrid>().cellWidth = widthArr;
		JUDET_LIST.GetComponent<UIGrid>().cellHeight = heightArr;
		// repositionNow makes the grid lay itself out on its next update rather than immediately.
		JUDET_LIST.GetComponent<UIGrid>().repositionNow = true;
    }
	
}
