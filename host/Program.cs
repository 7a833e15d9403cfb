using System;
using System.IO;

// Stands in for the Unity player on an Android phone: builds the scene, then reads the player's commands from
// standard input and prints the screen after each. --data DIR is the folder for the saved data.
public static class Program
{
    public static int Main(string[] args)
    {
        int at = Array.IndexOf(args, "--data");
        string data = Path.GetFullPath(at >= 0 && at + 1 < args.Length ? args[at + 1] : "data");
        Directory.CreateDirectory(data);

        GameScene.Build(data);
        UnityEngine.Runtime.Frame();
        Console.Write(Commands.Screen());

        string line;
        while (!UnityEngine.Runtime.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line.Trim());
            Console.Write(Commands.Run(line));
        }
        return 0;
    }
}
