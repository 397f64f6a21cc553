using System.Collections;
using UnityEngine;
using UnityEngine.Events;

// Takes a picture through this object's camera (or the main one) once the frame is drawn and hands it to the caller.
public class GameObjectScreenShot : MonoBehaviour
{
    public void ScreenShot(UnityAction<Texture2D> callback = null)
    {
        StartCoroutine(Capture(callback));
    }

    private IEnumerator Capture(UnityAction<Texture2D> callback)
    {
        yield return new WaitForEndOfFrame();
        Camera cam = GetComponent<Camera>();
        Texture2D texture = WJUtils.CaptureScreen(cam ? cam : Camera.main, false, -1);
        if (callback != null)
        {
            callback(texture);
        }
    }
}
