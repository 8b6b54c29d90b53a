// The start: plays the Unity player's part (paths, scenes, frames) and reads the user's input from stdin.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && GameHost.Command(line)) { }
        return 0;
    }
}
