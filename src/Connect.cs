/*
 * Handles all server traffic: each coroutine posts a form with the hash, a query name and its own
 * fields to URL, then stores the reply text in a slot of data. Most fetches then wait a fixed two
 * seconds before a Controller, ViewCarPanel or Parteneri method reads that slot. Start loads the
 * getJudete list and tries an automatic login. login and AutoLogIn fill data[0], which later
 * requests send as user_id.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class Connect : MonoBehaviour
{
	/// <summary>
	/// Every request writes here, so a request that fails keeps whatever an earlier or parallel
	/// request left, and then copies that into its own slot.
	/// </summary>
	private string result;
	public bool loggedIn;
	public GameObject nume_label, prenume_label, username_label, judet_label, oras_label, email_label, telephone_label;
	public string URL			=		"https://autobook.example/cs_app.php";
	private string hash			=		"YOUR_API_HASH";
	/// <summary>
	/// Slots in use: 0 user id, 1 getFullName, 2 getUserData, 4 getUserCars, 5 getCars, 6
	/// getCarModels, 7 getJudete, 8 the registration reply, 10 getDevizCars, 11 getParteneri, 12
	/// getCarData, 13 getDevize.
	/// </summary>
	public  string[] data		=		new string[20];
	private Hashtable header	=		new Hashtable();
	public	string[] callback	=		new string[10];
	
	void Start () {
		// Both coroutines run concurrently, and AutoLogIn picks the first panel before its first
		// yield.
		StartCoroutine("getJudete");
		StartCoroutine("AutoLogIn");
	}
	
	void Update () {
	
	}
	
	public IEnumerator login(string username, string password)
	{
		header.Clear();
		
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("username", username);
		form.AddField("password", password);
		form.AddField("query", "login");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		// On a network error result is emptied, so the comma test below fails and the login screen
		// is shown again.
		if(download.error != null)
		{
			print(download.error);
			result = string.Empty;
		} else {
			result = download.text;
			download.Dispose();
		}
		
		// The reply is read as status,id. "true,42" stores "42" in data[0] and in PlayerPrefs for
		// AutoLogIn. "false,42" still writes "42" to data[0", but shows the login screen again
		// after one second.
		if(result.Contains(",")) {
			data[0] = Regex.Split(result, ",")[1];
			if(Regex.Split(result, ",")[0] == "true")
			{
				loggedIn = true;
				PlayerPrefs.SetString("Autologin", data[0]);
				// These are started by name, so the private coroutines run side by side, and the
				// two-second wait below does not check that they finished.
				StartCoroutine("getFullName", data[0]);
				StartCoroutine("getUserData", data[0]);
				StartCoroutine("getCars");
				yield return new WaitForSeconds(2f);
				this.gameObject.GetComponent<Controller>().ConnectPanel();
			} else {
				loggedIn = false;
				yield return new WaitForSeconds(1f);
				this.gameObject.GetComponent<Controller>().LogIn_Button();
			}
		} else {
			this.gameObject.GetComponent<Controller>().LogIn_Button();
		}
	}
	
	public IEnumerator AutoLogIn ()
	{
		// A missing or empty stored id shows the main panel. Otherwise the id goes into data[0]
		// and the same three loads as a successful login run.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("Autologin"))) {
			this.gameObject.GetComponent<Controller>().SetInactivePanels();
			this.gameObject.GetComponent<Controller>().MAIN_PANEL.SetActive(true);
		} else {
			data[0] = PlayerPrefs.GetString("Autologin");
			this.gameObject.GetComponent<Controller>().SetInactivePanels();
			this.gameObject.GetComponent<Controller>().LOGGING_IN_PANEL.SetActive(true);
			StartCoroutine("getFullName", data[0]);
			StartCoroutine("getUserData", data[0]);
			StartCoroutine("getCars");
			yield return new WaitForSeconds(2f);
			this.gameObject.GetComponent<Controller>().ConnectPanel();
		}
	}
	
	private IEnumerator getFullName(string user_id)
	{	
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("user_id", user_id);
		form.AddField("query", "getFullName");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		// This also runs on error, so data[1] then receives the previous contents of result.
		data[1] = result;
	}
	
	private IEnumerator getUserData(string user_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("user_id", user_id);
		form.AddField("query", "getUserData");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
			// On error, data[2] and every label are left as they were.
			yield break;
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[2] = result;
		// The reply is split on "<next>" and needs at least eight fields: 0 nume_label, 1
		// prenume_label, 2 username_label, 3 email_label, 5 judet_label, 6 oras_label, 7
		// telephone_label, while field 4 is not shown. Fewer fields make an index throw after
		// data[2] is already set.
		nume_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[0];
		prenume_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[1];
		username_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[2];
		judet_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[5];
		oras_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[6];
		email_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[3];
		telephone_label.GetComponent<UILabel>().text = Regex.Split(result, "<next>")[7];
	}
	
	public IEnumerator getCarData(string car_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("car_id", car_id);
		form.AddField("query", "getCarData");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[12] = result;
		// A fixed delay comes before ViewCarPanel.setCarData reads data[12], and the fetches below
		// follow the same pattern.
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<ViewCarPanel>().setCarData();
	}
	
	public IEnumerator getParteneri(string judet)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("judet", judet);
		form.AddField("query", "getParteneri");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[11] = result;
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<Parteneri>().GetParteneri_Function();
	}
	
	public IEnumerator getUserCars(string user_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("user_id", user_id);
		form.AddField("query", "getUserCars");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[4] = result;
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<Controller>().MyCars_Function();
	}
	
	public IEnumerator getDevizCars(string user_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("user_id", user_id);
		// This sends the same query as getUserCars, but the reply goes to data[10] and feeds
		// SetDeviz_Function instead of the car list.
		form.AddField("query", "getUserCars");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[10] = result;
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<Controller>().SetDeviz_Function();
	}
	
	public IEnumerator getDevize(string car_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("car_id", car_id);
		form.AddField("query", "getDeviz");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[13] = result;
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<ViewCarPanel>().GetDevize_Function();
	}
	
	public IEnumerator getCars()
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("query", "getCars");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		// There is no callback, and the reply only waits in data[5].
		data[5] = result;
	}
	
	public IEnumerator getCarModels(string car_id)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("car_id", car_id);
		form.AddField("query", "getCarModels");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		data[6] = result;
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<Controller>().CarModels_Function();
	}
	
	public IEnumerator getJudete()
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("query", "getJudete");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			result = download.text;
			
			download.Dispose();
		}
		
		// Started from Start, the reply stays in data[7].
		data[7] = result;
	}
	
	public IEnumerator SendDeviz(string car_id, string kilometri, string denumire_piesa)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("car_id", car_id);
		form.AddField("kilometri", kilometri);
		form.AddField("denumire_piesa", denumire_piesa);
		form.AddField("query", "addDeviz");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		// Success here means only that the transfer did not fail, because the reply text is never
		// read.
		if(download.error != null)
		{
			print(download.error);
			this.gameObject.GetComponent<MessageBox>().show_window(download.error);
		} else {
			download.Dispose();
			this.gameObject.GetComponent<MessageBox>().show_window("Devizul dumneavoastra a fost adaugat cu succes");
		}
	}
	
	public IEnumerator SendServiceDeviz(string car_id, string message)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		// user_id comes from data[0], so login or AutoLogIn must have set it first.
		form.AddField("user_id", data[0]);
		form.AddField("car_id", car_id);
		form.AddField("message", message);
		form.AddField("query", "sendDeviz");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
		} else {
			// No message is shown for either outcome.
			download.Dispose();
		}
	}
	
	public IEnumerator addNewCar(string marca, string model, string nr_inmatriculare, string serie_sasiu, string cilindree, string putere, string combustibil, string nr_kilometri, string exp_itp, string exp_rca)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		// register_car passes AddCar.car_name as marca and AddCar.car_model as model.
		form.AddField("user_id", data[0]);
		form.AddField("marca", marca);
		form.AddField("model", model);
		form.AddField("nr_inmatriculare", nr_inmatriculare);
		form.AddField("serie_sasiu", serie_sasiu);
		form.AddField("cilindree", cilindree);
		form.AddField("putere", putere);
		form.AddField("combustibil", combustibil);
		form.AddField("nr_kilometri", nr_kilometri);
		form.AddField("exp_itp", exp_itp);
		form.AddField("exp_rca", exp_rca);
		form.AddField("query", "addNewCar");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
			// The message appears when the request ends, after AddCar has already switched panels.
			this.gameObject.GetComponent<MessageBox>().show_window(download.error);
		} else {
			download.Dispose();
			this.gameObject.GetComponent<MessageBox>().show_window("Masina a fost adaugata cu succes");
		}
	}
	
	public IEnumerator addNewUser(string nume, string prenume, string utilizator, string parola, string email, string judet, string telefon)
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("nume", nume);
		form.AddField("prenume", prenume);
		form.AddField("utilizator", utilizator);
		form.AddField("parola", parola);
		form.AddField("email", email);
		form.AddField("judet", judet);
		form.AddField("telefon", telefon);
		form.AddField("query", "addUser");
		
		WWW download = new WWW(URL, form);
		yield return download;
		
		if(download.error != null)
		{
			print(download.error);
			// An error text also lands in data[8], so the else branch below shows it to the user.
			data[8] = download.error;
		} else {
			data[8] = download.text;
			
			download.Dispose();
		}
		
		// Only the exact reply "afirmativ" counts as success, and the new credentials are then
		// used to log in at once.
		if(data[8] == "afirmativ")
		{
			StartCoroutine(login(utilizator, parola));
			this.gameObject.GetComponent<MessageBox>().show_window("Bine ati venit pe AutoBook.example");
		} else {
			this.gameObject.GetComponent<Controller>().SetInactivePanels();
			// Any other reply returns to the second registration panel and is shown word for word.
			this.gameObject.GetComponent<Controller>().REGISTER_PANEL_SECOND.SetActive(true);
			this.gameObject.GetComponent<MessageBox>().show_window(data[8]);
		}
	}
}
