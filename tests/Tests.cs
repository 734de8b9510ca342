// Tests of the built program in bin/, run under xvfb-run -a by `make test`.
using System;
using System.Diagnostics;
using System.Reflection;

class Tests {
    /// <summary>
    /// Counts of passed and failed checks, which Main prints and turns into the exit code.
    /// </summary>
    static int passed, failed;

    static void Check (string name, bool ok)
    {
        if (ok)
            passed++;
        else
            failed++;
        Console.WriteLine ((ok ? "ok   " : "FAIL ") + name);
    }

    static string Windows ()
    {
        // Lists every window under the X root with its title; all output is read before
        // WaitForExit so a full pipe cannot stall the tool.
        var p = Process.Start (new ProcessStartInfo ("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
        var text = p.StandardOutput.ReadToEnd ();
        p.WaitForExit ();
        return text;
    }

    static int Main ()
    {
        var program = Process.Start ("mono", "bin/MainClass.exe one two");
        bool shown = false;
        // Polls every half second for at most 60 tries, about 30 seconds, stopping once the title
        // appears or the program exits.
        for (int i = 0; i < 60 && !shown && !program.HasExited; i++) {
            System.Threading.Thread.Sleep (500);
            shown = Windows ().Contains ("\"トップ画面\"");
        }
        // The program stays in its window loop, so it is killed once the check is decided.
        if (!program.HasExited)
            program.Kill ();
        Check ("the program starts and shows the top screen", shown);

        // Loads the built program and reaches its private static Resolve by reflection, calling it
        // as an AssemblyResolve handler with a null sender.
        var resolve = Assembly.LoadFrom ("bin/MainClass.exe").GetType ("MainClass").GetMethod ("Resolve", BindingFlags.Static | BindingFlags.NonPublic);
        Func<string, Assembly> ask = name => (Assembly)resolve.Invoke (null, new object[] { null, new ResolveEventArgs (name) });
        var file = ask ("Produire.File, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11");
        var missing = "Produire.Missing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11";
        // The missing name is asked twice to check that a repeated failed lookup still gives null.
        Check ("Resolve returns the library it loads, and null for a name not in the set, also when asked again",
            file != null && file.GetName ().Name == "Produire.File" && ask (missing) == null && ask (missing) == null);

        Console.WriteLine (passed + " passed, " + failed + " failed");
        // A nonzero exit code tells the caller that some check failed.
        return failed == 0 ? 0 : 1;
    }
}
