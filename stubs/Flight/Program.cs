// Stand-in for the simulator's Flight.exe, which is not rebuilt. The installer's custom actions only
// look for the file and read its file version (1.1.1.33063, set in Flight.csproj).
using System;

static class Program
{
    static void Main()
    {
        Console.WriteLine("Flight.exe stand-in: the simulator does not run here.");
    }
}
