/*
 * Computes one interpolated value from a neighbourhood of 16 values. doBSInterpolation estimates
 * slopes and cross terms from az, overwrites az in place with 16 polynomial coefficients, and sums
 * them against the matching weights in ff into shift_value. getShift_value returns the result of
 * the most recent call, so the call must come first; before any call it returns 0. Both arrays are
 * read only at indices 1 to 16, so each needs at least 17 elements.
 */
namespace QUADATIA.CoordLib
{
    public class BSplineInterpolation
    {
        private double shift_value = 0.0;//偏移量
        public double getShift_value()
        {
            return shift_value;
        }
        public void doBSInterpolation(double[] ff, double[] az)
        {
            // Index 0 is never used, so ko follows az's 1-based indexing, and ko.Length (17)
            // limits the final sum to indices 1 to 16.
            double[] ko = new double[17];

            // The values at 6, 7, 10 and 11 act as the four central points; offsets of 1 and 4
            // step along the two directions of a 4-by-4 layout.
            ko[1] = az[6];
            ko[2] = az[7];
            ko[3] = az[10];
            ko[4] = az[11];
            //插值系数计算
            ko[5] = (-az[8] + 4 * az[7] - 3 * az[6]) / 2;
            // Slopes are three-point one-sided differences, e.g. az[6..8] = 1, 2, 4 gives ko[5] =
            // (-4 + 8 - 3) / 2 = 0.5.
            ko[6] = (3 * az[7] - 4 * az[6] + az[5]) / 2;

            ko[7] = (-az[12] + 4 * az[11] - 3 * az[10]) / 2;
            ko[8] = (3 * az[11] - 4 * az[10] + az[9]) / 2;

            ko[9] = (-az[14] + 4 * az[10] - 3 * az[6]) / 2;
            ko[10] = (-az[15] + 4 * az[11] - 3 * az[7]) / 2;

            ko[11] = (3 * az[10] - 4 * az[6] + az[2]) / 2;
            ko[12] = (3 * az[11] - 4 * az[7] + az[3]) / 2;

            // The cross terms are quarter diagonal differences around each central point, e.g.
            // around az[6] using az[1], az[3], az[9] and az[11].
            ko[13] = (az[1] + az[11] - (az[3] + az[9])) / 4;
            ko[14] = (az[2] + az[12] - (az[4] + az[10])) / 4;
            ko[15] = (az[5] + az[15] - (az[7] + az[13])) / 4;
            ko[16] = (az[6] + az[16] - (az[8] + az[14])) / 4;

            // az is overwritten only after every ko value is computed, because the slope formulas
            // read entries this block replaces; interleaving the two would mix old and new values.
            az[1] = ko[1];
            az[2] = ko[5];
            az[3] = -3 * ko[1] + 3 * ko[2] - 2 * ko[5] - ko[6];
            az[4] = 2 * ko[1] - 2 * ko[2] + ko[5] + ko[6];

            az[5] = ko[9];
            az[6] = ko[13];
            az[7] = -3 * ko[9] + 3 * ko[10] - 2 * ko[13] - ko[14];
            az[8] = 2 * ko[9] - 2 * ko[10] + ko[13] + ko[14];

            az[9] = -3 * ko[1] + 3 * ko[3] - 2 * ko[9] - ko[11];
            az[10] = -3 * ko[5] + 3 * ko[7] - 2 * ko[13] - ko[15];

            az[11] = 9 * ko[1] - 9 * ko[2] - 9 * ko[3] + 9 * ko[4] +
                    6 * ko[5] + 3 * ko[6] - 6 * ko[7] - 3 * ko[8] +
                    6 * ko[9] - 6 * ko[10] + 3 * ko[11] - 3 * ko[12] +
                    4 * ko[13] + 2 * ko[14] + 2 * ko[15] + ko[16];

            az[12] = -6 * ko[1] + 6 * ko[2] + 6 * ko[3] - 6 * ko[4] -
                    3 * ko[5] - 3 * ko[6] + 3 * ko[7] + 3 * ko[8] -
                    4 * ko[9] + 4 * ko[10] - 2 * ko[11] + 2 * ko[12] -
                    2 * ko[13] - 2 * ko[14] - ko[15] - ko[16];

            az[13] = 2 * ko[1] - 2 * ko[3] + ko[9] + ko[11];
            az[14] = 2 * ko[5] - 2 * ko[7] + ko[13] + ko[15];

            az[15] = -6 * ko[1] + 6 * ko[2] + 6 * ko[3] - 6 * ko[4] -
                    4 * ko[5] - 2 * ko[6] + 4 * ko[7] + 2 * ko[8] -
                    3 * ko[9] + 3 * ko[10] - 3 * ko[11] + 3 * ko[12] -
                    2 * ko[13] - ko[14] - 2 * ko[15] - ko[16];

            az[16] = 4 * ko[1] - 4 * ko[2] - 4 * ko[3] + 4 * ko[4] +
                    2 * ko[5] + 2 * ko[6] - 2 * ko[7] - 2 * ko[8] +
                    2 * ko[9] - 2 * ko[10] + 2 * ko[11] - 2 * ko[12] +
                    ko[13] + ko[14] + ko[15] + ko[16];

            // Reset so the sum reflects only this call, pairing each new coefficient with the ff
            // weight of the same index.
            shift_value = 0;
            for(int i=1;i<ko.Length;i++)
            {
                shift_value +=az[i] * ff[i];
            }
        }
    }
}
