using System;

namespace Example
{
    /// <summary>
    /// Starts the game and reads the host's commands from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host host = Host.Boot(Environment.CurrentDirectory, null);
            string line;
            while (!host.Stopped && (line = Console.ReadLine()) != null)
            {
                string output = host.Do(line);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
        }
    }
}
