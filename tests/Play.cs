using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The scripts keep static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with the host's own commands, from a fresh launch.
static class Play
{
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        PlayerHealth.health = 100;
        Time.timeScale = 1;
        Application.quit = false;
        Host.Start(scene);
    }

    // The sounds heard while the commands ran.
    public static List<string> Run(params string[] commands) => commands.SelectMany(Host.Run).ToList();

    public static GameObject Obj(string name) => Engine.objects.Find(g => g.name == name);
    public static bool Shown(string name) => Obj(name) is GameObject g && g.activeInHierarchy;
    public static string Image(string name) => Obj(name).GetComponent<GUITexture>().texture.name;
    public static string Text(string name) => Obj(name).GetComponent<GUIText>().text;
}
