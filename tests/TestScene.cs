using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the scene as the example builds it, on a fresh data folder, with the repository's Resources.
public static class TestScene
{
    public static string RepoRoot
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ColoringBook.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static Scene Start(string resources = null, int width = 1080, int height = 1920, string data = null)
    {
        if (data == null)
        {
            data = Path.Combine(Path.GetTempPath(), "coloringbook-test-" + Guid.NewGuid().ToString("N"));
        }
        return Scene.Start(data, resources ?? Path.Combine(RepoRoot, "Resources"), width, height, 420, SystemLanguage.English);
    }

    // Runs commands, one a line, and returns what they printed.
    public static string Run(this Scene scene, string commands)
    {
        string output = "";
        foreach (string line in commands.Split('\n'))
        {
            if (line.Trim().Length > 0) output += scene.Command(line);
        }
        return output;
    }
}
