using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One command a line: wait S, click [NAME], drag DX DY S, fire on|off. Each answers with the
/// screen after it; a line it cannot read is answered with one line saying so.
/// </summary>
public static class Commands
{
    public static string Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float[] numbers = words.Skip(1).Select(Number).ToArray();
        bool readable = numbers.All(n => !float.IsNaN(n));
        if (command == "wait" && words.Length == 2 && readable)
        {
            Engine.Run(numbers[0]);
        }
        else if (command == "click" && words.Length <= 2)
        {
            Engine.MouseHeld = true;
            Engine.Frame();
            Engine.MouseHeld = false;
            Engine.Frame();
            if (words.Length == 2)
            {
                Button button = Engine.Objects.Where(go => go.name == words[1])
                    .Select(go => go.GetComponent<Button>()).FirstOrDefault(Screen.Visible);
                if (button == null)
                    return "no clickable button: " + words[1] + "\n" + Screen.Show();
                button.onClick.Invoke();
            }
        }
        else if (command == "drag" && words.Length == 4 && readable)
        {
            Engine.MouseHeld = true;
            Engine.MouseX = numbers[0];
            Engine.MouseY = numbers[1];
            Engine.Run(numbers[2]);
            Engine.MouseX = Engine.MouseY = 0;
            Engine.MouseHeld = false;
            Engine.Frame();
        }
        else if (command == "fire" && words.Length == 2 && (words[1] == "on" || words[1] == "off"))
        {
            Engine.Fire1 = words[1] == "on";
        }
        else
        {
            return "? cannot read: " + line;
        }
        return Screen.Show();
    }

    static float Number(string word)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN;
    }
}

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.LoadScene("Title");
        Engine.Frame();
        Console.WriteLine(Screen.Show());
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
            Console.WriteLine(Commands.Execute(line));
        if (Engine.QuitCalled)
            Console.WriteLine("quit");
    }
}
