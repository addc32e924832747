/*
 * Builds the YZP7 solid from the parameters in d, then places it in the drawing. It makes a slab
 * of thickness H from two copies of a four-sided outline. It then clips each of the slab's two
 * long edges with a cone: the cone's base is a radius-12 circle and its tip is a tiny circle on a
 * top corner. The two clipped pieces are joined, turned by the 北偏角 value and moved to (x, y, z).
 * Every input is stored on the result as extended data, and the result is coloured from
 * s["color"]. Each profile curve is deleted once it has been lofted.
 */
using System;
using System.Collections.Generic;
using MainFormWithIterface;
using Mrx.Plugin;
using System.Web.UI.WebControls;


/*
 * 
【UI界面】
X
Y
Z
北偏角
高度H(底板厚度)
连梯井口中柱口高度h
连梯长度L
两侧底板平距L1
中柱口宽W1
顶板长度L2
中柱口宽W2
连梯倾角α
连梯斜面倾角θ
颜色
 */

namespace DrawMethod_YZP7
{
    public class DrawMethod_YZP7 : IDrawMethod
    {
        /// <summary>
        /// Returns the work keys this method handles, here only "YZP7", paired with the drawing
        /// action that builds the solid from the string map s and the number map d.
        /// </summary>
        public (string[] gkList, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new[] { "YZP7" }, (Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds) =>
            {
                //参数获取
                double H = d["H"];
                double h = d["h"];
                double L = d["L"];
                double L1 = d["L1"];
                double L2 = d["L2"];
                double W1 = d["W1"];
                double W2 = d["W2"];
                // The degree inputs are turned into radians here because Math.Cos and Math.Tan
                // expect radians.
                double ha = d["ha"] * Math.PI / 180;        //中柱倾角
                double va = d["va"] * Math.PI / 180;        //斜面倾角
                double a = d["a"] * Math.PI / 180;          //北偏角
                double op = 2;                           //板的突出部分

                double x1 = L * Math.Cos(ha);
                double x2 = L * Math.Cos(ha) + L1;
                double x3 = L2 / Math.Cos(ha);
                // z1 is the sideways offset of the slab's centre line, not a height. For example,
                // L=10, ha=30° and L1=5 give x1=8.66, x2=13.66 and z1=13.66·tan30°=7.89.
                double z1 = x2 * Math.Tan(ha);
                // y1 is the half-width measured from that centre line. With W1=4 and W2=3 it is 5,
                // so the outline's edges run at 2.89 and 12.89.
                double y1 = W1 / 2 + W2;
                double z2 = x1 * Math.Tan(va) + h;

                double x0 = d["x"];
                double y0 = d["y"];
                double z0 = d["z"];
                // This value is passed on unchanged to ObjectTransform_Z.
                double rotateVal = d["北偏角"];
                //绘制中柱
                Point[] points1 = new Point[]
                {
                    new Point(x2, z1-y1, z2),
                    new Point(x2+L2 + op, z1-y1 + (L2 + op) * Math.Tan(ha),z2),
                    new Point(x2+L2 + op, z1+y1 + (L2 + op) * Math.Tan(ha),z2),
                    new Point(x2, z1+y1,z2)
                };
                // Same outline as points1, raised by H, so that lofting the pair gives a straight
                // prism of thickness H.
                Point[] points2 = new Point[]
                {
                    new Point(x2, z1-y1, z2 + H),
                    new Point(x2+L2 + op, z1-y1 + (L2 + op) * Math.Tan(ha), z2 + H),
                    new Point(x2+L2 + op, z1+y1 + (L2 + op) * Math.Tan(ha), z2 + H),
                    new Point(x2, z1+y1,z2 + H)
                };
                ulong pid1 = CCreateObject.CreatePline(ref points1[0], points1.Length, true);
                ulong pid2 = CCreateObject.CreatePline(ref points2[0], points2.Length, true);
                ulong[] pidList1 = { pid1, pid2 };
                // The loft joins the bottom and top outlines into the slab solid. After it, the
                // two polylines are no longer needed and are deleted.
                ulong final1 = CCreateObject.LoftSolid(ref pidList1[0], pidList1.Length);
                CCreateObject.ObjectDelete(pid1);
                CCreateObject.ObjectDelete(pid2);
                //凸起的半圆下面的孔
                double x = x2 + L2;
                double y = z1 - y1 + L2 * Math.Tan(ha);
                double x1p = x2;
                double y1p = z1 - y1 + W2;
                double R1 = 12;
                // x0p is where the perpendicular bisector of the two edge points (x, y) and (x1p,
                // y1p) crosses Y=0. Together with the slope yk, this bisector is X = x0p − yk·Y.
                double x0p = (x1p * x1p - x * x + y1p * y1p - y * y) / (2 * x1p - 2 * x);
                double yk = (y1p - y) / (x1p - x);
                double bb = 1 + yk * yk;
                double aa = 2 * (x - x0p) * yk - 2 * y;
                double cc = (x - x0p) * (x - x0p) + y * y - R1 * R1;
                // Putting the bisector into the circle of radius R1 around (x, y) gives the
                // quadratic bb·Y² + aa·Y + cc = 0. Its root is the centre of a radius-12 circle
                // that passes through both points. For a chord of 10 the centre sits
                // √(144−25)≈10.9 from the chord's midpoint. If the points are more than 24 apart,
                // the discriminant is negative and the result is NaN.
                double y0p = (-aa - Math.Sqrt(aa * aa - 4 * bb * cc)) / (2 * bb);
                double x0pp = x0p - yk * y0p;
                ulong cirId1 = CCreateObject.CreateCircle(new Point(x0pp, y0p, z2), R1);
                // The 0.1 circle on the slab's top corner serves as a near-point tip, so the loft
                // gives a cone-like body.
                ulong cirId1_1 = CCreateObject.CreateCircle(new Point(x2, z1 - y1, z2 + H), 0.1);
                ulong[] circleIdArr1 = { cirId1, cirId1_1 };
                ulong circleBody1 = CCreateObject.LoftSolid(ref circleIdArr1[0], circleIdArr1.Length);
                CCreateObject.ObjectDelete(cirId1);
                CCreateObject.ObjectDelete(cirId1_1);
                //提取两个实体相切的部分
                ulong[] idArray1 = { final1, circleBody1 };
                // The intersection keeps only the part of the slab that lies inside this cone.
                ulong interRes1 = CCreateObject.BoolIntersection(ref idArray1[0], idArray1.Length);
                //绘制中柱

                Point[] points3 = new Point[]
                {
                    new Point(x2, z1-y1, z2),
                    new Point(x2+L2 + op, z1-y1 + (L2 + op) * Math.Tan(ha),z2),
                    new Point(x2+L2 + op, z1+y1 + (L2 + op) * Math.Tan(ha),z2),
                    new Point(x2, z1+y1,z2)
                };
                Point[] points4 = new Point[]
                {
                    new Point(x2, z1-y1, z2 + H),
                    new Point(x2+L2 + op, z1-y1 + (L2 + op) * Math.Tan(ha), z2 + H),
                    new Point(x2+L2 + op, z1+y1 + (L2 + op) * Math.Tan(ha), z2 + H),
                    new Point(x2, z1+y1,z2 + H)
                };
                ulong pid3 = CCreateObject.CreatePline(ref points3[0], points3.Length, true);
                ulong pid4 = CCreateObject.CreatePline(ref points4[0], points4.Length, true);
                ulong[] pidList2 = { pid3, pid4 };
                ulong final2 = CCreateObject.LoftSolid(ref pidList2[0], pidList2.Length);
                CCreateObject.ObjectDelete(pid3);
                CCreateObject.ObjectDelete(pid4);
                //凸起的半圆下面的孔
                double xx = x2 + L2;
                double yy = z1 + y1 + L2 * Math.Tan(ha);
                double x1pp = x2;
                double y1pp = z1 + y1 - W2;
                double R2 = 12;
                double x0pp_1 = (x1pp * x1pp - xx * xx + y1pp * y1pp - yy * yy) / (2 * x1pp - 2 * xx);
                double yk1 = (y1pp - yy) / (x1pp - xx);
                double bb1 = 1 + yk1 * yk1;
                double aa1 = 2 * (xx - x0pp_1) * yk1 - 2 * yy;
                double cc1 = (xx - x0pp_1) * (xx - x0pp_1) + yy * yy - R2 * R2;
                // This second block is a mirror of the first, on the other long edge. It takes the
                // plus root so that the centre falls on the opposite side.
                double y0pp = (-aa1 + Math.Sqrt(aa1 * aa1 - 4 * bb1 * cc1)) / (2 * bb1);
                double x0ppp = x0pp_1 - yk1 * y0pp;
                ulong cirId2 = CCreateObject.CreateCircle(new Point(x0ppp, y0pp, z2), R2);
                ulong cirId2_1 = CCreateObject.CreateCircle(new Point(x2, z1 + y1, z2 + H), 0.1);
                ulong[] circleIdArr2 = { cirId2, cirId2_1 };
                ulong circleBody2 = CCreateObject.LoftSolid(ref circleIdArr2[0], circleIdArr2.Length);
                CCreateObject.ObjectDelete(cirId2);
                CCreateObject.ObjectDelete(cirId2_1);
                //提取两个实体相切的部分
                ulong[] idArray2 = { final2, circleBody2 };
                ulong interRes2 = CCreateObject.BoolIntersection(ref idArray2[0], idArray2.Length);
                ulong[] ids2 = { interRes1, interRes2 };
                // The two clipped pieces are joined into one body. Only this body gets the
                // transform, the data and the colour.
                ulong unionRes2 = CCreateObject.BoolUnion(ref ids2[0], ids2.Length);
                CCreateObject.ObjectTransform_Z(unionRes2, rotateVal);
                // The transform is applied while the body is still in local coordinates. This move
                // then carries the local point (0,0,0) to (x, y, z).
                CCreateObject.ObjectMove(unionRes2, new Point(0, 0, 0), new Point(x0, y0, z0));
                foreach(var item in s)
                {
                    Tools.AddXData(unionRes2, item.Key, item.Value);
                }
                foreach (var item in d)
                {
                    // Numbers are stored as text through ToString, alongside the string inputs.
                    Tools.AddXData(unionRes2, item.Key, item.Value.ToString());
                }
                // WebColorConverter accepts colour names or hex text such as "#FF0000". If the
                // "color" key is missing, the lookup throws.
                System.Drawing.Color color = (System.Drawing.Color)new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(unionRes2, color.R, color.G, color.B);
            });
        }
    }
}
