/*
 * Estimates east and north shifts at one point (L east, B north) from a binary grid file by
 * reading the 4x4 block of grid nodes around it. The file starts with six doubles (x0, x1, y0, y1,
 * Xint, Yint), followed by 16-byte node records stored row by row, each an east value then a north
 * value. doInterpolation opens the file and calls loadArrays, which locates the cell and fills the
 * shared arrays nc (record numbers of the 16 nodes) and ff (powers of the cell fractions).
 * doInterpolation then reads those records and combines them by bilinear or B-spline
 * interpolation, and the results are read through the two getters.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    public class Interpolation_2D
    {
        private string fileName;
        private double shift_value_E;
        private double shift_value_N;
        private double B;
        private double L;
        private double shift_value1;

        /// <summary>
        /// Returns 0 only when the point lies strictly inside the grid with at least one full cell
        /// margin on each side, so the block from column i-1 to i+2 and row j-1 to j+2 exists.
        /// Returns -1 on a header read failure or an out-of-range point; a file shorter than 48
        /// bytes ends in EndOfStreamException, which is an IOException.
        /// </summary>
        protected int loadArrays(BinaryReader fs)
        {
            double dx,dy,minx,miny;
            long i,j,imax;
            double x0,x1,y0,y1,Xint,Yint;
            try
            {
                fs.BaseStream.Seek(0,SeekOrigin.Begin);
                x0 = fs.ReadDouble();
                x1 = fs.ReadDouble();
                y0 = fs.ReadDouble();
                y1 = fs.ReadDouble();
                Xint = fs.ReadDouble();
                Yint = fs.ReadDouble();
             }
            catch(IOException)  
            {
                return -1;
            }
            // Column count, rounded: x0=0, x1=10 and Xint=1 give (long)11.5 = 11.
            imax = (long)((x1 - x0) / Xint +1.5);
            if((L <= x0+Xint)||(L>=x1-Xint)||(B<=y0+Yint)||(B >=y1-Yint)){
                return -1;
            }
            // After the range check both quotients are positive, so i and j are the indices of the
            // cell that holds the point.
            i = Math.Abs((long)((L-x0)/ Xint));
            j = Math.Abs((long)((B-y0)/ Yint));
            minx = x0+i*Xint;
            miny = y0+j*Yint;
            // dx and dy are the point's fractions across cell (i, j), each in [0,1).
            dx = (L - minx) / Xint;
            dy = (B - miny) / Yint;
            // ff[1+a+4b] holds dx^a*dy^b for a and b in 0..3; index 0 is unused.
            ff[1] = 1.0;
            ff[2] = dx;
            ff[3] = dx*dx;
            ff[4] = dx*dx*dx;
            ff[5] = dy;
            ff[6] = dx*dy;
            ff[7] = dx*dx*dy;
            ff[8] = dx*dx*dx*dy;
            ff[9] = dy*dy;
            ff[10] = dx*dy*dy;
            ff[11] = dx*dx*dy*dy;
            ff[12] = dx*dx*dx*dy*dy;
            ff[13] = dy*dy*dy;
            ff[14] = dx*dy*dy*dy;
            ff[15] = dx*dx*dy*dy*dy;
            ff[16] = dx*dx*dx*dy*dy*dy;
            // nc[1+c+4r] is the 1-based record number of the node at column i-1+c, row j-1+r, so
            // nc[6], nc[7], nc[10] and nc[11] are the corners of the point's cell.
            nc[6] = j*imax+i+1;
            nc[1] = (j-1)*imax+i;
            nc[2] = (j-1)*imax+i+1;
            nc[3] = (j-1)*imax+i+2;
            nc[4] = (j-1)*imax+i+3;
            nc[5] = j*imax+i;
            nc[7] = j*imax+i+2;
            nc[8] = j*imax+i+3;
            nc[9] = (j+1)*imax+i;
            nc[10] = (j+1)*imax+i+1;
            nc[11] = (j+1)*imax+i+2;
            nc[12] = (j+1)*imax+i+3;
            nc[13] = (j+2)*imax+i;
            nc[14] = (j+2)*imax+i+1;
            nc[15] = (j+2)*imax+i+2;
            nc[16] = (j+2)*imax+i+3;
            return 0;
        }
        protected long[] nc = new long[17];
        protected double[] ff = new double[17];

        public Interpolation_2D(double cEast,double cNorth,string cfileName)
        {
            this.B = cNorth;
            this.L = cEast;
            this.fileName = cfileName;
        }
        public double getShift_value_E()
        {
            return shift_value_E;
        }
        public double getShift_value_N()
        {
            return shift_value_N;
        }
        public int doInterpolation(int method)
        {
            int loadResult;
            int  nullflag=0;
            double[] tablenroE =new double[ 17 ];
            double[] tablenroN =new double[ 17 ];
            double tempvalue=0.0;

            // The file is opened before the try, so a failure to open reaches the caller as an
            // exception instead of -1.
            FileStream fs = new FileStream(this.fileName, FileMode.Open,FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                loadResult = loadArrays(br);
                if( loadResult == 0 )
                {
                    for( int i =1; i<= 16;i++)
                    {
                        // Records start after the 48-byte header: record n's east value is at
                        // 48+(n-1)*16, and its north value is 8 bytes later.
                        br.BaseStream.Seek(nc[i]*16-16+48,SeekOrigin.Begin);
                        tempvalue=br.ReadDouble();   //遍历vRaw文件得到tablenroE值
                        // A value that truncates to 999 marks a node without data; any such node
                        // among the 16 makes the call return -1 and leaves the shift fields
                        // unchanged.
                        if((int)tempvalue==999)nullflag=-1;
                        else
                        {
                            tablenroE[i]=tempvalue;
                        }

                        br.BaseStream.Seek(nc[i]*16-8+48,SeekOrigin.Begin);
                        tempvalue=br.ReadDouble();   //遍历vRaw文件得到tablenroN值
                        if((int)tempvalue==999)nullflag=-1;
                        else
                        {
                            tablenroN[i]=tempvalue;
                        }
                    } 
                    if(nullflag!=0)
                    {
                        br.Close();
                        return -1;
                    }
                    if(method==1)  //1表示双线性插值
                    {
                        //得到了00点周围的16个相邻点的值
                        shift_value_E = GetBiLinear(ff,tablenroE);
                        shift_value_N = GetBiLinear(ff,tablenroN);
                    }
                    else 
                    {
                        //2表示B样条插值
                        BSplineInterpolation bsi = new BSplineInterpolation();
                        bsi.doBSInterpolation(ff,tablenroE);
                        shift_value_E = bsi.getShift_value();
                        bsi.doBSInterpolation(ff,tablenroN);
                        shift_value_N = bsi.getShift_value();
                     }
                }
                else
                    return -1;
            }
            catch(IOException)  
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
        /// Picks the corner nearest the point by rounding dx and dy, e.g. dx=0.7 and dy=0.2 give
        /// az[7].
        /// </summary>
        private double GetNearEast(double[] ff,double[] az)
        {
            double c2 = ff[2];
            double c5 = ff[5];

            if( c2 > 0.5 ){
                if( c5 > 0.5 ){
                    return az[11];
                }else{
                    return az[7]; }
            }else{
                if( c5 > 0.5 ){
                    return az[10];
                }else{
                    return az[6];
                }
            }
        }

        /// <summary>
        /// Bilinear blend of the four cell corners using only dx and dy; corners 1, 3, 5, 7 with
        /// dx=dy=0.5 give 1+1+2+0 = 4.
        /// </summary>
        private double GetBiLinear(double[] ff,double[] az)  //1表示双线性插值
        {
            double c2 = ff[2];
            double c5 = ff[5];
            double z6 = az[6];
            double z7 = az[7];
            double z10 = az[10];
            double z11 = az[11];
            return z6+(z7-z6)*c2+(z10-z6)*c5+(z6-z7-z10+z11)*c2*c5;
        }

    }

}
