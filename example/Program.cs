// The example app: builds the game's scene and runs it from command lines on stdin or typed at a prompt.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        bool typed = !Console.IsInputRedirected;
        Debug.Output = Console.WriteLine;
        Host.Start("player.prefs");
        if (typed)
        {
            Console.WriteLine("Commands: " + Host.Help + " | quit");
        }
        while (true)
        {
            if (typed)
            {
                Console.Write("> ");
            }
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "quit")
            {
                break;
            }
            string answer = Host.Run(line);
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
        }
        Host.End();
    }
}
