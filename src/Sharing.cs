using UnityEngine;

/// <summary>
/// Sends a drawing with a text to another app through Android's share intent.
/// </summary>
public static class Sharing
{
    public static void ShareImageTextureOnAndroidWithMethod(string text, Texture2D texture, sharingMethods method)
    {
        // In its own folder: a PNG in the data root counts as a saved drawing for the gallery button.
        string path = System.IO.Path.Combine(Application.persistentDataPath, "share", "share.png");
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        System.IO.File.WriteAllBytes(path, texture.EncodeToPNG());

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", method == sharingMethods.Email ? "message/rfc822" : "image/png");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + path);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);

        switch (method)
        {
            case sharingMethods.Facebook:
                intent.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
                break;
            case sharingMethods.Twitter:
                intent.Call<AndroidJavaObject>("setPackage", "com.twitter.android");
                break;
            case sharingMethods.Whatsapp:
                intent.Call<AndroidJavaObject>("setPackage", "com.whatsapp");
                break;
            case sharingMethods.General:
            case sharingMethods.Puzzle:
                // No target app: the user picks one.
                intent = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share");
                break;
        }

        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }
}
