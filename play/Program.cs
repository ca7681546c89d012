// The console host: starts the game and reads the typed commands, one a line, until quit or the
// end of input.
using System;

namespace Play
{
    static class Program
    {
        static void Main()
        {
            string seed = Environment.GetEnvironmentVariable("GAME_SEED");
            Host.Start(seed == null ? (int?)null : int.Parse(seed));
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(Host.Run(line));
        }
    }
}
