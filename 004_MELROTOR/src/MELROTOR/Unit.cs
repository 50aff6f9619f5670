using System;

namespace Graphic
{
    /// <summary>
    /// The length unit the program shows values in: "m" (metres, the default), "ft" (international foot) or
    /// "usft" (US survey foot).
    /// </summary>
    public class Unit
    {
        public static string CurrentUnit = "m";

        /// <summary>Length of one unit in metres.</summary>
        private static double Metres(string unit)
        {
            switch (unit)
            {
                case "m":
                    return 1.0;
                case "ft":
                    return 0.3048;
                case "usft":
                    return 1200.0 / 3937.0;
                default:
                    throw new ArgumentException("Unknown length unit: " + unit);
            }
        }

        /// <summary>
        /// The label of the current unit in the form of the given label: GetLabel("m") is "ft" and GetLabel("(m)")
        /// is "(ft)" when the current unit is feet.
        /// </summary>
        public static string GetLabel(string unit)
        {
            string name = unit.Trim('(', ')');
            Metres(name);
            return unit.Replace(name, CurrentUnit);
        }

        /// <summary>A value given in unit, in the current unit.</summary>
        public static double Convert(string unit, double value)
        {
            return value * Metres(unit) / Metres(CurrentUnit);
        }
    }
}
