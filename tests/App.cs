using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The app as a user runs it: the scene from player/, the server stand-in in-process on a free port.</summary>
static class App
{
    static readonly string url;
    /// <summary>An address where no server answers.</summary>
    public const string NoServer = "http://127.0.0.1:9/cs_app.php";
    public static readonly string dataFile = TempFile();

    static App()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        AutoBookServer.CsApp.Start(port, dataFile);
        url = $"http://127.0.0.1:{port}/cs_app.php";
        Environment.SetEnvironmentVariable("AUTOBOOK_URL", url);
    }

    /// <summary>Starts a new install of the app.</summary>
    public static void Install()
    {
        Environment.SetEnvironmentVariable("AUTOBOOK_PREFS", TempFile());
        Scene.Load();
    }

    static string TempFile() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Assert.Equal("", Player.Do(command));
    }

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    /// <summary>Each row of the list, its labels' texts joined by spaces.</summary>
    public static string[] Rows(string list) => GameObject.Find(list).transform.Cast<Transform>()
        .Select(row => string.Join(" ", row.Cast<Transform>().Select(child => child.GetComponent<UILabel>()?.text).Where(text => text != null))).ToArray();

    /// <summary>Where the list's grid put its first row: 0 when no old row is laid out before it.</summary>
    public static float FirstRowY(string list) => GameObject.Find(list).transform.GetChild(0).localPosition.y;

    public static T Script<T>() => GameObject.Find("Controller").GetComponent<T>();

    /// <summary>Does the commands while the server can't be reached.</summary>
    public static void Offline(params string[] commands)
    {
        Script<Connect>().URL = NoServer;
        Do(commands);
        Script<Connect>().URL = url;
    }

    /// <summary>Sends a query to the server stand-in, as the app does.</summary>
    public static string Query(params string[] fields)
    {
        var form = new List<KeyValuePair<string, string>> { new("hash", "") };
        for (int i = 0; i < fields.Length; i += 2)
            form.Add(new(fields[i], fields[i + 1]));
        using var client = new HttpClient();
        return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>Stores a new user in the server, with the password "parola1", and returns the username.</summary>
    public static string NewUser()
    {
        var username = "sofer" + DateTime.Now.Ticks;
        Query("query", "addUser", "nume", "Popescu", "prenume", "Ion", "utilizator", username, "parola", "parola1",
            "email", "ion@mail.example", "judet", "Cluj", "telefon", "0722000111");
        return username;
    }

    /// <summary>Installs the app and logs in as a new user.</summary>
    public static void LoggedIn()
    {
        Install();
        Do("click LogIn_Button", "type username_field " + NewUser(), "type password_field parola1", "click LogInTest_Button");
    }

    /// <summary>Logs in as a new user who has one car, a Dacia Logan CJ01ABC.</summary>
    public static void WithACar()
    {
        LoggedIn();
        Query("query", "addNewCar", "user_id", Script<Connect>().data[0], "marca", "Dacia", "model", "Logan", "nr_inmatriculare", "CJ01ABC", "serie_sasiu", "UU1234",
            "cilindree", "1461", "putere", "90", "combustibil", "Motorina", "nr_kilometri", "120000", "exp_itp", "01.05.2027", "exp_rca", "01.06.2027");
    }

    public static void OpenCar()
    {
        WithACar();
        Do("click GetMyCars_Button", "click myCarsList 1");
    }
}
