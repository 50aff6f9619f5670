/*
 * A WinForms control that edits one coordinate datum and saves it as a .dam file. InitControl
 * fills the lists, and ShowDatum copies tempdatumPar into the boxes; both set the loading flag so
 * the change handlers stay quiet. The user's model choices show or hide parameter panels through
 * ShowModelControls. SaveDatum parses the boxes back into tempdatumPar through SaveFromUI, writes
 * the file, copies the datum's settings into the static Coord fields, and makes tempdatumPar the
 * datumPar. LoadDatum reads a file into tempdatumPar and puts the library's static Coord settings
 * back afterwards, so the live datum's settings stay in force while the user browses files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace CoordTool
{
    /// <summary>
    /// Coordinate-system editor of frmCoord: datum name, ellipsoids, projection, datum shift,
    /// plane and height models. It edits tempdatumPar only; SaveDatum makes it datumPar and
    /// writes ProjPath/DatumName.dam, so a cancelled dialog leaves the caller's datum unchanged.
    /// </summary>
    public partial class ctlCoord : UserControl
    {
        /// <summary>
        /// Folder that InitControl lists for .dam files, that the open dialog starts in, and that
        /// SaveDatum writes into; it is created on save if it is missing.
        /// </summary>
        public string ProjPath = "";
        public string SysPath = "";
        /// <summary>
        /// Passed to DatumReader when a .dam is read and when a height-grid header is reloaded.
        /// </summary>
        public string GeoPath = "";
        /// <summary>
        /// Set by LoadDatum to the file name without its extension, and by SaveDatum to the trimmed
        /// name from the box.
        /// </summary>
        public string DatumName = "";
        /// <summary>
        /// Source of the ellipsoid lists; the position of an entry in each list equals its index in
        /// pEllipser.
        /// </summary>
        public QUADATIATempPar tempPar = new QUADATIATempPar();
        public QUADATIADatumPar datumPar = new QUADATIADatumPar();
        /// <summary>
        /// Working datum that the boxes show and write to; it becomes datumPar only after a
        /// successful SaveDatum.
        /// </summary>
        public QUADATIADatumPar tempdatumPar = new QUADATIADatumPar();

        // True while the lists and boxes are filled from code, so the ellipsoid lists do not
        // overwrite the axis and flattening read from the datum.
        private bool loading = false;

        public ctlCoord()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the lists: the .dam files in ProjPath, the ellipsoids of tempPar (none when
        /// Ellipse.csv could not be read), and the model names of the library.
        /// </summary>
        public void InitControl()
        {
            // Items.Clear can raise SelectedIndexChanged; with loading set, the ellipsoid and
            // model handlers return at once.
            loading = true;
            // The convert, plane and height model names are instance members and need a Coord
            // object, while ProjectionEnumString is static.
            Coord coord = new Coord();
            cbDatumName.Items.Clear();
            if (Directory.Exists(ProjPath))
            {
                // Only the bare names are listed; cbDatumName_SelectionChangeCommitted adds
                // ProjPath and ".dam" back to form the path.
                foreach (string f in Directory.GetFiles(ProjPath, "*.dam"))
                    cbDatumName.Items.Add(Path.GetFileNameWithoutExtension(f));
            }
            cbSourceEllipsoid.Items.Clear();
            cbLocalEllipsoid.Items.Clear();
            if (tempPar != null && tempPar.pEllipser != null)
            {
                cbSourceEllipsoid.Items.AddRange(tempPar.pEllipser);
                cbLocalEllipsoid.Items.AddRange(tempPar.pEllipser);
            }
            cbProjection.Items.Clear();
            // The position in each model list is the model number, so SelectedIndex is stored
            // directly as ProjModel, ConvertModel and the other model values.
            cbProjection.Items.AddRange(Coord.ProjectionEnumString);
            cbConvertModel.Items.Clear();
            cbConvertModel.Items.AddRange(coord.ConvertEnumString);
            cbPaneModel.Items.Clear();
            cbPaneModel.Items.AddRange(coord.PaneEnumString);
            cbHeightModel.Items.Clear();
            cbHeightModel.Items.AddRange(coord.HighEnumString);
            cbHFixModel.Items.Clear();
            cbHFixModel.Items.AddRange(coord.HFixEnumString);
            loading = false;
        }

        /// <summary>
        /// Shows DatumName and tempdatumPar in the controls.
        /// </summary>
        public void ShowDatum()
        {
            // Keeps the ellipsoid handlers from replacing the datum's own axis and flattening with
            // the table values while the lists are selected.
            loading = true;
            QUADATIADatumPar dp = tempdatumPar;
            cbDatumName.Text = DatumName;

            ShowEllipsoid(cbSourceEllipsoid, dp.SourceEllipsoid);
            tbSEAxis.Text = dp.SEAxis.ToString();
            tbSEOblate.Text = dp.SEOblate.ToString();
            ShowEllipsoid(cbLocalEllipsoid, dp.LocalEllipsoid);
            tbLEAxis.Text = dp.LEAxis.ToString();
            tbLEOblate.Text = dp.LEOblate.ToString();

            // A stored model number past the end of the list, for example 7 with 5 entries or any
            // value before InitControl fills the list, shows no selection instead of throwing.
            cbProjection.SelectedIndex = dp.ProjModel < cbProjection.Items.Count ? dp.ProjModel : -1;
            // These angles are kept as text in the datum and shown unchanged; the numeric fields
            // below are formatted with ToString.
            tbLo.Text = dp.PPs.szLo;
            tbBo.Text = dp.PPs.szBo;
            tbBc.Text = dp.PPs.szBc;
            tbB1.Text = dp.PPs.szB1;
            tbB2.Text = dp.PPs.szB2;
            tbKo.Text = dp.PPs.Ko.ToString();
            tbNF.Text = dp.PPs.NF.ToString();
            tbEF.Text = dp.PPs.EF.ToString();
            tbPH.Text = dp.PPs.PH.ToString();
            tbFN.Text = dp.PPs.FN.ToString();
            tbFE.Text = dp.PPs.FE.ToString();
            chkAdd.Checked = dp.PPs.bAdd;
            chkNorth.Checked = dp.PPs.North;
            chkEast.Checked = dp.PPs.Eath;

            cbConvertModel.SelectedIndex = dp.ConvertModel < cbConvertModel.Items.Count ? dp.ConvertModel : -1;
            // The editor gets the datum's own parameter object, and Show2UI fills the editor's
            // controls from it.
            ctl7ParaEditor1.SPs = dp.SPs;
            ctl7ParaEditor1.Show2UI();
            // The pivot values are filled even while their panel is hidden, so switching to model
            // 5 shows the stored values.
            tbX0.Text = dp.SPs.X0.ToString();
            tbY0.Text = dp.SPs.Y0.ToString();
            tbZ0.Text = dp.SPs.Z0.ToString();
            ctlParaPolyRegressionEditor1.PolyRegression = dp.PolyRegression;
            ctlParaPolyRegressionEditor1.Show2UI();

            cbPaneModel.SelectedIndex = dp.PaneModel < cbPaneModel.Items.Count ? dp.PaneModel : -1;
            tbFDX.Text = dp.FPs.DX.ToString();
            tbFDY.Text = dp.FPs.DY.ToString();
            tbFT.Text = dp.FPs.szT;
            tbFK.Text = dp.FPs.K.ToString();
            ctlParaPolyFitEditor1.PolyFit = dp.PolyFit;
            ctlParaPolyFitEditor1.Show2UI();

            cbHeightModel.SelectedIndex = dp.HeightModel < cbHeightModel.Items.Count ? dp.HeightModel : -1;
            cbHFixModel.SelectedIndex = dp.HFixModel < cbHFixModel.Items.Count ? dp.HFixModel : -1;
            tbHX0.Text = dp.HPs.X0.ToString();
            tbHY0.Text = dp.HPs.Y0.ToString();
            tbHA.Text = dp.HPs.A.ToString();
            tbHB.Text = dp.HPs.B.ToString();
            tbHC.Text = dp.HPs.C.ToString();
            tbHD.Text = dp.HPs.D.ToString();
            tbHE.Text = dp.HPs.E.ToString();
            tbHF.Text = dp.HPs.F.ToString();
            tbHGridFile.Text = dp.HGridFile;
            // Loading is cleared first, and ShowModelControls is called here because
            // cbModel_SelectedIndexChanged skipped every change made above.
            loading = false;
            ShowModelControls();
        }

        /// <summary>
        /// Selects the list entry of that name, or shows the name alone when the list lacks it
        /// (another UI language, or no Ellipse.csv).
        /// </summary>
        private void ShowEllipsoid(ComboBox cb, string name)
        {
            // FindStringExact ignores case; it returns -1 when no whole entry matches.
            int i = cb.FindStringExact(name);
            if (i >= 0) cb.SelectedIndex = i;
            else
            {
                cb.SelectedIndex = -1;
                cb.Text = name;
            }
        }

        /// <summary>
        /// Shows only the parameter controls of the chosen models.
        /// </summary>
        private void ShowModelControls()
        {
            int cm = cbConvertModel.SelectedIndex;
            // Convert models 1, 2, 3 and 5 use seven parameters, model 5 also uses the pivot
            // X0/Y0/Z0, and model 4 uses the regression editor. Any other index, including -1,
            // shows none of them. SaveFromUI branches on the same numbers, so the two sets must
            // change together.
            ctl7ParaEditor1.Visible = cm == 1 || cm == 2 || cm == 3 || cm == 5;
            pnPivot.Visible = cm == 5;
            ctlParaPolyRegressionEditor1.Visible = cm == 4;
            int pm = cbPaneModel.SelectedIndex;
            pnFour.Visible = pm == 1;
            ctlParaPolyFitEditor1.Visible = pm == 5;
            int hm = cbHeightModel.SelectedIndex;
            pnHFix.Visible = hm == 1;
            pnHGrid.Visible = hm == 3;
        }

        /// <summary>
        /// Reads the controls into tempdatumPar. Parameters of models not chosen are kept as read.
        /// A number that cannot be read throws FormatException.
        /// </summary>
        private void SaveFromUI()
        {
            // dp is the same object as tempdatumPar. When a Parse throws partway through, the
            // values read before it are already stored in tempdatumPar.
            QUADATIADatumPar dp = tempdatumPar;
            // The name is stored even when typed freely; the index changes only when a list entry
            // is selected, so a typed name keeps the previous index.
            dp.SourceEllipsoid = cbSourceEllipsoid.Text;
            if (cbSourceEllipsoid.SelectedIndex >= 0) dp.SouceEllips = cbSourceEllipsoid.SelectedIndex;
            // double.Parse uses the current culture, so the decimal separator follows the user's
            // regional settings.
            dp.SEAxis = double.Parse(tbSEAxis.Text);
            dp.SEOblate = double.Parse(tbSEOblate.Text);
            dp.LocalEllipsoid = cbLocalEllipsoid.Text;
            if (cbLocalEllipsoid.SelectedIndex >= 0) dp.LocalEllips = cbLocalEllipsoid.SelectedIndex;
            dp.LEAxis = double.Parse(tbLEAxis.Text);
            dp.LEOblate = double.Parse(tbLEOblate.Text);

            dp.PPs.szLo = tbLo.Text;
            dp.PPs.szBo = tbBo.Text;
            dp.PPs.szBc = tbBc.Text;
            dp.PPs.szB1 = tbB1.Text;
            dp.PPs.szB2 = tbB2.Text;
            dp.PPs.Ko = double.Parse(tbKo.Text);
            dp.PPs.NF = double.Parse(tbNF.Text);
            dp.PPs.EF = double.Parse(tbEF.Text);
            dp.PPs.PH = double.Parse(tbPH.Text);
            dp.PPs.FN = double.Parse(tbFN.Text);
            dp.PPs.FE = double.Parse(tbFE.Text);
            dp.PPs.bAdd = chkAdd.Checked;
            dp.PPs.North = chkNorth.Checked;
            dp.PPs.Eath = chkEast.Checked;
            // Set after Lo: the ProjModel setter derives the zone number PPs.Add from Lo.
            if (cbProjection.SelectedIndex >= 0) dp.ProjModel = cbProjection.SelectedIndex;

            // With no list selection the stored model is kept, and the branch below saves the
            // parameters of that stored model.
            if (cbConvertModel.SelectedIndex >= 0) dp.ConvertModel = cbConvertModel.SelectedIndex;
            if (dp.ConvertModel == 1 || dp.ConvertModel == 2 || dp.ConvertModel == 3 || dp.ConvertModel == 5)
            {
                // The editor first writes its controls into its own SPs object, which then
                // replaces dp.SPs.
                ctl7ParaEditor1.SaveFromUI();
                dp.SPs = ctl7ParaEditor1.SPs;
                if (dp.ConvertModel == 5)
                {
                    // The pivot is written after SPs is replaced, so it lands in the object the
                    // editor returned.
                    dp.SPs.X0 = double.Parse(tbX0.Text);
                    dp.SPs.Y0 = double.Parse(tbY0.Text);
                    dp.SPs.Z0 = double.Parse(tbZ0.Text);
                }
            }
            else if (dp.ConvertModel == 4)
            {
                ctlParaPolyRegressionEditor1.SaveFromUI();
                dp.PolyRegression = ctlParaPolyRegressionEditor1.PolyRegression;
            }

            if (cbPaneModel.SelectedIndex >= 0) dp.PaneModel = cbPaneModel.SelectedIndex;
            if (dp.PaneModel == 1)
            {
                dp.FPs.DX = double.Parse(tbFDX.Text);
                dp.FPs.DY = double.Parse(tbFDY.Text);
                dp.FPs.szT = tbFT.Text;
                dp.FPs.K = double.Parse(tbFK.Text);
            }
            else if (dp.PaneModel == 5)
            {
                ctlParaPolyFitEditor1.SaveFromUI();
                dp.PolyFit = ctlParaPolyFitEditor1.PolyFit;
            }

            if (cbHeightModel.SelectedIndex >= 0) dp.HeightModel = cbHeightModel.SelectedIndex;
            // HFixModel is read only for height model 1, although ShowDatum fills its list for
            // every model.
            if (dp.HeightModel == 1)
            {
                if (cbHFixModel.SelectedIndex >= 0) dp.HFixModel = cbHFixModel.SelectedIndex;
                dp.HPs.X0 = double.Parse(tbHX0.Text);
                dp.HPs.Y0 = double.Parse(tbHY0.Text);
                dp.HPs.A = double.Parse(tbHA.Text);
                dp.HPs.B = double.Parse(tbHB.Text);
                dp.HPs.C = double.Parse(tbHC.Text);
                dp.HPs.D = double.Parse(tbHD.Text);
                dp.HPs.E = double.Parse(tbHE.Text);
                dp.HPs.F = double.Parse(tbHF.Text);
            }
            else if (dp.HeightModel == 3 && dp.HGridFile != tbHGridFile.Text.Trim())
            {
                dp.HGridFile = tbHGridFile.Text.Trim();
                DatumReader.GetHGridHead(GeoPath, ref tempdatumPar);
            }
        }

        /// <summary>
        /// The OK step of frmCoord: reads the controls, writes ProjPath/DatumName.dam (reloaded at
        /// the next start), sets the Coord statics from the datum as the library's .dam read does,
        /// and makes tempdatumPar the datumPar. False, with a message, when a value cannot be read
        /// or the file cannot be written.
        /// </summary>
        public bool SaveDatum()
        {
            string name = cbDatumName.Text.Trim();
            try
            {
                // An empty name is thrown as FormatException, so the same catch and message cover
                // it and any parse failure; focus then moves to the name box.
                if (name == "") throw new FormatException();
                SaveFromUI();
            }
            catch (Exception)
            {
                MessageBox.Show(CoordTool.Properties.Resources.strInvalidInput);
                if (name == "") cbDatumName.Focus();
                return false;
            }
            try
            {
                Directory.CreateDirectory(ProjPath);
                // StreamWriter replaces any existing file of that name.
                using (StreamWriter sw = new StreamWriter(Path.Combine(ProjPath, name + ".dam")))
                {
                    // A nonzero result from DataTextOut counts as failure; the file name becomes
                    // the exception message shown below, and the using block still closes the
                    // writer.
                    if (tempdatumPar.DataTextOut(sw, null, true) != 0) throw new IOException(name + ".dam");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            // The static settings change only after the file is written, so a failed save leaves
            // them as they were.
            Coord.helmertformula = tempdatumPar.helmertformula;
            Coord.e2formula = tempdatumPar.e2formula;
            Coord.processingmode = tempdatumPar.processingmode;
            Coord.expandmethod = tempdatumPar.expandmethod;
            Coord.IsEncrypted = tempdatumPar.IsEncrypted;
            DatumName = name;
            // This assigns the reference, so datumPar and tempdatumPar then name the same object.
            datumPar = tempdatumPar;
            return true;
        }

        /// <summary>
        /// Loads a .dam into tempdatumPar and shows it; on failure the shown datum stays.
        /// </summary>
        public bool LoadDatum(string fileName)
        {
            // ReadDatumPar sets ok to false through ref when the file cannot be read.
            bool ok = true;
            // Reading a .dam sets the library's shared settings; they stay those of the live datum
            // until OK sets them from the edited one.
            int helmert = Coord.helmertformula, e2 = Coord.e2formula, mode = Coord.processingmode, encrypted = Coord.IsEncrypted;
            ExpandMethod expand = Coord.expandmethod;
            QUADATIADatumPar dp = DatumReader.ReadDatumPar(fileName, ref ok, GeoPath);
            // The saved values are put back whether or not the read succeeded.
            Coord.helmertformula = helmert; Coord.e2formula = e2; Coord.processingmode = mode; Coord.IsEncrypted = encrypted;
            Coord.expandmethod = expand;
            if (!ok)
            {
                MessageBox.Show(Path.GetFileNameWithoutExtension(fileName) + CoordTool.Properties.Resources.strFailedtoRead);
                return false;
            }
            // Reached only on success, so a failed read leaves tempdatumPar and DatumName as they
            // were.
            tempdatumPar = dp;
            DatumName = Path.GetFileNameWithoutExtension(fileName);
            ShowDatum();
            return true;
        }

        private void cbDatumName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cbDatumName.SelectedIndex < 0) return;
            // The path is built from the committed list entry, which has no extension.
            LoadDatum(Path.Combine(ProjPath, cbDatumName.Items[cbDatumName.SelectedIndex].ToString() + ".dam"));
        }

        private void btOpenDatum_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Datum(*.dam)|*.dam|All(*.*)|*.*";
            // GetFullPath turns a relative ProjPath into an absolute starting folder for the
            // dialog.
            if (Directory.Exists(ProjPath)) of.InitialDirectory = Path.GetFullPath(ProjPath);
            if (DialogResult.OK == of.ShowDialog())
            {
                LoadDatum(of.FileName);
            }
        }

        private void cbSourceEllipsoid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while the lists are filled from code, and when no entry is selected, as with
            // a freely typed name.
            if (loading || cbSourceEllipsoid.SelectedIndex < 0) return;
            // The index is valid for pEllipser because InitControl fills both lists from that
            // array in its own order.
            QUADATIAEllipser el = tempPar.pEllipser[cbSourceEllipsoid.SelectedIndex];
            tbSEAxis.Text = el.A.ToString();
            tbSEOblate.Text = el.F.ToString();
        }

        private void cbLocalEllipsoid_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading || cbLocalEllipsoid.SelectedIndex < 0) return;
            QUADATIAEllipser el = tempPar.pEllipser[cbLocalEllipsoid.SelectedIndex];
            tbLEAxis.Text = el.A.ToString();
            tbLEOblate.Text = el.F.ToString();
        }

        private void cbModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While loading, ShowDatum calls ShowModelControls itself once all the lists are set.
            if (!loading) ShowModelControls();
        }
    }
}
