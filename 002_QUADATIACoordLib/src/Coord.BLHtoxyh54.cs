
/*
 * Converts a geographic position (latitude B, longitude L, ellipsoidal height H) into plane
 * coordinates x, y and a corrected height h under a datum parameter set, and also returns the
 * target-side latitude and longitude in B54 and L54. BLHtoxyh first checks encrypted parameter
 * sets against a device list and an expiry date. It then takes one of several paths: a
 * latitude/longitude grid shift, a datum change through Cartesian XYZ, a polynomial regression, or
 * a plain projection followed by a plane transform. Optional plane models, grids and height
 * corrections then refine x, y and h, and a zone number is added to y last. The method reads
 * class-level state such as ReceiverID, Now_Year/Now_Month/Now_Day, IsMsgBoxShowed and
 * processingmode. GetAppPath supplies the folder in which grid files are looked for, and two
 * EOV-named helpers convert between geographic and plane coordinates with fixed constants.
 */
using System;

using System.IO;

using System.Windows.Forms;//使用MessageBox类
using System.Reflection;
using System.Text.RegularExpressions;
using System.Diagnostics;


namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// All results go out through ref parameters. When the device or expiry check fails, only
        /// x, y and h are set, each to -9999, and B54, L54 and H54 keep the values the caller
        /// passed in.
        /// </summary>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h, 
                                                                                                        ref double B54, ref double L54, ref double H54)
        {
            // Set to true only by the two-grid latitude/longitude path, which then skips the whole
            // datum and plane branch below.
            bool IsGeodentric = false;//是否大地测量
           
            //判断参数是否加密
            IsEncrypted = datumPar.IsEncrypted;
            
            // The device and expiry checks run only when IsEncrypted equals 1. Any other value
            // skips both checks.
            if (IsEncrypted==1)
            {
                //如果需要对设备进行限定
                if (datumPar.IsLimitDevice)
                {
                    // IDs are split on commas and compared to ReceiverID by exact string equality.
                    // With a list of "A1,B2" and ReceiverID "B2", the loop finds a match and stops
                    // early.
                    string[] IDs = datumPar.LimitedDeviceID.Split(',');//获取口令
                    bool IsIn = false;
                    for (int i = 0; i < IDs.Length; i++)
                    {
                        if (IDs[i] == ReceiverID)
                        {
                            IsIn = true;
                            break;
                        }
                    }
                    if (!IsIn)//设备ID不在允许范围内
                    {
                        // The sentinel -9999 marks a rejected device, and the method returns
                        // before any conversion runs.
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }

                //时间过期
                DateTime ExpirDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                // The current date comes from the class's Now_Year/Now_Month/Now_Day fields, not
                // from the system clock. The comparison is strict, so the expiry day itself still
                // passes.
                DateTime NowDate = new DateTime(Now_Year, Now_Month, Now_Day);
                if (ExpirDate < NowDate)
                {
                    // IsMsgBoxShowed stops the message box from repeating on later expired calls
                    // while the flag stays set. Those calls only get the -9999 sentinel.
                    if (!IsMsgBoxShowed)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }
            }

            // Cartesian buffer for the datum paths: BtoX fills it, XtoX transforms it, and XtoB
            // reads it back into B, L and H.
            double XX = 0, YY = 0, ZZ = 0;
            // inputH keeps the original ellipsoidal height. The height-grid and plane-fix corrections
            // further down start from it, not from the partly converted h.
            double inputH = H;

            
            // xx and yy hold a projection of the input on the source ellipsoid. The PaneEnum.Four
            // plane model uses them in place of x and y when processingmode is not 1 and
            // ConvertModel is 0.
            double xx = 0, yy = 0;
            double srcX = 0, srcY = 0;
            //返回
            h = H;

            // inputB and inputL keep the input latitude and longitude. Later steps overwrite B and L
            // through out parameters, but the grid lookups must still use the original position.
            double inputB = B;

            double inputL = L;

            //源数据的经纬度
            B54 = inputB;
            // B54 and L54 default to the input position, so any path that does not overwrite them
            // returns the input latitude and longitude unchanged.
            L54 = inputL;



            //如果有两套网格改正模型
            if (datumPar.IsEnableBGrid != 0 &&
                datumPar.IsEnableLGrid != 0 &&
                datumPar.BGridFile != "" &&
                datumPar.LGridFile != "")
            {
                // This path runs only when both grid flags are nonzero and both file names are
                // non-empty.
                string AppPath = GetAppPath();

                // The GeoPath folder is tried before the data folder. If neither holds the file,
                // FilePath keeps whatever value it already had.
                datumPar.pBFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.ModelNew;

                //检查是否存在用户自定义目录的GeoPath文件
                if (File.Exists(Path.Combine(AppPath, "GeoPath", datumPar.BGridFile)))
                {
                    datumPar.pBFixGrid.FilePath = Path.Combine(AppPath, "GeoPath", datumPar.BGridFile);
                }
                //检查是否存在自定义的Data文件
                else if (File.Exists(Path.Combine(AppPath, "data", datumPar.BGridFile)))
                {
                    datumPar.pBFixGrid.FilePath = Path.Combine(AppPath, "data", datumPar.BGridFile);
                }

                //计算格网改正值
                double BCorrect = Grid.GridFixHeight(datumPar.pBFixGrid, inputB, inputL);


                //将格网改正值交给电文
                BCorrect = BCorrect / 10000 / 3600 / 180 * Math.PI;//单位：度
                // The grid value is divided by 10000, then by 3600 and by 180, and multiplied by
                // π. For example, 36000000 becomes 3600, then 1, then π/180 ≈ 0.017453, and that
                // amount is subtracted from the input latitude.
                B54 = inputB - BCorrect;



                datumPar.pLFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.ModelNew;

                //检查是否存在用户自定义目录的GeoPath文件
                if (File.Exists(Path.Combine(AppPath, "GeoPath", datumPar.LGridFile)))
                {
                    datumPar.pLFixGrid.FilePath = Path.Combine(AppPath, "GeoPath", datumPar.LGridFile);
                }
                //检查是否存在自定义的Data文件
                else if (File.Exists(Path.Combine(AppPath, "data", datumPar.LGridFile)))
                {
                    datumPar.pLFixGrid.FilePath = Path.Combine(AppPath, "data", datumPar.LGridFile);
                }

                // The longitude grid is also sampled at the original inputB and inputL, not at the
                // corrected B54. Both corrections therefore refer to the same point.
                double LCorrect = Grid.GridFixHeight(datumPar.pLFixGrid, inputB, inputL);
                LCorrect = LCorrect / 10000 / 3600 / 180 * Math.PI;
                L54 = inputL - LCorrect;


					// Parameter sets with nVersion below 17 take axis and flattening from the
					// tempPar.pEllipser table by ellipsoid index. From 17 on, datumPar stores them
					// directly (LEAxis/LEOblate for the local side, SEAxis/SEOblate for the source
					// side). The same split repeats in every projection call below.
					if (datumPar.nVersion < 17)
				{
                    // Projects the grid-corrected B54 and L54 on the local ellipsoid. H goes in by
                    // ref, so Btox may change it.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
	                        datumPar.PPs, B54, L54, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                }
                else
                {
	                Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate,
	                        datumPar.PPs, B54, L54, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                }

                // After this, only the second XY/XYZ grids, the height grid and the zone number
                // still act on the result.
                IsGeodentric = true;
            }


            //各种解算，这里始终不改变WGS84坐标系下的btoxyh
		    if (datumPar.nVersion < 17)
			{
                // srcX and srcY are always the projection of the raw input on the source
                // ellipsoid. The plane-fix height correction depends on them being unaffected by
                // any datum step.
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                        datumPar.PPs, B, L, ref h, ref srcX, ref srcY, datumPar.PPs.North, datumPar.PPs.Eath);
			}
		    else
			{
	            // h goes in by ref here and at this point still equals H. srcX and srcY later feed
	            // the HFixEnum.Pane height correction in processing mode 0.
	            Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate,
                        datumPar.PPs, B, L, ref h, ref srcX, ref srcY, datumPar.PPs.North, datumPar.PPs.Eath);
            }

            // Every non-grid path runs inside this block. Onetouch takes the else branch at the
            // bottom, which transforms plane coordinates directly.
            if (!IsGeodentric)
            {
                //如果目标参考系存在，依照目标参考系进行
                if (datumPar.ConvertModel != (int)ConvertEnum.Onetouch)
                {
                    // HTempXyh is a copy, so this projection cannot alter H, which the BtoX calls
                    // below still need.
                    double HTempXyh = H;
                    if (datumPar.nVersion >= 17)
                    {
                        Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate,
                            datumPar.PPs, B, L, ref HTempXyh, ref xx, ref yy, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                            datumPar.PPs, B, L, ref HTempXyh, ref xx, ref yy, datumPar.PPs.North, datumPar.PPs.Eath);
                    }


                    //Synchronize the GeoReceiver's mode and GenerateRaw's mode
                    if (datumPar.ConvertModel==(int)ConvertEnum.Modensky || datumPar.ConvertModel==(int)ConvertEnum.MolodenskiBadekas || datumPar.ConvertModel==(int)ConvertEnum.Bursa)
                    {
                        // The datum change goes BLH on the source ellipsoid, then XYZ, then the
                        // SPs transform, then BLH on the local ellipsoid. B, L and H are
                        // overwritten with the transformed values.
                        if (datumPar.nVersion >= 17)
                        {
                            BtoX(datumPar.SEAxis, datumPar.SEOblate,//WGS84/GRS80
                                                        B, L, H, ref XX, ref YY, ref ZZ);
                        }
                        else
                        {
                            BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,//WGS84/GRS80
                                                        B, L, H, ref XX, ref YY, ref ZZ);
                        }
                        XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref XX, ref YY, ref ZZ);

                        
                        if (datumPar.nVersion >= 17)
                        {
                            XtoB(datumPar.LEAxis, datumPar.LEOblate,//轴长及扁率
                                                        XX, YY, ZZ, ref B, ref L, ref H);
                        }
                        else
                        {
                            XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,//轴长及扁率
                                                        XX, YY, ZZ, ref B, ref L, ref H);
                        }

                        // From here on, B and L hold target-side values, and any later use of B
                        // and L, such as FreeHFixCalus, sees them.
                        B54 = B;
                        L54 = L;
                        h = H;

			            //投影平面坐标也依照目标参考系进行计算
		                if (datumPar.nVersion >= 17)
						{
		                	Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate,
		                                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
						}
		                else
						{
		                	Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
			                                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
						}

                        // When UserType is at or above UserType_Eng_ALICE, h is zeroed after the
                        // projection, so any later height correction starts from 0.
                        if (datumPar.UserType >= UserType_Eng_ALICE)//ALICE不需要高程参与平面北东计算
                        {
                            h = 0;
                        }
                    }
                    else if (datumPar.ConvertModel == (int)ConvertEnum.PolynomialRegression)//2002xy->2000xy also need backward normal eq. --- 2011.9.1
                    {
                        
                        // CalPolyRegForward updates B, L and H in place through its ref
                        // parameters. No Cartesian step is involved.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        
                        B54 = B;
                        L54 = L;
                        h = H;


                        if (datumPar.nVersion >= 17)
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate,
                                                        datumPar.PPs, B54, L54, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        else
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                                                        datumPar.PPs, B54, L54, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        }


                        if (datumPar.UserType >= UserType_Eng_ALICE)//ALICE不需要高程参与平面北东计算
                        {
                            h = 0;
                        }
                    }
                    else//不需要7参数转换了
                    {
                        //For processing,我们需要取得大地经纬度和高程
                        if (processingmode ==1)
                        {
                            // The shifts DX/DY/DZ, the rotations WX/WY/WZ and K are all set to
                            // zero. The Bursa step therefore adds no translation or rotation, and
                            // the change of ellipsoid between BtoX and XtoB is what moves B and L.
                            QUADATIASevenPar pQUADATIASevenPar = new QUADATIASevenPar();
                            pQUADATIASevenPar.DX = 0;
                            pQUADATIASevenPar.DY = 0;
                            pQUADATIASevenPar.DZ = 0;
                            pQUADATIASevenPar.WX = 0;
                            pQUADATIASevenPar.WZ = 0;
                            pQUADATIASevenPar.WY = 0;
                            pQUADATIASevenPar.K = 0;


                            if (datumPar.IsEncrypted==1)
                            {
                                // For encrypted parameter files, the parameter set takes the file
                                // password and is encrypted, so that XtoX reads it in the same
                                // form as stored parameters.
                                pQUADATIASevenPar.EncryptionPWD = datumPar.EncryptionPWD;
                                // The parameter set is encrypted with the file password before
                                // XtoX receives it.
                                pQUADATIASevenPar.Encrypt(datumPar.EncryptionPWD);
                            }

                            if (datumPar.nVersion >= 17)
                            {
                                BtoX(datumPar.SEAxis, datumPar.SEOblate,//WGS84/GRS80
                                                            B, L, H, ref XX, ref YY, ref ZZ);
                            }
                            else
                            {
                                BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,//WGS84/GRS80
                                                            B, L, H, ref XX, ref YY, ref ZZ);
                            }
                            XtoX(ConvertEnum.Bursa, pQUADATIASevenPar, ref XX, ref YY, ref ZZ);


                            if (datumPar.nVersion >= 17)
                            {
                                XtoB(datumPar.LEAxis, datumPar.LEOblate,//轴长及扁率
                                                            XX, YY, ZZ, ref B, ref L, ref H);
                            }
                            else
                            {
                                XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,//轴长及扁率
                                                            XX, YY, ZZ, ref B, ref L, ref H);
                            }

                            B54 = B;
                            L54 = L;
                            h = H;
                            
                            if (datumPar.nVersion >= 17)
                            {
                                // Unlike the other datum paths, this projection passes h rather
                                // than H as its height argument.
                                Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate,
                                                            datumPar.PPs, B54, L54, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            else
                            {
                                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                                                            datumPar.PPs, B54, L54, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                            }

                            if (datumPar.UserType >= UserType_Eng_ALICE)//ALICE不需要高程参与平面北东计算
                            {
                                h = 0;
                            }
                        }
                        //for Normal GR-86 User
                        else
                        {
			                // Without processing mode, the point is only projected on the source
			                // ellipsoid. B54 and L54 keep the input values, and h takes whatever
			                // height Btox leaves in H.
			                if (datumPar.nVersion >= 17)
							{
			                	Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate,
			                                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
							}
		                    else
							{
		                    	Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
			                                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
							}
                            h = H;
                        }
                    }

                    //投影坐标系转换 
                    if (datumPar.PaneModel != 0)//使用产品网格
                    {
                        // PaneEnum.Four transforms the final x and y when processingmode is 1 or
                        // ConvertModel is nonzero. Otherwise it transforms the source-ellipsoid
                        // projection xx, yy and copies the result into x and y.
                        if (datumPar.PaneModel == (int)PaneEnum.Four)
                        {
							//processing mode should not go to there
							if (processingmode==1 || datumPar.ConvertModel != 0)
							{						
                            	xtox(datumPar.FPs, ref x, ref y);
							}
							else//Need Align
							{
								xtox(datumPar.FPs, ref xx, ref yy);
								x = xx;
								y = yy;
							}
                        }

                        // Values 5, PaneEnum.TGO and PaneEnum.FreeSurvey form one else-if chain,
                        // and 6 and PaneEnum.Grid form a second one. Since PaneModel holds a
                        // single value, at most one branch per chain runs.
                        if (datumPar.PaneModel == 5)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);//公众平台产品 东西偏移（二维拟合）
                        }

                        //TGO公众平台产品	
                        else if (datumPar.PaneModel == (int)PaneEnum.TGO)
                        {
                            TGO_xtox(datumPar.TFPs, ref x, ref y);//东西偏移
                        }

                        //自由参数EGM
                        else if (datumPar.PaneModel == (int)PaneEnum.FreeSurvey)
                        {
                            Free_xtox(datumPar.FFPs, ref x, ref y);//东西偏移
                        }

						//Local Geodentic and Open Map
						if (datumPar.PaneModel == 6)
						{
							xtox_LGOOneStep(datumPar.KPs,ref x, ref y);
						}
						//ECEF and EnuPlane and ENGDC
						else if (datumPar.PaneModel == (int)PaneEnum.Grid)
						{
                            // pXYGrid.FilePath is not assigned here. The grid applies only if the
                            // path already stored in pXYGrid names an existing file.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double dx = 0;
                                    double dy = 0;

                                    datumPar.pXYGrid.Model = datumPar.GridCorrectModel;

                                    //本次求的是东西偏移格网
                                    double iRet = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dy, ref dx);
                                    if (iRet != -1)
                                    {
                                        // GridFixXY writes dy before dx in its argument order. A
                                        // return of -1 leaves x and y unchanged.
                                        x = x + dx;
                                        y = y + dy;
                                    }
                                }
                            }
						}

                        // B54 and L54 are recomputed from the final plane values only when a plane
                        // model is set. Otherwise they keep the values from the datum step.
                        double droppedH = 0;//临时大地高
                        //平面入库坐标也依照目标参考系进行计算
                        if (datumPar.nVersion >= 17)
                        {
                            // B54 and L54 are recomputed from the corrected plane values, so the
                            // stored geographic position matches the final x and y. droppedH is
                            // discarded.
                            xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate,
                                                        datumPar.PPs, x, y, h, ref B54, ref L54, ref droppedH, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        else
                        {
                            // Older parameter sets invert the projection with the local ellipsoid
                            // from the table, which matches the ellipsoid used for the forward
                            // projection above.
                            xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                                                        datumPar.PPs, x, y, h, ref B54, ref L54, ref droppedH, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                    }

                    //高程转换 
                    if (datumPar.HeightModel == (int)HighEnum.HFix && datumPar.HFixModel != (int)HFixEnum.None)
                    {
                        // In processing mode 0, the height correction is evaluated at srcX/srcY,
                        // the untouched source projection. In any other mode it uses the final x
                        // and y and subtracts from the current h.
                        if (processingmode == 0)
                        {
                            // In this mode, the height restarts from the original ellipsoidal
                            // height inputH, and any height set by the datum step is discarded.
                            h = inputH;
                            if (datumPar.HFixModel == (int)HFixEnum.Pane)
                            {
                                // Rounding to four decimals makes the lookup use a fixed
                                // resolution. For example, 512345.678949 becomes 512345.6789.
                                double roundedX = Math.Round(srcX, 4);
                                double roundedY = Math.Round(srcY, 4);
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, roundedX, roundedY);
                            }
                            else
                            {
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, srcX, srcY);
                            }
                        }
                        else
                        {
                            // Here h keeps any height set by the datum step, and the correction is
                            // taken at the transformed plane position.
                            h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }

                    }
                    //TGO公众平台产品	
                    else if (datumPar.HeightModel == (int)HighEnum.TGO)
                    {
                        // The PaneEnum.TGO-style height model is evaluated at the final plane
                        // coordinates.
                        h = h - TGOHFixCalus(datumPar.THPs, x, y);      //TGO平滑面改正
                    }
					//Free Method
					else if (datumPar.HeightModel == (int)HighEnum.FreeSurvey)
					{
                        // B and L here hold the datum-transformed latitude and longitude whenever
                        // a datum path overwrote them.
                        h = h - FreeHFixCalus(datumPar.FHPs, B, L);      //Free平滑面改正
					}
                }
                else
                {
					//B,L,H to yxh1
		            if (datumPar.nVersion >= 17)
					{
                    	// For Onetouch, the point is projected on the source ellipsoid, and XtoX
                    	// with SPs is then applied to x, y and h as plane coordinates.
                    	Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate,
		                                datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
					}
		            else
					{
	                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                                        datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
					}

                    h = H;

                    //xyh to xyh1
                    XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }
            }


            // The second XY grid runs after every path, including the two-grid path. It is looked
            // for only in the GeoPath folder.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    string AppPath = GetAppPath();
					datumPar.pXYGrid2.FilePath = Path.Combine(AppPath, "GeoPath", datumPar.XYGridFile2);
					
	                if (File.Exists(datumPar.pXYGrid2.FilePath))
	                {
	                    double dx = 0;
	                    double dy = 0;

	                    datumPar.pXYGrid2.Model = datumPar.GridCorrectModel;

	                    //本次求的是东西偏移格网
	                    double iRet = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dy, ref dx);
	                    if (iRet != -1)
	                    {
	                        x = x + dx;
	                        y = y + dy;
	                    }
	                }
                }
            }

            if (datumPar.IsEnable2ndXYZGrid != 0)
            {
                if (datumPar.XYZGridFile2 != "")
                {
                    string AppPath = GetAppPath();
					// FilePath is rebuilt from XYZGridFile2 on each call, so a missing file simply
					// skips the correction.
					datumPar.pXYZGrid2.FilePath = Path.Combine(AppPath, "GeoPath", datumPar.XYZGridFile2);
	                if (File.Exists(datumPar.pXYZGrid2.FilePath))
	                {
	                    double dx = 0;
	                    double dy = 0;
	                    double dz = 0;
	                    datumPar.pXYZGrid2.Model = datumPar.GridCorrectModel;

	                    double x1 = 0;
	                    double y1 = 0;
	                    // x and y are rounded to four decimals for the lookup, but dx and dy are
	                    // added to the unrounded values. dz is subtracted from h while dx and dy
	                    // are added.
	                    x1 = Math.Round(x, 4);
	                    y1 = Math.Round(y, 4);

	                    double iRet = Grid.GridFixXYZ(datumPar.pXYZGrid2, x1, y1, ref dy, ref dx, ref dz);//重要!!
	                    if (iRet != -1)
	                    {
	                        x = x + dx;
	                        y = y + dy;
	                        h = h - dz;
	                    }
	                }
                }
            }


            // The height grid overrides every height computed above with inputH minus the grid value,
            // evaluated at the original latitude and longitude.
            if (datumPar.HeightModel == (int)HighEnum.Grid && datumPar.UserType <= UserType_General)
            {
                // The file name must be longer than four characters and contain a dot after its
                // first character. For example, "a.grd" passes, and its last three characters
                // uppercased, "GRD", select ModelNew.
                if (datumPar.HGridFile != "" &&
                   datumPar.HGridFile.Length > 4 &&
                   datumPar.HGridFile.IndexOf('.') > 0)//2010.4.14新的格式,以区分后缀格式
                {
                    string AppPath = GetAppPath();

                    #region//由文件类型分辨格网类型,格网应该单独赋值
                    //for 1970,1980----Old Model,One File----m

                    string TempSuf = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    // A suffix not in this list leaves pHFixGrid.Model at its previous value.
                    switch (TempSuf)
                    {
                        case "ZGF":
                            datumPar.pHFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.ModelOld;
                            break;
                        case "GGF":
                            datumPar.pHFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.Model2;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.ModelBin;
                            break;
                        case "GRD":
                            datumPar.pHFixGrid.Model = (int)Grid.GIClass.GpcModelEnum.ModelNew;
                            break;
                        default:
                            break;
                    }
                    #endregion

                    //检查是否存在用户自定义目录的GeoPath文件
                    if (File.Exists(Path.Combine(AppPath, "GeoPath", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(AppPath, "GeoPath", datumPar.HGridFile);
                    }
                    //检查是否存在自定义的Data文件
                    else if (File.Exists(Path.Combine(AppPath, "data", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(AppPath, "data", datumPar.HGridFile);
                    }


                    // If neither folder holds the file and the stored FilePath does not exist
                    // either, h keeps the value computed above.
                    if (File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        
                        // The lookup uses the original inputB and inputL. The result replaces h
                        // entirely, so earlier height corrections, including dz from the XYZ grid,
                        // are discarded.
                        double pCorrect = Grid.GridFixHeight(datumPar.pHFixGrid, inputB, inputL);

                        h =inputH - pCorrect;
                    }
                }
            }
			
            //带号添加
            AddReelNumber((ProjectionEnum)datumPar.ProjModel,
                                datumPar.PPs, ref y);

            // Every call that reaches this point has had the zone number added to y by
            // AddReelNumber. The early returns for a rejected device or an expired file skip this
            // step.
            return;
        }


        /// <summary>
        /// B and L go straight into Math.Sin/Math.Cos, so they are in radians. The output x gets a
        /// 200000 offset and y a 650000 offset. A latitude polynomial and a longitude scale feed a
        /// spherical rotation, and the rotated angles then give the plane values.
        /// </summary>
        public static void FromGRS67toGaussstoEOVplane(double B, double L, ref double x, ref double y)
        {
            double PI = Math.PI;
            double r = 206264.806247;
            double a = 6379743.0010;
            double B0ii = 0.823213630523992;
            double L0 = 0.332460295324692;
            double J = 0.822438208856524;
            double L1 = 0.822050077689329;
            double m = 0.99993;
            double CC = 1.0007197049;
            double A2 = 0.99844601;
            double B2 = 2.4323e-8;
            double C2 = 5.3e-15;


            double Bs = B;//B是大地纬度
            double Ls = L;

            // The latitude difference is multiplied by r, passed through the cubic A2·DB + B2·DB²
            // − C2·DB³, and divided by r again.
            double DB = (Bs - B0ii) * r;//中间变量DB
            DB = (A2 * DB + B2 * DB * DB - C2 * DB * DB * DB) / r;
            double DL = Ls - L0;
            double JT = J + DB; 
            double LD = CC * DL; 

            // ET and ZT are the rotated angles. Each is passed to atan as t/√(1−t²), which
            // requires |t| < 1 to avoid a zero or negative root.
            double ET = Math.Sin(JT)*Math.Cos(L1) - Math.Cos(JT)*Math.Sin(L1)*Math.Cos(LD);
            ET = atan(ET / Math.Sqrt(1 - ET * ET));
            double ZT = Math.Cos(JT)*Math.Sin(LD) / Math.Cos(ET);
            ZT = atan(ZT / Math.Sqrt(1 - ZT * ZT));

            // The easting uses a·m·ln(tan(π/4 + ET/2)), and the northing is the rotated angle ZT
            // scaled by a·m.
            double dx = a * m * Math.Log(Math.Tan(PI / 4 + ET / 2));
            double dy = a * m * ZT;
            x = dx + 200000;//东
            y = dy + 650000;//北
        }

        /// <summary>
        /// Reverses FromGRS67toGaussstoEOVplane with the same constants. It subtracts the 200000
        /// and 650000 offsets and uses separate reverse coefficients for the latitude polynomial.
        /// </summary>
        public static void FromGRS67toGaussstoEOVplane_false(double x, double y, 
            ref double B, ref double L)
        {
            double PI = Math.PI;
            double r = 206264.806247;
            double a = 6379743.0010;
            double B0ii = 0.823213630523992;
            double L0 = 0.332460295324692;
            double J = 0.822438208856524;
            double L1 = 0.822050077689329;
            double m = 0.99993;
            double CC = 1.0007197049;
            double mReverse = 1.00155641;
            double B2Reverse = 2.4436e-8;
            double C2Reverse = 6.5e-15;

            // B and L are zeroed first and are set only after the full computation has finished.
            B = 0;
            L = 0;

            double yReverse = y - 650000;
            double xReverse = x - 200000;

            // Inverts the log-tan step of the forward method to recover ET1 from the offset
            // easting.
            double ET1 = 2 * (atan(Math.Exp(xReverse/a/m)) - (PI / 4));
            
            double ZT1 = yReverse / a / m;

            // Rotates ET1 and ZT1 back by L1 with the same sine/cosine pattern as the forward
            // method, giving JT1 and LD1.
            double JT1 = Math.Cos(L1) * Math.Sin(ET1) + Math.Sin(L1) * Math.Cos(ET1) * Math.Cos(ZT1);
            JT1 = atan(JT1 / Math.Sqrt(1 - JT1 * JT1));
            
            double LD1 = Math.Sin(ZT1) * Math.Cos(ET1) / Math.Cos(JT1);
            LD1 = atan(LD1 / Math.Sqrt(1 - LD1 * LD1));

            double DB1 = (JT1 - J) * r;
            // The reverse cubic mReverse·DB1 − B2Reverse·DB1² + C2Reverse·DB1³ undoes the forward
            // latitude polynomial, up to the precision of its coefficients.
            DB1 = (mReverse * DB1 - B2Reverse * DB1 * DB1 + C2Reverse * DB1 * DB1 * DB1) / r;
            double Bs1 = DB1 + B0ii;
            // Dividing by CC undoes the longitude scale applied in the forward method.
            double DL1 = LD1 / CC;
            double Ls1 = L0 + DL1;
            L = Ls1;
            B = Bs1;
            return;
        }

        /// <summary>
        /// Returns the executing assembly's folder with a trailing separator. Grid lookups combine
        /// it with "GeoPath" or "data". For example, a codebase of C:\app\lib.dll gives C:\app\.
        /// </summary>
        public static string GetAppPath()
        {
            string codeBase = "";
            // The codebase URI is turned into a local path. The regex then drops the last path
            // segment, which is the assembly file name, leaving only its folder.
            Match mc = Regex.Match(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath,
                @"^.*(?=[\\/][^\\/]+$)");
            // The match fails only when the local path contains no slash or backslash followed by
            // a file name.
            if (!mc.Success)
                throw new Exception("Get execute path error.Can not run on this system.");

            // A trailing directory separator is added to the folder path before it is returned.
            codeBase = mc.Value + Path.DirectorySeparatorChar;
             
            // Each call recomputes the path, since no value is cached.
            return codeBase;
        }
    }
}
