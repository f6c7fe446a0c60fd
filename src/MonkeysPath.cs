using UnityEngine;

/// <summary>
/// Folder of the saved drawings; UnifiedIO writes relative to the same folder.
/// </summary>
public static class MonkeysPath
{
    public static string SavingDataPath
    {
        get { return Application.persistentDataPath; }
    }
}
