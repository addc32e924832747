using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

namespace DrawMethod_YZP7.Tests
{
    public class DrawMethodTests
    {
        // Runs draw and returns the lines that the CAD stand-in wrote meanwhile.
        static string[] CadLines(Action draw)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                draw();
            }
            finally
            {
                Console.SetOut(console);
            }
            // RemoveEmptyEntries drops the empty piece left after the final newline.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string Id(string[] lines, string call)
        {
            // Single throws when no line or more than one line starts with call, so any call
            // checked this way must happen exactly once. The id is the last space-separated token,
            // so "BoolUnion 3 4 -> 5" gives 5.
            return lines.Single(line => line.StartsWith(call)).Split(' ').Last();
        }

        [Fact]
        public void DrawsYZP7FromTheInputs()
        {
            var d = new Dictionary<string, double>
            {
                ["x"] = 100, ["y"] = 200, ["z"] = 10, ["北偏角"] = 30, ["a"] = 30, ["H"] = 2, ["h"] = 3,
                ["L"] = 20, ["L1"] = 5, ["L2"] = 10, ["W1"] = 4, ["W2"] = 5, ["ha"] = 30, ["va"] = 10
            };
            var s = new Dictionary<string, string> { ["color"] = "Red" };
            IDrawMethod drawMethod = new DrawMethod_YZP7();
            var (gkList, action) = drawMethod.DrawMethod();
            string[] lines = CadLines(() => action(s, d, new List<ulong>()));

            Assert.Equal(new[] { "YZP7" }, gkList);
            // Worked values: ha is 30°, so x1 = 20·cos30 ≈ 17.32, x2 ≈ 22.32, z1 = x2·tan30 ≈
            // 12.89, y1 = 4/2 + 5 = 7, and z2 = 17.32·tan10 + 3 ≈ 6.05.
            double ha = 30 * Math.PI / 180;
            double x1 = 20 * Math.Cos(ha);
            double x2 = x1 + 5;
            double z1 = x2 * Math.Tan(ha);
            double y1 = 4.0 / 2 + 5;
            double z2 = x1 * Math.Tan(10 * Math.PI / 180) + 3;
            // The far edge lies L2 + H = 12 further along x and rises 12·tan30 ≈ 6.93 in y, and
            // all four corners share the height z2.
            Point[] profile =
            {
                new Point(x2, z1 - y1, z2),
                new Point(x2 + 10 + 2, z1 - y1 + (10 + 2) * Math.Tan(ha), z2),
                new Point(x2 + 10 + 2, z1 + y1 + (10 + 2) * Math.Tan(ha), z2),
                new Point(x2, z1 + y1, z2)
            };
            // Checking lines[0] requires the closed profile polyline to be the very first CAD
            // call.
            Assert.StartsWith($"CreatePline {string.Join(" ", profile)} closed=True -> ", lines[0]);
            string body = Id(lines, "BoolUnion");
            Assert.Contains($"ObjectTransform_Z {body} 30", lines);
            Assert.Contains($"ObjectMove {body} (0, 0, 0) (100, 200, 10)", lines);
            // Every numeric input must be attached to the body, formatted with the double's
            // default ToString, so 30 appears as "30".
            foreach (var item in d)
            {
                Assert.Contains($"AddXData {body} {item.Key}={item.Value}", lines);
            }
            Assert.Contains($"AddXData {body} color=Red", lines);
            // The colour name "Red" must come out as 255 0 0, and setting the colour must be the
            // last call.
            Assert.Equal($"SetObjectColor {body} 255 0 0", lines.Last());
        }

        [Fact]
        public void ExampleTakesNumbersAsDoublesAndOthersAsStrings()
        {
            // The numbers reach the draw as doubles, while "#0000FF" fails double parsing and
            // reaches it as a string in s.
            string[] lines = CadLines(() => Example.Program.Main(new[]
            {
                "YZP7", "x=1", "y=2", "z=3", "北偏角=45", "a=45", "H=2", "h=3", "L=20", "L1=5", "L2=10",
                "W1=4", "W2=5", "ha=30", "va=10", "color=#0000FF"
            }));

            string body = Id(lines, "BoolUnion");
            // The x, y and z arguments become the move target, which shows that they arrived in d
            // as doubles.
            Assert.Contains($"ObjectMove {body} (0, 0, 0) (1, 2, 3)", lines);
            Assert.Equal($"SetObjectColor {body} 0 0 255", lines.Last());
        }
    }
}
