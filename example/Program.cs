// The start: Unity's part and no more. It builds the scenes, runs the frames and reads one typed
// command a line from standard input (see README.md).
using System;

namespace Example
{
    static class Program
    {
        static void Main()
        {
            Host.Start();
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null) Host.Do(line);
        }
    }
}
