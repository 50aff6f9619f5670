/*
 * Declares the library's shared value types: an enum naming how an expand is done, with unknow at
 * -1, and structs that carry point pairs, point heights and fitted parameter sets as bare fields
 * with no methods of their own.
 */
using Algorithm;
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// The explicit values fix each member's integer, so a cast from int gives unknow for -1 and
    /// expand for 0.
    /// </summary>
    public enum ExpandMethod
    {
        unknow = -1,
        expand = 0,
        translation = 1,
        morph = 2
    }

    public struct ZHDXY
    {
        private double x;
        private double y;

        private double x1;
        private double y1;

        private double x_;
        private double y_;

        private double x1_;
        private double y1_;

    }

    public struct ZHDLGOCalusOneStep
    {
        public int ID;
        public double SX;
        public double SY;
        public double DX;
        public double DY;
    }

    public struct QUADATIACalusFour
    {
        public int ID;
        public double SX;
        public double SY;
        public double DX;
        public double DY;
    }


    public struct QUADATIACalusH
    {
        public double X;
        public double Y;
        public double Z;
        public double H;
    }

    public struct ZHDLGOCalusOneStepSeven
    {
        public int ID;
        public double X0;
        public double Y0;
        public double H;
        public double x;
        public double y;
        public double h;
    }

    public struct QUADATIACalusSeven
    {
        public int ID;
        public double B;
        public double L;
        public double H;
        public double x;
        public double y;
        public double h;
    }


    /// <summary>
    /// One axis of a polynomial fit; the editor control reads and writes fields of these eight
    /// names on PolyFit.N and PolyFit.E, one text box each.
    /// </summary>
    public struct ParaPolyFitOne
    {
        public double OriRso;
        public double OriCsni;
        public double R;
        public double A1;
        public double A2;
        public double A3;
        public double A4;
        public double A5;
    }

    public struct ParaPolyRegressionOne
    {
        public double A00;
        public double A01;
        public double A10;
        public double A11;
    }

}
