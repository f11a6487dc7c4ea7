/*
 * Tests for sending a quote request for one of the user's cars, and for the list of partner shops
 * by county. The quote test checks what the app shows and the record written to dataFile. The shop
 * test checks that a county's row gives its shops and that the county list keeps 42 rows after
 * reopening.
 */
using System.IO;
using Xunit;
using static App;

public class QuoteAndShopTests
{
    [Fact]
    public void AQuoteRequestIsKeptForTheUserAndCarAndASecondOneCanFollow()
    {
        WithACar();
        Do("click SetDeviz_Button");
        Assert.Equal(new[] { "CJ01ABC Logan" }, Rows("setDevizList"));
        // Cancelling leaves the car list on screen so a car can be picked again.
        Do("click setDevizList 1", "click CancelDeviz");
        Assert.True(Shown("setDevizList"));
        Do("click setDevizList 1", "type DevizMessage Cat costa schimbul de ulei", "click SendDeviz");
        Assert.True(Shown("CONNECTED_PANEL"));
        Assert.Equal("Cererea Dumneavoastra a fost inregistrata", Text("MESSAGE_LABEL"));
        // The record must hold the user id, car id and message as adjacent JSON fields in that
        // order.
        Assert.Contains($"\"user_id\":\"{Script<Connect>().data[0]}\",\"car_id\":\"{Script<Deviz>().car_id}\",\"message\":\"Cat costa schimbul de ulei\"",
            File.ReadAllText(dataFile));
        Do("click SetDeviz_Button", "click setDevizList 1");
        Assert.True(Shown("DEVIZ_WINDOW"));
    }

    [Fact]
    public void PartnerShopsAreListedByCountyAndTheCountiesOnce()
    {
        LoggedIn();
        Do("click GetJudete_Parteneri", "click JUDET_LIST 13");
        Assert.Equal(new[] { "Service Auto Somes\nStr. Fabricii 12, Cluj-Napoca\n0264100200\ncontact@service-somes.example",
            "Auto Feleac\nCalea Turzii 40, Cluj-Napoca\n0264300400\noffice@autofeleac.example" }, Rows("partenerList"));
        Do("click BackToJudeteP_Button", "click JUDET_LIST 1");
        Assert.Empty(Rows("partenerList"));
        Do("click BackToJudeteP_Button", "click JUDET_BBUTTON");
        Assert.True(Shown("CONNECTED_PANEL"));
        Do("click GetJudete_Parteneri");
        // Reopening the counties must not add rows again: 42 rows, scrolled to the top.
        Assert.Equal(42, Rows("JUDET_LIST").Length);
        Assert.Equal(0f, FirstRowY("JUDET_LIST"));
    }
}
