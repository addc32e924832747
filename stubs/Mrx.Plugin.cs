// Stand-in for the CAD system's API (not rebuilt here): no geometry kernel; each call gives a new object
// the next id and writes one line to the console with what it got.
using System;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return $"({X}, {Y}, {Z})";
        }
    }

    public static class CCreateObject
    {
        static ulong lastId;

        static ulong New(string what)
        {
            Console.WriteLine($"{what} -> {++lastId}");
            return lastId;
        }

        // The caller hands in an array's first element: read the count items that begin there.
        static unsafe string Items<T>(ref T first, int count) where T : unmanaged
        {
            var items = new string[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    items[i] = p[i].ToString();
                }
            }
            return string.Join(" ", items);
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return New($"CreatePline {Items(ref first, count)} closed={closed}");
        }

        public static ulong CreateCircle(Point center, double radius)
        {
            return New($"CreateCircle {center} r={radius}");
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return New($"LoftSolid {Items(ref first, count)}");
        }

        public static ulong BoolIntersection(ref ulong first, int count)
        {
            return New($"BoolIntersection {Items(ref first, count)}");
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            return New($"BoolUnion {Items(ref first, count)}");
        }

        public static void ObjectDelete(ulong id)
        {
            Console.WriteLine($"ObjectDelete {id}");
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            Console.WriteLine($"ObjectTransform_Z {id} {angle}");
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Console.WriteLine($"ObjectMove {id} {from} {to}");
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            Console.WriteLine($"AddXData {id} {key}={value}");
        }

        public static void SetObjectColor(ulong id, int r, int g, int b)
        {
            Console.WriteLine($"SetObjectColor {id} {r} {g} {b}");
        }
    }
}
