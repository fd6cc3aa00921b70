// The host's console entry (an example host): starts the game and reads typed lines from standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        GameHost host = new GameHost();
        host.Start();
        string line;
        while (!host.Done && (line = Console.ReadLine()) != null)
            Console.WriteLine(host.Execute(line));
    }
}
