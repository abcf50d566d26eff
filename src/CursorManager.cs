/*
 * Maps names to cursor textures and applies the selected one. Serialized name/cursor records are
 * copied into a dictionary in Awake, so lookups only work after Awake has run. SetCursor chooses
 * Current, and Update pushes Current to Unity every frame. While Hide is set or nothing is
 * selected, the system cursor is shown instead.
 */
using System.Collections.Generic;
using solnerex.core;
using UnityEngine;

public class CursorDefinition : MonoBehaviour
{
    public Texture2D Texture;
    /// <summary>
    /// Passed as the hotspot to Cursor.SetCursor: the pixel offset of the click point from the
    /// texture's top-left corner.
    /// </summary>
    public Vector2 HotSpot;
}

[System.Serializable]
public class CursorRecord
{
    public string Name;
    public CursorDefinition Cursor;

}

public class CursorManager : MonoBehaviour
{
    [SerializeField]
    private CursorRecord[] Cursors = new CursorRecord[0];

    private Dictionary<string, CursorDefinition> cursorMap = new Dictionary<string, CursorDefinition>();

    public CursorDefinition Current { get; private set; }

    public bool Hide { get; set; }

    private void Awake()
    {
        for (int i = 0; i < Cursors.Length; i++)
        {
            // If two records share a name, the later one wins. A record with a null Name makes the
            // dictionary indexer throw.
            cursorMap[Cursors[i].Name] = Cursors[i].Cursor;
        }
    }

    public bool GetCursor(string name, out CursorDefinition cursor)
    {
        return cursorMap.TryGetValue(name, out cursor);
    }

    public CursorDefinition GetCursor(string name)
    {
        CursorDefinition cursor;
        if (!cursorMap.TryGetValue(name, out cursor))
        {
            throw new KeyNotFoundException(name);
        }
        return cursor;
    }

    /// <summary>
    /// A null name clears the custom cursor. An unknown name only logs a warning and leaves Current
    /// unchanged.
    /// </summary>
    public void SetCursor(string name)
    {
        if (name == null)
        {
            Current = null;
            Update();
        }
        else
        {
            CursorDefinition cursor;
            if (GetCursor(name, out cursor))
            {
                Current = cursor;
                Update();
            }
            else
            {
                Debug.LogWarning(string.Format("Attempted to set cursor {0}, but that cursor isn't known.", name));
            }
        }
    }

    public bool HasCursor(string name)
    {
        return cursorMap.ContainsKey(name);
    }

    /// <summary>
    /// Runs every frame as well as on each SetCursor call, so changing Hide takes effect on the
    /// next frame without another SetCursor.
    /// </summary>
    private void Update()
    {
        if (Current != null && !Hide)
        {
            Cursor.SetCursor(Current.Texture, Current.HotSpot, CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    public static CursorManager Find()
    {
        return Finder.FindOrThrow<CursorManager>();
    }
}
