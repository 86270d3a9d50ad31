// The hosts' part (Unity's player, the Android app, the touch screen and the camera): loads a
// scene, then takes the app's messages and the user's input from standard input (see README).
using System;
using System.Globalization;
using System.IO;
using GoogleARCore;
using GoogleARCore.Examples.CloudAnchors;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The first argument names the scene, "viewer" by default; each input line is one command,
    /// picked by its first word, until input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        // The current activity's callback prints each method name it receives after "activity: ".
        AndroidJavaClass.statics["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject(method => Console.WriteLine("activity: " + method));
        // This runs outside the try below, so an unknown scene name ends the program with the
        // ArgumentException from Scenes.Load.
        Scenes.Load(args.Length > 0 ? args[0] : "viewer");
        // Kept across lines: a pinch after a pinch is Moved, otherwise Began, so any other
        // command, even "frames", ends the gesture.
        bool pinching = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces add no empty words; a blank line gives no words and reaches the
            // unknown-command branch.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The invariant culture reads "0.5" the same in every locale; a missing or non-numeric
            // word throws, and the catch below prints the message.
            float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
            Vector3 At(int index) => new Vector3(Number(index), Number(index + 1), Number(index + 2));
            Touch Finger(int index, float dx, float dy, TouchPhase phase) => new Touch { position = new Vector2(Number(index), Number(index + 1)), deltaPosition = new Vector2(dx, dy), phase = phase };
            bool wasPinching = pinching;
            pinching = false;
            try
            {
                switch (words.Length == 0 ? "" : words[0])
                {
                    case "send":
                        // No fourth word gives null, "true" or "false" gives a bool, and anything
                        // else is a string, so "send A M 5" passes the string "5", not a number.
                        object value = words.Length < 4 ? null : words[3] == "true" || words[3] == "false" ? bool.Parse(words[3]) : words[3];
                        // Find matches only active objects, so an absent or inactive target throws
                        // NullReferenceException.
                        GameObject.Find(words[1]).SendMessage(words[2], value);
                        break;
                    case "press":
                        // The listeners run directly: no input is fed and no frame runs.
                        GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                        break;
                    case "touch":
                        // Five words (touch x y dx dy) give a Moved touch with that delta, and
                        // three give a Began touch; four words fail on the missing fifth.
                        Touch touch = words.Length > 3 ? Finger(1, Number(3), Number(4), TouchPhase.Moved) : Finger(1, 0, 0, TouchPhase.Began);
                        Input.Feed(new Vector3(Number(1), Number(2), 0), true, touch);
                        Player.Frame();
                        break;
                    case "pinch":
                        pinching = true;
                        TouchPhase phase = wasPinching ? TouchPhase.Moved : TouchPhase.Began;
                        // The fingers come from words 1–2 and 3–4; the first finger's point is
                        // also passed as the pointer position.
                        Input.Feed(new Vector3(Number(1), Number(2), 0), true, Finger(1, 0, 0, phase), Finger(3, 0, 0, phase));
                        Player.Frame();
                        break;
                    case "click":
                        Input.Feed(new Vector3(Number(1), Number(2), 0), true);
                        Player.Frame();
                        Player.Frame();
                        break;
                    case "see":
                        // No path clears the image, so the next Session.GetTrackables call pauses
                        // every augmented image.
                        Device.cameraImage = words.Length > 1 ? File.ReadAllBytes(words[1]) : null;
                        break;
                    case "plane":
                        // Extents of 4 let Frame.Raycast hit within 2 units of the centre in x and
                        // z, at the plane's height.
                        Device.trackables.Add(new DetectedPlane(At(1), 4, 4));
                        break;
                    case "point":
                        Device.trackables.Add(new FeaturePoint(At(1)));
                        break;
                    case "anchor":
                        Component anchor = new ARKitHelper().CreateAnchor(new Pose(At(1), Quaternion.identity));
                        Console.WriteLine("anchor: " + anchor.name + " at " + anchor.transform.position);
                        break;
                    case "frames":
                        for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
                        {
                            Player.Frame();
                        }
                        break;
                    case "dump":
                        // Every object without a parent counts as a root here, inactive ones
                        // included.
                        Player.scene.FindAll(gameObject => gameObject.transform.parent == null).ForEach(root => Dump(root.transform, ""));
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the message is printed and the loop goes on; whatever the command did
                // before it threw stays done.
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Prints one line per object, then its children depth first, each level indented two more
    /// spaces.
    /// </summary>
    static void Dump(Transform transform, string indent)
    {
        GameObject gameObject = transform.gameObject;
        string line = indent + gameObject.name + (gameObject.activeSelf ? "" : " (inactive)") + " position " + transform.position + " angles " + transform.eulerAngles + " scale " + transform.localScale;
        foreach (Behaviour behaviour in gameObject.GetComponents<Behaviour>())
        {
            // Enabled behaviours add nothing; each disabled one is named by its type.
            line += behaviour.enabled ? "" : " " + behaviour.GetType().Name + " disabled";
        }
        if (transform is RectTransform rect)
        {
            line += " rect " + rect.anchoredPosition;
        }
        if (gameObject.GetComponent<Text>() is Text text)
        {
            line += " text \"" + text.text + "\"";
        }
        if (gameObject.GetComponent<Image>() is Image image)
        {
            line += " sprite " + image.sprite?.name + " color " + image.color;
        }
        if (gameObject.GetComponent<Animator>() is Animator animator)
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            line += " animator " + state.name + " at " + state.normalizedTime.ToString("0.##") + " speed " + animator.speed;
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Dump(transform.GetChild(i), indent + "  ");
        }
    }
}
