/*
 * Keeps a dense real matrix and the few operations the least-squares code needs: element access,
 * transpose, sum, difference and products, an exact inverse by Gauss-Jordan, a rank count, and a
 * generalised inverse from a MathNet singular value decomposition. Every arithmetic operator and
 * inverse works on a copy and returns a new matrix, so an operand is not changed. LEquations
 * copies its coefficient and constant matrices, then GetRootsetGinv runs InvertUV to fill the
 * caller's output matrices and multiplies the generalised inverse by the constants to get the
 * solution.
 */
using System;
using MathNet.Numerics.LinearAlgebra;

namespace Algorithm
{
    /// <summary>
    /// Dense real matrix used by the least-squares fitters. Elements are kept row by row.
    /// A matrix handed to InvertUV or GetRootsetGinv as an output argument is re-sized in place.
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Element (i, j) sits at index i * numColumns + j; in a 2 x 3 matrix, (1, 2) is at index
        /// 5.
        /// </summary>
        private int numRows;
        private int numColumns;
        private double[] elements;
        /// <summary>
        /// Set only here and by the copy constructor; InvertUV uses its own eps argument, not this
        /// field.
        /// </summary>
        private double eps = 1e-10;

        public Matrix()
        {
            // An empty matrix is enough for an output argument, since InvertUV and CopyFrom size
            // it themselves.
            Init(0, 0);
        }

        public Matrix(int nRows, int nCols)
        {
            Init(nRows, nCols);
        }

        public Matrix(int nRows, int nCols, double[] value)
        {
            Init(nRows, nCols);
            // Takes the first nRows * nCols values of value, ignoring any extra; a shorter array
            // makes Array.Copy throw.
            Array.Copy(value, elements, nRows * nCols);
        }

        public Matrix(double[,] value)
        {
            Init(value.GetLength(0), value.GetLength(1));
            for (int i = 0; i < numRows; i++)
                for (int j = 0; j < numColumns; j++)
                    elements[i * numColumns + j] = value[i, j];
        }

        public Matrix(Matrix other)
        {
            Init(other.numRows, other.numColumns);
            // The copy has its own array, so changing it leaves other unchanged.
            Array.Copy(other.elements, elements, elements.Length);
            eps = other.eps;
        }

        private void Init(int nRows, int nCols)
        {
            numRows = nRows;
            numColumns = nCols;
            // A new array starts zero-filled and drops the old contents; InvertUV relies on this
            // when it adds terms into AP.
            elements = new double[nRows * nCols];
        }

        /// <summary>Tolerance for treating a singular value as zero.</summary>
        public double Eps
        {
            get { return eps; }
        }

        public double this[int row, int col]
        {
            get { return elements[row * numColumns + col]; }
            set { elements[row * numColumns + col] = value; }
        }

        public double[] GetData()
        {
            // Gives the live array, not a copy, so writes through it change this matrix.
            return elements;
        }

        public Matrix Transpose()
        {
            Matrix t = new Matrix(numColumns, numRows);
            for (int i = 0; i < numRows; i++)
                for (int j = 0; j < numColumns; j++)
                    t[j, i] = this[i, j];
            return t;
        }

        public Matrix Multiply(Matrix other)
        {
            // An m x n matrix times an n x p matrix gives m x p; any other pair throws.
            if (numColumns != other.numRows)
                throw new ArgumentException("Matrix sizes do not agree for multiplication.");
            Matrix r = new Matrix(numRows, other.numColumns);
            for (int i = 0; i < numRows; i++)
                for (int j = 0; j < other.numColumns; j++)
                {
                    double s = 0.0;
                    for (int k = 0; k < numColumns; k++)
                        s += this[i, k] * other[k, j];
                    r[i, j] = s;
                }
            return r;
        }

        private Matrix Add(Matrix other)
        {
            CheckSameSize(other);
            // The sum is built in a copy of this matrix, so neither operand changes.
            Matrix r = new Matrix(this);
            for (int i = 0; i < elements.Length; i++)
                r.elements[i] += other.elements[i];
            return r;
        }

        private Matrix Subtract(Matrix other)
        {
            CheckSameSize(other);
            Matrix r = new Matrix(this);
            for (int i = 0; i < elements.Length; i++)
                r.elements[i] -= other.elements[i];
            return r;
        }

        private Matrix Multiply(double value)
        {
            Matrix r = new Matrix(this);
            for (int i = 0; i < elements.Length; i++)
                r.elements[i] *= value;
            return r;
        }

