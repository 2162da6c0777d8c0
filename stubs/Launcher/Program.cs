// The host's part of Android: starts the app's launcher activity on the host phone, prints the
// screen and takes touches typed on standard input (see AndroidHost.Phone.Do), until quit.
using System;
using System.IO;
using System.Reflection;
using AndroidHost;

static class Program
{
    static int Main(string[] args)
    {
        // The phone's storage: the first argument, else a folder in the temp directory.
        var dataDir = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "valteto-phone");
        using (var phone = new Phone(Assembly.Load("ValteTo.Droid"), dataDir))
        {
            Console.WriteLine(phone.Screen());
            string line;
            while (!phone.Finished && (line = Console.ReadLine()) != null)
            {
                try
                {
                    phone.Do(line);
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is NotSupportedException || e is FormatException)
                {
                    Console.WriteLine("? " + e.Message);
                }
                Console.WriteLine(phone.Screen());
            }
        }
        return 0;
    }
}
