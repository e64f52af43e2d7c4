// Stand-in for the game's loader: starts the map script as the game does and prints what the engine
// stand-in kept.
using System;

public static class Host
{
    // Each argument NAME=VALUE is handed to the script as a quest variable before its Main() runs.
    public static RMScript Start(params String[] args)
    {
        RMScript script = new RMScript();
        foreach (String arg in args)
        {
            int n = arg.IndexOf('=');
            script.VariableSet(arg.Substring(0, n), arg.Substring(n + 1));
        }
        script.Main();
        return (script);
    }

    public static void Main(String[] args)
    {
        Console.Write(Start(args));
    }
}
