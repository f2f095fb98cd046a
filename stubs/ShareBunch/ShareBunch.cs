// Stand-in for the ShareBunch plug-in, the phone's share sheet (not its code): the shared text is printed.
using System;

public class ShareBunch
{
    static readonly ShareBunch instance = new ShareBunch();
    public static ShareBunch GetInstance() => instance;
    public void ShareText(string text) => Console.WriteLine("shared: " + text);
}
