/*
 * Provides registration-code routines. Native entry points in libcrack.dll turn a hardware ID into
 * a UUID, make a serial number and decrypt a register code. Managed routines compress a hardware
 * ID to seven characters, shift characters to build or reverse a software code, and decode a
 * 20-character register code through a 5x5 letter table. On the building path, a hardware string
 * from GetHardID is compressed, then SoftwareGenarator appends identification and module bytes and
 * passes the result to SoftwareID_encode. On the checking path, Decrypt calls Digital_decode,
 * reorders characters, decodes letter pairs with GetPosition and GetKey, then calls
 * softwareIDdecoder and splits the result into fields. All members are static and share
 * playfair_table and the default fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace RegisterGenerator
{
    public class RegisterCode
    {

        #region
        /// <summary>
        /// These use the Cdecl calling convention. Callers pass 256-byte arrays as output buffers
        /// and read the returned pointer as an ANSI string.
        /// </summary>
        [DllImport("libcrack.dll", EntryPoint = "GenerateUUID", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr GenerateUUID(byte[] hardid, byte[] uuid);
        [DllImport("libcrack.dll", EntryPoint = "GenerateSerialNumberOfSoftware", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr GenerateSerialNumberOfSoftware(byte[] uuid, int identification, int module, byte[] serialnumber);
        /// <summary>
        /// Returns an int rather than a string pointer. RegistCodeDec treats any value below 1 as
        /// failure.
        /// </summary>
        [DllImport("libcrack.dll", EntryPoint = "DecryptRegisterCodeOfSoftware", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DecryptRegisterCodeOfSoftware(byte[] serialnumber, byte[] registcode, byte[] code,byte[] time,ref int identification,ref int module);
        #endregion


        #region variables
        /// <summary>
        /// 对特定软件模块加密使用的密钥为SGS
        /// </summary>
        public static int SGS_iden = 17;

        /// <summary>
        /// 程序创建默认值
        /// </summary>
        public static string hardIDDefault =  "BFEBFBFF000506E33340058474";
       
        /// <summary>
        /// 字典匹配表
        /// </summary>
        public static char[,] playfair_table = new char[5, 5] {
                {'K', 'L', 'M', 'N', 'A'},
                {'F', 'G', 'B', 'C', 'D'},
                {'E', 'H', 'I', 'O', 'P'},
                {'Q', 'R', 'S', 'T', 'U'},
                {'V', 'W', 'X', 'Y', 'Z'}
};

        #endregion

        #region methods to create registerkeys
        /// <summary>
        /// 加密数据压缩
        /// </summary>
        /// <param name="HardID">需要做压缩的数据</param>
        /// <param name="hardid_compress">压缩后输出的数据</param>
        /// <param name="platform">压缩过程中判断是Mobile 还是Platform</param>
        public static void Compress(string HardID, out string hardid_compress, ref char platform)
        {

            int i;
            int j = 0;
            // Has room for 30 characters, but only the first seven end up in the result.
            char[] compress_data = new char[30];
            int Num1 = 0;
            char[] Temp_data = new char[100];
            // Indexed by character code, so it marks which codes appear in HardID. Each code needs
            // to be below 256.
            int[] intNumber = new int[256];

            char[] b_data = new char[40];

           i = 0;
            // These two passes keep the first occurrence of each character in original order. For
            // example, "AAB1A" becomes "AB1" in b_data.
            while (i != HardID.Length)
            {
                intNumber[(int)HardID[i]] = 1;
                i++;
            }

            i = 0;
            while (i != HardID.Length)
            {
                if (intNumber[(int)HardID[i]] == 1)
                {
                    intNumber[(int)HardID[i]] = 0;
                    b_data[j] = HardID[i];
                    j++;
                }
                i++;
            }

            // Scans the whole 40-slot buffer. Unused slots are '\0' and fail the test, so only
            // distinct letters and digits reach Temp_data, and Num1 counts them.
            for (i = 0; i < b_data.Length; i++)
            {

                byte letter = (byte)b_data[i];
                if (((letter >= 'a') && (letter <= 'z')) ||
                    ((letter >= 'A') && (letter <= 'Z')) ||
                    ((letter >= '0') && (letter <= '9')))
                {
                    Temp_data[Num1] = b_data[i];
                    Num1++;
                }
            }
            // Up to eight distinct alphanumerics marks the code 'P' and keeps all of them. More
            // than eight marks it 'M' and keeps every second one.
            if (Num1 <= 8)
            {//Platform
                platform = 'P';
                for (i = 0; i < Num1; i++)
                {

                    compress_data[i] = Temp_data[i];
                    byte letter = (byte)compress_data[i];
                    // Lowercase is folded to uppercase before mapping, so 'a' and 'A' map alike.
                    if ((letter >= 'a') && (letter <= 'z'))
                    {
                        letter = (byte)((int)'A' + (letter - (int)'a'));
                        compress_data[i] = (char)letter;
                    }
                    // Digits are replaced by letters and the listed letters are swapped. Any other
                    // character stays as it is.
                    switch (compress_data[i])
                    {
                        case ':':
                        case ';':
                        case '<':
                        case '=':
                        case '>':
                        case '?':
                        case '@':
                        case 'A':
                        case 'B':
                            break;
                        case '0':
                            compress_data[i] = 'M';
                            break;
                        case '1':
                            compress_data[i] = 'P';
                            break;
                        case '2':
                            compress_data[i] = 'O';
                            break;
                        case '3':
                            compress_data[i] = 'R';
                            break;
                        case '4':
                            compress_data[i] = 'S';
                            break;
                        case '5':
                            compress_data[i] = 'T';
                            break;
                        case '6':
                            compress_data[i] = 'Q';
                            break;
                        case '7':
                            compress_data[i] = 'V';
                            break;
                        case '8':
                            compress_data[i] = 'W';
                            break;
                        case '9':
                            compress_data[i] = 'Z';
                            break;
                        case 'U':
                            compress_data[i] = 'X';
                            break;
                        case 'C':
                            compress_data[i] = 'Y';
                            break;
                        case 'N':
                            
                            {
                                compress_data[i] = 'A';
                                break;
                            }
                           
                    }
                }
                if (i == 0)
                {
                    compress_data[i] = 'L';

                }
                int k = 0;
                // Fills positions i..6 with characters of "LHZDEFGJ" taken from its start. For
                // example, with Num1 = 3, positions 3..6 get its first four characters. With seven
                // or more characters nothing is added.
                for (; i < 7; i++)
                {
                    string temp = "LHZDEFGJ";
                    compress_data[i] = temp[k];
                    k++;
                }
            }
            else if (Num1 > 8)
            {//Mobile
                platform = 'M';
                i = 0;
                j = 0;
                // Takes Temp_data[0], [2], [4] and so on, which is ceil(Num1 / 2) characters. With
                // Num1 = 12 that gives six characters plus one padding character, and with 13 or
                // more the extra characters are cut off at the end.
                for (; i < Num1; j++)
                {
                    compress_data[j] = Temp_data[i];
                    i += 2;
                    byte letter = (byte)compress_data[j];
                    if ((letter >= 'a') && (letter <= 'z'))
                    {
                        letter = (byte)((int)'A' + (letter - (int)'a'));
                        compress_data[j] = (char)letter;
                    }
                    switch (compress_data[j])
                    {
                        case ':':
                        case ';':
                        case '<':
                        case '=':
                        case '>':
                        case '?':
                        case '@':
                        case 'A':
                        case 'B':
                            break;
                        case '0':
                            compress_data[j] = 'M';
                            break;
                        case '1':
                            compress_data[j] = 'P';
                            break;
                        case '2':
                            compress_data[j] = 'O';
                            break;
                        case '3':
                            compress_data[j] = 'R';
                            break;
                        case '4':
                            compress_data[j] = 'S';
                            break;
                        case '5':
                            compress_data[j] = 'T';
                            break;
                        case '6':
                            compress_data[j] = 'Q';
                            break;
                        case '7':
                            compress_data[j] = 'V';
                            break;
                        case '8':
                            compress_data[j] = 'W';
                            break;
                        case '9':
                            compress_data[j] = 'Z';
                            break;
                        case 'C':
                            compress_data[j] = 'Y';
                            break;
                        // The 'M' branch adds mappings for G, W and J that the 'P' branch lacks.
                        // The two branches therefore are not interchangeable.
                        case 'G':
                            compress_data[j] = 'C';
                            break;
                        case 'U':
                            compress_data[j] = 'X';
                            break;
                        case 'N':
                            compress_data[j] = 'A';
                            break;
                        case 'W':
                            compress_data[j] = 'H';
                            break;
                        case 'J':
                            compress_data[j] = 'B';
                            break;
                        case 'V':
                                {
                                    break;
                                }

                    }
                }
                i = 0;
                for (; j < 7; j++)
                {
                    string temp = "LHZDEFGJ";
                    compress_data[j] = temp[i];
                    i++;
                }
            }

            // The result is always exactly seven characters, and the branch choice is returned
            // through platform.
            hardid_compress = new string(compress_data).Substring(0,7);
        }
        /// <summary>
        /// 将编译产生的字符串进行加密
        /// </summary>
        /// <param name="OriginalWord">加密源字符串</param>
        /// <param name="code"></param>
        /// <param name="platform"></param>
        public static void SoftwareID_encode(string OriginalWord, char platform, out string code)
        {
            // Each letter or digit moves forward 3 within its own class, wrapping at the end. For
            // example, 'A' becomes 'D', 'Y' gives 92, which wraps to 'B', 'z' wraps to 'c' and '8'
            // wraps to '1'.
            int key = 3;
            char[] my_array = new char[OriginalWord.Length];
            my_array = OriginalWord.ToCharArray();
            for (int i = 0; i < my_array.Length; i++)
            {
                byte letter = (byte)my_array[i];
                // The wrap checks look at the shifted value first. Each matching branch adds the
                // key, then steps back by the overshoot past 'Z', 'z' or '9'.
                if (((byte)(letter + key) < 'a') && ((byte)(letter + key) > 'Z'))
                {
                    letter = (byte)(letter + key);
                    letter = (byte)('A' + (letter - 'Z') - 1);
                    my_array[i] = (char)letter;
                }
                else if ((byte)(letter + key) > 'z')
                {
                    letter = (byte)(letter + key);
                    letter = (byte)('a' + (letter - 'z') - 1);
                    my_array[i] = (char)letter;
                }
                else if (((byte)(letter + key) > '9') && ((byte)(letter + key) < 'A'))
                {
                    letter = (byte)(letter + key);
                    letter = (byte)('0' + (letter - '9') - 1);
                    my_array[i] = (char)letter;
                }
                else if (((letter >= 'a') && (letter <= 'z')) ||
                    ((letter >= '0') && (letter <= '9')) ||
                    ((letter >= 'A') && (letter <= 'Z')))
                {
                    letter = (byte)(letter + key);
                    my_array[i] = (char)letter;
                }
            }
            code = new string(my_array);
            // The platform character is appended without shifting, so the code is one character
            // longer than its input.
            code = code + platform.ToString();
        }
        /// <summary>
        /// 软件注册码生成
        /// </summary>
        /// <param name="hardID">硬件ID</param>
        /// <param name="softwareidentification">软件标识号</param>
        /// <param name="softwaremodule">需要加密的模块</param>
        /// <param name="platform">平台硬件数据还是移动端</param>
        /// <param name="code">软件加密密钥</param>
        public static void SoftwareGenarator(string hardID, byte softwareidentification, byte softwaremodule, char platform, out string code)
        {
            // Appends both bytes as two uppercase hex digits each. For example, identification 17
            // and module 5 add "11" and "05" before encoding, which turns them into "44" and "38".
            string w = hardID + string.Format("{0:X2}", softwareidentification) + string.Format("{0:X2}", softwaremodule);
            SoftwareID_encode(w, platform, out code);
        }

        #endregion

        #region methods to check registerkeys
        /// <summary>
        /// 数字位解码
        /// </summary>
        /// <param name="OriginalWord">需要解码的字符串</param>
        /// <param name="code">解码后的字符串</param>
        public static void Digital_decode(string OriginalWord, out string code)
        {
            // Only digits change, each moving back 5 with wrap. '7' becomes '2', and '3' gives 46,
            // which wraps to '9' - 2 + 1 = '8'. Letters and other characters pass through.
            int key = 5;
            char[] my_array = new char[OriginalWord.Length];
            my_array = OriginalWord.ToCharArray();
            for (int i = 0; i < my_array.Length; i++)
            {
                byte letter = (byte)my_array[i];
                if (((letter >= '0') && (letter <= '9')))
                {
                    letter = (byte)(letter - key);
                    if (letter < '0')
                    {
                        letter = (byte)('9' - ('0' - letter) + 1);
                    }
                    my_array[i] = (char)letter;
                }
               
            }
            code = new string(my_array);


        }
        public static void softwareIDdecoder(string registerdata, out string c)
        {
            // Reverses SoftwareID_encode's shift of 3. 'D' returns to 'A', 'c' drops to 96 and
            // wraps to 'z', '1' wraps to '8', and 'B' drops to 63 and wraps to 'Y'.
            int key = 3;

            // A null input gives a null output instead of an exception.
            if (registerdata != null)
            {
                char[] my_array = new char[registerdata.Length];
                my_array = registerdata.ToCharArray();
                for (int i = 0; i < registerdata.Length; i++)
                {
                    byte letter = (byte)my_array[i];
                    if (((byte)(letter - key) < 'a') && ((byte)(letter - key) > 'Z'))
                    {
                        letter = (byte)(letter - key);
                        letter = (byte)('z' - ('a' - letter) + 1);
                        my_array[i] = (char)letter;
                    }
                    else if ((byte)(letter - key) < '0')
                    {
                        letter = (byte)(letter - key);
                        letter = (byte)('9' - ('0' - letter) + 1);
                        my_array[i] = (char)letter;
                    }
                    else if (((byte)(letter - key) > '9') && ((byte)(letter - key) < 'A'))
                    {
                        letter = (byte)(letter - key);
                        letter = (byte)('Z' - ('A' - letter) + 1);
                        my_array[i] = (char)letter;
                    }
                    else if (((letter >= 'a') && (letter <= 'z')) ||
                          ((letter >= '0') && (letter <= '9')) ||
                          ((letter >= 'A') && (letter <= 'Z')))
                    {
                        letter = (byte)(letter - key);
                        my_array[i] = (char)letter;
                    }
                }
                c = new string(my_array);
            }
            else
            {
                c= null;
            }
        }
        /// <summary>
        /// 解密过程，查找字符所在矩阵位置
        /// </summary>
        /// <param name="c">需要解密的字符</param>
        /// <param name="x">该字符位于table矩阵的横坐标</param>
        /// <param name="y">该字符位于table矩阵的纵坐标</param>
        public static void GetPosition(char c, ref int x, ref int y)
        {
            // Lowercase input is upper-cased, because the table holds uppercase letters only.
            if (c >= 'a')
            {
                c = Convert.ToChar(c.ToString().ToUpper());
            }
            // Scans all 25 cells. A character not in the table leaves x and y as they were, and
            // Decrypt's coordinate variables keep their values from the previous pair.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (playfair_table[i, j] == c)
                    {
                        x = i;
                        y = j;
                    }
                }
            }
        }
        /// <summary>
        /// 通过横纵坐标获取当前密码
        /// </summary>
        /// <param name="x">字符横坐标</param>
        /// <param name="y">字符纵坐标</param>
        /// <param name="type">解密字符的大小写</param>
        /// <returns></returns>
        public static char GetKey(int x, int y, char type)
        {
            // Steps of -1 from column or row 0 wrap to 4, and the % 5 keeps the indexes inside the
            // table.
            if (x < 0)
            {
                x += 5;
            }
            if (y < 0)
            {
                y += 5;
            }
            // The case of type picks the output case. Anything below 'a' returns the uppercase
            // table letter, and a lowercase type returns it lowercased.
            if (type < 'a')
            {
                return playfair_table[x % 5, y % 5];
            }
            else
                return Convert.ToChar(playfair_table[x % 5, y % 5].ToString().ToLower());
        }
      /// <summary>
        /// 解密方法，首先将表示秘钥的数据取出来，解密，再用密钥和秘钥表示数据中是否有加密差集，然后复原原始数据。
      /// </summary>
      /// <param name="inputstr">加密数据</param>
      /// <param name="originalIDdata">经过解密后返还的原始数据</param>
      /// <param name="Usertime">使用期限</param>
      /// <param name="HarddiskID">计算机的硬件ID</param>
      /// <param name="software">软件标识</param>
      /// <param name="softwarefunction">软件模块密钥</param>
      /// <returns></returns>
        public static bool Decrypt(string inputstr,out string originalIDdata,out string Usertime, out string HarddiskID,out string software, out string softwarefunction)
        {
            // Counts only ASCII letters and digits, so separators such as '-' may appear in any
            // number without affecting the length check.
            int Num = 0;
            int j = 0;
            for (; Num < inputstr.Length; Num++)
            {
                byte letter = (byte)inputstr[Num];
                if (((letter >= 'a') && (letter <= 'z')) ||
                    ((letter >= 'A') && (letter <= 'Z')) ||
                    ((letter >= '0') && (letter <= '9')))
                {
                    j++;
                }
            }
            // Exactly 20 alphanumerics are required. Otherwise every output is null and the method
            // returns false.
            if (j != 20)
            {
                originalIDdata = null;
                Usertime = null;
                HarddiskID = null;
                software = null;
                softwarefunction = null;
                return false;
            }
            string str;
            Digital_decode(inputstr, out str);
            string temp;
            // Seven moves, at offsets 7, 9, ..., 19 counted from the end, each take one character
            // and reinsert it just before the last character. Each move shifts positions for the
            // next one, so the order must stay as written. The length does not change.
            temp = str.Substring(str.Length - 7, 1);
            str = str.Remove(str.Length - 7, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 9, 1);
            str = str.Remove(str.Length - 9, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 11, 1);
            str = str.Remove(str.Length - 11, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 13, 1);
            str = str.Remove(str.Length - 13, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 15, 1);
            str = str.Remove(str.Length - 15, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 17, 1);
            str = str.Remove(str.Length - 17, 1);
            str = str.Insert(str.Length - 1, temp);
            temp = str.Substring(str.Length - 19, 1);
            str = str.Remove(str.Length - 19, 1);
            str = str.Insert(str.Length - 1, temp);
            // The fixed 100-character buffer leaves room for the extra 'Q' appended when a final
            // letter has no partner.
            char[] letter_array = new char[100];
            char[] load_array = str.ToCharArray();
            int length;
            for (length = 0; length < load_array.Length; length++)
            {
                letter_array[length] = load_array[length];
            }
            int i, m;
            char[] two_letters = new char[100];
            // point is the current logical length, and return_point is the index of the last
            // character written to two_letters.
            int point = load_array.Length;
            int return_point = -1;
            int match;
            int q = 0;
            int w = 0;
            int o = 0;
           int p = 0;
     
            int[] next_position = new int[] { -1, -1 };
            char[] mid_middle;
            int x1;
            // Each pass pairs the next two letters after the previous pair. Digits before the
            // first letter go straight to the output.
            while (true)
            {
                mid_middle = new char[100];
                x1 = -1;
                match = 0; m = 0;
                m = next_position[1] + 1;
                for (; m < point; m++)
                {
                    if (((letter_array[m] >= 'a') && (letter_array[m] <= 'z')) || ((letter_array[m] >= 'A') && (letter_array[m] <= 'Z')))
                    {
                        next_position[0] = m; next_position[1] = m + 1; match = 1;
                        break;
                    }
                    two_letters[++return_point] = letter_array[m];
                }
                // No letter remains, so decoding is done.
                if (match == 0)
                {
                    break;
                }
                match = 0;
                m = next_position[1];
                // Digits between the two letters are held in mid_middle and written back between
                // the pair's decoded letters, so their positions are kept.
                for (; m < point; m++)
                {
                    if (((letter_array[m] >= 'a') && (letter_array[m] <= 'z')) || ((letter_array[m] >= 'A') && (letter_array[m] <= 'Z')))
                    {
                        next_position[1] = m; match = 1;
                        break;
                    }
                    mid_middle[++x1] = letter_array[m];
                }
                // When the first letter has no partner, a 'Q' is appended after the current length
                // and used as the second letter.
                if (match == 0)
                {
                    letter_array[point] = 'Q';
                    next_position[1] = point; point++;
                }
                GetPosition(letter_array[next_position[0]], ref q, ref w);
                GetPosition(letter_array[next_position[1]], ref o, ref p);

                // Same row: each letter is replaced by its left neighbour. Same column: each
                // letter is replaced by the one above. Otherwise the two letters swap columns, so
                // cells (1,3) and (4,0) decode to (1,0) and (4,3). Each output keeps its input
                // letter's case.
                if (q == o)
                {
                    two_letters[++return_point] = GetKey(q, w - 1, letter_array[next_position[0]]);
                    m = 0;

                    for (; m <= x1; m++)
                        two_letters[++return_point] = mid_middle[m];
                    two_letters[++return_point] = GetKey(o, p - 1, letter_array[next_position[1]]);
                }
                else if (w == p)
                {
                    two_letters[++return_point] = GetKey(q - 1, w, letter_array[next_position[0]]);
                    m = 0;
                    for (; m <= x1; m++)
                        two_letters[++return_point] = mid_middle[m];
                    two_letters[++return_point] = GetKey(o - 1, p, letter_array[next_position[1]]);
                }
                else
                {
                    two_letters[++return_point] = GetKey(q, p, letter_array[next_position[0]]);
                    m = 0;
                    for (; m <= x1; m++)
                        two_letters[++return_point] = mid_middle[m];
                    two_letters[++return_point] = GetKey(o, w, letter_array[next_position[1]]);
                }
            }//密码表解密过程
           // Starts at index 1 and removes an 'X' only when the nearest letters on both sides are
           // equal or differ by 32, meaning the same letter in the other case. Later characters
           // shift left over it.
           m = 1;
            int u, v;
            for (; two_letters[m] != '\0'; m++)
            {
                if (two_letters[m] == 'X')
                {
                    u = 0;
                    v = -1;
                    i = -1;
                    u = m - 1;
                    for (; u >= 0; u--)
                    {
                        if ((two_letters[u] >= 'a' && two_letters[u] <= 'z') || (two_letters[u] >= 'A' && two_letters[u] <= 'Z'))
                        {
                            v = u; break;
                        }
                    }
                    u = 0;
                    u = m + 1;
                    for (; two_letters[u] != '\0'; u++)
                    {
                        if ((two_letters[u] >= 'a' && two_letters[u] <= 'z') || (two_letters[u] >= 'A' && two_letters[u] <= 'Z'))
                        {
                            i = u; break;
                        }
                    }
                    if (v != -1 && i != -1)
                    {
                        if ((two_letters[v] == two_letters[i]) || ((two_letters[v] - two_letters[i]) == -32) || ((two_letters[v] - two_letters[i]) == 32))//如果存在相邻两位相同或相差大小写32
                        {
                            u = m;
                            for (; two_letters[u] != '\0'; u++)
                            {
                                two_letters[u] = two_letters[u + 1];
                            }
                        }
                    }
                }
            }
            // After the scan, m points at the terminator, so m - 1 is the last character. A
            // trailing 'Q' there is cleared.
            if (two_letters[m - 1] == 'Q')
            {
                two_letters[m - 1] = '\0';
            }
            string temporary;
            temporary = new string(two_letters);
            // Unused '\0' slots become spaces and are trimmed from the ends.
            temporary = temporary.Replace('\0', ' ').Trim();
            // Splits the last eight characters 4/2/2. For example, a tail "abcdefgh" gives
            // "abcd/ef/gh".
            Usertime=temporary.Substring(temporary.Length-8,4)+"/"+temporary.Substring(temporary.Length-8+4,2)+"/"+temporary.Substring(temporary.Length - 8 + 6, 2);
            originalIDdata = temporary.Substring(0, temporary.Length - 8);
            string registerdata;
            softwareIDdecoder(originalIDdata, out registerdata);//根据密钥算法解密
            // After the shift is undone, the last four characters form two 2-character fields,
            // matching the two hex bytes SoftwareGenarator appends. Everything before them is
            // returned as the hardware ID.
            HarddiskID = registerdata.Substring(0, registerdata.Length - 2 - 2);
            software = registerdata.Substring(registerdata.Length - 2 - 2, 2);
            softwarefunction = registerdata.Substring(registerdata.Length - 2, 2);

            return true;
        }
        #endregion

        #region 获取机器指纹和生成产品识别码的方法说明
        /// <summary>
        /// 获取硬件ID函数
        /// </summary>
        /// <returns></returns>
        public static string GetHardID()
        {
            string hardID = "";
            string cpuid = "";
           
         
            // Returns the CPU information followed by the disk ID, in that order.
            Encryption.MachineCode diskCode = new Encryption.MachineCode();
            hardID = diskCode.GetHDid();
            cpuid = diskCode.GetCInfo();
            return cpuid + hardID;
        }
        /// <summary>
        /// 提供接口供产品进行机器码的生成和产品序列号生成使用的标识符
        /// </summary>
        /// <param name="hardID"></param>
        /// <returns></returns>
        public static string GetHardIDCom(string hardID)
        {
            string ret = "";
            // Only an empty string is replaced by hardIDDefault, and a null value is passed on as
            // is.
            if (hardID == "")//如果是空那么采用默认值，hardIDDefault
            {
                hardID = hardIDDefault;
            }

            byte[] outhard = new byte[256];
            // Encodes with Encoding.Default, the system ANSI code page in .NET Framework. The
            // native function writes into outhard, and its returned pointer is read as an ANSI
            // string.
            byte[] inhard = System.Text.Encoding.Default.GetBytes(hardID);
            IntPtr intPrt;
            intPrt = default(IntPtr);

            intPrt = GenerateUUID(inhard, outhard);
            ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(intPrt).ToString();

            return ret;
        }
        /// <summary>
        /// 依据软件标识套件解密注册码，提供注册码计算过程的可信性验证
        /// </summary>
        /// <param name="softID"></param>
        /// <param name="regiID"></param>
        /// <param name="expireDate"></param>
        /// <param name="hardIDcom"></param>
        /// <param name="identification"></param>
        /// <param name="module"></param>
        /// <returns></returns>
        public static int RegistCodeDec(string softID, string regiID, ref string expireDate, ref string hardIDcom, ref int identification, ref int module)
        {
            byte[] outhard = new byte[256];//返回机器指纹
            byte[] outcode = new byte[256];//返回过期日期
            byte[] inRegiYT2 = System.Text.Encoding.Default.GetBytes(regiID);//注册码转为字节
            byte[] inIdentificationYT = System.Text.Encoding.Default.GetBytes(softID);//软件编号注册码
            // The native call fills outhard and outcode and may also write identification and
            // module through their refs.
            int ret = DecryptRegisterCodeOfSoftware(inIdentificationYT, inRegiYT2, outhard,outcode,ref identification,ref module);
            
            // On failure it returns 0, and hardIDcom and expireDate keep their incoming values.
            if (ret < 1) { return 0; }

           // Decodes both 256-byte buffers as GB2312 and strips the trailing NUL padding.
           hardIDcom = System.Text.Encoding.GetEncoding("GB2312").GetString(outhard).TrimEnd('\x00');
            expireDate = System.Text.Encoding.GetEncoding("GB2312").GetString(outcode).TrimEnd('\x00');

           
            return ret;
        }


        /// <summary>
        ///获取根据产品识别码生成的序列号
        /// </summary>
        /// <param name="hardIDcom"></param>
        /// <returns></returns>
        public static string GetSerialnumber(string hardIDcom)
        {
            string ret = "";
            int module = 0;
            byte[] outhard = new byte[256];
            byte[] inhard = System.Text.Encoding.Default.GetBytes(hardIDcom);
            IntPtr intPrt;
            // Always uses SGS_iden as the identification and 0 as the module.
            intPrt = GenerateSerialNumberOfSoftware(inhard, SGS_iden,module,outhard);
            ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(intPrt).ToString();

            return ret;
        }

        #endregion
    }
}
