// Stand-in for Firebase Analytics (not its code): each logged event is printed.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("analytics event: " + name);
    }
}
