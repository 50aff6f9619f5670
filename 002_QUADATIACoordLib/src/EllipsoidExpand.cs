/*
 * Computes how latitude, longitude and height change when a reference ellipsoid is altered by a
 * height H0 at a point (B0, L0). Init stores the axis, inverse flattening, eccentricity and method
 * in static fields that every getter reads, so Init must run first. GetDeltaA and GetDeltaF give
 * the changes to the ellipsoid parameters, and GetDeltaB and GetDeltaH call them to turn those
 * changes into per-point corrections. In the translation method, the ellipsoid is instead shifted
 * by a vector along the normal at (B0, L0).
 */
using System;

namespace QUADATIA.CoordLib
{
	public static class EllipsoidExpand
	{
        public static double A = 0;
        public static double F = 0;
        public static double E1 = 0;
        public static double B0 = 0;
        public static double L0 = 0;
        public static double H0 = 0;
        /// <summary>
        /// Stays unknow until Init runs; before then every getter returns 0, because H0 is still 0.
        /// </summary>
        private static ExpandMethod expandmethod = ExpandMethod.unknow;



        public static void Init(double a, double f, double iB0, double iL0, double iH0,ExpandMethod iexpandmethod)
		{
			A = a; 
			F = f;
			// f is used as inverse flattening, since b = a(1 - 1/f); e.g. a = 6378137 and f =
			// 298.257223563 give b ≈ 6356752.3 and E1 ≈ 0.00669438.
			double b = a*((f-1.0)/f);      
			E1 = (a*a-b*b)/(a*a);
            B0 = iB0;
			L0 = iL0;
			H0 = iH0;
            expandmethod = iexpandmethod;
		}	

