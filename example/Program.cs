// The start: does the host's part of the engine. It starts the scene named on the command line
// (default _LiveScene) and reads commands, one a line, printing what a player sees and hears.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Printed at start, and again for any unknown command or any command whose words fail to
    /// parse.
    /// </summary>
    const string Help = "commands: click NAME | touch NAME Began|Stationary|Ended | wait SECONDS | aim NAME | move NAME X Y Z | send NAME MESSAGE [VALUE] | show | quit";

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "_LiveScene");
        Console.WriteLine(Help);
        // The loop also stops once the game sets Application.quit. The filtered exceptions come
        // from missing words, unparsable numbers or an object that lacks the component a command
        // needs; they print Help instead of ending the session.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            try { Run(line); }
            catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException or NullReferenceException) { Console.WriteLine(Help); }
    }

    public static void Start(string scene)
    {
        // Register returns at once after its first call, so Start can run more than once.
        Scenes.Register();
        Engine.Load(scene);
        // One frame so that Start methods run and the opening sounds play before they are
        // reported.
        Engine.Frame();
        Console.WriteLine("scene " + Application.loadedLevelName);
        Heard();
    }

    /// <summary>
    /// Takes and clears AudioSource.played, so each report holds only the sounds since the previous
    /// one.
    /// </summary>
    static List<string> Heard()
    {
        var heard = AudioSource.played.ToList();
        AudioSource.played.Clear();
        heard.ForEach(sound => Console.WriteLine("sound " + sound));
        return heard;
    }

    // Returns the sounds heard while the command ran.
    public static List<string> Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The count of loads before the command, compared afterwards to see whether the command
        // changed the scene.
        var loads = Engine.loads;
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (words.Length == 0) return new List<string>();
        // A one-word command leaves target null and skips this check. "wait" is exempt because its
        // second word is a number: "wait 1" runs about 1 / 0.02 = 50 frames, stopping early if the
        // game quits.
        if (words.Length > 1 && words[0] != "wait" && !target) Console.WriteLine("no active object " + words[1]);
        else if (words[0] == "click")
        {
            // Both messages go out before one frame, so a click is a press and a release within
            // the same frame; objects without these handlers are passed over silently.
            target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            Engine.Frame();
        }
        else if (words[0] == "touch")
        {
            // The touch lands in the middle of the button's pixelInset: an inset of (110, 0, 100,
            // 100) gives (160, 50).
            var inset = target.GetComponent<GUITexture>().pixelInset;
            var phase = Enum.Parse<TouchPhase>(words[2], true);
            Input.touches = new[] { new Touch { position = new Vector2(inset.x + inset.width / 2, inset.y + inset.height / 2), phase = phase } };
            Engine.Frame();
            // Cleared after the one frame, so a touch lasts exactly one frame.
            Input.touches = new Touch[0];
        }
        else if (words[0] == "wait")
            for (var t = float.Parse(words[1]); t > 0 && !Application.quit; t -= Time.step) Engine.Frame();
        else if (words[0] == "aim") GameObject.FindWithTag("Player").transform.LookAt(target.transform);
        else if (words[0] == "move")
        {
            target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
            Engine.Frame();
        }
        else if (words[0] == "send")
        {
            // The optional value is tried as an int, then as a bool, and otherwise kept as text:
            // "send Tank EnemyDied false" passes the bool false. If nothing receives it, this send
            // logs an error.
            target.SendMessage(words[2], words.Length < 4 ? null : int.TryParse(words[3], out var i) ? i : bool.TryParse(words[3], out var b) ? b : words[3]);
            Engine.Frame();
        }
        else if (words[0] == "show") Show();
        else Console.WriteLine(Help);
        // A load happens at the end of a frame, after that frame's Start calls. This extra frame
        // lets the new scene's Start and Update run, so its first sounds are heard.
        if (Engine.loads != loads) Engine.Frame();
        var heard = Heard();
        if (Engine.loads != loads) Console.WriteLine("scene " + Application.loadedLevelName);
        if (Application.quit) Console.WriteLine("quit");
        return heard;
    }

    // The active objects' images, texts, sprites, materials and animations, then the state around them.
    static void Show()
    {
        var music = (GameSoundControllerScript)UnityEngine.Object.FindObjectOfType(typeof(GameSoundControllerScript));
        Console.WriteLine($"scene {Application.loadedLevelName}, time {Time.time:0.00}, health {PlayerHealth.health}, volume {AudioListener.volume}, music "
            + (music && music.BgMusic.isPlaying ? music.BgMusic.clip.name : "off") + (PauseTextureontroller.Pause ? ", paused" : ""));
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            var seen = new List<string>();
            if (g.GetComponent<GUITexture>() is GUITexture image) seen.Add("image " + image.texture);
            if (g.GetComponent<GUIText>() is GUIText text && text.text != "") seen.Add($"text \"{text.text}\"");
            if (g.renderer is SpriteRenderer sprite) seen.Add("sprite " + (sprite.sprite ? sprite.sprite.name : "none"));
            else if (g.renderer is Renderer renderer) seen.Add("material " + renderer.material);
            if (g.GetComponent<Animation>() is { playing: not null } animation) seen.Add("animation " + animation.playing);
            if (g.tag is "Enemy" or "Player" or "Enemybullet") seen.Add("at " + g.transform.position);
            if (g.GetComponent<AdMobNorreRixController>() is { asked.Count: > 0 } ads) seen.Add("ads asked " + string.Join(" ", ads.asked));
            var indent = "  ";
            // Two spaces for a top-level object, plus two more for each ancestor.
            for (var t = g.transform.parent; t is not null; t = t.parent) indent += "  ";
            if (seen.Count > 0) Console.WriteLine($"{indent}{g.name}: {string.Join(", ", seen)}");
        }
        // GUI.drawn is cleared every frame, so this lists only what the last frame's OnGUI drew.
        foreach (var (rect, texture) in GUI.drawn) Console.WriteLine($"  drawn {texture} at {rect}");
        Console.WriteLine("  prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }
}
