/*
 * Static helpers that read a Resources text asset, split it into non-empty lines and test a point
 * against an axis-aligned box.
 */
using UnityEngine;

public static class MyTools
{
    // 读取Resources下的文本
    public static string loadTxt(string name)
    {
        return Resources.Load<TextAsset>(name).text;
    }

    // 按行拆分
    public static string[] splitTxt(string txt)
    {
        // Both CRLF and LF split lines, and empty lines are dropped.
        return txt.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    // 点是否在盒子内
    public static bool collisions(Vector3 boxCentre, Vector3 boxSize, Vector3 point)
    {
        // Each axis is tested inclusively against half the size, so a box with centre 0 and size 2
        // holds x 1.
        return Mathf.Abs(point.x - boxCentre.x) <= boxSize.x / 2 && Mathf.Abs(point.y - boxCentre.y) <= boxSize.y / 2 && Mathf.Abs(point.z - boxCentre.z) <= boxSize.z / 2;
    }

    public static RectTransform rectTransform(this Transform t)
    {
        return t.GetComponent<RectTransform>();
    }
}
