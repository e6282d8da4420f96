// Unity's part, not the game's: runs the player loop and reads typed lines, a line at a time, then
// prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using PlayerAssembly;
using SharedInLevels;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public class Session
    {
        public const float FrameTime = 1f / 32f;
        static Session current;
        readonly StringBuilder output = new StringBuilder();
        public bool quit;

        static Session()
        {
            Application.logMessageReceived += (message, stackTrace, type) => current.output.AppendLine("log: " + message);
            Application.quitting += () => current.quit = true;
        }

        /// <summary>A new run of the game, at its main menu.</summary>
        public Session()
        {
            current = this;
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene(Scenes.Menu);
            Engine.Frame(0f);
        }

        public static void Main()
        {
            var session = new Session();
            Console.Write(session.Do("wait 0"));
            for (string line; !session.quit && (line = Console.ReadLine()) != null;)
            {
                try { Console.Write(session.Do(line)); }
                catch (Exception e) { Console.WriteLine($"error: {e.GetType().Name}: {e.Message}"); }
            }
        }

        /// <summary>Follows one typed line and returns what a player would see after it.</summary>
        public string Do(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string verb = words.FirstOrDefault() ?? "";
            string name = string.Join(" ", words.Skip(1));
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
            Scenes.actions.TryGetValue(name.Split(' ')[0], out var action);

            if (verb == "wait" && numbers.Length == 1 && numbers[0] >= 0)
            {
                for (int i = 0; i < (int)Math.Round(numbers[0] / FrameTime) && !quit; i++) Engine.Frame(FrameTime);
                return Flush();
            }
            if (verb == "press" && action != null && words.Length == 2) action.Press();
            else if (verb == "hold" && action != null && words.Length == 4 && !float.IsNaN(numbers[1] + numbers[2])) action.Hold(new Vector2(numbers[1], numbers[2]));
            else if (verb == "release" && action != null && words.Length == 2) action.Release();
            else if (verb == "click" && Visible<Button>().FirstOrDefault(b => Title(b) == name) is Button button) button.onClick.Invoke();
            else if (verb == "slide" && words.Length > 2 && !float.IsNaN(numbers[^1])
                && Visible<Slider>().FirstOrDefault(s => s.name == string.Join(" ", words[1..^1])) is Slider slider) slider.value = numbers[^1];
            else return $"cannot follow '{line}': not a line it knows, or no such thing on screen\n";
            // A frame of no time settles the line: loads, starts and the HUD's reading of it.
            Engine.Frame(0f);
            return Flush();
        }

        string Flush()
        {
            string[] screens = { "Main Menu", "HUD(Clone)", "Pause Panel", "Winning Screen(Clone)", "Losing Screen(Clone)" };
            output.AppendLine("screen: " + string.Join(", ", Object.FindObjectsOfType<Transform>().Where(t => t.GetComponent<Button>() == null).Select(t => t.name).Where(screens.Contains)));
            output.AppendLine("shows: " + string.Join(" | ", Visible<Graphic>().Where(g => g.color.a > 0f && !(g is Image i && i.fillAmount <= 0f)).Select(Describe)));
            output.AppendLine("buttons: " + string.Join(" | ", Visible<Button>().Select(Title)));
            Slider[] sliders = Visible<Slider>();
            if (sliders.Length > 0) output.AppendLine("sliders: " + string.Join(" | ", sliders.Select(s => $"{s.name} {s.value:0.00}")));
            if (Object.FindObjectOfType<InteractableManager>() is InteractableManager level) output.AppendLine("level: " + level.name);
            if (Object.FindObjectOfType<Player>() is Player player)
            {
                Vector3 facing = player.transform.forward;
                output.AppendLine($"player: {player.transform.position} facing {(Math.Atan2(facing.x, facing.z) * 180 / Math.PI + 360) % 360:0} degrees");
            }
            output.AppendLine("sounds: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name)));
            string text = output.ToString();
            output.Clear();
            return text;
        }

        static T[] Visible<T>() where T : Behaviour => Object.FindObjectsOfType<T>().Where(b => b.enabled).ToArray();

        static string Title(Button button) => button.GetComponentInChildren<TMP_Text>()?.text ?? button.name;

        static string Describe(Graphic graphic) => graphic switch
        {
            Text t => $"{t.name} \"{t.text}\"",
            TMP_Text t => $"{t.name} \"{t.text}\"",
            Image { fillAmount: < 1f } i => $"{i.name} {i.fillAmount:0%}",
            _ => graphic.name,
        };
    }
}
