/*
 * Builds a lookup from each gk code the draw method returns to its action, then checks the first
 * argument against it and turns every later argument into an input keyed by the text before its
 * first '='. A value that parses as a double goes into d and any other value into s. A missing or
 * unknown code, or an argument without '=', prints to standard error, sets exit code 1 and returns
 * before anything is drawn.
 */
using System;
using System.Collections.Generic;
using MainFormWithIterface;

/*
 * Does the host program's part: registers the draw method's action under each of its gk codes and runs
 * the one named by the first argument with the user's inputs, given as key=value.
 */

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            IDrawMethod drawMethod = new DrawMethod_YZP7.DrawMethod_YZP7();
            var (gkList, action) = drawMethod.DrawMethod();
            var actions = new Dictionary<string, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>>();
            foreach (var gk in gkList)
            {
                // Every code maps to the same action, so a code listed twice just overwrites its
                // entry with that action.
                actions[gk] = action;
            }
            if (args.Length == 0 || !actions.ContainsKey(args[0]))
            {
                Console.Error.WriteLine("Usage: Example <" + string.Join("|", gkList) + "> key=value ...");
                Environment.ExitCode = 1;
                return;
            }
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            for (int i = 1; i < args.Length; i++)
            {
                // At most two parts keeps any later '=' in the value, so "color=a=b" gives key
                // color and value "a=b".
                string[] keyValue = args[i].Split(new[] { '=' }, 2);
                if (keyValue.Length < 2)
                {
                    Console.Error.WriteLine("Not key=value: " + args[i]);
                    Environment.ExitCode = 1;
                    return;
                }
                // Example: "x=1" puts 1.0 into d under x, while "color=#0000FF" fails to parse and
                // puts "#0000FF" into s. A repeated key keeps its last value, and one key can end
                // up in both maps if it is given once as a number and once as text.
                if (double.TryParse(keyValue[1], out double value))
                {
                    d[keyValue[0]] = value;
                }
                else
                {
                    s[keyValue[0]] = keyValue[1];
                }
            }
            // The third argument starts as an empty list, and nothing here reads it after the
            // call.
            actions[args[0]](s, d, new List<ulong>());
        }
    }
}
