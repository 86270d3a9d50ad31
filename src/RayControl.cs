/*
 * Places and loads models for an AR view. On start it finds the Canvas raycaster, creates the
 * allModel folder under persistent data, and calls unityIsDone on the Android activity. While
 * canMove is set and a touch is not over UI, each frame hit-tests the first touch with ARCore and
 * moves m_HitTransform to the hit, turned toward the camera about y only. init and GetImage start
 * InitModel, which downloads model info and an asset bundle, caches the bundle by id, and
 * instantiates and scales it under targetPos. DestroyModel clears the shown model before returning
 * to the Android side or checking a new image.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GoogleARCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class RayControl : MonoBehaviour

{
    public Transform m_HitTransform;
    public GameObject CanvasTarget;
    private EventSystem eventSystem;
    private GraphicRaycaster RaycastInCanvas;

    public float maxRayDistance = 30.0f;
    public bool isHit = true;
    private string nowPlat = "Android";

    /// <summary>
    /// Static, and set in Start. The static IsInsideModelFolder and showModel both read it, so
    /// Start must run before any InitModel.
    /// </summary>
    public static string downModelSrc;
    public Transform targetPos;

    public Text tips;
    public Text drawMessage;
    public Text idText;

    private GameObject nowShowObject;
    public GameObject MeticulousLock;

    /// <summary>
    /// Toggled by FuManager's position button. When it is false, Update does no hit testing at all.
    /// </summary>
    public bool canMove=true;

    public MyImageControl imageControl;

    // Start is called before the first frame update
    void Start()
    {
        CanvasTarget = GameObject.Find("Canvas");
        RaycastInCanvas = CanvasTarget.GetComponent<GraphicRaycaster>();
        downModelSrc = Application.persistentDataPath + "/allModel";
        Debug.Log(downModelSrc);

        if (!Directory.Exists(downModelSrc))
        {
            Directory.CreateDirectory(downModelSrc);
        }
        unityIsDone();
    }

    /// <summary>
    /// Runs the Canvas GraphicRaycaster at the pointer position. Any UI hit means the tap belongs
    /// to the interface, so Update skips placement.
    /// </summary>
    bool CheckGuiRaycastObjects()
    {
        PointerEventData eventData = new PointerEventData(eventSystem);
        eventData.pressPosition = Input.mousePosition;
        eventData.position = Input.mousePosition;

        List<RaycastResult> list = new List<RaycastResult>();
        RaycastInCanvas.Raycast(eventData, list);

        return list.Count > 0;
    }

    void Update()
    {
        if (canMove) {
            if (CheckGuiRaycastObjects())
            {
                //不再发射射线
                return;
            }

            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                TrackableHit hit;
                TrackableHitFlags raycastFilter = TrackableHitFlags.PlaneWithinPolygon |
                    TrackableHitFlags.FeaturePoint |
                    TrackableHitFlags.FeaturePointWithSurfaceNormal;

                if (Frame.Raycast(touch.position.x, touch.position.y, raycastFilter, out hit))
                {
                // Planes are accepted at any distance, but feature points only when they lie
                // within 10 units of the camera.
                if (hit.Trackable is DetectedPlane)
                {
                    m_HitTransform.position = hit.Pose.position;
                    m_HitTransform.rotation = hit.Pose.rotation;
                    // LookAt alone would pitch toward the camera. Zeroing x and z keeps only the
                    // yaw, so the marker stays upright while facing the viewer.
                    m_HitTransform.LookAt(Camera.main.transform);
                    Vector3 otherRotate = m_HitTransform.eulerAngles;
                    otherRotate.x = 0;
                    otherRotate.z = 0;
                    m_HitTransform.eulerAngles = otherRotate;
                }
                else if (Vector3.Distance(Camera.main.transform.position, hit.Pose.position) < 10f)
                {
                    m_HitTransform.position = hit.Pose.position;
                    m_HitTransform.rotation = hit.Pose.rotation;
                    m_HitTransform.LookAt(Camera.main.transform);
                    Vector3 otherRotate = m_HitTransform.eulerAngles;
                    otherRotate.x = 0;
                    otherRotate.z = 0;
                    m_HitTransform.eulerAngles = otherRotate;

                }
                }
            }
        }
    }

    /// <summary>
    /// The message has the form "info#file#id". The same string starts the model download and is
    /// passed to imageControl.LoadImage.
    /// </summary>
    public void init(string message)
    {
        StartCoroutine(InitModel(message));
        imageControl.LoadImage(message);
    }

    IEnumerator InitModel(string message)
    {

        tips.text = "模型加载中，请稍候...";

        yield return new WaitForSeconds(2);
        // A message with fewer than two '#' separators makes an index throw here. That ends the
        // coroutine with the loading text still shown.
        string infoUrl = message.Split('#')[0];
        string fileUrl = message.Split('#')[1];
        string id = message.Split('#')[2];
        // Fills the placeholders. With id "42", "${id}" becomes "42", ${os} becomes "android" and
        // ${type} becomes "model".
        infoUrl = infoUrl.Replace("${id}", id).Replace("${os}", "android").Replace("${type}", "model");
        fileUrl = fileUrl.Replace("${id}", id).Replace("${os}", "android").Replace("${type}", "model");

        string modelFile = downModelSrc + "/" + id;
        // Stops before any download when the id resolves outside downModelSrc, for example "../x",
        // and clears the loading text.
        if (!IsInsideModelFolder(modelFile))
        {
            tips.text = string.Empty;
            yield break;
        }

        // The info text is fetched first but is only parsed after the model is shown.
        WWW modelData = new WWW(infoUrl);
        yield return modelData;
        string text = modelData.text;
        modelData.Dispose();

        UnityWebRequest unity_web = UnityWebRequest.Get(fileUrl);
        yield return unity_web.SendWebRequest();
        byte[] fileData = unity_web.downloadHandler.data;
        FileInfo fileInfo = new FileInfo(modelFile);
        
        // The bundle is always downloaded. The cached file is rewritten only when it is missing or
        // its length differs, so an equal-length file is left as it is.
        if (!fileInfo.Exists|| fileInfo.Length!= fileData.Length)
        {
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            System.IO.Stream inStream = fileInfo.Create();
            inStream.Write(fileData, 0, fileData.Length);
            inStream.Dispose();
        }

        if (unity_web!=null)
        {
            unity_web.Abort();
            unity_web.Dispose();
        }

        // showModel reads the file written above, so it must come after the write.
        showModel(id);

        JToken info = JToken.Parse(text);

        // Each size in millimetres-style units is divided by 1000, so width 500 gives x scale 0.5.
        // A missing key throws here, before MeticulousLock is shown.
        Vector3 rate = new Vector3(float.Parse(info["resultData"]["size"]["width"].ToString())/ 1000, float.Parse(info["resultData"]["size"]["height"].ToString())/ 1000, float.Parse(info["resultData"]["size"]["depth"].ToString())/ 1000);
        nowShowObject.transform.localScale = rate;
        MeticulousLock.SetActive(true);
        tips.text = string.Empty;
    }

    /// <summary>
    /// Both paths are normalised first. A separator is appended to the base, so a sibling folder
    /// such as "allModel2" does not pass the prefix test.
    /// </summary>
    private static bool IsInsideModelFolder(string path)
    {
        string baseDir = Path.GetFullPath(downModelSrc).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(baseDir, System.StringComparison.Ordinal);
    }

    private void showModel(string id)
    {
        string path = "file://" + downModelSrc + "/" + id;
        WWW www = new WWW(path);
        nowShowObject = (GameObject)Instantiate(www.assetBundle.LoadAllAssets()[0]);
        www.Dispose();
        nowShowObject.transform.position = targetPos.position;
        nowShowObject.transform.parent = targetPos.transform;
        nowShowObject.name = this.name;
        Rotation rotation = nowShowObject.AddComponent<Rotation>();
        rotation.canScale = true;
    }
    /// <summary>
    /// Unloading with true also unloads assets loaded from the bundles. Nulling nowShowObject makes
    /// a second call skip Destroy.
    /// </summary>
    public void DestroyModel()
    {
        AssetBundle.UnloadAllAssetBundles(true);
        if (nowShowObject != null)
        {
            Destroy(nowShowObject.gameObject);
            nowShowObject = null;
        }
    }

    /// <summary>
    /// Hides MeticulousLock until the next model finishes loading.
    /// </summary>
    public void ReadyCheckImage()
    {
        DestroyModel();
        MeticulousLock.SetActive(false);
    }

    /// <summary>
    /// Builds the same three-part '#' message from a fixed template and the given id, then loads it
    /// like init.
    /// </summary>
    public void GetImage(string id)
    {
        string url = "http://ar.modelstore.example/api/ModelInfo?id=${id}#http://ar.modelstore.example/api/ModelFile?id=${id}&os=${os}#" + id;
        StartCoroutine(InitModel(url));
    }

    /// <summary>
    /// Every time this component is enabled, all loaded bundles and their loaded assets are
    /// unloaded.
    /// </summary>
    void OnEnable()
    {
        AssetBundle.UnloadAllAssetBundles(true);
    }

    /// <summary>
    /// Clears the model, then calls goBack on the current Android activity obtained through
    /// UnityPlayer.currentActivity.
    /// </summary>
    public void backAndroid()
    {
        DestroyModel();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("goBack");
    }

    /// <summary>
    /// Same path as backAndroid, but calls goBuy.
    /// </summary>
    public void backAndroid_buy()
    {
        DestroyModel();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("goBuy");
    }

    void unityIsDone()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("unityIsDone");
    }
}
