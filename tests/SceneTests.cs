/*
 * Loads the car, moon and images scenes through Host, which runs one frame after loading, then
 * drives them with clicks, extra frames and a camera picture. The tests check the car parts' hinge
 * angles, the moon's glow and light toggle, the image example's text, and the anchor and plane
 * raycast of ARKitHelper.
 */
using System.Collections.Generic;
using GoogleARCore;
using GoogleARCore.Examples.CloudAnchors;
using MK.Glow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void CarPartsOpenToTheirStopsAndClose()
    {
        Host.Load("car");
        // A click feeds the button down and runs two frames: the first sees GetMouseButtonDown,
        // EndFrame then clears the button, and the second sees GetMouseButtonUp, so each Click is
        // a full press and release. Column 540 is the centre of the 1080-wide screen, and row 1292
        // is 332 px above the centre row 960.
        Host.Click(540, 1292);
        Host.Click(540, 1292);
        Host.Frames(30);
        // Local angles read back wrapped into [0, 360), so a tilt of −50 degrees reads 310.
        Assert.Equal(310, GameObject.Find("Bonnet").transform.localEulerAngles.x);
        Host.Click(540, 1292);
        Host.Frames(30);
        Assert.Equal(0, GameObject.Find("Bonnet").transform.localEulerAngles.x);

        Host.Click(540, 627);
        Host.Frames(50);
        // Columns 207 and 873 lie 333 px left and right of centre, as row 627 lies 333 px below
        // it.
        Host.Click(207, 960);
        Host.Frames(50);
        Host.Click(873, 960);
        Host.Frames(50);
        Assert.Equal(90, GameObject.Find("Boot").transform.localEulerAngles.x);
        Assert.Equal(60, GameObject.Find("LeftDoor").transform.localEulerAngles.y);
        // By the same wrapping, 300 is a turn of −60 degrees.
        Assert.Equal(300, GameObject.Find("RightDoor").transform.localEulerAngles.y);
    }

    [Fact]
    public void MoonTurnsAndAClickSwitchesGlowAndLight()
    {
        Host.Load("moon");
        Assert.Equal(1, GameObject.Find("Moon").transform.localEulerAngles.y);
        Host.Click(540, 960);
        Assert.Equal((true, true), (Host.Find<MKGlowFree>("Main Camera").enabled, GameObject.Find("Moon Light") != null));
        Host.Click(540, 960);
        Assert.Equal((false, false), (Host.Find<MKGlowFree>("Main Camera").enabled, GameObject.Find("Moon Light") != null));
    }

    [Fact]
    public void ImagesExampleFillsTheDatabaseAndNamesTheTrackedPicture()
    {
        Host.Load("images");
        Host.Frames(3);
        Assert.Equal("12", Host.Find<Text>("Text").text);

        Device.cameraImage = Host.Data("images/8.jpg");
        Host.Frames(1);
        Assert.Equal("2!!!!!", Host.Find<Text>("Text").text);
    }

    [Fact]
    public void AnchorHelperPlacesAUserAnchorAndHitsNoPlane()
    {
        Host.Load("images");
        Component anchor = new ARKitHelper().CreateAnchor(new Pose(new Vector3(1, 2, 3), Quaternion.Euler(new Vector3(0, 90, 0))));

        Assert.Equal("User Anchor", anchor.name);
        Host.AssertNear(new Vector3(1, 2, 3), anchor.transform.position);
        Host.AssertNear(new Vector3(0, 90, 0), anchor.transform.eulerAngles);
        // The screen centre gives a ray straight along the main camera's forward axis.
        Assert.False(new ARKitHelper().RaycastPlane(Camera.main, 540, 960, out Pose pose));
    }
}
