/*
 * Drives the game from text. Main registers the scenes, loads scene 0, then reads standard input
 * line by line, printing each command's output or the caught exception's type and message.
 * Commands find active objects by name, call their UI event interfaces or set input fields
 * directly, then advance the world one frame. wait instead advances by a frame count worked out
 * from seconds. show prints the active hierarchy in the same order find uses to count duplicates.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Unity's part: starts the lobby as the built game does, then acts the player's input, one typed command a line
public static class Program
{
    public static void Main()
    {
        Scenes.register();
        start(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Console.Write(command(line)); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); } // as Unity's console logs it, and plays on
        }
    }

    // as pressing Play with that scene open; PlayerPrefs stay
    public static void start(int scene)
    {
        World.Reset();
        SceneManager.LoadScene(scene);
        // One World.Step runs after the load, before the next command is read.
        World.Step();
    }

    public static string command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // Only click, slide and drag take a target. For these, a missing or unknown name returns a
        // message instead of throwing, and the name shows empty when none was given.
        GameObject target = words[0] is "click" or "slide" or "drag" && words.Length > 1 ? find(words[1]) : null;
        if (words[0] is "click" or "slide" or "drag" && target == null) return "no active object named " + words.ElementAtOrDefault(1) + "\n";
        switch (words[0])
        {
            // Missing or non-numeric arguments throw, and Main's catch reports them.
            case "scene": start(int.Parse(words[1])); break;
            case "click": click(target); break;
            case "slide": target.GetComponent<Slider>().value = float.Parse(words[2]); break;
            // Seconds become whole frames. With a deltaTime of 0.02, wait 1 runs 50 steps and wait
            // 0.005 rounds to 0 steps.
            case "wait": World.Step((int)Math.Round(float.Parse(words[1]) / Time.deltaTime)); break;
            case "show": return show();
            case "drag": drag(target, int.Parse(words[2]), int.Parse(words[3])); break;
            case "tap": tap(int.Parse(words[1]), int.Parse(words[2])); break;
            default: return "unknown command: " + words[0] + "\n";
        }
        if (words[0] != "wait") World.Step(); // the game runs on while the player acts
        return "";
    }

    // NAME or PARENT/NAME, and #N for the Nth active object of that name, in the order show lists them
    public static GameObject find(string name)
    {
        // Splits off the #N suffix, then the parent path. A suffix that isn't a number counts as
        // 1, and with more than two path segments only the first is compared, against the
        // immediate parent.
        string[] parts = name.Split('#'), path = parts[0].Split('/');
        int nth = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n : 1;
        // Skip(nth - 1) picks the Nth match, e.g. Canvas/DeckButton#2 is the second active
        // DeckButton whose parent is named Canvas.
        return World.Active().Select(o => o.obj).Where(o => o.name == path[^1] && (path.Length == 1 || o.transform.parent?.name == path[0])).Skip(nth - 1).FirstOrDefault();
    }

    public static void click(GameObject target)
    {
        // Pointer down, then up, fire on every matching component before the Button's onClick.
        // onClick is skipped when the Button component is disabled.
        var pointer = new PointerEventData { position = target.transform.position };
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(pointer);
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(pointer);
        Button button = target.GetComponent<Button>();
        if (button != null && button.enabled) button.onClick.Invoke();
    }

    /// <summary>
    /// Grid cell (x, y) maps to the world point at its centre, e.g. cell (2, -1) to (2.5, -0.5),
    /// then to screen coordinates through the main camera.
    /// </summary>
    static Vector3 cellOnScreen(int x, int y) => Camera.main.WorldToScreenPoint(new Vector3(x + 0.5f, y + 0.5f));

    public static void drag(GameObject target, int x, int y)
    {
        // The mouse moves to the cell first, so handlers reading Input.mousePosition see the drop
        // point. Begin, drag and end then all fire at that one position, with no frame between
        // them.
        Input.mousePosition = cellOnScreen(x, y);
        var pointer = new PointerEventData { position = Input.mousePosition };
        foreach (IBeginDragHandler handler in target.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(pointer);
        foreach (IDragHandler handler in target.GetComponents<IDragHandler>()) handler.OnDrag(pointer);
        foreach (IEndDragHandler handler in target.GetComponents<IEndDragHandler>()) handler.OnEndDrag(pointer);
    }

    public static void tap(int x, int y)
    {
        (Input.mousePosition, Input.leftButtonDown) = (cellOnScreen(x, y), true);
        World.Step();
        Input.leftButtonDown = false;
    }

    public static string show()
    {
        // Each object gives one line: its name indented two spaces per depth, then its text in
        // quotes, its image sprite or none, and its slider value over max. The image part adds
        // "faded" when red is below 1 and the fill when under 1, e.g. JuiceSlider = 3.5/10.
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        foreach (var (obj, depth) in World.Active())
        {
            screen.Append(new string(' ', 2 * depth) + obj.name);
            if (obj.GetComponent<Text>() is Text text && text != null) screen.Append(" \"" + text.text + "\"");
            if (obj.GetComponent<Image>() is Image image && image != null)
                screen.Append(" [" + (image.sprite == null ? "none" : image.sprite.name) + (image.color.r < 1 ? " faded" : "") + (image.fillAmount < 1 ? $" fill {image.fillAmount:0.##}" : "") + "]");
            if (obj.GetComponent<Slider>() is Slider slider && slider != null) screen.Append($" = {slider.value:0.##}/{slider.maxValue:0.##}");
            // Only root objects with a 2D collider report their world position, marked mirrored
            // when their x scale is negative.
            if (depth == 0 && obj.GetComponent<Collider2D>() != null) screen.Append(" at " + obj.transform.position + (obj.transform.localScale.x < 0 ? " mirrored" : ""));
            screen.Append("\n");
        }
        return screen.ToString();
    }
}
