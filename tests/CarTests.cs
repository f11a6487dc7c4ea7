/*
 * Tests for adding a car, listing the user's cars, showing one car's details and keeping its
 * service book, all run through the App helpers. Each test starts from LoggedIn, or from OpenCar
 * for an existing car. It sends click, type and back commands through Do, or through Offline for a
 * step expected not to succeed, then checks label text, which panel is shown, fields on the Unity
 * scripts and the server's getUserCars reply. ToStepOne must run before StepOne, since StepOne
 * fills the first add-car panel that ToStepOne opens.
 */
using System.Linq;
using Xunit;
using static App;

public class CarTests
{
    /// <summary>
    /// Picks the second make, third model and second fuel row; the first test fixes the make, model
    /// and fuel these rows must produce.
    /// </summary>
    static void ToStepOne() => Do("click Cars_Function", "click carsList 2", "click carModelsList 3", "click combustibilList 2");

    /// <summary>
    /// Only the plate and chassis vary; engine size, power and mileage are fixed, and step_two_car
    /// submits the first panel so each call can resubmit it.
    /// </summary>
    static void StepOne(string plate, string chassis) => Do("type nr_inmatriculare_input " + plate, "type serie_sasiu_input " + chassis,
        "type cilindree_input 1400", "type putere_input 85", "type nr_kilometri_input 90000", "click step_two_car");

    [Fact]
    public void AddACarStoresTheMakeModelAndFuelChosen()
    {
        LoggedIn();
        ToStepOne();
        StepOne("B12ABC", "WVW123");
        Do("type exp_itp_input 01.05.2027", "type exp_rca_input 01.06.2027", "click add_car_button");
        Assert.Equal("Masina a fost adaugata cu succes", Text("MESSAGE_LABEL"));
        Assert.True(Shown("CONNECTED_PANEL"));
        Assert.Equal("Benzina", Script<AddCar>().car_tip_combustibil);
        // The reply is matched only at its end, so fields before the last three "<next>"-separated
        // values are not checked; the user id is data[0] of the Connect script.
        Assert.EndsWith("<next>Polo<next>Volkswagen<next>B12ABC", Query("query", "getUserCars", "user_id", Script<Connect>().data[0]));
    }

    [Fact]
    public void AddACarChecksEveryFieldThePlateAndBothDates()
    {
        LoggedIn();
        ToStepOne();
        // A 5-character plate is rejected here, and later an 8-character one, while 6 and 7
        // characters pass.
        StepOne("B12AB", "WVW123");
        Assert.Equal("Numar de inmatriculare incorect\n", Text("MESSAGE_LABEL"));
        // Errors pile up one per line, the empty-field error before the plate error, and the panel
        // stays on step one.
        StepOne("B12ABCDE", "");
        Assert.Equal("Toate Campurile sunt obligatorii\nNumar de inmatriculare incorect\n", Text("MESSAGE_LABEL"));
        Assert.True(Shown("ADD_CAR_PANEL_1"));
        StepOne("B12ABCD", "WVW123");
        // Short d.m.yy dates fail, and dd.MM.yyyy dates pass, for both the ITP and the insurance
        // date.
        Do("type exp_itp_input 1.5.27", "type exp_rca_input 01.06.2027", "click add_car_button");
        Assert.Equal("Data expirare ITP invalida\n", Text("MESSAGE_LABEL"));
        Do("type exp_itp_input 01.05.2027", "type exp_rca_input 1.6.27", "click add_car_button");
        Assert.Equal("Data expirare asigurare invalida\n", Text("MESSAGE_LABEL"));
        Assert.True(Shown("ADD_CAR_PANEL_2"));
        // A submit run through Offline must not report success, and the server must still list no
        // cars for the user.
        Offline("type exp_rca_input 01.06.2027", "click add_car_button");
        Assert.NotEqual("Masina a fost adaugata cu succes", Text("MESSAGE_LABEL"));
        Assert.Equal("0<cars>", Query("query", "getUserCars", "user_id", Script<Connect>().data[0]));
    }

    [Fact]
    public void AddACarsBackButtonsGoWhereTheirNamesSay()
    {
        LoggedIn();
        Do("click Cars_Function", "click carsList 1", "click BackToCars_Button");
        Assert.True(Shown("CARS_PANEL"));
        // Going back from the model list leaves it with no rows.
        Assert.Equal(0, Script<Controller>().carModelsList.transform.childCount);
        Do("click BackFromCars_Button");
        Assert.True(Shown("CONNECTED_PANEL"));
        ToStepOne();
        StepOne("B12ABC", "WVW123");
        Do("click AddCar_PanelOne");
        Assert.True(Shown("ADD_CAR_PANEL_1"));
        // Each back steps up one list; FirstRowY of 0 shows the reopened list starts at its top
        // row.
        Do("back", "back", "click carModelsList 3");
        Assert.Equal(0f, FirstRowY("combustibilList"));
        Do("back", "back");
        Assert.Equal(0f, FirstRowY("carsList"));
    }

    [Fact]
    public void MyCarsListsTheCarsAndOpensOne()
    {
        OpenCar();
        Assert.Equal("CJ01ABC", Text("topLabel"));
        Do("click MyCarsPanel");
        Assert.Equal(new[] { "CJ01ABC Logan" }, Rows("myCarsList"));
        Do("back", "click GetMyCars_Button");
        Assert.Equal(0f, FirstRowY("myCarsList"));
        Do("click BackToConnect_Button");
        Assert.True(Shown("CONNECTED_PANEL"));
    }

    [Fact]
    public void CarDetailsShowsTheCarsData()
    {
        OpenCar();
        Do("click viewCarDetails");
        // Select(Text) reads the labels in order, so each expected value lines up with the label
        // at the same index.
        Assert.Equal(new[] { "Dacia", "Logan", "CJ01ABC", "UU1234", "90", "01.05.2027", "01.06.2027" },
            new[] { "marcaLabel", "modelLabel", "numarLabel", "sasiuLabel", "putereLabel", "itpLabel", "asigLabel" }.Select(Text));
    }

    [Fact]
    public void ServiceBookOfANewCarIsEmpty()
    {
        OpenCar();
        Do("click viewCarteService");
        Assert.True(Shown("DEVIZE_PANEL"));
        Assert.Empty(Rows("devizeList"));
    }

    [Fact]
    public void AddAServiceEntryNeedsTheKilometresAndLandsInTheServiceBook()
    {
        OpenCar();
        Do("click AddCarteService", "click Ulei");
        Assert.Equal("Va rugam sa completati numarul de kilometrii la data devizului", Text("MESSAGE_LABEL"));
        Assert.True(Shown("COMPLETARE_CS_PANEL"));
        // An Offline submit must not add the entry; the kilometres typed here are still filled in
        // when the next run submits.
        Offline("type devizInput 125000", "click Ulei");
        Assert.NotEqual("Devizul dumneavoastra a fost adaugat cu succes", Text("MESSAGE_LABEL"));
        Do("click AddCarteService", "click Ulei");
        Assert.Equal("Devizul dumneavoastra a fost adaugat cu succes", Text("MESSAGE_LABEL"));
        Assert.True(Shown("CAR_PANEL"));
        Do("click viewCarteService");
        // A service row is a leading newline, then today's date, the kilometres, the service type
        // and the plate, each on its own line.
        Assert.Equal(new[] { $"\n{System.DateTime.Now:dd.MM.yyyy}\n125000 km\nUlei\nCJ01ABC" }, Rows("devizeList"));
        Do("click SingleCarPanel", "click viewCarteService");
        Assert.Equal(0f, FirstRowY("devizeList"));
    }
}
