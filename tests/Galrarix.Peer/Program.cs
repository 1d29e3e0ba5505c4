// The second process of the cross-process tests: plays the other side of a channel.
//   listen <channel>              prints "ready", then each received message as one JSON line
//   send <channel> <text>...      sends each text back to back with SendMessage(channel, obj)
using System;
using Galrarix.WinForm.Net;
using Newtonsoft.Json;

namespace Galrarix.Peer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args[0])
            {
                case "listen":
                    LocalChannel.Listen(args[1], msg => Console.WriteLine(JsonConvert.SerializeObject(msg)));
                    Console.WriteLine("ready");
                    Console.ReadLine();
                    return 0;
                case "send":
                    for (var i = 2; i < args.Length; i++)
                    {
                        if (!LocalChannel.SendMessage(args[1], args[i])) return 1;
                    }
                    return 0;
            }
            return 2;
        }
    }
}
