// Stand-in for the ARCore SDK for Unity and the device under it. The host feeds Device: the
// picture that the camera sees (tracked when its bytes equal a database entry's texture) and the
// planes and feature points that ARCore has detected.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleARCore
{
    public static class Device
    {
        public static byte[] cameraImage;
        public static readonly List<Trackable> trackables = new List<Trackable>();
    }

    public class ARCoreSession : MonoBehaviour
    {
        public ARCoreSessionConfig SessionConfig = new ARCoreSessionConfig();
    }

    public class ARCoreSessionConfig
    {
        public AugmentedImageDatabase AugmentedImageDatabase = new AugmentedImageDatabase();
    }

    public class AugmentedImageDatabase
    {
        internal readonly List<(string name, Texture2D image)> entries = new List<(string name, Texture2D image)>();

        public int Count => entries.Count;

        /// <summary>
        /// The width is ignored here, and every image is added; in ARCore the width gives the
        /// image's physical size in metres.
        /// </summary>
        public int AddImage(string name, Texture2D image, float width = 0)
        {
            entries.Add((name, image));
            return entries.Count - 1;
        }
    }

    public enum SessionStatus
    {
        None,
        Tracking
    }

    public enum TrackingState
    {
        Tracking,
        Paused
    }

    public static class Session
    {
        // Tracking while an ARCoreSession is enabled on an active object.
        public static SessionStatus Status => UnityEngine.Object.FindObjectOfType<ARCoreSession>() == null ? SessionStatus.None : SessionStatus.Tracking;

        public static void GetTrackables<T>(List<T> trackables, TrackableQueryFilter filter = TrackableQueryFilter.All) where T : Trackable
        {
            See();
            trackables.Clear();
            trackables.AddRange(Device.trackables.OfType<T>().Where(trackable => filter == TrackableQueryFilter.All
                || trackable.updatedFrame == Time.frameCount && (filter == TrackableQueryFilter.Updated || trackable.addedFrame == Time.frameCount)));
        }

        static void See()
        {
            ARCoreSession session = UnityEngine.Object.FindObjectOfType<ARCoreSession>();
            List<(string name, Texture2D image)> entries = session?.SessionConfig.AugmentedImageDatabase.entries;
            int index = entries == null || Device.cameraImage == null ? -1 : entries.FindIndex(entry => entry.image.bytes.AsSpan().SequenceEqual(Device.cameraImage));
            foreach (AugmentedImage seen in Device.trackables.OfType<AugmentedImage>())
            {
                seen.TrackingState = seen.DatabaseIndex == index ? TrackingState.Tracking : TrackingState.Paused;
            }
            if (index < 0)
            {
                return;
            }
            AugmentedImage image = Device.trackables.OfType<AugmentedImage>().FirstOrDefault(known => known.DatabaseIndex == index);
            if (image == null)
            {
                image = new AugmentedImage { Name = entries[index].name, DatabaseIndex = index, addedFrame = Time.frameCount };
                Device.trackables.Add(image);
            }
            image.updatedFrame = Time.frameCount;
        }
    }

    public abstract class Trackable
    {
        internal int addedFrame = Time.frameCount;
        internal int updatedFrame = Time.frameCount;

        public TrackingState TrackingState { get; internal set; }
    }

    public class AugmentedImage : Trackable
    {
        public string Name { get; internal set; }

        public int DatabaseIndex { get; internal set; }
    }

    public class DetectedPlane : Trackable
    {
        public DetectedPlane(Vector3 centre, float extentX, float extentZ)
        {
            CenterPose = new Pose(centre, Quaternion.identity);
            ExtentX = extentX;
            ExtentZ = extentZ;
        }

        public Pose CenterPose { get; }

        public float ExtentX { get; }

        public float ExtentZ { get; }
    }

    public class FeaturePoint : Trackable
    {
        public FeaturePoint(Vector3 position)
        {
            Pose = new Pose(position, Quaternion.identity);
        }

        public Pose Pose { get; }
    }

    public struct TrackableHit
    {
        public Pose Pose { get; internal set; }

        public Trackable Trackable { get; internal set; }
    }

    public static class Frame
    {
        // Casts Camera.main's ray through (x, y): the nearest horizontal plane within its extents, or
        // feature point within 0.1 m of the ray.
        public static bool Raycast(float x, float y, TrackableHitFlags filter, out TrackableHit hitResult)
        {
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
            hitResult = new TrackableHit();
            float nearest = float.MaxValue;
            foreach (Trackable trackable in Device.trackables)
            {
                float distance;
                Vector3 point;
                // The polygon, bounds and infinity flags all test the same extents rectangle here,
                // whereas ARCore tests the plane's polygon, its bounding box and the unbounded
                // plane respectively.
                if (trackable is DetectedPlane plane && (filter & (TrackableHitFlags.PlaneWithinPolygon | TrackableHitFlags.PlaneWithinBounds | TrackableHitFlags.PlaneWithinInfinity)) != 0)
                {
                    distance = (plane.CenterPose.position.y - ray.origin.y) / ray.direction.y;
                    point = ray.origin + ray.direction * distance;
                    if (!(Math.Abs(point.x - plane.CenterPose.position.x) <= plane.ExtentX / 2 && Math.Abs(point.z - plane.CenterPose.position.z) <= plane.ExtentZ / 2))
                    {
                        continue;
                    }
                }
                else if (trackable is FeaturePoint feature && (filter & (TrackableHitFlags.FeaturePoint | TrackableHitFlags.FeaturePointWithSurfaceNormal)) != 0)
                {
                    point = feature.Pose.position;
                    distance = Vector3.Dot(point - ray.origin, ray.direction);
                    if (Vector3.Distance(ray.origin + ray.direction * distance, point) > 0.1f)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
                if (distance > 0 && distance < nearest)
                {
                    nearest = distance;
                    // The hit pose always has identity rotation here, whereas ARCore orients a
                    // plane hit's pose to the plane.
                    hitResult = new TrackableHit { Pose = new Pose(point, Quaternion.identity), Trackable = trackable };
                }
            }
            return hitResult.Trackable != null;
        }
    }
}

namespace GoogleARCore.Examples.AugmentedImage
{
    /// <summary>
    /// Empty here; in the ARCore examples this script places a frame around a tracked image.
    /// </summary>
    public class AugmentedImageVisualizer : MonoBehaviour
    {
    }
}
