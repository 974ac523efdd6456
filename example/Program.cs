// The host's part in place of the engine's player: opens the main menu, then runs the game on typed
// commands, one a line, until the input ends or the Quit button is pressed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

Scenes.Register();
Engine.Open(0);
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
    int scene = SceneManager.GetActiveScene().buildIndex;
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Button button = GameObject.Find(string.Join(' ', words.Skip(1)))?.GetComponent<Button>();
                if (button == null) { Console.WriteLine("no button " + string.Join(' ', words.Skip(1)) + " here"); break; }
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "move":
                Input.SetAxis("Horizontal", Number(1));
                Input.SetAxis("Vertical", Number(2));
                break;
            case "aim":
                if (Camera.main == null) { Console.WriteLine("nothing to aim at here"); break; }
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(1), Number(2), 0));
                break;
            case "fire":
                Input.SetButton("Fire1", true);
                Engine.Frame();
                Input.SetButton("Fire1", false);
                break;
            case "hold":
            case "release":
                Input.SetButton("Fire1", words[0] == "hold");
                break;
            case "wait":
                for (int frames = (int)Math.Round(Number(1) / Time.deltaTime); frames > 0 && !Application.quitRequested; --frames) Engine.Frame();
                break;
            case "look":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
                foreach (GameObject shown in Engine.Live())
                {
                    Vector3 at = shown.transform.position;
                    TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
                    Console.WriteLine(FormattableString.Invariant($"{shown.name} ({at.x:0.00}, {at.y:0.00})") + (text == null ? "" : " \"" + text.text + "\""));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (click NAME, move X Y, aim X Y, fire, hold, release, wait SECONDS, look)");
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("give numbers: " + line);
    }
    if (SceneManager.GetActiveScene().buildIndex != scene) Engine.Frame();  // a scene that opened shows once its scripts have started
}
