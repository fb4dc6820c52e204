/// <summary>
/// Holds the GuideAction enum, a fixed set of short action codes in two numbered runs; the class
/// has no other members.
/// </summary>
public class GuideActionRecord
{
    /// <summary>
    /// Backed by short, so any added value must fit between -32768 and 32767.
    /// </summary>
    public enum GuideAction : short
    {
        /// <summary>
        /// Each ACTIONn equals 2000 + n, from ACTION1 = 2001 through ACTION98 = 2098. Keeping that
        /// pattern when adding members keeps names and codes in step.
        /// </summary>
        ACTION1 = 2001,
        ACTION2 = 2002,
        ACTION3 = 2003,
        ACTION4 = 2004,
        ACTION5 = 2005,
        ACTION6 = 2006,
        ACTION7 = 2007,
        ACTION8 = 2008,
        ACTION9 = 2009,
        ACTION10 = 2010,

        ACTION11 = 2011,
        ACTION12 = 2012,
        ACTION13 = 2013,
        ACTION14 = 2014,
        ACTION15 = 2015,
        ACTION16 = 2016,
        ACTION17 = 2017,
        ACTION18 = 2018,
        ACTION19 = 2019,
        ACTION20 = 2020,

        ACTION21 = 2021,
        ACTION22 = 2022,
        ACTION23 = 2023,
        ACTION24 = 2024,
        ACTION25 = 2025,
        ACTION26 = 2026,
        ACTION27 = 2027,
        ACTION28 = 2028,
        ACTION29 = 2029,
        ACTION30 = 2030,

        ACTION31 = 2031,
        ACTION32 = 2032,
        ACTION33 = 2033,
        ACTION34 = 2034,
        ACTION35 = 2035,
        ACTION36 = 2036,
        ACTION37 = 2037,
        ACTION38 = 2038,
        ACTION39 = 2039,
        ACTION40 = 2040,

        ACTION41 = 2041,
        ACTION42 = 2042,
        ACTION43 = 2043,
        ACTION44 = 2044,
        ACTION45 = 2045,
        ACTION46 = 2046,
        ACTION47 = 2047,
        ACTION48 = 2048,
        ACTION49 = 2049,
        ACTION50 = 2050,

        ACTION51 = 2051,
        ACTION52 = 2052,
        ACTION53 = 2053,
        ACTION54 = 2054,
        ACTION55 = 2055,
        ACTION56 = 2056,
        ACTION57 = 2057,
        ACTION58 = 2058,
        ACTION59 = 2059,
        ACTION60 = 2060,

        ACTION61 = 2061,
        ACTION62 = 2062,
        ACTION63 = 2063,
        ACTION64 = 2064,
        ACTION65 = 2065,
        ACTION66 = 2066,
        ACTION67 = 2067,
        ACTION68 = 2068,
        ACTION69 = 2069,
        ACTION70 = 2070,

        ACTION71 = 2071,
        ACTION72 = 2072,
        ACTION73 = 2073,
        ACTION74 = 2074,
        ACTION75 = 2075,
        ACTION76 = 2076,
        ACTION77 = 2077,
        ACTION78 = 2078,
        ACTION79 = 2079,
        ACTION80 = 2080,

        ACTION81 = 2081,
        ACTION82 = 2082,
        ACTION83 = 2083,
        ACTION84 = 2084,
        ACTION85 = 2085,
        ACTION86 = 2086,
        ACTION87 = 2087,
        ACTION88 = 2088,
        ACTION89 = 2089,
        ACTION90 = 2090,

        ACTION91 = 2091,
        ACTION92 = 2092,
        ACTION93 = 2093,
        ACTION94 = 2094,
        ACTION95 = 2095,
        ACTION96 = 2096,
        ACTION97 = 2097,
        ACTION98 = 2098,

        /// <summary>
        /// These two leave the ACTIONn pattern: their names repeat their own values, 3001 and 3002,
        /// rather than an index.
        /// </summary>
        ACTION3001 = 3001,
        ACTION3002 = 3002,
    }
}
