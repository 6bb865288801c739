// The player's and the physics engine's side of the host: one command a line drives the game.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Valve.VR;

public static class Commands
{
    /// <summary>
    /// Starts at _Preload, as the built game does: its VariableManager loads Overworld in the next
    /// frame, and a third frame starts Overworld's scripts.
    /// </summary>
    public static void Boot()
    {
        SceneManager.LoadScene("_Preload");
        Engine.Step(3);
    }

    /// <summary>
    /// Runs one command, then one frame (wait runs its seconds of frames, show none).
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "press":
                    Scenes.buttons[words[1]].Press();
                    break;
                case "grip":
                    Scenes.grip.axis = Number(words[1]);
                    break;
                case "key":
                    Input.PressKey(KeyCode.Alpha1 + int.Parse(words[1]) - 1);
                    break;
                case "wait":
                    Engine.Step((int)Math.Round(Number(words[1]) / Time.deltaTime));
                    return;
                case "move":
                    Find(words[1]).transform.position = Vector(words, 2);
                    break;
                case "velocity":
                    // A tracked hand reports it to SteamVR; any other body is set by the physics.
                    GameObject body = Find(words[1]);
                    SteamVR_Behaviour_Pose pose = body.GetComponent<SteamVR_Behaviour_Pose>();
                    if (pose)
                    {
                        pose.velocity = Vector(words, 2);
                        pose.angularVelocity = words.Length > 5 ? Vector(words, 5) : Vector3.zero;
                    }
                    else
                        body.GetComponent<Rigidbody>().velocity = Vector(words, 2);
                    break;
                case "hit":
                    Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])));
                    break;
                case "enter":
                    Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                    break;
                case "show":
                    Console.WriteLine(Show(Find(words[1])));
                    return;
                default:
                    throw new FormatException();
            }
            Engine.Step();
        }
        catch (Exception)
        {
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>
    /// An object of a loaded scene by name; name#2 is the second of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int number = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>()
            .Where(go => go.scene.name != null && go.name == parts[0]).ElementAt(number - 1);
    }

    static float Number(string word)
    {
        return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
    }

    static Vector3 Vector(string[] words, int first)
    {
        return new Vector3(Number(words[first]), Number(words[first + 1]), Number(words[first + 2]));
    }

    static string Show(GameObject go)
    {
        var text = new StringBuilder($"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}, layer {go.layer}");
        Rigidbody body = go.GetComponent<Rigidbody>();
        if (body)
            text.Append($", velocity {body.velocity}");
        FixedJoint joint = go.GetComponent<FixedJoint>();
        if (joint)
            text.Append($", joined to {joint.connectedBody.name}");
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer)
            text.Append($", colour {renderer.sharedMaterials[0].color}");
        TrailRenderer trail = go.GetComponent<TrailRenderer>();
        if (trail)
            text.Append(trail.enabled ? ", trail on" : ", trail off");
        Image image = go.GetComponent<Image>();
        if (image)
            text.Append($", colour {image.color}");
        TextMeshPro label = go.GetComponent<TextMeshPro>();
        if (label)
            text.Append($", text \"{label.text}\"");
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio)
            text.Append(audio.isPlaying ? ", sound played" : ", silent");
        return text.ToString();
    }
}
