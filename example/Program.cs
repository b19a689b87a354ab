using System;

// The start: in Unity the engine is the host. The scene table is filled by later work.
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("TankIO: the engine stand-in has no scenes yet.");
        return 0;
    }
}
