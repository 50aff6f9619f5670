/*
 * A small linear congruential generator whose only state is the static seed r, plus a
 * character-shifting cipher built on it. Each generator overload steps r to (2053·r + 13849) mod
 * 65536 and scales it by 1/65536, giving a value in [0,1). Encrypt and Decrypt both reset r to the
 * password and draw one value per printable ASCII character, so they undo each other only with the
 * same password.
 */
using System;

namespace QUADATIA.CoordLib
{
    public static class rand
    {

        /// <summary>
        /// 每次执行时要注意这两个参数是否定义
        /// </summary>
        public   static double r=10;




        public static double Nextdouble()//小于1 的数
        {
            int tmp;
            double mod = 65536.0;
            double a = 2053.0;
            double b = 13849.0;
            // Reducing r modulo 65536 first brings a seed larger than the modulus, such as a
            // password, into range before it is multiplied.
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            // Traced from the default seed 10: 2053·10 + 13849 = 34379, below 65536, so r stays
            // 34379 and the result is 34379/65536 ≈ 0.5246.
            r = a * r + b;
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            double c = Convert.ToDouble(r) / mod;
            return c;
        }



        /// <summary>
        /// 重载产生带上限控制的 Nextdouble
        /// </summary>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static double Nextdouble(Double MaxValue)
        {
            int tmp;
            double mod = 65536.0;
            double a = 2053.0;
            double b = 13849.0;
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            r = a * r + b;
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            double c = Convert.ToDouble(r) / mod;
            // Every overload advances the same static seed, so a call to any of them shifts the
            // values that all later calls see.
            return c * MaxValue;
        }



        /// <summary>
        /// 重载产生面向MaxValue的整数
        /// </summary>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static int NextInt(int MaxValue)
        {
            int tmp;
            double mod = 65536.0;
            double a = 2053.0;
            double b = 13849.0;
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            r = a * r + b;
            tmp = (int)(r / mod);
            r = r - tmp * mod;
            double c = Convert.ToDouble(r) / mod;
            // Since c is below 1, truncation gives an integer from 0 to MaxValue − 1 for a
            // positive MaxValue.
            return (int)(c * MaxValue);
        }




        /// <summary>
        /// 字符串加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Encrypt(string str,double pwd)
        {
            r = pwd;
            int low =32;
            int high=126;
            int j,k;
            // This covers 95 codes, space through '~'; bytes outside this range pass through
            // unchanged and draw no random value.
            int len = high - low + 1;
            byte[] buff = String2Bytes(str);


            for (int i = 0; i < buff.Length; i++)
            {

                j = buff[i];


                if (buff[i] >= low && (buff[i]<=high))
                {
                    j = j - low;//将参加加密的范围映射到0开始
                    // k runs from 0 to 95; with the seed 10 the first k is (int)(96·0.5246) = 50.
                    k = (int)((len+1) * Nextdouble());
                    // Example: 'A' (65) maps to 33, then (33 + 50) % 95 = 83, plus 32 gives 115,
                    // 's'.
                    j = (j + k) % len;
                    j = j + low;
                    buff[i] = (byte)j;
                }
                 
            }
            return Bytes2String(buff);
        }




      
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Decrypt(string str, double pwd)
        {
            // Resetting the seed to the password replays the shift sequence Encrypt drew.
            r = pwd;
            int low = 32;
            int high = 126;
            int j, k;
            int len = high - low + 1;
            byte[] buff = String2Bytes(str);

            for (int i = 0; i < buff.Length; i++)
            {
                j = buff[i];

                if (buff[i] >= low && (buff[i] <= high))
                {
                    j = j - low;//将参加加密的范围映射到0开始
                    k = (int)((len + 1) * rand.Nextdouble());
                    j = (j - k) % len;
                    // C# % keeps the sign of the dividend, so a negative difference is lifted back
                    // into 0..94; for 's' with k = 50, 83 − 50 = 33 gives 'A' again.
                    if (j < 0) j = j + len;
                    j = j + low;
                    buff[i] = (byte)j;
                }      
            }

            return Bytes2String(buff);


        }



        /// <summary>
        /// 字符串转成字节数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static byte[] String2Bytes(string str)
        {
            char[] chars = str.ToCharArray();
            byte[] buff = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                buff[i] = (byte)chars[i];
            }
            return buff;
        }
        /// <summary>
        ///  字节数组转成字符串
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        private static string Bytes2String(byte[] bt)
        {
            string str = "";
            for (int i = 0; i < bt.Length; i++)
            {
                // The output has one char per byte, so it is the same length as the input.
                str = str + (char)bt[i];
            }
            return str;
        }
        
    }
}
