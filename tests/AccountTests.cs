using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static App;

public class AccountTests
{
    static void StepOne(string username, string pass, string pass2) => Do("click Register_Button", "type nume_input Ionescu", "type prenume_input Maria",
        "type username_input " + username, "type pass_input " + pass, "type pass2_input " + pass2, "type email_input maria@mail.example", "click step_two");

    /// <summary>
    /// Picks county row 13 from the list the county button opens, then submits.
    /// </summary>
    static void StepTwo(string telefon) => Do("type telefon_input " + telefon, "click GetJudete_Register", "click JUDET_LIST 13", "click register_button");

    [Fact]
    public void RegisterStoresTheUserAndLogsIn()
    {
        Install();
        // The name is unique per run because the server keeps its users in a data file between
        // tests.
        var username = "maria" + DateTime.Now.Ticks;
        StepOne(username, "abcdef", "abcdef");
        Do("click GetJudete_Register");
        Assert.Equal(42, GameObject.Find("JUDET_LIST").transform.childCount);
        Do("click JUDET_LIST 13");
        Assert.Equal("Judetul Cluj", Text("judet_input"));
        Do("type telefon_input 0722000222", "click register_button");
        Assert.Equal("Ionescu Maria", Text("fullname_label"));
        Assert.Equal("Bine ati venit pe AutoBook.example", Text("MESSAGE_LABEL"));

        // A new install against the same server: the same username is refused and the app stays on
        // the second register screen.
        Install();
        StepOne(username, "abcdef", "abcdef");
        StepTwo("0722000222");
        Assert.True(Shown("REGISTER_PANEL_SECOND"));
        Assert.Equal("Numele de utilizator " + username + " este deja folosit", Text("MESSAGE_LABEL"));
    }

    [Theory]
    [InlineData("", "", "Toate Campurile sunt obligatorii\nParola este prea scurta\nMinim 6 caractere")]
    [InlineData("abcde", "abcde", "Parola este prea scurta\nMinim 6 caractere")]
    [InlineData("abcdef", "abcdeg", "Confirmarea parolei nu se potriveste\n")]
    public void StepOneNeedsEveryFieldAndAMatchingPasswordOfSix(string pass, string pass2, string message)
    {
        Install();
        StepOne("maria", pass, pass2);
        Assert.True(Shown("REGISTER_PANEL"));
        Assert.Equal(message, Text("MESSAGE_LABEL"));
    }

    [Fact]
    public void StepTwoNeedsACountyAndAPhoneOfTen()
    {
        Install();
        StepOne("maria", "abcdef", "abcdef");
        // No county was chosen here, only a phone, so the app refuses to register.
        Do("type telefon_input 0722000222", "click register_button");
        Assert.Equal("Toate Campurile sunt obligatorii\n", Text("MESSAGE_LABEL"));
        // This time a county is chosen, so only the nine-digit phone is rejected.
        StepTwo("072200022");
        Assert.Equal("Numarul de telefon este invalid\n", Text("MESSAGE_LABEL"));
        Assert.True(Shown("REGISTER_PANEL_SECOND"));
    }

    [Fact]
    public void RegisterStopsWithoutTheServer()
    {
        var url = Environment.GetEnvironmentVariable("AUTOBOOK_URL");
        // Scene.Load reads AUTOBOOK_URL, so the variable is swapped only around Install and then
        // restored for later tests, while this app keeps the dead address.
        Environment.SetEnvironmentVariable("AUTOBOOK_URL", NoServer);
        Install();
        Environment.SetEnvironmentVariable("AUTOBOOK_URL", url);
        StepOne("maria", "abcdef", "abcdef");
        Assert.True(Shown("REGISTER_PANEL"));
        Assert.StartsWith("Eroare:\nNu s-a putut realiza conectarea la server", Text("MESSAGE_LABEL"));
    }

    [Fact]
    public void AStoredLogInOpensTheConnectedScreenAtTheNextStart()
    {
        LoggedIn();
        // Load without Install keeps the same prefs file, as a restart of the same install would.
        Scene.Load();
        Assert.Equal("Popescu Ion", Text("fullname_label"));
    }

    [Fact]
    public void LogOutShowsTheMainScreenNowAndAtTheNextStart()
    {
        LoggedIn();
        Do("click LogOut_Function");
        Assert.True(Shown("MAIN_PANEL"));
        Scene.Load();
        Assert.True(Shown("MAIN_PANEL"));
    }

    [Fact]
    public void ProfileShowsTheUsersData()
    {
        LoggedIn();
        Do("click UserData_Panel");
        Assert.Equal(new[] { "Popescu", "Ion", "Cluj", "", "ion@mail.example", "0722000111" },
            new[] { "nume_label", "prenume_label", "judet_label", "oras_label", "email_label", "telephone_label" }.Select(Text));
        // Only the start of the username is checked because NewUser appends the ticks.
        Assert.StartsWith("sofer", Text("username_label"));
    }

    [Fact]
    public void CloseWindowHidesTheMessageBox()
    {
        Install();
        // Clicking step_two with every field empty raises the message box that the test then
        // closes.
        Do("click Register_Button", "click step_two");
        Assert.True(Shown("MESSAGE_BOX"));
        Do("click close_window");
        Assert.False(Shown("MESSAGE_BOX"));
    }
}
