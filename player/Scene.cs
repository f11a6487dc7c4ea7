// The app's scene, as Unity's editor would hold it: the Controller object with the screen scripts,
// every panel with its inputs, labels, lists and buttons, the message box and the list rows' prefabs.
// Every object is named after the inspector field that holds it, and the fields are wired by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each object with new GameObject and registers it by name in named; Wire then fills the
/// scripts' public GameObject fields from that map, so an object's name is what links it to a
/// script.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Maps names to objects, and the first object of a name wins because Root and Child use
    /// TryAdd: of the three SingleCarPanel buttons, only CAR_DATA_PANEL's is kept.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new();
    /// <summary>
    /// Button searches this object's behaviours for its target, so the Controller must be created
    /// and given its scripts before the first Panel call.
    /// </summary>
    static GameObject controller;

    /// <summary>Builds the scene and runs it until idle, as the app starts.</summary>
    public static void Load()
    {
        // Both clears let Load run again in the same process, as the tests do for a restart;
        // without them the old objects would stay in Engine.scene and TryAdd would keep them in
        // named.
        Engine.Reset();
        named.Clear();
        controller = Root("Controller");
        // Button takes the first script that matches, so this order decides the target when two
        // scripts have a public method of the same name.
        foreach (var type in new[] { typeof(Controller), typeof(Connect), typeof(MessageBox), typeof(Register), typeof(AddCar), typeof(ViewCarPanel), typeof(Deviz), typeof(Parteneri) })
            controller.AddComponent(type);

        // Panels are built in this order because Back looks its window up in named at once: each
        // Back names a panel built above it, and naming a later one would throw
        // KeyNotFoundException.
        Panel("MAIN_PANEL", Button("LogIn_Button"), Button("Register_Button"), Button("TermeniSiConditii"), Button("QuitButton"), Exit);
        Panel("LOG_IN_PANEL", Input("username_field"), Input("password_field"), Button("LogInTest_Button"), Button("Menu_Button"), Back("MAIN_PANEL"));
        // Both wait panels have a child called waitLabel; named keeps this first one, so a field
        // named waitLabel gets the log-in panel's label.
        Panel("LOGGING_IN_PANEL", Label("waitLabel", "Se realizeaza conectarea..."));
        Panel("GET_DATA_PANEL", Label("waitLabel", "Se incarca datele..."));
        Panel("REGISTER_PANEL", Input("nume_input"), Input("prenume_input"), Input("username_input"), Input("pass_input"), Input("pass2_input"), Input("email_input"),
            Button("step_two"), Button("Menu_Button"), Back("MAIN_PANEL"));
        // This is a second object named Register_Button, so named and Wire still give MAIN_PANEL's
        // button to a field of that name.
        Panel("REGISTER_PANEL_SECOND", Input("telefon_input"), Label("judet_input"), Button("GetJudete_Register"), Button("register_button"), Button("Register_Button"), Back("REGISTER_PANEL"));
        // The object is named JUDET_BBUTTON while its tap calls BackToConnP_Button, so a field
        // named JUDET_BBUTTON finds it.
        Panel("JUDETE_PANEL", List("JUDET_LIST"), Button("BackToConnP_Button", "JUDET_BBUTTON"));
        Panel("CONNECTED_PANEL", Label("fullname_label"), Button("GetMyCars_Button"), Button("Cars_Function"), Button("SetDeviz_Button"), Button("GetJudete_Parteneri"),
            Button("UserData_Panel"), Button("LogOut_Function"), Exit);
        Panel("USER_DATA_PANEL", Label("nume_label"), Label("prenume_label"), Label("username_label"), Label("judet_label"), Label("oras_label"), Label("email_label"),
            Label("telephone_label"), Button("ShowConnectedPanel"), Back("CONNECTED_PANEL"));
        Panel("CARS_PANEL", List("carsList"), Button("BackFromCars_Button"), Back("CONNECTED_PANEL"));
        Panel("CAR_MODELS_PANEL", List("carModelsList"), Button("BackToCars_Button"), Back("CARS_PANEL"));
        Panel("COMBUSTIBIL_PANEL", List("combustibilList"), Back("CAR_MODELS_PANEL"));
        Panel("ADD_CAR_PANEL_1", Input("nr_inmatriculare_input"), Input("serie_sasiu_input"), Input("cilindree_input"), Input("putere_input"), Input("nr_kilometri_input"),
            Button("step_two_car"), Back("COMBUSTIBIL_PANEL"));
        Panel("ADD_CAR_PANEL_2", Input("exp_itp_input"), Input("exp_rca_input"), Button("add_car_button"), Button("AddCar_PanelOne"), Back("ADD_CAR_PANEL_1"));
        Panel("MY_CARS_PANEL", List("myCarsList"), Button("BackToConnect_Button"), Back("CONNECTED_PANEL"));
        Panel("CAR_PANEL", Label("topLabel"), Button("viewCarDetails"), Button("viewCarteService"), Button("AddCarteService"), Button("MyCarsPanel"), Back("MY_CARS_PANEL"));
        Panel("CAR_DATA_PANEL", Label("marcaLabel"), Label("modelLabel"), Label("numarLabel"), Label("sasiuLabel"), Label("putereLabel"), Label("itpLabel"), Label("asigLabel"),
            Button("SingleCarPanel"), Back("CAR_PANEL"));
        Panel("DEVIZE_PANEL", List("devizeList"), Button("SingleCarPanel"), Back("CAR_PANEL"));
        // Each part button is wired as it is made, so its script gets only objects built before
        // it, such as devizInput; a field naming a later object, such as MESSAGE_BOX or a prefab,
        // stays null.
        Panel("COMPLETARE_CS_PANEL", Input("devizInput"), Part("Ulei"), Part("Filtre"), Part("Frane"), Part("Distributie"), Button("SingleCarPanel"), Back("CAR_PANEL"));
        Panel("DEVIZ_PANEL", List("setDevizList"), Button("ShowConnectedPanel"), Back("CONNECTED_PANEL"));
        Panel("DEVIZ_WINDOW", Input("DevizMessage"), Button("SendDeviz"), Button("CancelDeviz"));
        Panel("PARTENERI_PANEL", List("partenerList"), Button("BackToJudeteP_Button"));
        Panel("TERMRNI_CONDITII", panel =>
        {
            var tsicObject = Child(Child(panel, "tsicList", typeof(UIGrid)), "tsicObject", typeof(BoxCollider));
            Child(tsicObject, "tsicTexture", typeof(UIWidget));
        }, Button("Menu_Button"), Back("MAIN_PANEL"));
        Panel("MESSAGE_BOX", Label("MESSAGE_LABEL"), Button("close_window"));

        // Prefabs never enter Engine.scene, so no frame starts or updates them and Show never
        // prints them.
        Row<ViewCar>("myCarPrefab", "CAR_NOUMBER", "CAR_MODEL");
        Row<CarsListItem>("carsPrefab", "CAR_NAME_LABEL");
        Row<CarModelsListItem>("carModelPrefab", "CAR_NAME_LABEL");
        Row<SelectCarDeviz>("carDevizPrefab", "CAR_NOUMBER", "CAR_MODEL");
        Row<DevizeListItem>("devizePrefab", "detailsLabel");
        Row<PartenerListItem>("partenerPrefab", "detailsLabel");
        Row<Combustibil>("combustibilPrefab", "combustibilLabel");
        Row<JudeteListItem>("JUDET_PREFAB", "labelObject");

        // With every panel and prefab now in named, each Controller script gets its fields.
        foreach (var component in controller.GetComponents<Component>())
            Wire(component, named);
        // These three fields match no object's name (JUDET_PANEL against JUDETE_PANEL, for one),
        // so Wire leaves them null and they are set by hand.
        controller.GetComponent<Register>().JUDET_PANEL = named["JUDETE_PANEL"];
        controller.GetComponent<Deviz>().DevizWindow = named["DEVIZ_WINDOW"];
        controller.GetComponent<Deviz>().DevizList = named["setDevizList"];
        // The variable is read on each Load, so a test can change AUTOBOOK_URL just before Install
        // and the app keeps that address.
        controller.GetComponent<Connect>().URL = Environment.GetEnvironmentVariable("AUTOBOOK_URL") ?? "http://127.0.0.1:5080/cs_app.php";
        // The first frame starts the Controller's scripts, the only active ones because every
        // panel is hidden; running until idle also lets any request they start finish, for up to a
        // minute, before Load returns.
        Engine.RunUntilIdle();
    }

    /// <summary>
    /// Being in Engine.scene is what lets Frame run the object's scripts and Show print it while it
    /// is active.
    /// </summary>
    static GameObject Root(string name)
    {
        var root = new GameObject(name);
        Engine.scene.Add(root);
        named.TryAdd(name, root);
        return root;
    }

    /// <summary>Panels start hidden; Connect's Start shows the first.</summary>
    static void Panel(string name, params Action<GameObject>[] items)
    {
        var panel = Root(name);
        // The panel is deactivated before any child is added, so nothing under it starts until
        // something shows the panel.
        panel.SetActive(false);
        foreach (var item in items)
            item(panel);
    }

    /// <summary>
    /// Child also builds the prefab rows, so row label names such as CAR_NAME_LABEL and
    /// textureResize enter named too, and the first prefab's object wins.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        foreach (var type in components)
            child.AddComponent(type);
        named.TryAdd(name, child);
        return child;
    }

    static Action<GameObject> Label(string name, string text = "") => panel => Child(panel, name, typeof(UILabel)).GetComponent<UILabel>().text = text;

    static Action<GameObject> Input(string name) => panel => Child(panel, name, typeof(UIInput));

    static Action<GameObject> List(string name) => panel => Child(panel, name, typeof(UIGrid));

    static readonly Action<GameObject> Exit = panel => panel.AddComponent<ExitScript>();

    static Action<GameObject> Back(string window) => panel => panel.AddComponent<BackButton>().selectedWindow = named[window];

    /// <summary>A button wired to the behaviour on Controller that has that method.</summary>
    static Action<GameObject> Button(string method, string name = null) => panel =>
    {
        // The target is the first Controller script with a public parameterless method of that
        // name; if there is none, First throws and Load fails.
        var button = Child(panel, name ?? method, typeof(UIButton)).GetComponent<UIButton>();
        button.target = controller.GetComponents<MonoBehaviour>().First(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
        button.method = method;
    };

    /// <summary>A service-book part button, named after its part.</summary>
    static Action<GameObject> Part(string denumirePiesa) => panel =>
    {
        // AddDeviz sits on the part object itself, with no UIButton, and denumirePiesa gets the
        // same text as the object's name.
        var part = Child(panel, denumirePiesa, typeof(AddDeviz)).GetComponent<AddDeviz>();
        part.denumirePiesa = denumirePiesa;
        Wire(part, named);
    };

    /// <summary>A list row prefab, outside the scene: its script, a collider, a blank textureResize and its labels.</summary>
    static void Row<T>(string name, params string[] labels) where T : Component
    {
        var row = new GameObject(name);
        row.AddComponent<T>();
        row.AddComponent<BoxCollider>();
        Child(row, "textureResize", typeof(UIWidget));
        foreach (var label in labels)
            Child(row, label, typeof(UILabel));
        // The row script is wired only from its own children, keyed by name, so its fields can get
        // labels such as CAR_NOUMBER but never a scene object; ToDictionary would throw if two
        // children shared a name.
        Wire(row.GetComponent<T>(), row.transform.Cast<Transform>().ToDictionary(child => child.gameObject.name, child => child.gameObject));
        // The indexer is used instead of TryAdd, so the prefab replaces any earlier object of that
        // name and a Controller field named after it gets the prefab.
        named[name] = row;
    }

    /// <summary>Sets each public GameObject field to the object of the same name, as the inspector holds it.</summary>
    static void Wire(Component component, Dictionary<string, GameObject> objects)
    {
        // GetFields with no flags returns only public fields; a field is filled only if it is
        // exactly GameObject and still null, and a field named after no object is set to null.
        foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(component) == null))
            field.SetValue(component, objects.GetValueOrDefault(field.Name));
    }
}