        private void CheckSameSize(Matrix other)
        {
            if (numRows != other.numRows || numColumns != other.numColumns)
                throw new ArgumentException("Matrix sizes do not agree.");
        }

        /// <summary>
        /// The operators only forward to the members above, so + and - throw on unequal sizes and *
        /// throws on unequal inner sizes.
        /// </summary>
        public static Matrix operator +(Matrix m1, Matrix m2)
        {
            return m1.Add(m2);
        }

        public static Matrix operator -(Matrix m1, Matrix m2)
        {
            return m1.Subtract(m2);
        }

        public static Matrix operator *(Matrix m1, Matrix m2)
        {
            return m1.Multiply(m2);
        }

        public static Matrix operator *(Matrix m1, double value)
        {
            return m1.Multiply(value);
        }

        /// <summary>
        /// Inverse by Gauss-Jordan elimination with full pivoting, returned as a new matrix; this
        /// matrix is left unchanged. Throws if the matrix is not square or is singular.
        /// </summary>
        public Matrix InvertGaussJordan()
        {
            if (numRows != numColumns)
                throw new InvalidOperationException("Only a square matrix can be inverted.");
            int n = numRows;
            Matrix a = new Matrix(this);
            int[] pRow = new int[n];
            int[] pCol = new int[n];
            // Each step picks the largest absolute value left in the lower-right block as pivot
            // and moves it to (k, k), keeping the row and column it came from.
            for (int k = 0; k < n; k++)
            {
                double max = 0.0;
                for (int i = k; i < n; i++)
                    for (int j = k; j < n; j++)
                        if (Math.Abs(a[i, j]) > max)
                        {
                            max = Math.Abs(a[i, j]);
                            pRow[k] = i;
                            pCol[k] = j;
                        }
                // Only an exact zero stops here; a nearly singular matrix goes on and yields very
                // large entries.
                if (max == 0.0)
                    throw new InvalidOperationException("The matrix is singular.");
                a.SwapRows(k, pRow[k]);
                a.SwapColumns(k, pCol[k]);
                // The pivot becomes its reciprocal, the pivot row is scaled, the other entries are
                // eliminated, then the pivot column is negated and scaled; the column goes last
                // because the elimination still reads its old values.
                a[k, k] = 1.0 / a[k, k];
                for (int j = 0; j < n; j++)
                    if (j != k)
                        a[k, j] *= a[k, k];
                for (int i = 0; i < n; i++)
                    if (i != k)
                        for (int j = 0; j < n; j++)
                            if (j != k)
                                a[i, j] -= a[i, k] * a[k, j];
                for (int i = 0; i < n; i++)
                    if (i != k)
                        a[i, k] = -a[i, k] * a[k, k];
            }
            // The swaps are undone in reverse with rows and columns exchanged. For [[2,0],[0,4]],
            // step 0 swaps rows 0,1 and columns 0,1, giving [[0.25,0],[0,0.5]], and undoing gives
            // [[0.5,0],[0,0.25]].
            for (int k = n - 1; k >= 0; k--)
            {
                a.SwapColumns(k, pRow[k]);
                a.SwapRows(k, pCol[k]);
            }
            return a;
        }

        private void SwapRows(int r1, int r2)
        {
            if (r1 == r2) return;
            for (int j = 0; j < numColumns; j++)
            {
                double t = this[r1, j];
                this[r1, j] = this[r2, j];
                this[r2, j] = t;
            }
        }

        private void SwapColumns(int c1, int c2)
        {
            if (c1 == c2) return;
            for (int i = 0; i < numRows; i++)
            {
                double t = this[i, c1];
                this[i, c1] = this[i, c2];
                this[i, c2] = t;
            }
        }

        /// <summary>Rank by Gauss elimination with full pivoting on a copy; this matrix is left unchanged.</summary>
        public int ComputeRankGauss()
        {
            Matrix a = new Matrix(this);
            int n = Math.Min(numRows, numColumns);
            double first = 0.0;
            int rank = 0;
            // At most min(rows, columns) pivots are possible; an empty matrix has rank 0.
            for (int k = 0; k < n; k++)
            {
                double max = 0.0;
                int pr = k, pc = k;
                for (int i = k; i < numRows; i++)
                    for (int j = k; j < numColumns; j++)
                        if (Math.Abs(a[i, j]) > max)
                        {
                            max = Math.Abs(a[i, j]);
                            pr = i;
                            pc = j;
                        }
                if (k == 0)
                    first = max;
                // A later pivot not above first * max(rows, columns) * 2.2e-16 counts as zero; in
                // a 3 x 3 matrix whose first pivot is 10 the limit is 6.6e-15, and an all-zero
                // matrix has rank 0.
                if (max == 0.0 || max <= first * Math.Max(numRows, numColumns) * 2.2e-16)
                    break;
                rank++;
                a.SwapRows(k, pr);
                a.SwapColumns(k, pc);
                // Only rows below the pivot are cleared, which is enough to count pivots; column
                // swaps do not change the rank.
                for (int i = k + 1; i < numRows; i++)
                {
                    double d = a[i, k] / a[k, k];
                    for (int j = k; j < numColumns; j++)
                        a[i, j] -= d * a[k, j];
                }
            }
            return rank;
        }

