using UnityEngine;

public class ShowToast : MonoBehaviour {

        private string toastString;
        AndroidJavaObject currentActivity;

    public void MakeAToast(string MessageForToast)
    {
        //Check if this code is running on an android device and not the editor
        if (Application.platform == RuntimePlatform.Android)
        {
            showToastOnUiThread(MessageForToast);
        }
        else
        {
            print("Toast Created: " + MessageForToast);
        }
    }

    void showToastOnUiThread(string toastString)
    {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // The field is set on the UI thread just before showToast reads it, so a later toast can't overwrite it first.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { this.toastString = toastString; showToast(); }));
    }

    /// <summary>
    /// This method runs on the UI thread.
    /// For more information about running code on the UI thread, see
    /// http://developer.android.com/reference/android/app/Activity.html#runOnUiThread(java.lang.Runnable)
    /// </summary>
    void showToast()
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_LONG"));
        toast.Call("show");
    }

}
