using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// What a QUADATIATextBox accepts from the keyboard.
    /// </summary>
    public enum InputType
    {
        Double4,
        Double10,
        Angle_DMS,
        Angle_DDDMMSS,
        Angle_DDMMSS
    }

    /// <summary>
    /// A text box for numbers and angles. Typed characters are filtered by InputType; text set
    /// from code is kept exactly as set.
    /// </summary>
    public class QUADATIATextBox : TextBox
    {
        private InputType inputType = InputType.Double4;

        [DefaultValue(0D)]
        public double data { get; set; }

        [DefaultValue(InputType.Double4)]
        public InputType InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        public double Max { get; set; } = double.MaxValue;

        public double Min { get; set; } = double.MinValue;

        [DefaultValue(false)]
        public bool Sign { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            bool ok = char.IsControl(c) || char.IsDigit(c) || c == '.'
                || (Sign && (c == '-' || c == '+'));
            // Double10 also shows angles in the decimal, packed, degree-sign and radian forms,
            // so it takes the same separators and hemisphere letters as the angle types.
            if (!ok && inputType != InputType.Double4)
            {
                ok = ":：°′″'\" NSEWnsew".IndexOf(c) >= 0;
            }
            if (!ok) e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
