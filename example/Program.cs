// The example: does Unity's part for Digo. Reads commands, one a line, from standard input and prints what they show.
using System;
using System.Text;

namespace Digo.Example
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Host host = new Host();
            string line;
            while (!host.Ended && (line = Console.ReadLine()) != null)
            {
                Console.Write(host.Run(line));
            }
        }
    }
}
