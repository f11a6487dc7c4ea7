/*
 * One judet row in the list built by Register.GetJudete_Function. On click, it routes judet_name,
 * depending on scope, to Register or to Parteneri on the object named Controller.
 */
using UnityEngine;

public class JudeteListItem : MonoBehaviour {
	
	private GameObject CONTROLLER_OBJ;
	public GameObject textureResize;
    public GameObject labelObject;
	public string judet_name;
	public string scope;

    
    void Start () {
	textureResize.GetComponent<UIWidget>().width = Screen.width;
	labelObject.GetComponent<UILabel>().text = judet_name;
    }

    void OnClick()
    {
		// Any scope other than these two strings makes a click do nothing.
		if(scope == "register"){
			CONTROLLER_OBJ = GameObject.Find("Controller");
			CONTROLLER_OBJ.GetComponent<Register>().judet = judet_name;
			CONTROLLER_OBJ.GetComponent<Register>().choose_judet(judet_name);
			

		}else if(scope == "parteneri_service")
		{
			CONTROLLER_OBJ = GameObject.Find("Controller");
			CONTROLLER_OBJ.GetComponent<Parteneri>().GetJudParteneri_Function(judet_name);

		}

    } 


	// Update is called once per frame
	void Update () {
	
	}
}