        /// <summary>
        /// Generalised (Moore-Penrose) inverse by singular value decomposition A = U S V'.
        /// AP becomes the inverse (columns x rows), U and V the orthogonal factors. Singular
        /// values not above eps count as zero.
        /// Returns false if the decomposition fails.
        /// </summary>
        public bool InvertUV(Matrix AP, Matrix U, Matrix V, double eps)
        {
            try
            {
                Matrix<double> a = Matrix<double>.Build.DenseOfArray(ToArray());
                // Svd(true) also returns the vectors, U as rows x rows and VT as columns x
                // columns.
                var svd = a.Svd(true);
                Matrix<double> mu = svd.U;
                Matrix<double> mv = svd.VT.Transpose();
                double[] s = svd.S.ToArray();
                // AP is set to columns x rows, all zero, and gets v_k u_k' / s_k added for each
                // singular value above eps; for A = [[2,0],[0,0]] with eps 1e-10, s = [2, 0] and
                // AP = [[0.5,0],[0,0]].
                AP.Init(numColumns, numRows);
                for (int k = 0; k < s.Length; k++)
                {
                    if (s[k] <= eps)
                        continue;
                    for (int i = 0; i < numColumns; i++)
                        for (int j = 0; j < numRows; j++)
                            AP[i, j] += mv[i, k] * mu[j, k] / s[k];
                }
                // U and V are copied as full square factors, not only the columns of nonzero
                // singular values.
                U.Init(numRows, numRows);
                for (int i = 0; i < numRows; i++)
                    for (int j = 0; j < numRows; j++)
                        U[i, j] = mu[i, j];
                V.Init(numColumns, numColumns);
                for (int i = 0; i < numColumns; i++)
                    for (int j = 0; j < numColumns; j++)
                        V[i, j] = mv[i, j];
                return true;
            }
            catch (Exception)
            {
                // On an exception the output matrices keep whatever size and values they had
                // reached.
                return false;
            }
        }

        private double[,] ToArray()
        {
            double[,] a = new double[numRows, numColumns];
            for (int i = 0; i < numRows; i++)
                for (int j = 0; j < numColumns; j++)
                    a[i, j] = this[i, j];
            return a;
        }

        /// <summary>
        /// Size and values are replaced; eps is left as it was.
        /// </summary>
        internal void CopyFrom(Matrix other)
        {
            Init(other.numRows, other.numColumns);
            Array.Copy(other.elements, elements, elements.Length);
        }
    }

    /// <summary>Linear system A x = b.</summary>
    public class LEquations
    {
        private Matrix mtxLECoef;
        private Matrix mtxLEConst;

        public LEquations(Matrix mtxCoef, Matrix mtxConst)
        {
            // Copies, so later changes to the caller's matrices do not reach the system.
            mtxLECoef = new Matrix(mtxCoef);
            mtxLEConst = new Matrix(mtxConst);
        }

        /// <summary>
        /// Least-squares, minimum-norm solution x = A+ b through the generalised inverse. mtxResult
        /// receives x, mtxAP the generalised inverse, mtxU and mtxV the SVD factors.
        /// </summary>
        public bool GetRootsetGinv(Matrix mtxResult, Matrix mtxAP, Matrix mtxU, Matrix mtxV, double eps)
        {
            Matrix a = new Matrix(mtxLECoef);
            // mtxAP becomes columns x rows of the coefficients, so the constant matrix must have
            // as many rows as the coefficients or the product throws, outside any catch.
            if (!a.InvertUV(mtxAP, mtxU, mtxV, eps))
                return false;
            // The result is resized to the shape of the product, one column per column of
            // constants.
            mtxResult.CopyFrom(mtxAP * mtxLEConst);
            return true;
        }
    }
}
