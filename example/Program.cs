// The host's part: builds the scene as Unity would load it, runs frames and reads typed commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "userdata", resources = "Resources", language = "English";
        int width = 1080, height = 1920;
        float dpi = 420;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--resources": resources = args[i + 1]; break;
                case "--language": language = args[i + 1]; break;
                case "--dpi": dpi = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--screen":
                    string[] wh = args[i + 1].Split('x');
                    width = int.Parse(wh[0]);
                    height = int.Parse(wh[1]);
                    break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
            }
        }
        if (!Enum.IsDefined(typeof(SystemLanguage), language))
        {
            Console.Error.WriteLine("unknown language " + language);
            return 2;
        }
        Scene scene = Scene.Start(data, resources, width, height, dpi, (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            if (line.Trim().Length == 0) continue;
            if (line.Trim() == "quit") break;
            try
            {
                Console.Write(scene.Command(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        return 0;
    }
}
