/*
 * Tests for the first screens after Install: the starting panel and the loaded county list,
 * logging in, the terms texture's size, and how back and quit end the app. The back-key test calls
 * Install twice, then LoggedIn, so each part starts again on a known screen.
 */
using System.Text.RegularExpressions;
using Xunit;
using static App;

public class StartTests
{
    [Fact]
    public void NewInstallOpensOnMainPanelWithTheCountiesLoaded()
    {
        Install();
        Assert.StartsWith("Controller\nMAIN_PANEL\n  LogIn_Button (button)\n", Player.Show());
        // Splitting on "</option>" gives one piece per option plus the text after the last tag, so
        // 43 pieces means 42 counties.
        Assert.Equal(43, Regex.Split(Script<Connect>().data[7], "</option>").Length);
    }

    [Fact]
    public void LogInWithTheRightPasswordOnlyShowsTheFullName()
    {
        Install();
        var username = NewUser();
        Do("click LogIn_Button", "type username_field " + username, "type password_field parola1");
        // A log-in run through Offline must leave the log-in panel open, and so must a wrong
        // password.
        Offline("click LogInTest_Button");
        Assert.True(Shown("LOG_IN_PANEL"));
        Do("type password_field gresit", "click LogInTest_Button");
        Assert.True(Shown("LOG_IN_PANEL"));
        Assert.False(Shown("CONNECTED_PANEL"));
        Do("type password_field parola1", "click LogInTest_Button");
        Assert.Equal("Popescu Ion", Text("fullname_label"));
    }

    [Fact]
    public void TermsShowTheTextureOneScreenWideAndTenTall()
    {
        Install();
        Do("click TermeniSiConditii");
        var texture = UnityEngine.GameObject.Find("tsicTexture").GetComponent<UIWidget>();
        // The height is ten times the 1080 width, and the grid cell height equals it, so one cell
        // holds the whole texture.
        Assert.Equal((1080, 10800), (texture.width, texture.height));
        Assert.Equal(10800f, Script<Controller>().tsicList.GetComponent<UIGrid>().cellHeight);
    }

    [Fact]
    public void BackKeyShowsTheBackWindowAndEndsTheAppOnMainAndConnectedScreens()
    {
        Install();
        // Back on the log-in panel returns to MAIN_PANEL; back on MAIN_PANEL, QuitButton and back
        // on CONNECTED_PANEL each set quit.
        Do("click LogIn_Button", "back");
        Assert.True(Shown("MAIN_PANEL"));
        Do("back");
        Assert.True(UnityEngine.Engine.quit);
        Install();
        Do("click QuitButton");
        Assert.True(UnityEngine.Engine.quit);
        LoggedIn();
        Do("back");
        Assert.True(UnityEngine.Engine.quit);
    }
}
