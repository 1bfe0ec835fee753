/*
 * Serializable settings holding a test-mode flag plus an app ID and key.
 */
using UnityEngine;

namespace AppStoresSupport {
    [System.Serializable]
    public class AppStoreSetting
    {
        public bool IsTestMode = false;

        public string AppID = string.Empty;
        public string AppKey = string.Empty;
    }
}
