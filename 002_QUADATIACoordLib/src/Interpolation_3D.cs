/*
 * Reads a binary grid of three-channel shift values and interpolates the three shifts at one
 * east/north point given to the constructor. The file starts with six doubles (min X, max X, min
 * Y, max Y, X spacing, Y spacing), followed by nodes stored row by row with three doubles each.
 * loadArrays reads that header, finds the cell holding the point, stores its fractional position
 * as powers in ff and the 1-based node numbers of a 4×4 block in nc. doInterpolation then seeks
 * each of those nodes, reads its three values and combines them, keeping the results in fields
 * read back through the getters.
 */
using System;
using System.IO;
namespace QUADATIA.CoordLib
{
    class Interpolation_3D
    {
        /// <summary>
        /// 1-based node numbers of the 4×4 block in slots 1 to 16; rows run from one below the cell
        /// to two above, columns from one left to two right.
        /// </summary>
        protected long[] nc = new long[17];

        /// <summary>
        /// Slot 1 + i + 4j holds fx^i·fy^j for i and j from 0 to 3, where fx = ff[2] and fy = ff[5]
        /// are the point's fractions across its cell.
        /// </summary>
        protected double[] ff = new double[17];  //近邻点数、常量数

        private string fileName;

        private double shift_value_E;

        private double shift_value_N;

        private double shift_value_Z;

        private double B;

        private double L;

        private double shift_value1;//声明一个通用中间值

        protected int loadArrays(BinaryReader fs)
        {
            double offsetX, offsetY;
            long rowCount, nx, ny;

            double dMinX, dMaxX, dMinY, dMaxY, dSpaceX, dSpaceY;    //声明格网变量
            try
            {
                //重新定位偏移量
                fs.BaseStream.Seek(0L, SeekOrigin.Begin);
                //读取格网头文件
                dMinX = fs.ReadDouble();
                dMaxX = fs.ReadDouble();
                dMinY = fs.ReadDouble();
                dMaxY = fs.ReadDouble();
                dSpaceX = fs.ReadDouble();
                dSpaceY = fs.ReadDouble();
            }
            catch (IOException)
            {
                return -1;
            }
            // Nodes per row, counting both ends: a span of 10 with spacing 2 gives 6. The quotient
            // is rounded, as 0.7 / 0.1 comes out just below 7.
            rowCount = (long)((dMaxX - dMinX) / dSpaceX + 1.5);//计算格网的chn的行的点数
            // The point must lie more than one spacing inside every edge, so the block, reaching
            // one node left and below and two right and above, stays inside the grid.
            if (L <= dMinX + dSpaceX || L >= dMaxX - dSpaceX || B <= dMinY + dSpaceY || B >= dMaxY - dSpaceY)//判断坐标是否在格网内部，若在四个边角则返回-1
            {
                return -1;
            }
            //读取左下角坐标
            nx = Math.Abs((long)((L - dMinX) / dSpaceX));
            ny = Math.Abs((long)((B - dMinY) / dSpaceY));
            offsetX = dMinX + nx * dSpaceX;
            offsetY = dMinY + ny * dSpaceY;
            //数据转化
            offsetX = (L - offsetX) / dSpaceX;
            offsetY = (B - offsetY) / dSpaceY;
            //系数矩阵的准备
            ff[1] = 1.0;
            ff[2] = offsetX;
            ff[3] = offsetX * offsetX;
            ff[4] = offsetX * offsetX * offsetX;
            ff[5] = offsetY;
            ff[6] = offsetX * offsetY;
            ff[7] = offsetX * offsetX * offsetY;
            ff[8] = offsetX * offsetX * offsetX * offsetY;
            ff[9] = offsetY * offsetY;
            ff[10] = offsetX * offsetY * offsetY;
            ff[11] = offsetX * offsetX * offsetY * offsetY;
            ff[12] = offsetX * offsetX * offsetX * offsetY * offsetY;
            ff[13] = offsetY * offsetY * offsetY;
            ff[14] = offsetX * offsetY * offsetY * offsetY;
            ff[15] = offsetX * offsetX * offsetY * offsetY * offsetY;
            ff[16] = offsetX * offsetX * offsetX * offsetY * offsetY * offsetY;
            //内插节点
            nc[6] = ((ny * rowCount) + nx + 1L);
            nc[1] = ((ny - 1L) * rowCount + nx);
            nc[2] = ((ny - 1L) * rowCount + nx + 1L);
            nc[3] = ((ny - 1L) * rowCount + nx + 2L);
            nc[4] = ((ny - 1L) * rowCount + nx + 3L);
            nc[5] = (ny * rowCount + nx);
            nc[7] = (ny * rowCount + nx + 2L);
            nc[8] = (ny * rowCount + nx + 3L);
            nc[9] = ((ny + 1L) * rowCount + nx);
            nc[10] = ((ny + 1L) * rowCount + nx + 1L);
            nc[11] = ((ny + 1L) * rowCount + nx + 2L);
            nc[12] = ((ny + 1L) * rowCount + nx + 3L);
            nc[13] = ((ny + 2L) * rowCount + nx);
            nc[14] = ((ny + 2L) * rowCount + nx + 1L);
            nc[15] = ((ny + 2L) * rowCount + nx + 2L);
            nc[16] = ((ny + 2L) * rowCount + nx + 3L);

            //返回值为0表示成功完成
            return 0;
        }

