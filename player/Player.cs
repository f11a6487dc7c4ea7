// The start of the app: loads the scene, then reads the typed commands that stand in for taps,
// typing and the phone's back key, and runs until idle after each.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
    public static void Main()
    {
        Scene.Load();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.Write(Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// click NAME | click LIST N | type NAME TEXT | back | show | quit. Returns what show prints.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', 3);
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (words.Length > 1 && target == null)
            return "not on screen: " + words[1] + "\n";
        switch (words[0])
        {
            case "click":
                (words.Length > 2 ? target.transform.GetChild(int.Parse(words[2]) - 1).gameObject : target).SendMessage("OnClick");
                break;
            case "type":
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
                break;
            case "back":
                Engine.PressBack();
                break;
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "commands: click NAME, click LIST N, type NAME TEXT, back, show, quit\n";
        }
        Engine.RunUntilIdle();
        return "";
    }

    /// <summary>The screen: the active objects, indented, with each label's text, each input's value, and buttons marked.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        void Print(GameObject obj, int depth)
        {
            screen.Append(new string(' ', 2 * depth)).Append(obj.name);
            if (obj.GetComponent<UILabel>() is UILabel label)
                screen.Append(": ").Append(label.text?.Replace("\n", " | "));
            if (obj.GetComponent<UIInput>() is UIInput input)
                screen.Append(" [").Append(input.value).Append(']');
            if (obj.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
                screen.Append(" (button)");
            screen.AppendLine();
            foreach (Transform child in obj.transform)
                if (child.gameObject.activeSelf)
                    Print(child.gameObject, depth + 1);
        }
        foreach (var root in Engine.scene.Where(o => o.activeSelf))
            Print(root, 0);
        return screen.ToString();
    }
}
