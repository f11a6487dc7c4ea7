/*
 * Keeps car and user form values as public strings and passes each group to a Connect coroutine,
 * addNewCar or addNewUser. Connect must sit on the same GameObject.
 */
using UnityEngine;

public class VariableData : MonoBehaviour {
    public string car_name;
    public string car_model;
    public string car_nr_inmatriculare;
    public string car_serie_sasiu;
    public string car_cilindree;
    public string car_putere;
    public string car_tip_combustibil;
    public string car_nr_kilometri;
    public string car_exp_itp;
    public string car_exp_rca;

    public string nume;
    public string prenume;
    public string utilizator;
    public string parola;
    public string email;
    public string judet;
    public string telefon;


    /// <summary>
    /// Arguments are passed by position, so their order must match the parameter order of
    /// addNewCar.
    /// </summary>
    private void AddCar()
    {
        StartCoroutine(gameObject.GetComponent<Connect>().addNewCar(car_name,car_model,car_nr_inmatriculare,car_serie_sasiu,car_cilindree,car_putere,car_tip_combustibil,car_nr_kilometri,car_exp_itp,car_exp_rca));
    }

    private void AddUser()
    {
        StartCoroutine(gameObject.GetComponent<Connect>().addNewUser(nume, prenume, utilizator, parola, email, judet, telefon));
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
