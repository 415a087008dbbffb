// Stand-in for EasyTouch Controls' ETCInput: joystick axes and buttons, set by the host or a test in place of touches.
using System.Collections.Generic;

public class ETCInput
{
    static readonly ETCInput self = new ETCInput();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<string> disabled = new HashSet<string>(), down = new HashSet<string>(), released = new HashSet<string>();

    static ETCInput()
    {
        UnityEngine.Engine.onFrame += () => released.Clear();
        UnityEngine.Engine.onReset += () => { axes.Clear(); disabled.Clear(); down.Clear(); released.Clear(); };
    }

    public static ETCInput instance { get { return self; } }

    /// <summary>
    /// This stub only checks for null; the real ETCInput is a MonoBehaviour, whose Unity bool test
    /// is also false once its object is destroyed.
    /// </summary>
    public static implicit operator bool(ETCInput e) { return (object)e != null; }

    public static float GetAxis(string name) { return !disabled.Contains(name) && axes.TryGetValue(name, out float v) ? v : 0; }

    public static void SetAxisEnabled(string name, bool enabled) { if (enabled) disabled.Remove(name); else disabled.Add(name); }

    public static void ResetAxis(string name) { axes[name] = 0; }

    public static bool GetButton(string name) { return down.Contains(name); }

    public static bool GetButtonUp(string name) { return released.Contains(name); }

    public static void setAxis(string name, float value) { axes[name] = value; }

    public static void setButton(string name, bool isDown)
    {
        if (isDown) down.Add(name);
        else if (down.Remove(name)) released.Add(name);
    }
}
