/*
 * Drives the viewer scene as the Android app would. Host.Init sends RayControl the model store's
 * URL templates and an id, and frames then run the download and load. The tests check the model
 * folder under persistentDataPath, the model placed under HitPos, touch placement on planes and
 * feature points, the two toggle buttons, drag and pinch on the model, the back and buy calls to
 * the activity, and landmark switching. Each test begins with Host.Load, which clears Host.calls,
 * points persistentDataPath at a new temp folder and runs one frame.
 */
using System.Collections.Generic;
using System.IO;
using GoogleARCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewerTests
{
    /// <summary>
    /// A loaded model is HitPos's second child; with only one child, GetChild(1) indexes past the
    /// end of the stub's child list and throws.
    /// </summary>
    static Transform Model => GameObject.Find("HitPos").transform.GetChild(1);

    [Fact]
    public void StartCreatesTheModelFolderAndTellsTheActivity()
    {
        Host.Load("viewer");

        // persistentDataPath is a new empty temp folder for each Load, so allModel can only exist
        // if the scene created it during loading and the first frame.
        Assert.True(Directory.Exists(Application.persistentDataPath + "/allModel"));
        // Load cleared Host.calls first, so this is the only call made to the activity through the
        // end of the first frame.
        Assert.Equal(new[] { "unityIsDone" }, Host.calls);
    }

    [Fact]
    public void InitLoadsTheModelUnderTargetPosScaledToItsSize()
    {
        Host.Load("viewer");
        // Puts a stale 3-byte file where model 7 goes; the byte comparison below shows the
        // download replaced it.
        File.WriteAllText(Application.persistentDataPath + "/allModel/7", "old");
        Host.Init("7");
        // The loading tip is set at once by the message, before any frame runs.
        Assert.Equal("模型加载中，请稍候...", Host.Tips);
        // At 1/60 s a frame, 125 frames advance Time.time by about 2.08 s, which also lets any
        // WaitForSeconds shorter than that expire.
        Host.Frames(125);

        Assert.Equal(Host.Data("models/7.bundle"), File.ReadAllBytes(Application.persistentDataPath + "/allModel/7"));
        Assert.Equal("RayControl", Model.name);
        Assert.NotNull(Model.GetComponent<Rotation>());
        Host.AssertNear(new Vector3(0.5f, 0.3f, 0.2f), Model.localScale);
        // The model sits exactly on HitPos, so its local position is zero.
        Host.AssertNear(GameObject.Find("HitPos").transform.position, Model.position);
        Assert.NotNull(GameObject.Find("MeticulousLock"));
        Assert.Equal("", Host.Tips);
    }

    [Fact]
    public void InitRefusesAnIdOutsideTheModelFolder()
    {
        Host.Load("viewer");
        // The id would resolve outside allModel, one folder up.
        Host.Init("../x");
        Host.Frames(125);

        Assert.Equal("", Host.Tips);
        Assert.False(File.Exists(Application.persistentDataPath + "/x"));
        // HitPos keeps only the child it started with, so no model was attached.
        Assert.Equal(1, GameObject.Find("HitPos").transform.childCount);
    }

    [Fact]
    public void InitFillsTheImageDatabaseWithTheStoresIds()
    {
        Host.Load("viewer");
        Host.Init("7");
        // The initializing tip shows straight after the message and is cleared within five frames.
        Assert.Equal("初始化中，请稍候...", Host.Find<Text>("Tip").text);
        Host.Frames(5);

        Assert.Equal(2, Host.Find<ARCoreSession>("ARCore Device").SessionConfig.AugmentedImageDatabase.Count);
        Assert.Equal("", Host.Find<Text>("Tip").text);
        Device.cameraImage = Host.Data("images/8.jpg");
        List<AugmentedImage> images = new List<AugmentedImage>();
        Session.GetTrackables(images);
        Assert.Equal("8", Assert.Single(images).Name);
    }

    [Fact]
    public void ScanPassesOverEarthAndLoadsTheModelOfTheSeenPicture()
    {
        Host.Load("viewer");
        Host.Init("7");
        Host.Frames(125);
        // A 21-byte placeholder for model 8; the last assertion finds it unchanged after model 8
        // loads, so it was not downloaded over.
        File.WriteAllText(Application.persistentDataPath + "/allModel/8", "same length, kept ...");
        Host.Send("ImageControl", "CanCheck", true);
        Host.Find<ARCoreSession>("ARCore Device").SessionConfig.AugmentedImageDatabase.AddImage("Earth", new Texture2D { bytes = new byte[] { 1 } });
        // The camera image is the same single byte registered as Earth, so Earth is the picture in
        // view for the next three frames.
        Device.cameraImage = new byte[] { 1 };
        Host.Frames(3);

        Assert.Null(GameObject.Find("MeticulousLock"));
        Assert.Equal(1, GameObject.Find("HitPos").transform.childCount);
        RectTransform line = (RectTransform)GameObject.Find("Line").transform;
        // 1260 − 4 × 16 = 1196.
        Assert.Equal(1260 - 4 * 16, line.anchoredPosition.y);

        Device.cameraImage = Host.Data("images/8.jpg");
        Host.Frames(1);
        // Seeing picture 8 removes the scan line within one frame and starts loading its model.
        Assert.Null(GameObject.Find("Line"));
        Assert.Equal("模型加载中，请稍候...", Host.Tips);
        Host.Frames(125);
        Host.AssertNear(new Vector3(2, 1, 0.5f), Model.localScale);
        Assert.Equal("same length, kept ...", File.ReadAllText(Application.persistentDataPath + "/allModel/8"));
    }

    [Fact]
    public void TouchPlacesTheHitTransformOnPlanesAndNearFeaturePoints()
    {
        Host.Load("viewer");
        Transform hitPos = GameObject.Find("HitPos").transform;
        Device.trackables.Add(new DetectedPlane(new Vector3(0, -1, 3), 4, 4));
        // Host.Touch feeds one Moved touch with the mouse on it and the button down, then runs one
        // frame.
        Host.Touch(140, 110);
        Host.Find<RayControl>("RayControl").canMove = false;
        // With canMove off, this touch leaves HitPos at (0, −1, 2) rather than on the plane hit
        // the same touch gives below.
        Host.Touch(540, 406);
        Host.AssertNear(new Vector3(0, -1, 2), hitPos.position);

        Host.Find<RayControl>("RayControl").canMove = true;
        // If the camera sits at the origin facing +Z, the fixed 60-degree field gives tan 30° /
        // 960 ≈ 0.000601 per pixel. Row 406 is 554 px below centre, so the ray drops about 0.333
        // per unit of depth and meets y = −1 at z ≈ 3, the plane's centre.
        Host.Touch(540, 406);
        Host.AssertNear(new Vector3(0, -1, 3), hitPos.position);
        Host.AssertNear(new Vector3(0, 180, 0), hitPos.eulerAngles);

        Device.trackables.Add(new FeaturePoint(new Vector3(0, 0, 12)));
        // The feature point 12 units ahead on the centre ray leaves HitPos on the earlier plane
        // hit, while the one 5 units ahead and 0.05 off the ray moves it there.
        Host.Touch(540, 960);
        Host.AssertNear(new Vector3(0, -1, 3), hitPos.position);
        Device.trackables.Add(new FeaturePoint(new Vector3(0.05f, 0, 5)));
        Host.Touch(540, 960);
        Host.AssertNear(new Vector3(0.05f, 0, 5), hitPos.position);
    }

    [Fact]
    public void LightAndPositionButtonsToggle()
    {
        Host.Load("viewer");
        Image light = Host.Find<Image>("LightButton");
        Image pos = Host.Find<Image>("PosButton");
        Assert.Equal(("light_off", new Color(1, 1, 1, 1)), (light.sprite.name, light.color));
        // Color32 (0, 255, 180, 255) is cast to Color for the comparison.
        Assert.Equal(("pos_on", new Color32(0, 255, 180, 255)), (pos.sprite.name, (Color)pos.color));

        // Invoking onClick directly skips UI raycasting and runs only the buttons' listeners.
        light.GetComponent<Button>().onClick.Invoke();
        pos.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(("light_on", (Color)new Color32(0, 255, 180, 255), true), (light.sprite.name, light.color, GameObject.Find("Directional Light") != null));
        Assert.Equal(("pos_off", new Color(1, 1, 1, 1), false), (pos.sprite.name, pos.color, Host.Find<RayControl>("RayControl").canMove));

        light.GetComponent<Button>().onClick.Invoke();
        pos.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(("light_off", new Color(1, 1, 1, 1), false), (light.sprite.name, light.color, GameObject.Find("Directional Light") != null));
        Assert.Equal(("pos_on", (Color)new Color32(0, 255, 180, 255), true), (pos.sprite.name, pos.color, Host.Find<RayControl>("RayControl").canMove));
    }

    [Fact]
    public void DragTurnsAndPinchScalesTheModel()
    {
        Host.Load("viewer");
        Host.Init("7");
        Host.Frames(125);
        Host.Touch(540, 960, 100, 10);
        Host.Touch(540, 960, 10, 100);
        // After the drags with deltas (100, 10) and then (10, 100), the model ends at y = 350,
        // that is −10 degrees, with x and z at zero.
        Host.AssertNear(new Vector3(0, 350, 0), Model.eulerAngles);

        void Pinch(float x1, float x2, TouchPhase phase)
        {
            // Two touches on row 960, with the mouse on the first, stand for a two-finger pinch.
            Input.Feed(new Vector3(x1, 960, 0), true, new Touch { position = new Vector2(x1, 960), phase = phase }, new Touch { position = new Vector2(x2, 960), phase = phase });
            Host.Frames(1);
        }
        Pinch(440, 640, TouchPhase.Began);
        // The finger gap grows from 640 − 440 = 200 to 690 − 390 = 300, and each axis ends 1 above
        // the loaded (0.5, 0.3, 0.2).
        Pinch(390, 690, TouchPhase.Moved);
        Host.AssertNear(new Vector3(1.5f, 1.3f, 1.2f), Model.localScale);
        Pinch(490, 590, TouchPhase.Moved);
        // Narrowing the gap to 100 leaves the scale where the previous pinch put it.
        Host.AssertNear(new Vector3(1.5f, 1.3f, 1.2f), Model.localScale);

        Model.gameObject.SetActive(false);
        Model.gameObject.SetActive(true);
        // Reactivating the model resets its rotation to zero and its scale to one, not to the
        // loaded size.
        Host.AssertNear(Vector3.zero, Model.eulerAngles);
        Host.AssertNear(Vector3.one, Model.localScale);
    }

    [Fact]
    public void BackAndBuyCloseTheModelAndCallTheActivity()
    {
        Host.Load("viewer");
        Host.Init("7");
        Host.Frames(125);
        Host.Send("RayControl", "backAndroid");
        Host.Send("RayControl", "backAndroid_buy");
        // The frame lets destruction queued for the frame's end in Player.Frame run before the
        // child count is read.
        Host.Frames(1);

        Assert.Equal(1, GameObject.Find("HitPos").transform.childCount);
        // The activity gets goBack and then goBuy, in the order the messages were sent.
        Assert.Equal(new[] { "unityIsDone", "goBack", "goBuy" }, Host.calls);
    }

    [Fact]
    public void ChangeModelSwitchesLandmarksAndTheirVariantsAndAnimations()
    {
        Host.Load("viewer");
        Transform landmarks = GameObject.Find("Landmarks").transform;
        Host.Send("UIManager", "ChangeModel", "FoGuangSi");
        Host.Frames(1);
        Transform foGuangSi = landmarks.GetChild(0);
        // FoGuangSi is the first landmark; selecting it shows its second variant and hides the
        // first.
        Assert.Equal((true, false, true), (foGuangSi.gameObject.activeSelf, foGuangSi.GetChild(0).gameObject.activeSelf, foGuangSi.GetChild(1).gameObject.activeSelf));

        Host.Send("UIManager", "ChangeModel", "JinZiTa");
        Host.Frames(30);
        Assert.Equal((false, true, false), (foGuangSi.gameObject.activeSelf, foGuangSi.GetChild(0).gameObject.activeSelf, foGuangSi.GetChild(1).gameObject.activeSelf));
        Animator animator = landmarks.GetChild(3).GetChild(0).GetComponent<Animator>();
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        // At speed 1 the stub adds 1/60 per frame, so 30 frames give at most 0.5. If Play starts
        // at 0, passing 0.45 needs at least 28 of those frames after Play.
        Assert.True(state.IsName("Open") && state.normalizedTime > 0.45f && animator.speed == 1);

        Host.Send("UIManager", "ChangeModel", "LeiFengTa");
        Host.Frames(30);
        state = animator.GetCurrentAnimatorStateInfo(0);
        // With speed 0 the stub's Update adds nothing, so normalizedTime stays at the 0 the state
        // was played from.
        Assert.True(state.IsName("Open") && state.normalizedTime == 0 && animator.speed == 0);
        Transform leiFengTa = landmarks.GetChild(5);
        Assert.Equal(("LeiFengTa", true), (leiFengTa.name, leiFengTa.gameObject.activeSelf));
        Assert.NotNull(leiFengTa.GetComponent<AnimationManager>());

        Host.Send("UIManager", "ChangeModel", "FoGuangSi");
        Host.Frames(1);
        Assert.Equal((true, false, true), (foGuangSi.gameObject.activeSelf, foGuangSi.GetChild(0).gameObject.activeSelf, foGuangSi.GetChild(1).gameObject.activeSelf));

        // A name that matches no landmark leaves every child of Landmarks inactive.
        Host.Send("UIManager", "ChangeModel", "Nothing");
        for (int i = 0; i < landmarks.childCount; i++)
        {
            Assert.False(landmarks.GetChild(i).gameObject.activeSelf);
        }
    }
}
