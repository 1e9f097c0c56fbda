// The start: does the engine's part for the scripts. It loads the title, then reads commands from
// standard input, one a line: "N [Up] [Down] [Escape]" runs N frames of 1/60 s holding those buttons,
// then prints the scene and what each of its objects holds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

string[] buttons = { "Up", "Down", "Escape" };
SceneManager.sceneBuilder = name =>
{
    Console.WriteLine("loading " + name);
    Scenes.Build(name);
};
Engine.Load("Title");
string line;
while (!Application.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0 || !words.Skip(1).All(buttons.Contains))
    {
        Console.WriteLine($"can't read \"{line}\": type N [Up] [Down] [Escape]");
        continue;
    }
    for (int i = 0; i < frames && !Application.quit; i++)
    {
        Engine.Frame(1 / 60f, words.Skip(1).ToArray());
    }
    Console.WriteLine(SceneManager.activeScene);
    foreach (GameObject o in Engine.Objects)
    {
        Console.WriteLine("  " + Describe(o));
    }
}
if (Application.quit)
{
    Console.WriteLine("quit");
}

static string Describe(GameObject o)
{
    Vector3 p = o.transform.position, scale = o.transform.localScale;
    string s = $"{o.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {(o.activeSelf ? "active" : "inactive")}";
    if (scale.x != 1 || scale.y != 1)
    {
        s += $" scale ({scale.x:0.00}, {scale.y:0.00})";
    }
    if (o.GetComponent<Light>() is Light light)
    {
        s += $" light {light.intensity:0.000}";
    }
    if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
    {
        s += $" sprite ({sprite.color.r:0.00}, {sprite.color.g:0.00}, {sprite.color.b:0.00}, alpha {sprite.color.a:0.00})";
    }
    if (o.GetComponent<Text>() is Text text)
    {
        s += $" text alpha {text.color.a:0.00}";
    }
    if (o.GetComponent<AudioSource>() is AudioSource sound)
    {
        s += $" sound {(sound.isPlaying ? "playing" : "stopped")} volume {sound.volume:0.000}";
    }
    if (o.GetComponent<Animator>() is Animator animator)
    {
        s += $" isHit {animator.GetBool("isHit")} isFalling {animator.GetBool("isFalling")}";
    }
    if (o.GetComponent<BoxCollider2D>() is BoxCollider2D box && box.isTrigger)
    {
        s += " trigger";
    }
    return s;
}
