using UnityEngine;

/// <summary>
/// Opens the store page for this app.
/// </summary>
public class Rating : MonoBehaviour
{
    private string url;
    private const string androidratingurl = "http://play.google.com/store/apps/details?id={0}";
    private const string iosratingurl = "itms://itunes.apple.com/us/app/apple-store/{0}?mt=8";

    public string iosappid = string.Empty;

    private void Start()
    {
        // Built once, on iOS from iosappid and elsewhere from the running app's bundle identifier.
        // OpenRate called before Start would pass a null URL.
#if UNITY_IOS
        url = iosratingurl.Replace("{0}", iosappid);
#else
        url = androidratingurl.Replace("{0}", Application.identifier);
#endif
    }

    public void OpenRate()
    {
        Application.OpenURL(url);
    }
}
