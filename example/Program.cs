// The host's part: plays Unity for the game's scripts. It makes the GameInterface object, runs frames
// and reads commands from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of one frame in seconds. The wait command turns seconds into frame counts with it, so
    /// "wait 1" runs Round(1 / 0.0333) = 30 frames.
    /// </summary>
    private const float FRAME = 1f / 30f;

    public static void Main()
    {
        // With the invariant culture, float.Parse, Convert.ChangeType and the screen output all
        // use '.' as the decimal point, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reading Instance creates the GameInterface object before the first frame. Its Start then
        // switches to GSMain.
        _ = GameInterface.Instance;
        PlayerLoop.Frame(FRAME);
        string line;
        // The loop reads until end of input. Each line is one command of space-separated words,
        // and blank lines are skipped.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Run(words);
            }
            catch (Exception e)
            {
                // Reflection wraps a thrown exception in an outer one, so the inner message is
                // printed when there is one. A failing command prints an error and the loop goes
                // on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            // The form is "call <page type> <method> [arg]". The page is created with null data if
            // the state lacks it. An argument, if given, is converted to the method's first
            // parameter type.
            case "call":
                object page = typeof(GameState).GetMethod("CreateAndGetUIPage").MakeGenericMethod(Type.GetType(words[1]))
                    .Invoke(GameStateManager.Instance.pCurrentGS, new object[] { null, null });
                MethodInfo method = page.GetType().GetMethod(words[2]);
                method.Invoke(page, words.Length < 4 ? null : new[] { Convert.ChangeType(words[3], method.GetParameters()[0].ParameterType) });
                break;
            case "reward":
                // "reward 1001=2,1002=5" becomes {1001: 2, 1002: 5}. A repeated id makes
                // ToDictionary throw.
                new ShowDLGetPropPanel().Init(words[1].Split(',').Select(p => p.Split('=')).ToDictionary(p => int.Parse(p[0]), p => int.Parse(p[1])),
                    "Image/DLCommon/", "TitleGet");
                break;
            case "state":
                // "state GSGame" calls ChangeGS<GSGame>, so the new scene loads over the frames
                // that follow.
                typeof(GameStateManager).GetMethod("ChangeGS").MakeGenericMethod(Type.GetType(words[1])).Invoke(GameStateManager.Instance, null);
                break;
            case "click":
                // The path is relative to the UI root and has the same form that screen prints.
                // The object must be active in the hierarchy and carry a Button.
                Transform target = UIManager.Instance.GetCanvasTrans().Find(words[1]);
                if (target != null && target.gameObject.activeInHierarchy) target.GetComponent<Button>().onClick.Invoke();
                else Console.WriteLine("no active " + words[1]);
                break;
            case "key":
                // "key Left" presses KeyCode.LeftArrow. Only the four arrow keys parse.
                Input.Press(Enum.Parse<KeyCode>(words[1] + "Arrow"));
                break;
            case "wait":
                // "wait 0.5" runs Round(0.5 / 0.0333) = 15 frames.
                for (int i = (int)Math.Round(float.Parse(words[1]) / FRAME); i > 0; i--)
                {
                    PlayerLoop.Frame(FRAME);
                    Thread.Sleep(1);
                }
                break;
            case "screen":
                Console.WriteLine($"screen time={Time.time:0.00} scale={Time.timeScale} scene={SceneManager.GetActiveScene().name}");
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root.transform, root.name);
                Console.WriteLine();
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    // A line for each active object: its path, then its text, sprite, slider value or playing sound.
    private static void Print(Transform t, string path)
    {
        // This uses activeSelf, so an inactive object and its whole subtree are left out.
        if (!t.gameObject.activeSelf) return;
        StringBuilder line = new StringBuilder(path);
        foreach (Component c in t.gameObject.mComponents)
        {
            // A set overrideSprite is reported in place of sprite.
            Sprite sprite = (c as Image)?.overrideSprite ?? (c as Image)?.sprite;
            if (c is Text text) line.Append(" text=" + text.text);
            if (sprite != null) line.Append(" sprite=" + sprite.name);
            if (c is Slider slider) line.Append(" value=" + slider.value);
            if (c is AudioSource audio && audio.isPlaying) line.Append(" sound=" + audio.clip.name);
        }
        Console.WriteLine(line);
        // Child paths join names with '/', the form that Transform.Find in click accepts.
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
