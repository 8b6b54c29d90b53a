// The start: plays the Unity player's part (paths, scenes, frames, input from stdin).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("host: the engine stand-in is not wired yet");
        return 0;
    }
}
