/*
 * Turns one typed line into an action on the running scene and reports the screen as text. Run
 * dispatches on the first word, drives the scene through Runtime and returns Screen's report. An
 * unknown command, a missing button or slider, or unreadable arguments return a single line
 * instead of the report.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The player's typed commands, one a line; each returns the screen as it is afterwards.
public static class Commands
{
    /// <summary>
    /// Invariant culture makes a dot the decimal mark whatever the locale, so "0,5" fails to parse.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Screen();
        // A missing word, a bad number or an unknown key name all end in the catch below as
        // "cannot read".
        try
        {
            switch (words[0])
            {
                case "click":
                    // The first active, enabled button with that exact name is clicked, and a
                    // Frame follows so its effects reach the report.
                    var button = Runtime.All<Button>().FirstOrDefault(b => b.name == words[1] && b.isActiveAndEnabled);
                    if (button == null) return "no active button " + words[1] + "\n";
                    button.onClick.Invoke();
                    Runtime.Frame();
                    break;
                case "slide":
                    var slider = Runtime.All<Slider>().FirstOrDefault(s => s.name == words[1] && s.isActiveAndEnabled);
                    if (slider == null) return "no active slider " + words[1] + "\n";
                    slider.value = Number(words[2]);
                    Runtime.Frame();
                    break;
                case "touch":
                    // Seconds come from the optional fourth word, or else one frame's time, and
                    // the same figure is passed to Run.
                    float seconds = words.Length > 3 ? Number(words[3]) : Runtime.FrameTime;
                    Runtime.Touch(new Vector2(Number(words[1]), Number(words[2])), seconds);
                    Runtime.Run(seconds);
                    break;
                case "key":
                    float held = words.Length > 2 ? Number(words[2]) : Runtime.FrameTime;
                    // Cancel stands for Escape; any other word must name a KeyCode member exactly,
                    // case included, or Enum.Parse throws.
                    Runtime.Key(words[1] == "Cancel" ? KeyCode.Escape : Enum.Parse<KeyCode>(words[1]), held);
                    Runtime.Run(held);
                    break;
                case "wait":
                    Runtime.Run(Number(words[1]));
                    break;
                case "background":
                    // Only the word "on" pauses; any other word resumes.
                    Runtime.ApplicationPause(words[1] == "on");
                    Runtime.Frame();
                    break;
                default:
                    return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "cannot read: " + line + "\n";
        }
        return Screen();
    }

    static float Number(string word) { return float.Parse(word, Invariant); }

    /// <summary>
    /// A transform B under A under root R prints as R/A/B.
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>
    /// The vector (1.234, -5, 10) prints as (1.23, -5.00), because z is dropped.
    /// </summary>
    static string Format(Vector3 v) { return string.Format(Invariant, "({0:0.00}, {1:0.00})", v.x, v.y); }

    static System.Collections.Generic.IEnumerable<SpriteRenderer> InView(Camera camera)
    {
        // This is the orthographic view box: size 5 at aspect 1.6 gives 16 by 10 units, 1000 deep
        // and centred on the camera.
        var view = new Bounds(camera.transform.position, new Vector3(camera.orthographicSize * camera.aspect * 2f, camera.orthographicSize * 2f, 1000f));
        return Runtime.All<SpriteRenderer>().Where(r => r.gameObject.activeInHierarchy && r.sprite != null && r.bounds.Intersects(view));
    }

    // The open panel, the active texts, images and buttons, and the sprites in the game camera's view.
    public static string Screen()
    {
        var text = new StringBuilder();
        text.AppendFormat(Invariant, "[{0:0.00}s] menu: {1}, state: {2}, camera at {3} size {4:0.00}\n", UnityEngine.Time.time,
            UIManager.Instance.CurrentMenuState, GameManager.Instance.CurrentState, Format(Camera.main.transform.position), Camera.main.orthographicSize);
        foreach (var label in Runtime.All<Text>().Where(t => t.IsActive()))
            text.AppendLine("  text " + PathOf(label.transform) + ": " + label.text.Replace("\n", " | "));
        // Fill shows only below 1 and the turn only when z is non-zero; a -90° z reads back as
        // 270°.
        foreach (var image in Runtime.All<Image>().Where(i => i.IsActive() && i.sprite != null))
            text.AppendLine("  image " + PathOf(image.transform) + ": " + image.sprite.name
                + (image.fillAmount < 1f ? string.Format(Invariant, " fill {0:0.00}", image.fillAmount) : "")
                + (image.transform.eulerAngles.z != 0f ? string.Format(Invariant, " turned {0:0}°", image.transform.eulerAngles.z) : ""));
        foreach (var slider in Runtime.All<Slider>().Where(s => s.IsActive()))
            text.AppendLine(string.Format(Invariant, "  slider {0}: {1:0.00}", PathOf(slider.transform), slider.value));
        var buttons = Runtime.All<Button>().Where(b => b.isActiveAndEnabled).Select(b => b.name).ToList();
        text.AppendLine("  buttons: " + string.Join(", ", buttons));
        // The parallax camera is found by name on each call; sprite names are sorted by their
        // parent's name, and Distinct keeps each name once, where it first appears.
        var background = InView(GameObject.Find("ParallaxCamera").GetComponent<Camera>())
            .OrderBy(r => r.transform.parent.name).Select(r => r.sprite.name).Distinct();
        text.AppendLine("  background: " + string.Join(", ", background));
        foreach (var sprite in InView(Camera.main))
            text.AppendLine("  sprite " + sprite.name + " (" + sprite.sprite.name + ") at " + Format(sprite.transform.position)
                + " scale " + Format(sprite.transform.lossyScale));
        return text.ToString();
    }
}
