// Starts the ONVIF camera stand-in (see CameraServer.cs): OnvifCamera.exe PORT USER PASSWORD
using System;
using System.Threading;

namespace OnvifCamera
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: OnvifCamera.exe PORT USER PASSWORD");
                return;
            }

            new CameraServer(int.Parse(args[0]), args[1], args[2]).Start();
            Console.WriteLine("ONVIF camera stand-in on 127.0.0.1:" + args[0] + " (user " + args[1] + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
