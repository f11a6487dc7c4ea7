// Stand-in for the app's web service cs_app.php: answers POSTs to /cs_app.php on 127.0.0.1 in the
// reply layouts that Connect splits. What users send is kept in a data file (setting AUTOBOOK_DATA);
// the counties, the car makes with their models and the partner shops are plain data files beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace AutoBookServer;

public record User(string id, string nume, string prenume, string utilizator, string parola, string email, string judet, string telefon);
public record Car(string id, string user_id, string marca, string model, string nr_inmatriculare, string serie_sasiu, string cilindree, string putere, string combustibil, string nr_kilometri, string exp_itp, string exp_rca);
public record Deviz(string id, string car_id, string data, string kilometri, string denumire_piesa);
public record Cerere(string id, string user_id, string car_id, string message, string data);

public class Store
{
    public List<User> users { get; set; } = new();
    public List<Car> cars { get; set; } = new();
    public List<Deviz> devize { get; set; } = new();
    public List<Cerere> cereri { get; set; } = new();
}

public static class CsApp
{
    static Store store;
    static string dataFile;

    public static void Main()
    {
        var port = int.Parse(Environment.GetEnvironmentVariable("AUTOBOOK_PORT") ?? "5080");
        Start(port, Environment.GetEnvironmentVariable("AUTOBOOK_DATA") ?? "autobook-data.json");
        Console.WriteLine($"cs_app.php stand-in on http://127.0.0.1:{port}/cs_app.php");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Loads what was stored before and serves requests, one at a time, on a background thread.</summary>
    public static void Start(int port, string file)
    {
        dataFile = file;
        store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(() => { while (true) Serve(listener.GetContext()); }) { IsBackground = true }.Start();
    }

    static void Serve(HttpListenerContext context)
    {
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        var reply = "";
        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/cs_app.php" ? 200 : 404;
        try
        {
            if (context.Response.StatusCode == 200)
                reply = Answer(name => form[name] ?? "");
        }
        catch (Exception e)
        {
            context.Response.StatusCode = 500;
            reply = e.Message;
        }
        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
        context.Response.Close();
    }

    static string Answer(Func<string, string> field)
    {
        var user = store.users.FirstOrDefault(u => u.id == field("user_id"));
        var car = store.cars.FirstOrDefault(c => c.id == field("car_id"));
        switch (field("query"))
        {
            case "getJudete":
                return string.Concat(Lines("judete.txt").Select(judet => judet + "</option>"));
            case "addUser":
                if (store.users.Any(u => u.utilizator == field("utilizator")))
                    return "Numele de utilizator " + field("utilizator") + " este deja folosit";
                Add(store.users, field);
                return "afirmativ";
            case "login":
                var found = store.users.FirstOrDefault(u => u.utilizator == field("username") && u.parola == field("password"));
                return found == null ? "false,0" : "true," + found.id;
            case "getFullName":
                return user.nume + " " + user.prenume;
            case "getUserData":
                return string.Join("<next>", user.nume, user.prenume, user.utilizator, user.email, user.id, user.judet, "", user.telefon);
            case "getCars":
                return Count("<cars>", "<nextcar>", Makes().Select((make, i) => i + 1 + "<next>" + make[0]));
            case "getCarModels":
                return Count("<cars>", "<nextcar>", Makes()[int.Parse(field("car_id")) - 1].Skip(1).Select((model, i) => i + 1 + "<next>" + model));
            case "addNewCar":
                Add(store.cars, field);
                return "afirmativ";
            case "getUserCars":
                return Count("<cars>", "<nextcar>", store.cars.Where(c => c.user_id == field("user_id"))
                    .Select(c => string.Join("<next>", c.id, c.model, c.marca, c.nr_inmatriculare)));
            case "getCarData":
                return string.Join("<next>", car.marca, car.model, car.nr_inmatriculare, car.serie_sasiu, car.putere, car.exp_itp, car.exp_rca);
            case "addDeviz":
                Add(store.devize, field);
                return "afirmativ";
            case "getDeviz":
                var devize = store.devize.Where(d => d.car_id == field("car_id"))
                    .Select(d => string.Join("<next>", d.data, d.kilometri + " km", d.denumire_piesa, car.nr_inmatriculare)).ToList();
                return string.Join("<nextdeviz>", devize) + "<devize>" + devize.Count;
            case "sendDeviz":
                Add(store.cereri, field);
                return "afirmativ";
            case "getParteneri":
                return Count("<parteneri>", "<nextpartener>", Lines("parteneri.txt").Select(line => line.Split('|'))
                    .Where(partener => partener[0] == field("judet")).Select(partener => string.Join("<next>", partener.Skip(1))));
            default:
                return "";
        }
    }

    static string[] Lines(string file) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file));

    /// <summary>Each line of marci.txt: the make, then its models.</summary>
    static List<string[]> Makes() => Lines("marci.txt").Select(line => line.Split(new[] { ':', ',' }, StringSplitOptions.TrimEntries)).ToList();

    static string Count(string separator, string next, IEnumerable<string> items)
    {
        var list = items.ToList();
        return list.Count + separator + string.Join(next, list);
    }

    /// <summary>Stores a record filled from the form fields of the same names, with a new id and today's date.</summary>
    static void Add<T>(List<T> list, Func<string, string> field)
    {
        var values = typeof(T).GetConstructors()[0].GetParameters().Select(p =>
            p.Name == "id" ? (list.Count + 1).ToString() : p.Name == "data" ? DateTime.Now.ToString("dd.MM.yyyy") : field(p.Name));
        list.Add((T)Activator.CreateInstance(typeof(T), values.ToArray<object>()));
        File.WriteAllText(dataFile, JsonSerializer.Serialize(store));
    }
}
