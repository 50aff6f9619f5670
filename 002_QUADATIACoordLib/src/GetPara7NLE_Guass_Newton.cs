/*
 * Fits seven parameters (three shifts, three rotation angles and a scale factor) that carry the
 * points of P1 onto the matching points of P2, by Gauss-Newton iteration. Solve runs the loop:
 * FuncMJ fills the coefficient matrix b from the current field x, Func predicts coordinates, and
 * their gaps to P2 go into l. A generalized-inverse solve of b·dx = l then gives the increment dx,
 * which CalculateStep scales by a step length found from Phi before x is moved. All state lives in
 * public fields, and each Solve call restarts from fixed start values.
 */
using System;
using Algorithm;
namespace  QUADATIA.CoordLib
{
    internal class GetPara7NLE_Guass_Newton
    {
        public ZHDPT[] P1;
        public ZHDPT[] P2;
        /// <summary>
        /// Count of scalar observations, three per point; it is set from P1's length, so P2 must
        /// hold at least as many points or the loops in Solve and Phi index past its end.
        /// </summary>
        public int N;
        /// <summary>
        /// Parameter vector: slots 0 to 2 are shifts, 3 to 5 are angles in radians, and 6 is the
        /// scale factor itself (1 means no change), not the parts-per-million K.
        /// </summary>
        public double[] x;
        public double[] dx;
        public double[] y;
        public double[,] b;
        public double[] l;
        public GetPara7NLE_Guass_Newton(ZHDPT[] x1, ZHDPT[] x2)
        {
            this.P1 = x1;
            this.P2 = x2;
            this.N = x1.Length * 3;
            this.x = new double[7];
            this.dx = new double[7];
            this.b = new double[N, 7];
            this.l = new double[N];
            this.y = new double[N];
        }
        /// <summary>
        /// 残差方程
        /// </summary>
        private double[] Func(double[] x)
        {
            double[] computed = new double[N];
            QUADATIASevenPar p7;
            p7 = new QUADATIASevenPar();
            p7.DX = x[0]; p7.DY = x[1]; p7.DZ = x[2];
            p7.WX = x[3]; p7.WY = x[4]; p7.WZ = x[5];
            p7.K = (x[6] - 1) * 1000000;
            for (int i = 0; i < N / 3; i++)
            {
                ZHDPT moved = Translate7(P1[i], p7);
                computed[3 * i] = moved.X;
                computed[3 * i + 1] = moved.Y;
                computed[3 * i + 2] = moved.Z;
            }
            return computed;
        }

