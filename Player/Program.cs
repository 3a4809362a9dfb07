// The start: does Unity's part. Loads scene 0 and runs frames, reading one command a line from
// standard input (see README.md); end of input, or Application.Quit, stops it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Hands the game's assembly to EngineHost before any command is read.
        EngineHost.Start(typeof(CMain).Assembly);
        string szLine;
        while (!EngineHost.Quit && (szLine = Console.ReadLine()) != null)
        {
            // Tokens are split on spaces with empty ones dropped, so "  move  10   20 " gives
            // move, 10, 20.
            string[] a = szLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first token starts with # are skipped without an echo.
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            // Echoes the normalised command so the output shows which command produced the lines
            // after it.
            Console.WriteLine("> " + string.Join(" ", a));
            // Every token after the command is parsed as an invariant-culture float, and one that
            // does not parse becomes 0, so "move a 5" moves to (0, 5).
            float[] f = a.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
            try
            {
                _run(a[0], a.Length > 1 ? a[1] : "", f);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Too few numbers make f[i] throw IndexOutOfRangeException, and a key name that
                // Enum.Parse does not know throws ArgumentException; both print this usage, and
                // the loop goes on to the next line.
                Console.WriteLine("usage: wait S | down X Y | move X Y | up X Y | click X Y | drag X1 Y1 X2 Y2 | key Escape | seed N | look");
            }
        }
    }

    static void _run(string szCommand, string szArg, float[] f)
    {
        switch (szCommand)
        {
            case "wait": EngineHost.Run(f[0]); break;
            case "move": _frame(f[0], f[1], false, false); break;
            case "down": _frame(f[0], f[1], true, false); break;
            case "up": _frame(f[0], f[1], false, true); break;
            case "click":
                // A click takes two frames at the same point: the press in the first and the
                // release in the second.
                _frame(f[0], f[1], true, false);
                _frame(f[0], f[1], false, true);
                break;
            case "drag":
                _frame(f[0], f[1], true, false);
                // Ten moves in even steps with no button flags; from (0, 0) to (100, 50) they land
                // at (10, 5), (20, 10) ... (100, 50), so the release frame after them repeats the
                // end point.
                for (int i = 1; i <= 10; i++) _frame(f[0] + (f[2] - f[0]) * i / 10, f[1] + (f[3] - f[1]) * i / 10, false, false);
                _frame(f[2], f[3], false, true);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(szArg));
                EngineHost.Frame();
                break;
            // The cast drops the fraction, so seed 3.9 seeds 3.
            case "seed": UnityEngine.Random.InitState((int)f[0]); break;
            case "look": Console.Write(EngineHost.Look()); break;
            default: Console.WriteLine("unknown command: " + szCommand); break;
        }
    }

    static void _frame(float x, float y, bool bDown, bool bUp)
    {
        // SetMouse only ORs the press and release flags into Input, and they stay set until
        // Input.EndFrame clears them, so the frame run next sees them.
        Input.SetMouse(x, y, bDown, bUp);
        EngineHost.Frame();
    }
}
