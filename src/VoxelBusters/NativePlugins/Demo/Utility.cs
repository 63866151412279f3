/*
 * Captures a screenshot when the component starts and returns the path under persistent data where
 * that file is expected.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class Utility : MonoBehaviour
    {
        private void Start()
        {
            // This file name must match the one that GetScreenshotPath combines with the
            // persistent data path.
            Application.CaptureScreenshot("Screenshot.png");
        }

        public static string GetScreenshotPath()
        {
            return System.IO.Path.Combine(Application.persistentDataPath, "Screenshot.png");
        }
    }
}
