/*
 * Shows a polynomial-fit parameter set in sixteen text boxes, eight for the N part and eight for
 * the E part, and parses them back. Show2UI copies PolyFit into the boxes and SaveFromUI copies
 * the boxes into PolyFit. A caller therefore sets PolyFit, calls Show2UI, and calls SaveFromUI
 * before reading it again.
 */
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    public partial class ctlParaPolyFitEditor : UserControl
    {
        /// <summary>
        /// Holds the default value until a caller assigns one; the text boxes follow it only when
        /// Show2UI is called.
        /// </summary>
        public ParaPolyFit PolyFit = default(ParaPolyFit);
        public ctlParaPolyFitEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A blank box reads as 0. Invalid text throws to the caller, and the fields after it keep
        /// their old values.
        /// </summary>
        public void SaveFromUI()
        {
            try
            {
                
                // Fields are written in this order, N part first, so a parse error in an E box
                // leaves the whole N part already updated.
                this.PolyFit.N.OriRso =this.MyDoubleParse( this.tbnorisource.Text); 
                this.PolyFit.N.OriCsni = this.MyDoubleParse(this.tbnoritarget.Text);
                this.PolyFit.N.R =this.MyDoubleParse( this.tbnr.Text);
                this.PolyFit.N.A1 = this.MyDoubleParse(this.tbna1.Text);
                this.PolyFit.N.A2 = this.MyDoubleParse(this.tbna2.Text);
                this.PolyFit.N.A3 = this.MyDoubleParse(this.tbna3.Text);
                this.PolyFit.N.A4 = this.MyDoubleParse(this.tbna4.Text);
                this.PolyFit.N.A5 = this.MyDoubleParse(this.tbna5.Text);
                this.PolyFit.E.OriRso = this.MyDoubleParse(this.tbeorisource.Text);
                this.PolyFit.E.OriCsni = this.MyDoubleParse(this.tbeoritarget.Text);
                this.PolyFit.E.R = this.MyDoubleParse(this.tber.Text);
                this.PolyFit.E.A1 = this.MyDoubleParse(this.tbea1.Text);
                this.PolyFit.E.A2 = this.MyDoubleParse(this.tbea2.Text);
                this.PolyFit.E.A3 = this.MyDoubleParse(this.tbea3.Text);
                this.PolyFit.E.A4 = this.MyDoubleParse(this.tbea4.Text);
                this.PolyFit.E.A5 = this.MyDoubleParse(this.tbea5.Text);
            }
            catch
            { 
                throw;
            }
        }
        public void Show2UI()
        {
            // ToString and double.Parse both use the current culture, so a value written here
            // parses back under the same culture.
            this.tbnorisource.Text = this.PolyFit.N.OriRso.ToString();
            this.tbnoritarget.Text = this.PolyFit.N.OriCsni.ToString();
            this.tbnr.Text = this.PolyFit.N.R.ToString();
            this.tbna1.Text = this.PolyFit.N.A1.ToString();
            this.tbna2.Text = this.PolyFit.N.A2.ToString();
            this.tbna3.Text = this.PolyFit.N.A3.ToString();
            this.tbna4.Text = this.PolyFit.N.A4.ToString();
            this.tbna5.Text = this.PolyFit.N.A5.ToString();

            this.tbeorisource.Text = this.PolyFit.E.OriRso.ToString();
            this.tbeoritarget.Text = this.PolyFit.E.OriCsni.ToString();
            this.tber.Text = this.PolyFit.E.R.ToString();
            this.tbea1.Text = this.PolyFit.E.A1.ToString();
            this.tbea2.Text = this.PolyFit.E.A2.ToString();
            this.tbea3.Text = this.PolyFit.E.A3.ToString();
            this.tbea4.Text = this.PolyFit.E.A4.ToString();
            this.tbea5.Text = this.PolyFit.E.A5.ToString();
        }
        private double  MyDoubleParse(string txt)
        {
            // Only an exactly empty string maps to 0; a box holding only spaces goes to
            // double.Parse and throws a FormatException.
            if (txt == "")
            {
                return 0;
            }
            else
                return double.Parse(txt);
        }
    }
}
