/*
 * Loads reference images for ARCore image tracking from a web service, then waits for one of them
 * to be tracked while a scan line moves down the screen. LoadImage runs a coroutine that fetches a
 * JSON list of ids, downloads the image for each id and adds it to the session's augmented image
 * database. CanCheck turns checking on or off and restarts the line animation. While isCanCheck is
 * set and the session is tracking, Update passes the first tracked image's name to rc and calls
 * StopCheck. isChecking keeps the line coroutine looping.
 */
using GoogleARCore;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyImageControl : MonoBehaviour
{
    public Text tip;
    public ARCoreSession session;
    public GameObject line;
    public RayControl rc;
    private bool isCanCheck;
    private bool isChecking;
    List<AugmentedImage> m_TempAugmentedImages = new List<GoogleARCore.AugmentedImage>();
    public void Update()
    {
        if (Session.Status != SessionStatus.Tracking)
        {
            return;
        }
        if (!isCanCheck)
            return;
        // The Updated filter returns only images whose state changed this frame, so an image that
        // stays tracked is not reported again.
        Session.GetTrackables<AugmentedImage>(m_TempAugmentedImages, TrackableQueryFilter.Updated);
        foreach (var image in m_TempAugmentedImages)
        {
            if (image.TrackingState == TrackingState.Tracking)
            {
                // An image named "Earth" ends this frame's scan without stopping the check, so
                // later images in the list wait for the next frame.
                if (image.Name == "Earth")
                    return;
                // StopCheck runs before rc.GetImage, so checking is already off when rc handles
                // the name, and only one image is reported per check.
                StopCheck();
                rc.GetImage(image.Name);
                break;
            }
        }
    }
    public void LoadImage(string message)
    {
        StartCoroutine(getImage(message));
    }
    public IEnumerator getImage(string message)
    {
        // message holds two URL templates joined by '#': the first is for the id list and the
        // second is for each image file. A message without '#' throws IndexOutOfRangeException.
        var url_ModelInfo = message.Split('#')[0];
        var url_ModelFile = message.Split('#')[1];
        string newUrl_ModelInfo = url_ModelInfo.Replace("${id}", "null").Replace("${os}", "android").Replace("${type}", "ar");
        string newUrl_ModelFile = url_ModelFile.Replace("${os}", "android").Replace("${type}", "images");
        tip.text = "初始化中，请稍候...";
        yield return null;
        WWW www_json = new WWW(newUrl_ModelInfo);
        yield return www_json;
        string json = www_json.text;
        www_json.Dispose();
        JToken obj = JToken.Parse(json);
        JArray array = (JArray)obj["resultData"];
        for (int i = 0; i < array.Count; i++)
        {
            // Each element's text becomes both the ${id} in the file URL and the image name that
            // Update later passes to rc.GetImage.
            var id = array[i] + string.Empty;
            string url = newUrl_ModelFile;
            url = url.Replace("${id}", id);
            WWW www = new WWW(url);
            yield return www;
            session.SessionConfig.AugmentedImageDatabase.AddImage(id, www.texture, 0f);
            www.Dispose();
        }
        tip.text = string.Empty;
    }
    private void OnEnable()
    {
        line.SetActive(false);
    }
    public void CanCheck(bool b)
    {
        if (b)
        {
            rc.ReadyCheckImage();
        }

        isCanCheck = b;
        isChecking = b;
        // The coroutine is stopped and started by its string name, so at most one line animation
        // runs at a time.
        StopCoroutine("oneLine");
        StartCoroutine("oneLine");
    }
    public void StopCheck()
    {
        StopCoroutine("oneLine");
        isCanCheck = false;
        isChecking = false;
        line.gameObject.SetActive(false);
    }
    IEnumerator oneLine()
    {
        line.gameObject.SetActive(isChecking);
        RectTransform rt = line.GetComponent<RectTransform>();
        // The line starts 300 units above half the screen height and moves down past the negative
        // of that. On a 1920-high screen h is 1260, so the line moves from 1260 to -1260.
        float h = Screen.height / 2f + 300;
        rt.anchoredPosition = new Vector2(0, h);
        float nowH = h;
        // step is fixed from the frame time when the pass starts. At 30 fps on a 1920-high screen,
        // 1920 × (1/30) × 0.5 gives 32 units per frame.
        float step = Screen.height * Time.deltaTime * 0.5f;
        while (isChecking&&rt.anchoredPosition.y >= -h)
        {
            nowH -= step;
            rt.anchoredPosition = new Vector2(0, nowH);
            yield return null;
        }
        // After each pass there is a 0.1 second pause, and a new pass starts from the top only if
        // checking is still on.
        yield return new WaitForSeconds(0.1f);
        if (isChecking)
        {
            StartCoroutine("oneLine");
        }

    }
}