        public Interpolation_3D(double cEast, double cNorth, string cfileName)
        {
            // North goes to B and is compared with the grid's Y range; east goes to L and the X
            // range.
            B = cNorth;
            L = cEast;
            fileName = cfileName;
        }

        /// <summary>
        /// These return 0 until a call of doInterpolation succeeds; a failed call leaves the
        /// previous values.
        /// </summary>
        public double getShift_value_E()
        {
            return shift_value_E;
        }

        public double getShift_value_N()
        {
            return shift_value_N;
        }

        public double getShift_value_Z()
        {
            return shift_value_Z;
        }

        /// <summary>
        /// method 1 interpolates all three channels bilinearly; any other value uses
        /// BSplineInterpolation for all three channels. Returns 0 on success and -1 on failure.
        /// </summary>
        public int doInterpolation(int method)
        {
            int returnint = 0;  //默认返回值为0
            double[] az = new double[17];  //格网的三个通道
            double[] cz = new double[17];  //格网的三个通道
            double[] dz = new double[17];  //格网的三个通道

            double value = 0.0;
            int invalid = 0;

            // Opening happens before the try, so a missing or locked file throws to the caller
            // instead of returning -1.
            FileStream fs = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);  //声明文件的流
            BinaryReader br = new BinaryReader(fs);  //声明文件的读取器

            try
            {
                returnint = loadArrays(br);
                if (returnint == 0)
                {
                    for (int i = 1; i <= 16; i++)
                    {
                        //修改指针位置
                        br.BaseStream.Seek(nc[i] * 24L - 24L + 48L, SeekOrigin.Begin);
                        value = br.ReadDouble();
                        // Any of the 48 values whose integer part is 999 marks the whole set
                        // invalid, checked only after all reads; the cast truncates, so 999.7
                        // matches and -999 does not.
                        if ((int)value == 999)
                        {
                            invalid = -1;
                        }
                        az[i] = value;
                        //修改指针位置
                        br.BaseStream.Seek(nc[i] * 24L - 16L + 48L, SeekOrigin.Begin);
                        value = br.ReadDouble();
                        if ((int)value == 999)
                        {
                            invalid = -1;
                        }
                        cz[i] = value;
                        //修改指针位置
                        br.BaseStream.Seek(nc[i] * 24L - 8L + 48L, SeekOrigin.Begin);
                        value = br.ReadDouble();
                        if ((int)value == 999)
                        {
                            invalid = -1;
                        }
                        dz[i] = value;
                    }
                    if (invalid != 0)
                    {
                        br.Close();
                        return -1;
                    }
                    if (method == 1)
                    {
                        shift_value_E = GetBiLinear(ff, az);
                        shift_value_N = GetBiLinear(ff, cz);
                        shift_value_Z = GetBiLinear(ff, dz);
                    }
                    else
                    {
                        BSplineInterpolation interpolation = new BSplineInterpolation();
                        interpolation.doBSInterpolation(ff, az);
                        shift_value_E = interpolation.getShift_value();
                        interpolation.doBSInterpolation(ff, cz);
                        shift_value_N = interpolation.getShift_value();
                        interpolation.doBSInterpolation(ff, dz);
                        shift_value_Z = interpolation.getShift_value();
                    }

                }
                else
                {
                    return -1;
                }
            }
            catch (IOException)
            {
                return -1;
            }
            finally
            {
                br.Close();
            }
            return 0;

        }

        /// <summary>
        /// Picks the corner value nearest the point; a fraction of exactly 0.5 goes to the left or
        /// lower corner.
        /// </summary>
        private double GetNearEast(double[] ff, double[] az)
        {
            double X_var = ff[2];
            double Y_var = ff[5];

            if (X_var > 0.5)
            {
                if (Y_var > 0.5)
                {
                    return az[11];
                }
                else
                {
                    return az[7];
                }
            }
            else
            {
                if (Y_var > 0.5)
                {
                    return az[10];
                }
                else
                {
                    return az[6];
                }
            }
        }

        private double GetBiLinear(double[] ff, double[] az)
        {
            double X_var = ff[2];
            double Y_var = ff[5];

            double az6 = az[6];
            double az7 = az[7];
            double az10 = az[10];
            double az11 = az[11];


            // Bilinear blend of the four cell corners. Example: corners 0, 2, 4 and 6 at fractions
            // 0.5 and 0.5 give 0 + 1 + 2 + 0 = 3, their mean.
            double ins = az6 + (az7 - az6) * X_var + (az10 - az6) * Y_var + (az6 - az7 - az10 + az11) * X_var * Y_var;
            return ins;
        }
    }
}
