namespace Graphic
{
    /// <summary>
    /// The length unit the program shows values in: metres, the only one.
    /// </summary>
    public class Unit
    {
        /// <summary>The label of the unit in the form of the given label: GetLabel("(m)") is "(m)".</summary>
        public static string GetLabel(string unit)
        {
            return unit;
        }

        /// <summary>A value given in unit (metres), in metres.</summary>
        public static double Convert(string unit, double value)
        {
            return value;
        }
    }
}