        /// <summary>
        /// Rotates by the matrix built from WX, WY and WZ, then scales, then shifts, so DX, DY and
        /// DZ are not scaled. Example: no rotation, K = 2 and point (1000, 0, 0) give X = 1000.002
        /// + DX.
        /// </summary>
        public ZHDPT Translate7(ZHDPT xyz,QUADATIASevenPar p7)
        {
            ZHDPT retPT;
            retPT = new ZHDPT();
            double r11 = Math.Cos(p7.WY) * Math.Cos(p7.WZ);
            double r12 = Math.Cos(p7.WY) * Math.Sin(p7.WZ);
            double r13 = -Math.Sin(p7.WY);
            double r21 = Math.Sin(p7.WX) * Math.Sin(p7.WY) * Math.Cos(p7.WZ) - Math.Cos(p7.WX) * Math.Sin(p7.WZ);
            double r22 = Math.Sin(p7.WX) * Math.Sin(p7.WY) * Math.Sin(p7.WZ) + Math.Cos(p7.WX) * Math.Cos(p7.WZ);
            double r23 = Math.Sin(p7.WX) * Math.Cos(p7.WY);
            double r31 = Math.Cos(p7.WX) * Math.Sin(p7.WY) * Math.Cos(p7.WZ) + Math.Sin(p7.WX) * Math.Sin(p7.WZ);
            double r32 = Math.Cos(p7.WX) * Math.Sin(p7.WY) * Math.Sin(p7.WZ) - Math.Sin(p7.WX) * Math.Cos(p7.WZ);
            double r33 = Math.Cos(p7.WX) * Math.Cos(p7.WY);
            retPT.X = r11 * xyz.X + r12 * xyz.Y + r13 * xyz.Z;
            retPT.Y = r21 * xyz.X + r22 * xyz.Y + r23 * xyz.Z;
            retPT.Z = r31 * xyz.X + r32 * xyz.Y + r33 * xyz.Z;
            retPT.X = retPT.X * (p7.K * 0.000001 + 1);
            retPT.Y = retPT.Y * (p7.K * 0.000001 + 1);
            retPT.Z = retPT.Z * (p7.K * 0.000001 + 1);
            retPT.X = retPT.X + p7.DX;
            retPT.Y = retPT.Y + p7.DY;
            retPT.Z = retPT.Z + p7.DZ;
            return retPT;
        }
        /// <summary>
        /// 残差方程系数矩阵
        /// </summary>
        private void FuncMJ()
        {
            double r11 = Math.Cos(x[4]) * Math.Cos(x[5]);
            double r12 = Math.Cos(x[4]) * Math.Sin(x[5]);
            double r13 = -Math.Sin(x[4]);
            double r21 = Math.Sin(x[3]) * Math.Sin(x[4]) * Math.Cos(x[5]) - Math.Cos(x[3]) * Math.Sin(x[5]);
            double r22 = Math.Sin(x[3]) * Math.Sin(x[4]) * Math.Sin(x[5]) + Math.Cos(x[3]) * Math.Cos(x[5]);
            double r23 = Math.Sin(x[3]) * Math.Cos(x[4]);
            double r31 = Math.Cos(x[3]) * Math.Sin(x[4]) * Math.Cos(x[5]) + Math.Sin(x[3]) * Math.Sin(x[5]);
            double r32 = Math.Cos(x[3]) * Math.Sin(x[4]) * Math.Sin(x[5]) - Math.Sin(x[3]) * Math.Cos(x[5]);
            double r33 = Math.Cos(x[3]) * Math.Cos(x[4]);
            for (int i = 0; i < N / 3; i++)
            {
                double r31_;
                double r32_;
                double r33_;
                double r21_;
                double r22_;
                double r23_;
                double r11_;
                double r12_;
                double r13_;

                r11_ = x[6] * ( -Math.Sin(x[4]) * Math.Cos(x[5]) * P1[i].X - Math.Sin(x[4]) * Math.Sin(x[5]) * P1[i].Y  - Math.Cos(x[4]) * P1[i].Z);
                r12_ = x[6] * ( -r12 * P1[i].X + r11 * P1[i].Y);
                r13_ = r11 * P1[i].X + r12 * P1[i].Y + r13 * P1[i].Z;
                r21_ = x[6] * (r11 * Math.Sin(x[3]) * P1[i].X + r12 * Math.Sin(x[3]) * P1[i].Y - Math.Sin(x[3]) * Math.Sin(x[4]) * P1[i].Z);
                r22_ = x[6] * ( -r22 * P1[i].X + r21 * P1[i].Y);
                r23_ = r21 * P1[i].X + r22 * P1[i].Y + r23 * P1[i].Z;
                r31_ = x[6] * (r11 * Math.Cos(x[3]) * P1[i].X + r12 * Math.Cos(x[3]) * P1[i].Y - Math.Cos(x[3]) * Math.Sin(x[4]) * P1[i].Z);
                r32_ = x[6] * ( -r32 * P1[i].X + r31 * P1[i].Y);
                r33_ = r31 * P1[i].X + r32 * P1[i].Y + r33 * P1[i].Z;
                b[3 * i, 0] = 1; b[3 * i, 1] = 0; b[3 * i, 2] = 0; b[3 * i, 3] = 0 ; b[3 * i, 4] = r11_; b[3 * i, 5] = r12_; b[3 * i, 6] = r13_;
                b[3 * i + 1, 0] = 0; b[3 * i + 1, 1] = 1; b[3 * i + 1, 2] = 0; b[3 * i + 1, 3] = x[6] * r33_; b[3 * i + 1, 4] = r21_; b[3 * i + 1, 5] = r22_; b[3 * i + 1, 6] = r23_;
                b[3 * i + 2, 0] = 0; b[3 * i + 2, 1] = 0; b[3 * i + 2, 2] = 1; b[3 * i + 2, 3] = -x[6] * r23_; b[3 * i + 2, 4] = r31_; b[3 * i + 2, 5] = r32_; b[3 * i + 2, 6] = r33_;
            }
        }