        /// <summary>
        /// The final else branch, which covers unknow and any other value, repeats the expand
        /// formula.
        /// </summary>
        public static double GetDeltaA()
        {
            if (expandmethod == ExpandMethod.expand)
            {
                // At B0 = 0 this reduces to H0 / sqrt(1 - E1), about 1.00336·H0 when E1 ≈ 0.00669.
                return (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                return (0.0);
            }
            else if (expandmethod == ExpandMethod.morph)
            {
                // temp is the prime vertical radius at B0; the new axis is (temp + H0) times a
                // root in which E1 is rescaled by temp / (temp + H0), minus the current A.
                double temp = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
                return (temp + H0) * Math.Sqrt(1 - temp * E1 * Math.Sin(B0) * Math.Sin(B0) / (temp + H0)) - A;
            }
            else
            {
                return (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
            }          
        }

        public static double GetDeltaF()
        {
            if (expandmethod == ExpandMethod.expand)
            {
                return (0.0);
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                return (0.0);
            }
            else if (expandmethod == ExpandMethod.morph)
            {
                double temp = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
                // The result is a change in flattening, not inverse flattening: 1 - sqrt(1 - e'²)
                // with e'² = temp·E1 / (temp + H0), minus the current flattening 1/F.
                return (1 - Math.Sqrt(1 - temp * E1 / (temp + H0)) - 1 / F);
            }
            else
            {
                return (0.0);
            }      
        }


        public static double GetDeltaB(double B, double L, double H)
        {
            // A zero H0 makes this method return 0 for every method value; GetDeltaL and GetDeltaH
            // have no such check.
            if (H0 != 0)
            {
                if (expandmethod == ExpandMethod.expand)
                {
                    // N and M are the prime vertical and meridian radii at B; all angles are in
                    // radians because they go straight into Math.Sin and Math.Cos.
                    double N = A/Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = (A * (1 - E1)) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
                    double deltaA=GetDeltaA();
                    double deltaB =  deltaA * (N * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A);
                    return deltaB;
                }
                else if (expandmethod == ExpandMethod.translation)
                {
                    // (deltaX, deltaY, deltaZ) has length H0 and points along the unit normal at
                    // (B0, L0); deltaB is its component along the north direction at (B, L),
                    // divided by M + H0.
                    double deltaX = H0 * Math.Cos(B0) * Math.Cos(L0);
                    double deltaY = H0 * Math.Cos(B0) * Math.Sin(L0);
                    double deltaZ = H0 * Math.Sin(B0);
                    double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = (A * (1 - E1)) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
                    double deltaB = (-Math.Sin(B) * Math.Cos(L) / (M + H0)) * deltaX + (-Math.Sin(B) * Math.Sin(L) / (M + H0)) * deltaY + (Math.Cos(B) / (M + H0)) * deltaZ;
                    return deltaB;
                }
                else if (expandmethod == ExpandMethod.morph)
                {
                    double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = (A * (1 - E1)) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
                    double deltaA = GetDeltaA();
                    double deltaF = GetDeltaF();
                    // Adds the latitude effect of the axis change to that of the flattening
                    // change; the second term divides by 1 - 1/F, so F = 1 would divide by zero.
                    double deltaB = (N * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A) * deltaA + (M * (2 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B) * Math.Cos(B) / (M + H0) / (1 - 1 / F))* deltaF;
                    return deltaB;
                }
                else if (expandmethod == ExpandMethod.unknow)
                {
                    return 0;
                }
                else
                {
                    // Handles method values not named above; unlike the other branches, it divides
                    // by M + H, using the point's own height.
                    double W = 1 - E1 * Math.Sin(B) * Math.Sin(B);
                    double M = (A * (1 - E1)) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
                    double N= A/W;
                    double deltaB = E1 * Math.Sin(B) * Math.Cos(B) / (M + H) / W;
                    return deltaB;
                }                    
            }
            return (0.0);

        }

        public static double GetDeltaL(double B, double L, double H)
        {
            if (expandmethod == ExpandMethod.expand)
            {
                return (0.0);
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                double deltaX = H0 * Math.Cos(B0) * Math.Cos(L0);
                double deltaY = H0 * Math.Cos(B0) * Math.Sin(L0);
                double deltaZ = H0 * Math.Sin(B0);
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                // Only translation changes longitude: the shift is projected onto the east
                // direction and divided by (N + H0)·cos B, so at B = ±π/2 the result is infinite
                // or NaN.
                double deltaL= (-Math.Sin(L) / (N + H0) / Math.Cos(B)) * deltaX + (Math.Cos(L) / (N + H0) / Math.Cos(B)) * deltaY;
                return deltaL;
            }
            else if (expandmethod == ExpandMethod.morph)
            {
                return (0.0);
            }
            else if (expandmethod == ExpandMethod.unknow)
            {
                return 0;
            }
            else
            {
                return (0.0);
            }            
        }

        public static double GetDeltaH(double B, double L, double H)
        {
            if (expandmethod == ExpandMethod.expand)
            {
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                double deltaA = GetDeltaA();
                // Because E1·sin²B - 1 is negative, deltaH has the opposite sign to deltaA; at B =
                // 0, N equals A and deltaH is exactly -deltaA.
                double deltaH = deltaA * (N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A);
                return deltaH;
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                double deltaX = H0 * Math.Cos(B0) * Math.Cos(L0);
                double deltaY = H0 * Math.Cos(B0) * Math.Sin(L0);
                double deltaZ = H0 * Math.Sin(B0);
                // Projects the shift onto the normal at (B, L); at B = B0 and L = L0 the two unit
                // vectors coincide, so deltaH equals H0.
                double deltaH = (Math.Cos(B) * Math.Cos(L)) * deltaX + (Math.Cos(B) * Math.Sin(L)) * deltaY + (Math.Sin(B)) * deltaZ;
                return deltaH;
            }
            else if (expandmethod == ExpandMethod.morph)
            {
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                double M = (A * (1 - E1)) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
                double deltaA = GetDeltaA();
                double deltaF = GetDeltaF();
                // Adds a flattening term to the expand-style axis term; deltaF is in flattening
                // units, and 1 - 1/F is one minus the current flattening.
                double deltaH = (N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A) * deltaA + (M*(1 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B)*Math.Sin(B)/(1 - 1 / F)) * deltaF;
                return deltaH;
            }
            else if (expandmethod == ExpandMethod.unknow)
            {
                return 0;
            }
            else 
            {
                // Computes the expand-style deltaA inline instead of calling GetDeltaA, then
                // scales it by -(1 - E1·sin²B).
                double deltaA = (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
                double temp = 1 - E1 * Math.Sin(B) * Math.Sin(B);
                double deltaH = -deltaA * temp;                
                return deltaH;
            }     
        }
	}
}
