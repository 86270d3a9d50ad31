// The Unity scenes' part: builds each scene inactive with its fields wired, then activates it, as
// Unity loads a scene. The scripts do the rest.
using System;
using System.Collections.Generic;
using GoogleARCore;
using GoogleARCore.Examples.AugmentedImage;
using MK.Glow;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one of four scenes in code. Load empties the player and the device, then builds the
/// chosen scene with every root object inactive and wires the scripts' fields. Only then does it
/// activate the roots, so components are woken after all their references are set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Roots of the scene being built; Make fills this list, and the end of Load empties it.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Clearing comes first, so an unknown name still removes the previous scene before the
    /// ArgumentException.
    /// </summary>
    public static void Load(string scene)
    {
        Player.Clear();
        Device.cameraImage = null;
        Device.trackables.Clear();
        switch (scene)
        {
            case "viewer":
                Viewer();
                break;
            case "car":
                Car();
                break;
            case "moon":
                Moon();
                break;
            case "images":
                Images();
                break;
            default:
                throw new ArgumentException("no scene " + scene);
        }
        // SetActive calls Player.Wake for each root that becomes active in the hierarchy. This is
        // the first point at which any component made by Make for the new scene is woken.
        roots.ForEach(root => root.SetActive(true));
        roots.Clear();
    }

    static void Viewer()
    {
        Make("First Person Camera", null, Vector3.zero, typeof(Camera));
        ARCoreSession session = Make("ARCore Device", null, Vector3.zero, typeof(ARCoreSession)).GetComponent<ARCoreSession>();
        GameObject light = Make("Directional Light", null, Vector3.zero);
        GameObject canvas = Make("Canvas", null, Vector3.zero, typeof(GraphicRaycaster));
        Text tips = Ui<Text>("Tips", canvas, 0, 800, 1000, 80);
        Text tip = Ui<Text>("Tip", canvas, 0, 700, 1000, 80);
        Image line = Ui<Image>("Line", canvas, 0, 0, 1080, 10);
        Image lightButton = Ui<Image>("LightButton", canvas, -400, -850, 150, 150, typeof(Button));
        Image posButton = Ui<Image>("PosButton", canvas, 400, -850, 150, 150, typeof(Button));
        Image meticulousLock = Ui<Image>("MeticulousLock", canvas, 0, -850, 150, 150);
        // Its parent is an inactive root, so this only clears the object's own flag, and it stays
        // hidden once Load activates the canvas.
        meticulousLock.gameObject.SetActive(false);

        GameObject hitPos = Make("HitPos", null, new Vector3(0, -1, 2));
        GameObject landmarks = Make("Landmarks", hitPos, Vector3.zero);
        // Each landmark holds a variant "0" and an inactive variant "1", and starts inactive
        // itself, so activating Landmarks shows none of them.
        foreach (string name in new[] { "FoGuangSi", "BaoGuoSi", "TianTan" })
        {
            GameObject landmark = Make(name, landmarks, Vector3.zero, typeof(AnimationManager));
            Make(name + "0", landmark, Vector3.zero);
            Make(name + "1", landmark, Vector3.zero).SetActive(false);
            landmark.SetActive(false);
        }
        foreach (string name in new[] { "JinZiTa", "YangShiDaLou" })
        {
            GameObject landmark = Make(name, landmarks, Vector3.zero, typeof(AnimationManager));
            Make(name + "Model", landmark, Vector3.zero, typeof(Animator));
            landmark.SetActive(false);
        }
        GameObject prefab = Make("LeiFengTa", null, Vector3.zero);
        Make("LeiFengTaModel", prefab, Vector3.zero);
        // The prefab is still a root in roots, so it is also activated at the end of Load along
        // with the others.
        Player.Prefab(prefab);

        RayControl rayControl = Make("RayControl", null, Vector3.zero, typeof(RayControl)).GetComponent<RayControl>();
        MyImageControl imageControl = Make("ImageControl", null, Vector3.zero, typeof(MyImageControl)).GetComponent<MyImageControl>();
        FuManager fuManager = Make("FuManager", null, Vector3.zero, typeof(FuManager)).GetComponent<FuManager>();
        UIManager uiManager = Make("UIManager", null, Vector3.zero, typeof(UIManager)).GetComponent<UIManager>();
        // Both of RayControl's transforms point at HitPos, the parent of Landmarks.
        rayControl.m_HitTransform = hitPos.transform;
        rayControl.targetPos = hitPos.transform;
        rayControl.tips = tips;
        rayControl.MeticulousLock = meticulousLock.gameObject;
        rayControl.imageControl = imageControl;
        imageControl.tip = tip;
        imageControl.session = session;
        imageControl.line = line.gameObject;
        imageControl.rc = rayControl;
        fuManager._light = light;
        fuManager.light_Btn = lightButton.GetComponent<Button>();
        // Each sprite carries only a name, which is what Dump prints for an image's sprite.
        fuManager.light_on = new Sprite { name = "light_on" };
        fuManager.light_off = new Sprite { name = "light_off" };
        fuManager.pos_Btn = posButton.GetComponent<Button>();
        fuManager.pos_on = new Sprite { name = "pos_on" };
        fuManager.pos_off = new Sprite { name = "pos_off" };
        fuManager.rayControl = rayControl;
        uiManager.modelList.Add(prefab);
        // hitPos receives Landmarks, the child of HitPos, not HitPos itself.
        uiManager.hitPos = landmarks;
        uiManager.fuManager = fuManager;
    }

    static void Car()
    {
        Make("Main Camera", null, new Vector3(0, 0, -10), typeof(Camera));
        TouchEffect touchEffect = Make("Car", null, Vector3.zero, typeof(TouchEffect)).GetComponent<TouchEffect>();
        // The four parts sit 2 units above, below, left and right of the car, each with a
        // Collider, in front of a camera at z -10.
        touchEffect.carBonnet = Make("Bonnet", touchEffect.gameObject, new Vector3(0, 2, 0), typeof(Collider));
        touchEffect.carBoot = Make("Boot", touchEffect.gameObject, new Vector3(0, -2, 0), typeof(Collider));
        touchEffect.LeftDoor = Make("LeftDoor", touchEffect.gameObject, new Vector3(-2, 0, 0), typeof(Collider));
        touchEffect.RightDoor = Make("RightDoor", touchEffect.gameObject, new Vector3(2, 0, 0), typeof(Collider));
    }

    static void Moon()
    {
        // The glow component is switched off through its enabled field before the camera is ever
        // activated.
        Make("Main Camera", null, new Vector3(0, 0, -10), typeof(Camera), typeof(MKGlowFree)).GetComponent<MKGlowFree>().enabled = false;
        MoonLight moon = Make("Moon", null, Vector3.zero, typeof(Collider), typeof(MoonLight)).GetComponent<MoonLight>();
        moon.transform.localScale = new Vector3(2, 2, 2);
        moon.light = Make("Moon Light", null, Vector3.zero);
        moon.light.SetActive(false);
    }

    static void Images()
    {
        Make("First Person Camera", null, Vector3.zero, typeof(Camera));
        AugmentedImageExampleController controller = Make("Controller", null, Vector3.zero, typeof(AugmentedImageExampleController)).GetComponent<AugmentedImageExampleController>();
        controller.session = Make("ARCore Device", null, Vector3.zero, typeof(ARCoreSession)).GetComponent<ARCoreSession>();
        controller.t = Ui<Text>("Text", Make("Canvas", null, Vector3.zero, typeof(GraphicRaycaster)), 0, 800, 1000, 80);
    }

    /// <summary>
    /// Roots are made inactive before any component is added, and children are made under such
    /// roots, so AddComponent never wakes a component during the build. RectTransform goes to the
    /// constructor, which uses it to pick the transform; every other type is added afterwards.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, Array.FindAll(components, type => type == typeof(RectTransform)));
        if (parent == null)
        {
            gameObject.SetActive(false);
            roots.Add(gameObject);
        }
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = position;
        foreach (Type type in Array.FindAll(components, type => type != typeof(RectTransform)))
        {
            gameObject.AddComponent(type);
        }
        return gameObject;
    }

    /// <summary>
    /// Adds RectTransform, then T, then any extra types, and places the element on the canvas by
    /// anchored position and size; for example, Line sits at (0, 0) and spans 1080 by 10.
    /// </summary>
    static T Ui<T>(string name, GameObject canvas, float x, float y, float width, float height, params Type[] components) where T : Component
    {
        GameObject gameObject = Make(name, canvas, Vector3.zero, [typeof(RectTransform), typeof(T), .. components]);
        RectTransform rect = (RectTransform)gameObject.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return gameObject.GetComponent<T>();
    }
}
