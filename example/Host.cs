using UnityEngine;

/// <summary>
/// What the scene builders share: making objects as the editor would, and scripted pointer input.
/// </summary>
public static class Host
{
    public static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>Presses at from, drags to to over the frames, and keeps holding.</summary>
    public static void Drag(Vector3 from, Vector3 to, int frames)
    {
        for (int i = 0; i <= frames; i++)
        {
            Input.SetPointer(true, Vector3.Lerp(from, to, (float)i / frames));
            Engine.Step();
        }
    }

    public static void Release()
    {
        Input.SetPointer(false, Input.mousePosition);
        Engine.Step();
    }

    public static void Tap(Vector3 at)
    {
        Input.SetPointer(true, at);
        Engine.Step();
        Release();
    }
}
