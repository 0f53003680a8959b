/*
 * Static UI helpers for clearing children, easing a transform toward a target, saving pixels as a
 * PNG under Resources, and parsing HTML color codes.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;

public class UiController
{
    public delegate void OnMoveCompleted(Transform target);



    public static void DestroyChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
        // Destroy only takes effect at the end of the frame, so detaching makes childCount zero
        // immediately.
        parent.DetachChildren();
    }

    public static IEnumerator MoveTowards(Transform transform, Transform target, float duration)
    {
        float rate = 1.0f / duration;

        float t = 0f;
        // t rises by deltaTime/duration each frame and each Lerp starts from the current position,
        // so the motion eases out and lands on the target once t reaches 1; a duration of 0.5
        // gives rate 2, about 30 frames at 60 fps.
        while (t < 1.0d)
        {
            t += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(transform.position, target.position, t);
            yield return null;

        }
    }



    public static void exportImage(int height, int width, Color32[] pixels, string filename)
    {
        // Width comes first here although the parameters list height first; pixels should hold
        // width times height entries.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24,true);
        
        tex.SetPixels32(pixels);
        byte[] bytes = tex.EncodeToPNG();
        Object.Destroy(tex);
        File.WriteAllBytes(Application.dataPath +
         "/Resources/sprites/levels/" + filename + ".png", bytes);
    }


    public static Color GetColor(string colorCode)
    {
        Color color;
        ColorUtility.TryParseHtmlString(colorCode, out color);
        return color;
    }
}
