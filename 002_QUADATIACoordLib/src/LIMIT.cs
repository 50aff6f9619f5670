namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Grid file types (as the DatumReader file type numbers), row order codes and datum codes of
    /// the grid headers.
    /// </summary>
    public enum LIMIT
    {
        WGS84_DATUM = 0,
        WGS84_GEODETIC_LATLON_DATUM = 1,

        GEOIDH_BINARY = 1,
        OLDFUGEOIDH_BIN = 2,
        HGRID_BINARY = 3,
        XYGRID3_0 = 4,
        GSFGRID = 5,

        GRID_P_MOVE = 1,
        GRID_PP_MOVE = 2
    };

    /// <summary>
    /// Angle text formats of Coord.DMSParser / Radian2DMS.
    /// </summary>
    public enum CoordDataTypeEnum
    {
        DMS = 3
    };

    /// <summary>
    /// Projection groups printed by QUADATIAProjPars.GetString, in Coord.ProjectionEnum numbers;
    /// the negative ones have no projection in Coord.
    /// </summary>
    public enum ProjModelEnum
    {
        LongitudeProj = 0,
        LatitudeProj = 1,
        Gauss = 2,
        Mercator1SP = 3,
        UTM = 4,
        Transverse_Mercator_South = 5,
        Lambert_Conic_Conformal20 = 6,
        Lambert_Conic_Conformal19SP = 7,
        Oblique_Stereographic = 8,
        Transverse_Mercator_UKOS = -1,
        Mercator2SP = -2,
        Krovak = -3,
        Polyconic = -4,
        Lambert_Conic_Conformal20L = -5
    };
}
