using UnityEngine;

namespace UnityEngine
{
    public static class ArrayEx
    {
        /// <summary>
        /// 二维数组行数（第一维长度）
        /// </summary>
        public static int GetRowCount<T>(this T[,] matrix)
        {
            // Dimension 0 is the row index, as in matrix[r, c].
            return matrix.GetLength(0);
        }

        /// <summary>
        /// 二维数组列数（第二维长度）
        /// </summary>
        public static int GetColumnCount<T>(this T[,] matrix)
        {
            return matrix.GetLength(1);
        }

        /// <summary>
        /// 转置矩阵：行变列，2x6 得到 6x2
        /// </summary>
        public static T[,] TransposedMatrix<T>(this T[,] matrix)
        {
            int rows = matrix.GetRowCount();
            int columns = matrix.GetColumnCount();
            // The dimensions are swapped: a 2x6 input gives a 6x2 result.
            T[,] result = new T[columns, rows];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    // Element (r, c) moves to (c, r). For example, matrix[1, 4] becomes result[4,
                    // 1].
                    result[c, r] = matrix[r, c];
                }
            }
            return result;
        }

        /// <summary>
        /// 求和
        /// </summary>
        public static float Summation(this float[] values)
        {
            // An empty array sums to 0.
            float sum = 0f;
            foreach (var value in values)
            {
                // Values are added in order in float, so rounding can differ from other summation
                // orders.
                sum += value;
            }
            return sum;
        }
    }
}
