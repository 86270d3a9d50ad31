/*
 * At startup a coroutine downloads a JSON config, reads its image count, fetches each listed image
 * as a texture and adds it to the session's augmented image database. After each add, the database
 * count is appended to the UI text. Each frame while ARCore is tracking, the augmented images
 * updated that frame are queried. The name of any tracked image with no entry in the visualizer
 * dictionary is written to that same text.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleARCore;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
namespace GoogleARCore.Examples.AugmentedImage
{
    public class AugmentedImageExampleController : MonoBehaviour
    {
        public ARCoreSession session;
        public Text t;

		private Dictionary<int, AugmentedImageVisualizer>
            m_Visualizers
                = new Dictionary<int, AugmentedImageVisualizer>();

        private List<GoogleARCore.AugmentedImage>
            m_TempAugmentedImages
                = new List<GoogleARCore.AugmentedImage>();
        // Use this for initialization
        void Start()
        {
            StartCoroutine(LoadImages());
        }

        IEnumerator LoadImages()
        {
            WWW www_json = new WWW("http://content.example:9004/CheckImage_Android/ImagesConfig.json");
            yield return www_json;
            string temp_json = www_json.text;
            www_json.Dispose();
            JToken jo = JToken.Parse(temp_json);
            // The loop below runs from 1 to this count inclusive and reads the keys "Image1",
            // "Image2" and so on, so a count of zero adds no images.
            int count = int.Parse(jo["ImageCount"].ToString());
            for (int i = 1; i <= count; i++)
            {
                string url = "http://content.example:9004/CheckImage_Android/AllImage/" + jo["AllImage"]["Image" + i]["id"] + ".jpg";
                WWW www = new WWW(url);
                yield return www;
                Debug.Log(www.size);
                // Each image is named by its loop index followed by "!!!!!", so the third image
                // becomes "3!!!!!", and this name is what Update later shows.
                session.SessionConfig.AugmentedImageDatabase.AddImage(i+"!!!!!", www.texture);
                www.Dispose();
                // The count is appended with no separator, so after three images the text ends in
                // "123".
                this.t.text += session.SessionConfig.AugmentedImageDatabase.Count;
            }
        }
        /// <summary>
        /// The Unity Update() method.
        /// </summary>
        public void Update()
        {
            // Without tracking, the method returns here and the text keeps its last value.
            if (Session.Status != SessionStatus.Tracking) {
                return;
            }

            // Get updated augmented images for this frame.
            Session.GetTrackables<GoogleARCore.AugmentedImage>(
                m_TempAugmentedImages, TrackableQueryFilter.Updated);

            // Show the name of tracked images that have no visualizer.
            foreach (var image in m_TempAugmentedImages) {
                AugmentedImageVisualizer visualizer = null;
                // When the index has no entry, TryGetValue leaves visualizer null.
                m_Visualizers.TryGetValue(image.DatabaseIndex, out visualizer);

                if (image.TrackingState == TrackingState.Tracking && visualizer == null) {
                    // The text is overwritten, so the last matching image in the list decides what
                    // is shown.
                    t.text = image.Name;
                }
            }
        }
    }
}
