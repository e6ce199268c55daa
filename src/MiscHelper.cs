using UnityEngine;

public static class MiscHelper
{
    /// <summary>
    /// Minutes, seconds and hundredths, the hundredths truncated: 83.456 gives "01:23.45".
    /// </summary>
    public static string FormatTime(float seconds)
    {
        int hundredths = (int)(seconds * 100);
        return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
    }

    /// <summary>
    /// Whether the object's layer is one of the mask's.
    /// </summary>
    public static bool IsInLayerMask(GameObject obj, int layerMask)
    {
        return (layerMask & (1 << obj.layer)) != 0;
    }
}