        /// <summary>
        /// 目标函数
        /// </summary>
        private double Phi(double[] x)
        {
            double[] V = Func(x);
            double vv = 0;
            double[] L2 = new double[N];


            for (int i = 0; i < N / 3; i++)
            {
                L2[3 * i] = P2[i].X;
                L2[3 * i + 1] = P2[i].Y;
                L2[3 * i + 2] = P2[i].Z;
            }

            for (int i = 0; i < N; i++)
            {
                vv = vv + (V[i] - L2[i]) * (V[i] - L2[i]);
            }
            return vv;
        }
        /// <summary>
        /// 步长
        /// </summary>
        private double CalculateStep()
        {
             double lam, y1, y2, y3;
             double[] x1 = new double[7];
             double[] x2 = new double[7];
             double[] x3 = new double[7];
            for (int i = 0; i < 7; i++)
            {
                x1[i] = x[i];
                x2[i] = x[i] + 0.5 * dx[i];
                x3[i] = x[i] + dx[i];
            }
            y1 = Phi(x1);
            y2 = Phi(x2);
            y3 = Phi(x3);
            // Vertex of the parabola through (0, y1), (0.5, y2) and (1, y3). Example: y1 = 4, y2 =
            // 1, y3 = 0 gives 0.5 + 0.25·4/2 = 1, the full step. When the three values lie on a
            // line the denominator is 0 and lam comes out infinite or NaN.
            lam = 0.5 + 0.25 * ((y1 - y3) / (y1 - 2 * y2 + y3));
            return lam;
        }
        /// <summary>
        /// 求解
        /// </summary>
        public QUADATIASevenPar Solve()
        {
            x[0] = 10; x[1] = 10;x[2] = 10; x[3] = 0.1; x[4] = 0.1; x[5] = 0.1;x[6] = 1;
            Matrix B = new Matrix();
            Matrix L = new Matrix();
            Matrix Adx = new Matrix();
            Matrix BN = new Matrix();
            Matrix svdU = new Matrix();
            Matrix svdV = new Matrix();

            int i = 0;
            bool goOn;
            do
            {
                i++;
                FuncMJ();
                y = Func(x);
                ZHDPT L2 = new ZHDPT();
                for (int j = 0; j < N / 3; j++)
                {
                    L2 = P2[j];
                    // Observed minus predicted, the right-hand side for the increment.
                    l[3 * j] = L2.X - y[3 * j];
                    l[3 * j + 1] = L2.Y - y[3 * j + 1];
                    l[3 * j + 2] = L2.Z - y[3 * j + 2];
                }
                B = new Matrix(b);
                L = new Matrix(N, 1, l);
                LEquations ll = new LEquations(B, L);
                // The increment lands in Adx; dx must be replaced before CalculateStep, which
                // reads the field dx to place its trial points.
                ll.GetRootsetGinv(Adx, BN, svdU, svdV, 0.0000000000001);
                dx = Adx.GetData();
                double a = CalculateStep();
                for (int j = 0; j < 7; j++)
                {
                    x[j] = x[j] + a * dx[j];
                }
                // Stops once every full increment, before scaling by a, is at most EPS, or after
                // LimtIteration passes; the count is checked after the work, so at most 10 passes
                // run.
                goOn = ((Math.Abs(dx[0]) > EPS || Math.Abs(dx[1]) > EPS || Math.Abs(dx[2]) > EPS || Math.Abs(dx[3]) > EPS || Math.Abs(dx[4]) > EPS || Math.Abs(dx[5]) > EPS || Math.Abs(dx[6]) > EPS) && i < LimtIteration);
            }
            while (goOn);
            QUADATIASevenPar p7 = new QUADATIASevenPar();
            p7.DX = x[0]; p7.DY = x[1]; p7.DZ = x[2];
            p7.WX = x[3]; p7.WY = x[4]; p7.WZ = x[5];
            // K is returned in parts per million: a factor of 0.999997 becomes -3.
            p7.K = (x[6] - 1) * 1000000;
            return p7;
        }
        /// <summary>
        /// 终止常数
        /// </summary>
        public const double EPS =  0.00000001    ;
        /// <summary>
        /// 最多迭代次数
        /// </summary>
        public const int LimtIteration = 10;
    }
}
