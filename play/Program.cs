// The start: runs a scene in the engine stand-in's host and answers typed commands (see README).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        // Numbers print and parse the same on every machine, so the comma-joined save lists and
        // the score digits never depend on the local culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host host = new Host(Console.Out);
        host.LoadScene(args.Length > 0 ? args[0] : "MenuScene");
        Console.Write(host.Screen());
        string line;
        // Quitted is tested before the next read, so "quit" ends the loop at once; the end of
        // input also ends it.
        while (!host.Quitted && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            int sp = line.IndexOf(' ');
            // The first word is the command and the trimmed rest its argument, "" when there is no
            // space.
            string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string error = Run(host, cmd, arg);
            if (error != null) Console.WriteLine("error: " + error);
        }
        // Writes out any PlayerPrefs set since the last save, also when input simply ends.
        PlayerPrefs.Save();
    }

    static string Run(Host host, string cmd, string arg)
    {
        float f;
        KeyCode key;
        switch (cmd)
        {
            case "click":
                return host.Click(arg) ? null : "no active object " + arg;
            case "key":
                if (!Enum.TryParse(arg, true, out key)) return "unknown key " + arg;
                host.Key(key);
                return null;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return "bad number " + arg;
                host.Run(f);
                return null;
            case "drag":
                // The last space splits off the number, so a name may hold spaces: "drag Food Btn
                // 3 -40" gives "Food Btn 3" and -40.
                int sp = arg.LastIndexOf(' ');
                if (sp < 0 || !float.TryParse(arg.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return "usage: drag NAME DY";
                string name = arg.Substring(0, sp).Trim();
                return host.Drag(name, f) ? null : "no active object " + name;
            case "show":
                // An empty argument shows the whole screen; null comes back for an unknown name.
                string screen = host.Screen(arg == "" ? null : arg);
                if (screen == null) return "no object " + arg;
                Console.Write(screen);
                return null;
            case "quit":
                host.Quitted = true;
                return null;
            default:
                return "unknown command " + cmd;
        }
    }
}
