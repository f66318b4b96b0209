using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: loads the Menu scene and plays one short session, printing what the
/// screen shows after each step. Buttons are pressed by calling the handler each is meant to call;
/// contacts and animation events are delivered with SendMessage, as the engine would.
/// </summary>
public static class Program
{
    public static void Main()
    {
        UnityEngine.Random.InitState(1);
        Scenes.Load("Menu");
        Show("Menu");

        Object.FindObjectOfType<MainMenu>().ToGame();
        Engine.Frame(2);
        Show("Play: the Game scene");

        Engine.Frame(100);
        Show("Two seconds of running");

        GameObject player = GameObject.FindWithTag("Player");
        Engine.Press(540, 400);
        Engine.Frame(5);
        Show("Tap on the lower half: the runner jumps to " + player.transform.position);
        Engine.Frame(40);

        Transform camera = Object.FindObjectOfType<EZCameraShake.CameraShaker>().transform;
        Vector3 rest = camera.position;
        Object.FindObjectOfType<ObstacleDestroy>().gameObject.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
        Engine.Frame(5);
        Show("The obstacle hits the runner: the camera shakes from " + rest + " to " + camera.position);
        Engine.Frame(60);
        Show("The camera is back at " + camera.position);

        Object.FindObjectOfType<DeathMenu>().Continue();
        Engine.Frame(2);
        Show("Continue (ad): the run resumes");

        player = GameObject.FindWithTag("Player");
        GameObject dino = GameObject.FindWithTag("Dino");
        while (dino.transform.position.z < player.transform.position.z - 1)
        {
            Engine.Frame();
        }
        dino.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
        Engine.Frame();
        GameObject.FindWithTag("DinoGFX").SendMessage("BiteEvent");
        Engine.Frame();
        Show("The dino reaches the runner and eats it; runner shown: " + player.activeSelf);

        Object.FindObjectOfType<DeathMenu>().ToMenu();
        Engine.Frame(2);
        Show("Menu");
    }

    /// <summary>Prints the step, then the labels and buttons on screen.</summary>
    public static void Show(string step)
    {
        var labels = Object.FindObjectsOfType<Text>().Where(t => Visible(t.transform) && !string.IsNullOrEmpty(t.text)).Select(t => t.gameObject.name + ": " + t.text);
        var buttons = Object.FindObjectsOfType<Button>().Where(b => Visible(b.transform)).Select(b => "[" + b.gameObject.name + "]");
        Console.WriteLine("== " + step + Environment.NewLine + "   " + string.Join(" | ", labels.Concat(buttons)));
    }

    /// <summary>Shown when it and every parent are active.</summary>
    static bool Visible(Transform t) => t == null || t.gameObject.activeSelf && Visible(t.parent);
}
