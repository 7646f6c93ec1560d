// Stand-in for the IGAWorks analytics plugin (IgaworksUnityAOS). Nothing is sent: each call prints
// one line and is recorded in Events.
using System;
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        /// <summary>What the game reported, oldest first: "init", "startSession", "endSession", "fte:NAME".</summary>
        public static readonly List<string> Events = new List<string>();

        static void Record(string what)
        {
            Events.Add(what);
            Console.WriteLine("Analytics: " + what);
        }

        public static void InitPlugin() { Record("init"); }

        public static class Common
        {
            public static void startSession() { Record("startSession"); }
            public static void endSession() { Record("endSession"); }
        }

        public static class Adbrix
        {
            public static void firstTimeExperience(string name) { Record("fte:" + name); }
        }
    }
}
