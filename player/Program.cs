// The start: `dotnet run --project player`, then typed commands on standard input (see README).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GamePlayer.Boot();
            Console.WriteLine("Game started. Commands: tap NAME[#N] | type NAME TEXT | drag NAME DX DY | key KEY | wait SECONDS | pause | resume | screen | quit");
            string line;
            // Reads until standard input ends. A null from Execute ends the program at once with
            // exit code 0, and an empty string prints nothing.
            while ((line = Console.ReadLine()) != null)
            {
                string output = GamePlayer.Execute(line);
                if (output == null) return 0;
                if (output.Length > 0) Console.WriteLine(output);
            }
            // End of input is passed to Execute as a typed quit, so both ways out give Execute the
            // same command.
            GamePlayer.Execute("quit");
            return 0;
        }
    }
}
