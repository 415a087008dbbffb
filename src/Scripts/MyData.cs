/*
 * Returns LayerMask.NameToLayer's index for a layer name, or -1 if there is no such layer.
 */
using UnityEngine;

public class MyData
{
    public static int getLayerID(string name)
    {
        return LayerMask.NameToLayer(name);
    }
}
