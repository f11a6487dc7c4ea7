/*
 * Drives every screen of the app by switching panel GameObjects, and builds the scrolling car
 * lists from server replies. Navigation methods first hide every panel with SetInactivePanels,
 * then activate one. Button methods empty a list, show GET_DATA_PANEL and start a coroutine on the
 * Connect component, which must sit on this same GameObject. The *_Function methods read a slot of
 * Connect.data that holds a count-prefixed string and add one prefab clone per record to an NGUI
 * grid. Other scripts find this object by the name Controller and use its public panels and
 * methods.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class Controller : MonoBehaviour
{
    /// <summary>
    /// Panel roots. SetInactivePanels switches off every one of them, so each must be assigned in
    /// the Inspector or that method throws before it reaches the panels after the missing one.
    /// </summary>
    public GameObject MAIN_PANEL;
    public GameObject LOG_IN_PANEL;
    public GameObject MY_CARS_PANEL;
    public GameObject GET_DATA_PANEL;
    public GameObject CARS_PANEL;
    public GameObject CAR_PANEL;
    public GameObject DEVIZ_PANEL;
    public GameObject DEVIZ_WINDOW;
    public GameObject DEVIZE_PANEL;
    public GameObject JUDETE_PANEL;
    public GameObject CAR_MODELS_PANEL;
    public GameObject COMPLETARE_CS_PANEL;
    public GameObject CAR_DATA_PANEL;
    public GameObject LOGGING_IN_PANEL;
    public GameObject CONNECTED_PANEL;
    public GameObject REGISTER_PANEL;
    public GameObject PARTENERI_PANEL;
    public GameObject REGISTER_PANEL_SECOND;
    public GameObject ADD_CAR_PANEL_1;
    public GameObject ADD_CAR_PANEL_2;
    public GameObject USER_DATA_PANEL;
    public GameObject COMBUSTIBIL_PANEL;
    public GameObject TERMRNI_CONDITII;

    /// <summary>
    /// Parts of the terms screen that TermeniSiConditii resizes: the grid, the object holding the
    /// BoxCollider and the texture widget.
    /// </summary>
    public GameObject tsicList;
    public GameObject tsicObject;
    public GameObject tsicTexture;

    /// <summary>
    /// NGUI grids that receive the list items; each one needs a UIGrid component.
    /// </summary>
    public GameObject myCarsList;
    public GameObject carsList;
    public GameObject carModelsList;
    public GameObject setDevizList;
   
    /// <summary>
    /// Templates cloned once per record. Their fields are overwritten before each clone, so each
    /// needs the script its builder sets (ViewCar, CarsListItem, CarModelsListItem or
    /// SelectCarDeviz) plus a BoxCollider.
    /// </summary>
    public GameObject myCarPrefab;
    public GameObject carsPrefab;
    public GameObject carModelPrefab;
    public GameObject carDevizPrefab;
   
    public Connect connect_script;
    /// <summary>
    /// UIInput holders read by LogInTest_Button; fullname_label needs a UILabel, which ConnectPanel
    /// fills.
    /// </summary>
    public GameObject username_field;
    public GameObject password_field;
    public GameObject fullname_label;

    public GameObject r_username_field;
    public GameObject r_password_field;
    // Use this for initialization
    void Start ()
    {


    }

    // Update is called once per frame
    void Update ()
    {

    }


    /// <summary>
    /// Hides all 23 panels. Callers then activate exactly one, so the screen shown is the last one
    /// set active.
    /// </summary>
    public void SetInactivePanels()
    {
        MAIN_PANEL.SetActive(false);
        LOG_IN_PANEL.SetActive(false);
        MY_CARS_PANEL.SetActive(false);
        GET_DATA_PANEL.SetActive(false);
        ADD_CAR_PANEL_1.SetActive(false);
        ADD_CAR_PANEL_2.SetActive(false);
        COMBUSTIBIL_PANEL.SetActive(false);
        COMPLETARE_CS_PANEL.SetActive(false);
        CARS_PANEL.SetActive(false);
        CAR_PANEL.SetActive(false);
        CAR_DATA_PANEL.SetActive(false);
        DEVIZ_PANEL.SetActive(false);
        DEVIZ_WINDOW.SetActive(false);
        DEVIZE_PANEL.SetActive(false);
        JUDETE_PANEL.SetActive(false);
        PARTENERI_PANEL.SetActive(false);
        CAR_MODELS_PANEL.SetActive(false);
        LOGGING_IN_PANEL.SetActive(false);
        USER_DATA_PANEL.SetActive(false);
        CONNECTED_PANEL.SetActive(false);
        REGISTER_PANEL.SetActive(false);
        REGISTER_PANEL_SECOND.SetActive(false);
        TERMRNI_CONDITII.SetActive(false);
    }

    public void LogIn_Button()
    {
       SetInactivePanels();
       LOG_IN_PANEL.SetActive(true);
    }
    public void CombustibilPanel()
    {
        SetInactivePanels();
        COMBUSTIBIL_PANEL.SetActive(true);
    }
    public void SingleCarPanel()
    {
        SetInactivePanels();
        CAR_PANEL.SetActive(true);
    }
    public void MyCarsPanel()
    {
        SetInactivePanels();
        MY_CARS_PANEL.SetActive(true);
    }
    public void TermeniSiConditii()
    {
        SetInactivePanels();
        TERMRNI_CONDITII.SetActive(true);

        // The terms texture spans the screen width and is ten widths tall, so a 720-pixel-wide
        // screen gives 720 by 7200; the collider gets the same size so it covers the whole sheet.
        float tsicWidth = Screen.width;
        float tsicHeight = Screen.width * 10f;

        tsicObject.GetComponent<BoxCollider>().size = new Vector3(tsicWidth, tsicHeight, 1f);
        tsicTexture.GetComponent<UIWidget>().width = Screen.width;
        tsicTexture.GetComponent<UIWidget>().height = Screen.width * 10;

        // The terms list's row is as tall as the texture.
        tsicList.GetComponent<UIGrid>().cellHeight = tsicHeight;
    }
    public void ShowConnectedPanel()
    {
        SetInactivePanels();
        CONNECTED_PANEL.SetActive(true);
    }

    public void GetData_Function()
    {
        SetInactivePanels();
        GET_DATA_PANEL.SetActive(true);
    }

    public void SetDeviz_Button()
    {
	    SetInactivePanels();
	    GET_DATA_PANEL.SetActive(true);
	    
	    // Old items are destroyed before the request so they do not mix with the new list; the
	    // check skips clearing when no grid is assigned.
	    if (setDevizList)
	    {
	        foreach (Transform child in setDevizList.transform)
			    {
				    GameObject.Destroy(child.gameObject);
			    }         
	    }
        // Slot 0 of Connect.data is the user id sent with the request.
        string userid = gameObject.GetComponent<Connect>().data[0];
	    StartCoroutine(gameObject.GetComponent<Connect>().getDevizCars(userid));
    }


    public void SetDeviz_Function()
    {
        SetInactivePanels();
        DEVIZ_PANEL.SetActive(true);
        
        // Each row spans the screen and is width / 6.7 tall, so a 1080 width gives about 161.2.
        float widthParams = Screen.width;
		float heightParams = Screen.width / 6.7f;

        // Slot 10 has the form count<cars>record<nextcar>record…, and each record splits on <next>
        // into id, model, a field not read here and the car number. For example,
        // 2<cars>7<next>M1<next>x<next>N1<nextcar>9<next>M2<next>x<next>N2 yields ids 7 and 9 with
        // numbers N1 and N2.
        string devizData = gameObject.GetComponent<Connect>().data[10];
        int numberCars;
       
        string countCars = Regex.Split(devizData, "<cars>")[0];
		
		// A count that does not parse leaves numberCars at 0, so no items are added, but the grid
		// is still laid out.
		int.TryParse(countCars, out numberCars);

        if (numberCars > 0)
        {
            string carsNext = Regex.Split(devizData, "<cars>")[1];
            // The count must not exceed the number of <nextcar> segments, and each record needs at
            // least four <next> parts.
            for (int index = 0; index < numberCars; index++)
            {
                string carElement = Regex.Split(carsNext, "<nextcar>")[index];
                carDevizPrefab.GetComponent<SelectCarDeviz>().car_id = Regex.Split(carElement, "<next>")[0];
                carDevizPrefab.GetComponent<SelectCarDeviz>().car_noumber = Regex.Split(carElement, "<next>")[3];
                carDevizPrefab.GetComponent<SelectCarDeviz>().car_model = Regex.Split(carElement, "<next>")[1];
                carDevizPrefab.GetComponent<BoxCollider>().size = new Vector3(widthParams, heightParams, 1f);
                // AddChild instantiates the prefab under the list, so the values just set on the
                // prefab are the ones this clone shows when its Start runs.
                NGUITools.AddChild(setDevizList, carDevizPrefab);
            }
        }

        // The cell height equals the collider height so rows sit edge to edge; Reposition lays
        // them out at once.
        setDevizList.GetComponent<UIGrid>().cellHeight = heightParams;
        setDevizList.GetComponent<UIGrid>().Reposition();
    }


    public void GetCarModels_Function(string car_id)
    {
        SetInactivePanels();
        GET_DATA_PANEL.SetActive(true);

		
		if (carModelsList)
		{
			foreach (Transform child in carModelsList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}    
		}
        StartCoroutine(gameObject.GetComponent<Connect>().getCarModels(car_id));
    }


    public void GetMyCars_Button()
    {
        SetInactivePanels();
        GET_DATA_PANEL.SetActive(true);

        string userid = gameObject.GetComponent<Connect>().data[0];
        StartCoroutine(gameObject.GetComponent<Connect>().getUserCars(userid));
    }

    public void MyCars_Function()
    {
        // Destroy only takes effect later in the frame, so DetachChildren unparents the old items
        // now, and the Reposition below lays out only the new ones.
        if(myCarsList)
		{
		 foreach (Transform child in myCarsList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		 myCarsList.transform.DetachChildren();
		}

        SetInactivePanels();
        MY_CARS_PANEL.SetActive(true);
		
		float widthTexture = Screen.width;
		float heightTexture = Screen.width / 6.7f;
		
		// Slot 4 holds the user's cars in the same count<cars> format and is parsed the same way.
		string userMyCars = gameObject.GetComponent<Connect>().data[4];
		
		int numberCars;
		 
		string countCars = Regex.Split(userMyCars, "<cars>")[0];
		
		int.TryParse(countCars, out numberCars);
		
		if(numberCars > 0)
		{
		string carsNext = Regex.Split(userMyCars, "<cars>")[1];
		for (int index = 0; index < numberCars; index++) 
			{
			string carElement = Regex.Split(carsNext, "<nextcar>")[index];
			myCarPrefab.GetComponent<ViewCar>().car_id = Regex.Split(carElement, "<next>")[0];
			myCarPrefab.GetComponent<ViewCar>().car_noumber = Regex.Split(carElement, "<next>")[3];
			myCarPrefab.GetComponent<ViewCar>().car_model = Regex.Split(carElement, "<next>")[1];
			myCarPrefab.GetComponent<BoxCollider> ().size = new Vector3(widthTexture, heightTexture, 1f);
			NGUITools.AddChild(myCarsList,myCarPrefab);
			}
		}
		
		myCarsList.GetComponent<UIGrid>().cellHeight = heightTexture;
		myCarsList.GetComponent<UIGrid>().Reposition();
        
    } 

    public void Cars_Function()
    {
		if(carsList)
		{
		 foreach (Transform child in carsList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		 carsList.transform.DetachChildren();
		}        
        
        SetInactivePanels();
        CARS_PANEL.SetActive(true);
		// Sets the SelectCar preference to Yes while the full car list is open;
		// BackFromCars_Button sets it back to No.
		PlayerPrefs.SetString("SelectCar","Yes");
		
		float widthTexture = Screen.width;
		float heightTexture = Screen.width / 6.7f;
		
		// Slot 5 records only use id and name, the first two <next> parts.
		string carsAll = gameObject.GetComponent<Connect>().data[5];
		
		int numberCars;
		 
		string countCars = Regex.Split(carsAll, "<cars>")[0];
		
		int.TryParse(countCars, out numberCars);
		
		if(numberCars > 0)
		{
		string carsNext = Regex.Split(carsAll, "<cars>")[1];
		for (int index = 0; index < numberCars; index++) 
			{
			string carElement = Regex.Split(carsNext, "<nextcar>")[index];
			carsPrefab.GetComponent<CarsListItem>().car_id = Regex.Split(carElement, "<next>")[0];
			carsPrefab.GetComponent<CarsListItem>().car_name = Regex.Split(carElement, "<next>")[1];
			carsPrefab.GetComponent<BoxCollider> ().size = new Vector3(widthTexture, heightTexture, 1f);
			NGUITools.AddChild(carsList,carsPrefab);
			}
		}
		
		carsList.GetComponent<UIGrid>().cellHeight = heightTexture;
		carsList.GetComponent<UIGrid>().Reposition();
        
    } 

    public void CarModels_Function()
    {
        SetInactivePanels();
        CAR_MODELS_PANEL.SetActive(true);
		
		float widthTexture = Screen.width;
		float heightTexture = Screen.width / 6.7f;
		
		// Slot 6 holds the models fetched by GetCarModels_Function, which empties this grid before
		// sending the request.
		string carsModels = gameObject.GetComponent<Connect>().data[6];
		
		int numberCars;
		 
		string countCars = Regex.Split(carsModels, "<cars>")[0];
		
		int.TryParse(countCars, out numberCars);
		
		if(numberCars > 0)
		{
		string carsNext = Regex.Split(carsModels, "<cars>")[1];
		for (int index = 0; index < numberCars; index++) 
			{
			string carElement = Regex.Split(carsNext, "<nextcar>")[index];
			carModelPrefab.GetComponent<CarModelsListItem>().car_id = Regex.Split(carElement, "<next>")[0];
			carModelPrefab.GetComponent<CarModelsListItem>().car_name = Regex.Split(carElement, "<next>")[1];
			carModelPrefab.GetComponent<BoxCollider> ().size = new Vector3(widthTexture, heightTexture, 1f);
			NGUITools.AddChild(carModelsList,carModelPrefab);
			}
		}
		
		carModelsList.GetComponent<UIGrid>().cellHeight = heightTexture;
		carModelsList.GetComponent<UIGrid>().Reposition();
    }

    public void BackToCars_Button()
    {
        SetInactivePanels();
        CARS_PANEL.SetActive(true);
		// Leaving the models screen empties its grid, so the next model request starts from an
		// empty list.
		if(carModelsList)
		{
		 foreach (Transform child in carModelsList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
    }
    
    public void BackFromCars_Button()
    {
        // Resets the flag that Cars_Function set.
        PlayerPrefs.SetString("SelectCar","No");
        SetInactivePanels();
        CONNECTED_PANEL.SetActive(true);
    }
    
    public void BackToConnect_Button()
    {
        SetInactivePanels();
        CONNECTED_PANEL.SetActive(true);

		if(myCarsList)
		{
		 foreach (Transform child in myCarsList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
    }

    public void AddCar_PanelOne()
    {
        SetInactivePanels();
        ADD_CAR_PANEL_1.SetActive(true);
    }
    public void AddCar_PanelTwo()
    {
        SetInactivePanels();
        ADD_CAR_PANEL_2.SetActive(true);
    }

    public void UserData_Panel()
    {
        SetInactivePanels();
        USER_DATA_PANEL.SetActive(true);
    }

    public void LogOut_Function()
    {
        SetInactivePanels();
		// PlayerPrefs persists on the device, so the blanked Autologin value remains after a
		// restart.
		PlayerPrefs.SetString("Autologin", string.Empty);
        MAIN_PANEL.SetActive(true);
    }
    public void ConnectPanel()
    {
        SetInactivePanels();
        CONNECTED_PANEL.SetActive(true);
        // Slot 1 of Connect.data goes into the name label.
        fullname_label.GetComponent<UILabel>().text = gameObject.GetComponent<Connect>().data[1];
    }
    public void LogInTest_Button()
    {
        SetInactivePanels();
        LOGGING_IN_PANEL.SetActive(true);
		// The typed values go to Connect.login unchecked; no validation happens here.
		string uname = username_field.GetComponent<UIInput>().value;
		string upassword = password_field.GetComponent<UIInput>().value;
		StartCoroutine(gameObject.GetComponent<Connect>().login(uname,upassword));
    }

    public void Register_Button()
    {
        SetInactivePanels();
        REGISTER_PANEL.SetActive(true);
    }
	
	public void Register_Two_Button ()
	{
        SetInactivePanels();
		REGISTER_PANEL_SECOND.SetActive(true); 
	}

    public void Menu_Button()
    {
        SetInactivePanels();
        MAIN_PANEL.SetActive(true);
    }
    public void QuitButton()
    {
        Application.Quit();
    }
}
