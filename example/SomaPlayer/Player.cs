/*
 * Drives the game without a screen: the constructor rewinds the player loop, points PlayerPrefs at
 * a file and registers the two scene builders, Start runs frames until the active scene is "soma",
 * and Run feeds each input line to Execute. Execute looks up the named object, acts on it through
 * its Button, InputField or SendMessage, and then advances exactly one frame, except for wait,
 * which runs its own frames. Game time moves only through Frame, which also prints each change of
 * active scene and each frame that ends with a quit request. The scene field is the only state
 * kept between calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads "logo", runs frames until "soma" is loaded, then turns typed commands
/// into clicks, keys, typing, messages and time, one frame after each.
/// </summary>
public class Player
{
    /// <summary>
    /// Empty until the first load, so the first scene that Frame sees is always printed.
    /// </summary>
    string scene = string.Empty;

    public Player(string prefsFile)
    {
        // Reset comes first so that a second Player in the same process starts at frame 0 with no
        // objects, no queued keys and no quit request.
        PlayerLoop.Reset();
        PlayerPrefs.UseFile(prefsFile);
        SceneManager.builders["logo"] = Scenes.Logo;
        SceneManager.builders["soma"] = Scenes.Soma;
    }

    bool Quit => Application.quitRequested;

    /// <summary>Loads "logo" in one frame.</summary>
    public void Open()
    {
        SceneManager.LoadScene("logo");
        Frame();
    }

    /// <summary>Shows the logo until it loads "soma", then lets the new scene start.</summary>
    public void Start()
    {
        Open();
        // The 60 second cap ends the loop if the logo never loads its next scene; with the default
        // step of 0.02 that is 3000 frames.
        while (scene != "soma" && !Quit && Time.time < 60)
        {
            Frame();
        }
        // A tenth of a second, five frames at the default step, lets the new scene's Start, Update
        // and first coroutine steps run before any command arrives.
        Wait(0.1f);
    }

    public void Run(TextReader input)
    {
        string line;
        while (!Quit && (line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public void Execute(string line)
    {
        // At most four words, so the fourth keeps the rest of the line: "send Cell3 Foo a b" gives
        // send, Cell3, Foo and "a b".
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        // wait and key carry a number or a key name in the second word, not an object, so only
        // they go on without a match.
        if (words.Length > 1 && words[0] != "wait" && words[0] != "key" && target == null)
        {
            Console.WriteLine("no object " + words[1]);
            return;
        }
        switch (words[0])
        {
            case "click":
                Button button = target.GetComponent<Button>();
                // An inactive or non-interactable button is reported instead of clicked, and the
                // frame below still runs.
                if (button != null && target.activeInHierarchy && button.interactable)
                    button.onClick.Invoke();
                else
                    Console.WriteLine(words[1] + " can't be clicked");
                break;
            case "type":
                InputField field = target.GetComponent<InputField>();
                field.text = string.Join(" ", words.Skip(2));
                // The end-of-edit listeners get the new text as if the user had confirmed the
                // field, which is how typed values reach the scripts.
                field.onEndEdit.Invoke(field.text);
                break;
            case "key":
                // The key name is matched ignoring case, so "escape" works; an unknown name
                // throws.
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wait":
                // Wait advances its own frames, so this returns before the single Frame below; the
                // invariant culture makes "0.5" parse the same in every locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "send":
                target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "show":
                Show(target.transform, string.Empty);
                break;
            default:
                // Unknown commands advance no time.
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Frame();
    }

    /// <summary>Runs frames until at least that much game time has passed.</summary>
    void Wait(float seconds)
    {
        float end = Time.time + seconds;
        // Half a step of slack keeps float rounding in Time.time from adding a frame: from time T,
        // wait 0.1 with a step of 0.02 stops after five frames at T + 0.1, because T + 0.08 is
        // still below T + 0.09.
        while (Time.time < end - PlayerLoop.step / 2 && !Quit)
        {
            Frame();
        }
    }

    void Frame()
    {
        PlayerLoop.RunFrame();
        // Checked after RunFrame because a requested scene is swapped in at the end of that frame.
        if (SceneManager.GetActiveScene().name != scene)
        {
            scene = SceneManager.GetActiveScene().name;
            Console.WriteLine("[scene] " + scene);
        }
        if (Quit)
            Console.WriteLine("[quit]");
    }

    /// <summary>
    /// Gives an int if the word is whole, a float if it parses as one, else the word itself: "3" is
    /// an int, "0.5" a float, "Foo" a string.
    /// </summary>
    static object Argument(string word)
    {
        if (int.TryParse(word, out int number))
            return number;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
            return real;
        return word;
    }

    /// <summary>An object by name, active ones first; "A/B" is B below A; "A#N" is the N-th A, from 0.</summary>
    static GameObject Find(string path)
    {
        // false sorts before true and OrderBy keeps the existing order among equals, so active
        // objects come first and the #N index counts them before any inactive one.
        GameObject[] all = Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).OrderBy(go => !go.activeInHierarchy).ToArray();
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            string[] name = part.Split('#');
            int index = name.Length > 1 ? int.Parse(name[1]) : 0;
            // The first part matches anywhere; each later part must lie below the previous match
            // at any depth, so "Relate3/Code" is a Code somewhere under a Relate3. An index past
            // the matches gives null and the lookup stops.
            found = all.Where(go => go.name == name[0] && (found == null || IsBelow(go.transform, found.transform))).ElementAtOrDefault(index);
            if (found == null)
                return null;
        }
        return found;
    }

    static bool IsBelow(Transform transform, Transform ancestor)
    {
        // Starts at the parent, so an object is never below itself.
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            if (t == ancestor)
                return true;
        }
        return false;
    }

    /// <summary>A line for each active object below that shows something.</summary>
    static void Show(Transform transform, string indent)
    {
        GameObject go = transform.gameObject;
        // Only the object asked for can print as inactive, since the loop at the end skips
        // children that are inactive themselves.
        if (!go.activeInHierarchy)
        {
            Console.WriteLine(indent + go.name + ": inactive");
            return;
        }
        var shown = new StringBuilder();
        if (go.GetComponent<Text>() is Text text)
            shown.Append(" text \"" + text.text + "\"");
        if (go.GetComponent<InputField>() is InputField field)
            shown.Append(" input \"" + field.text + "\"");
        if (go.GetComponent<Selectable>() is Selectable selectable)
            shown.Append(selectable.interactable ? " interactable" : " not interactable");
        if (go.GetComponent<Image>() is Image image)
            shown.Append(" color " + image.color + (image.sprite != null ? " sprite " + image.sprite.name : string.Empty));
        if (go.GetComponent<Renderer>() is Renderer renderer && renderer.sharedMaterial != null)
        {
            shown.Append(" material " + renderer.sharedMaterial.name);
            Vector2 offset = renderer.sharedMaterial.GetTextureOffset("_MainTex");
            if (offset != Vector2.zero)
                shown.Append(" offset " + offset);
        }
        if (transform is RectTransform rect && rect.anchoredPosition != Vector2.zero)
            shown.Append(" at " + rect.anchoredPosition);
        // Exact comparison, so any nonzero angle is printed.
        if (!transform.eulerAngles.Equals(Vector3.zero))
            shown.Append(" rotation " + transform.eulerAngles);
        // An object with nothing to show gets no line unless it is the one asked for, but its
        // children are still visited.
        if (shown.Length > 0 || indent.Length == 0)
            Console.WriteLine(indent + go.name + ":" + shown);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                Show(transform.GetChild(i), indent + "  ");
        }
    }
}
