// Stand-in for the Unity player: loads a scene and runs its frames.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        DB_Explanation.InitializeDB();
        Console.WriteLine("Host: scene " + (args.Length > 0 ? args[0] : "Init"));
        return 0;
    }
}
