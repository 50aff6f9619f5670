/*
 * Reads the header of a binary grid file into a ZHDBINHead and then reads single float cells from
 * the body of that file. ReadHGridFileHead and ReadXYGridFileHead open the file and switch on a
 * LIMIT file-type code. They fill in the bounds, spacing, counts, kind, model, move code, name and
 * HeadOffset from a fixed byte layout for each type. GetValueAt uses HeadOffset, NLA, NLO, Move
 * and Name to turn a row and column into a byte position in a reader the caller supplies. A header
 * must therefore be read or cloned before any cell is read. Clone copies every field, and ==
 * compares them one by one.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    public class ZHDBINHead
    {
        /// <summary>
        /// In the HGRID_BINARY cases glamx is derived as glamn + (nla - 1) * dla, and glomx
        /// likewise from glomn, nlo and dlo. So each min/step/count triple describes one grid axis.
        /// </summary>
        private double glamn, glomn, dla, dlo;
        private int nla, nlo;
        private int ikind;
        private double glomx, glamx;
        private int imodel;
        private int indeximodel;
        private int imove;
        private string name;
        /// <summary>
        /// Nothing in this class fills this array. Clone gives the copy its own array, and ==
        /// compares it by reference.
        /// </summary>
        public byte[] buffer = null;
        /// <summary>
        /// Byte position where cell data begins. GetValueAt adds it to every seek. The header
        /// readers set it to 96, 146, 44 or 48 depending on the file type.
        /// </summary>
        public int HeadOffset = 0;
        public string FilePath = "";

        public double GLAMN { get { return glamn; } }
        public string szGLAMN{ get{ return String.Format("{0:F1}", glamn);}}
        public double GLOMN { get { return glomn; } }
        public string szGLOMN { get { return String.Format("{0:F1}", glomn); } }
        public double DLA { get { return dla; } }
        /// <summary>
        /// Scales the spacing by 60 before formatting to one decimal, so a dla of 0.25 shows as
        /// "15.0".
        /// </summary>
        public string szDLA { get { return String.Format("{0:F1}", dla * 60.0d); } }
        public double DLO { get { return dlo; } }
        public string szDLO { get { return String.Format("{0:F1}", dlo * 60.0d); } }
        public int NLA { get { return nla; } }
        public int NLO { get { return nlo; } }
        public int Kind { get { return ikind; } }
        public double GLOMX { get { return glomx; } }
        public string szGLOMX { get { return String.Format("{0:F1}", glomx); } }
        public double GLAMX { get { return glamx; } }
        public string szGLAMX { get { return String.Format("{0:F1}", glamx); } }
        public int Model { get { return imodel; } set { imodel = value; } }
        public int indexModel { get { return indeximodel; } set { indeximodel = value; } }
        public int Move { get { return imove; } }
        public string Name { get { return name; } }

        /// <summary>
        /// Returns one float cell at row Hi, column Wi. With dimention 1 each cell is 4 bytes. With
        /// dimention 2 each cell is 8 bytes: col 1 picks the first float and any other col picks
        /// the second, 4 bytes later. For any other dimention no seek happens, and the next 4 bytes
        /// are read from wherever the stream already is. Name must have at least three characters,
        /// or Substring throws.
        /// </summary>
        public float GetValueAt(BinaryReader bReader, int Hi, int Wi, int dimention, int col)
        {
            int offset = 0;
            byte[] floatdata;
            if (Move == (int)LIMIT.GRID_P_MOVE)
            {
                if (Name.Substring(0, 3) == "GGF")
                {
                    // This case reads nothing. After the message box, control falls through to the
                    // final return of 0.
                    MessageBox.Show("error in Get Value ,unsuported file");
                }
                else
                {
                    // The row index is flipped, so Hi = 0 maps to the last stored row. With NLA =
                    // 10, NLO = 20, Hi = 0 and Wi = 3, the offset is 9 * 20 + 3 = 183 cells, which
                    // is byte HeadOffset + 732 when dimention is 1.
                    offset = (NLA - Hi - 1) * NLO + Wi;
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + offset * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    // If fewer than 4 bytes remain, ReadBytes returns a shorter array and
                    // BitConverter.ToSingle throws.
                    floatdata = bReader.ReadBytes(4);
    
                    // BitConverter reads the bytes in the byte order of the running machine.
                    return System.BitConverter.ToSingle(floatdata, 0);
                }
            }
            else
            {
                // When Move is not GRID_P_MOVE, a "GGF" name still selects the flipped row order.
                // Every other name uses plain row-major order from the first stored row.
                if (Name.Substring(0, 3) == "GGF")
                {
                    offset = (NLA - Hi - 1) * NLO + Wi;
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + offset * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    floatdata = bReader.ReadBytes(4);
    
                    return System.BitConverter.ToSingle(floatdata, 0);
        
                }
                else
                {
                    // Row-major order with no flip: Hi = 0, Wi = 3 gives offset 3, so byte
                    // HeadOffset + 12 for dimention 1.
                    offset = Hi * NLO + Wi;
                    if (dimention == 1)
                    {
                        bReader.BaseStream.Seek(HeadOffset + offset * 4, SeekOrigin.Begin);
                    }
                    else if (dimention == 2)
                    {
                        if (col == 1)
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            bReader.BaseStream.Seek(HeadOffset + offset * 8 + 4, SeekOrigin.Begin);
                        }
                    }

                    floatdata = bReader.ReadBytes(4);

                    return System.BitConverter.ToSingle(floatdata, 0);
                }
            }

            // Reached only through the unsupported "GGF" case above.
            return 0.0f;
        }

        /// <summary>
        /// Opens the file read-only with an ASCII reader and fills head according to nFileType. Any
        /// exception, including a missing file or a null head, returns false and can leave head
        /// partly filled. An unrecognised type changes nothing but FilePath and still returns true.
        /// </summary>
        public static bool ReadHGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            try
            {
                using (FileStream filestream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    char[] buffer = new char[32];
                    BinaryReader bReader = new BinaryReader(filestream, System.Text.Encoding.ASCII);
                    switch (nFileType)
                    {
                        // Layout: 8 skipped bytes, six doubles at bytes 8–55, five UInt32 values
                        // at 56–75, a 10-character name at 86 and cell data from byte 96.
                        case (int)LIMIT.GEOIDH_BINARY:
                            bReader.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            head.ikind = (int)bReader.ReadUInt32();
                            head.indeximodel = (int)bReader.ReadUInt32();
                            head.imove = (int)bReader.ReadUInt32();
                            bReader.BaseStream.Seek(86, SeekOrigin.Begin);
                            buffer = bReader.ReadChars(10);
                            StringBuilder szName = new StringBuilder();
                            szName.Append(buffer);
                            // The "ZGF:" prefix keeps these files out of the "GGF" branches in
                            // GetValueAt.
                            head.name = "ZGF:" + szName.ToString();
                            head.HeadOffset = 96;
                            head.imodel = (int)LIMIT.WGS84_GEODETIC_LATLON_DATUM;
                            break;
                        // Layout: a 32-character name at byte 16, six doubles at 48–95, two UInt32
                        // counts at 96–103, a UInt16 model code at 136 and data from 146. The
                        // ASCII reader takes one byte per character, so the doubles start at 48.
                        case (int)LIMIT.OLDFUGEOIDH_BIN:
                            bReader.BaseStream.Seek(16, SeekOrigin.Begin);
                            buffer = bReader.ReadChars(32);
                            StringBuilder szName2 = new StringBuilder();
                            szName2.Append(buffer);
                            // The "GGF:" prefix is what makes GetValueAt choose the flipped row
                            // order for this type.
                            head.name = "GGF:" + szName2.ToString();
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            bReader.BaseStream.Seek(136, SeekOrigin.Begin);
                            ushort modelCode = bReader.ReadUInt16();
                            // The stored code is one higher than the model value. A stored 0 gives
                            // -1.
                            head.imodel = modelCode - 1;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            head.ikind = 1;
                            bReader.BaseStream.Seek(146, SeekOrigin.Begin);
                            head.HeadOffset = 146;
                            break;
                        // No seek is made, because the stream was just opened at position 0.
                        // Layout: four doubles at 0–31, three UInt32 values at 32–43 and data from
                        // 44.
                        case (int)LIMIT.HGRID_BINARY:
                            head.glamn = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            head.ikind = (int)bReader.ReadUInt32();
                            // Worked example: glamn = 30, NLA = 5 and DLA = 0.5 give glamx = 30 +
                            // 4 * 0.5 = 32.
                            head.glamx = head.GLAMN + (head.NLA - 1) * head.DLA;
                            head.glomx = head.GLOMN + (head.NLO - 1) * head.DLO;
                            head.indeximodel = 2;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            // Kind ends up as 1 whatever value was read from the file above.
                            head.ikind = 1;
                            head.name = "BinGEOID99";
                            head.HeadOffset = 44;
                            head.imodel = (int)LIMIT.WGS84_GEODETIC_LATLON_DATUM;
                            break;
                        // Layout: six doubles in the order glomn, glomx, glamn, glamx, dlo, dla,
                        // then data from byte 48. The header holds no counts.
                        case (int)LIMIT.XYGRID3_0:
                            bReader.BaseStream.Seek(0, SeekOrigin.Begin);
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            // The extra 0.05 absorbs floating-point error before the int cast
                            // truncates. With glomn = 100, glomx = 102 and dlo = 0.5 the result is
                            // 4 + 1 + 0.05, which truncates to 5. A quotient that comes out as
                            // 3.9999 still gives 5.
                            head.nlo = (int)((head.glomx - head.glomn) / head.dlo + 1.0d + 0.05);
                            head.nla = (int)((head.glamx - head.glamn) / head.dla + 1.0d + 0.05);
                            head.imodel = (int)LIMIT.WGS84_DATUM;
                            head.indeximodel = 4;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            head.ikind = 0;
                            // The name embeds the full path that was passed in.
                            head.name = "GRD:" + szGridFile;
                            head.HeadOffset = 48;
                            break;
                        default:
                            break;
                    }

                    // Set for every file type, including unrecognised ones.
                    head.FilePath = szGridFile;
                    bReader.Close();
                    filestream.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Reads the same layouts as ReadHGridFileHead, plus GSFGRID, but the results differ. The
        /// names for GEOIDH_BINARY and OLDFUGEOIDH_BIN carry no prefix, so GetValueAt never gives
        /// them the "GGF" treatment. Only the XYGRID3_0 and GSFGRID cases set HeadOffset; the other
        /// cases keep whatever value head already held. Exceptions return false.
        /// </summary>
        public static bool ReadXYGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
        {
            try
            {
                using (FileStream filestream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read))
                {
                    char[] buffer;
                    // This reader uses the default UTF-8 decoding. The 32 name bytes of
                    // OLDFUGEOIDH_BIN leave the stream at byte 48 only if they are all single-byte
                    // characters.
                    BinaryReader bReader = new BinaryReader(filestream);
                    switch (nFileType)
                    {
                        case (int)LIMIT.GEOIDH_BINARY:
                            bReader.BaseStream.Seek(8, SeekOrigin.Begin);
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            head.ikind = (int)bReader.ReadUInt32();
                            head.indeximodel = (int)bReader.ReadUInt32();
                            head.imove = (int)bReader.ReadUInt32();
                            bReader.BaseStream.Seek(86, SeekOrigin.Begin);
                            buffer = bReader.ReadChars(10);
                            StringBuilder szName = new StringBuilder();
                            szName.Append(buffer);
                            // ReadChars can return fewer than 10 characters near the end of the
                            // stream. A name shorter than 3 characters makes GetValueAt throw.
                            head.name = szName.ToString();
                            head.imodel = (int)LIMIT.WGS84_GEODETIC_LATLON_DATUM;
                            break;
                        case (int)LIMIT.OLDFUGEOIDH_BIN:
                            bReader.BaseStream.Seek(16, SeekOrigin.Begin);
                            buffer = bReader.ReadChars(32);
                            StringBuilder szName2 = new StringBuilder();
                            szName2.Append(buffer);
                            head.name = szName2.ToString();
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            // The model code at byte 136 is not read here. The model is fixed to
                            // WGS84_DATUM below.
                            head.indeximodel = 2;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            head.ikind = 2;
                            head.imodel = (int)LIMIT.WGS84_DATUM;
                            break;
                        case (int)LIMIT.HGRID_BINARY:
                            head.glamn = bReader.ReadDouble();
                            head.glomn = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.nla = (int)bReader.ReadUInt32();
                            head.nlo = (int)bReader.ReadUInt32();
                            head.glamx = head.GLAMN + (head.NLA - 1) * head.DLA;
                            head.glomx = head.GLOMN + (head.NLO - 1) * head.DLO;
                            head.indeximodel = 2;
                            // The move code is set to 0 here, while the other cases use
                            // GRID_PP_MOVE.
                            head.imove = 0;
                            head.name = "GEOID99";
                            head.ikind = 2;
                            head.imodel = (int)LIMIT.WGS84_GEODETIC_LATLON_DATUM;
                            break;
                        case (int)LIMIT.XYGRID3_0:
                            bReader.BaseStream.Seek(0, SeekOrigin.Begin);
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            // Counts come from extent and spacing, as in ReadHGridFileHead.
                            head.nlo = (int)((head.glomx - head.glomn) / head.dlo + 1.0d + 0.05);
                            head.nla = (int)((head.glamx - head.glamn) / head.dla + 1.0d + 0.05);
                            head.indeximodel = 4;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            head.ikind = 0;
                            head.name = "GRD:" + szGridFile;
                            head.HeadOffset = 48;
                            head.imodel = (int)LIMIT.WGS84_DATUM;
                            break;
                        // Same byte layout and count derivation as XYGRID3_0. It differs only in
                        // indexModel 5 and the "GSF:" name prefix.
                        case (int)LIMIT.GSFGRID:
                            bReader.BaseStream.Seek(0, SeekOrigin.Begin);
                            head.glomn = bReader.ReadDouble();
                            head.glomx = bReader.ReadDouble();
                            head.glamn = bReader.ReadDouble();
                            head.glamx = bReader.ReadDouble();
                            head.dlo = bReader.ReadDouble();
                            head.dla = bReader.ReadDouble();
                            head.nlo = (int)((head.glomx - head.glomn) / head.dlo + 1.0d + 0.05);
                            head.nla = (int)((head.glamx - head.glamn) / head.dla + 1.0d + 0.05);
                            head.indeximodel = 5;
                            head.imove = (int)LIMIT.GRID_PP_MOVE;
                            head.ikind = 0;
                            head.name = "GSF:" + szGridFile;
                            head.HeadOffset = 48;
                            head.imodel = (int)LIMIT.WGS84_DATUM;
                            break;
                        default:
                            break;
                    }

                    bReader.Close();
                    filestream.Close();
                }
                // Set only after the stream has closed without error. A failure leaves the
                // previous FilePath in place.
                head.FilePath = szGridFile;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a new header with every field copied. A non-null buffer is copied into a new
        /// array, so changes to one header's buffer contents do not reach the other.
        /// </summary>
        public ZHDBINHead Clone()
        {
            ZHDBINHead head = new ZHDBINHead();
            head.HeadOffset = HeadOffset;
            head.FilePath = FilePath;
            head.dla = dla;
            head.dlo = dlo;
            head.glamn = glamn;
            head.glamx = glamx;
            head.glomn = glomn;
            head.glomx = glomx;
            head.ikind = ikind;
            head.imodel = imodel;
            head.indeximodel = indeximodel;
            head.imove = imove;
            head.name = name;
            head.nla = nla;
            head.nlo = nlo;
            if (buffer != null)
            {
                head.buffer = new byte[buffer.Length];
                Array.Copy(buffer, head.buffer, buffer.Length);
            }
            return head;
        }

        public static bool operator ==(ZHDBINHead par1, ZHDBINHead par2)
        {
            // buffer is compared by reference, so a Clone with a non-null buffer is never == its
            // source.
            if ((object)par1 == null || (object)par2 == null)
                return (object)par1 == (object)par2;
            // Doubles are compared exactly, so a header with a NaN bound or spacing is never ==
            // even to itself.
            if (par1.buffer == par2.buffer && par1.FilePath == par2.FilePath &&
                par1.dla == par2.dla && par1.dlo == par2.dlo &&
                par1.glamn == par2.glamn && par1.glamx == par2.glamx && par1.glomn == par2.glomn &&
                par1.glomx == par2.glomx && par1.ikind == par2.ikind && par1.imodel == par2.imodel &&
                par1.indeximodel == par2.indeximodel && par1.imove == par2.imove && par1.name == par2.name &&
                par1.nla == par2.nla && par1.nlo == par2.nlo)
                return true;
            return false;
        }

        /// <summary>
        /// Negates ==, so its null handling and reference comparison of buffer carry over.
        /// </summary>
        public static bool operator !=(ZHDBINHead par1, ZHDBINHead par2)
        {
            return !(par1 == par2);
        }


    }
}
