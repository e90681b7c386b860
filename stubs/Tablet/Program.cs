// The stand-in tablet's launcher: starts the head's main activity (stubs/Android's Launcher) and
// prints a line for each page or popup that appears, until the app quits.
using System;
using System.Reflection;
using System.Threading;

namespace Tablet
{
    public static class Program
    {
        public static void Main()
        {
            Launcher.PageAppearing += (sender, page) => Console.WriteLine("page: " + page.GetType().FullName);
            Launcher.Start(Assembly.Load("garteNexDroid"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
