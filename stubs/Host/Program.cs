// Stand-in for Outlook itself: the start command. Reads a user's commands from the console.
using System;

namespace OutlookStandIn
{
    static class Program
    {
        static void Main()
        {
            var host = new OutlookHost();
            host.Start();
            Console.Write(host.Output());
            Console.WriteLine("Outlook stand-in started. " + OutlookHost.Help);
            string line;
            Console.Write("> ");
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                    Console.Write(host.Run(line));
                if (line.Trim() == "quit")
                    break;
                Console.Write("> ");
            }
        }
    }
}
