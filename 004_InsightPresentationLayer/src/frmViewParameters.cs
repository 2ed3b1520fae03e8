/*
 * Lists a model's parameters as tickable items and hands back the ones the user ticked and the
 * ones left unticked. Before the form loads, the caller sets ModelID and ProjectName and puts the
 * parameters already chosen into SelectedParamsList. On load, each model parameter is ticked when
 * that list holds one with the same name and data type. OK rebuilds both lists from the ticks and
 * clears Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmViewParameters : Form
    {
        #region Variable Declaration
        private List<SlnParam> lstSelectedParams = new List<SlnParam>();
        private List<SlnParam> lstDeSelectedParams = new List<SlnParam>();
        /// <summary>
        /// Only OK sets this false, so closing through Cancel, Escape (the form's CancelButton) or
        /// the window box counts as cancelled.
        /// </summary>
        private bool bCancelled = true;
        #endregion

        #region Constructor
        public frmViewParameters()
        {
            InitializeComponent();
            // Each SlnParam is shown in the list by its Name property.
            clbParameters.DisplayMember = "Name";
        }
        #endregion

        #region Properties
        public int ModelID { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// True until OK. Cancel or closing the window leaves both lists as they were.
        /// </summary>
        public bool Cancelled
        {
            get { return bCancelled; }
        }

        /// <summary>
        /// The caller fills it with the parameters already chosen (matched by name and data type);
        /// after OK it holds the ticked parameters of the model.
        /// </summary>
        public List<SlnParam> SelectedParamsList
        {
            get { return lstSelectedParams; }
        }

        /// <summary>
        /// After OK, the model's parameters left unticked.
        /// </summary>
        public List<SlnParam> DeSelectedParamsList
        {
            get { return lstDeSelectedParams; }
        }
        #endregion

        #region Form Events
        private void frmViewParameters_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "Parameters - " + ProjectName;
                // The parameters are fetched anew for ModelID on every load. If the fetch fails,
                // the error is shown and the list stays empty.
                List<SlnParam> lstParams = new BLParam(GlobalVariables.InsightConnString).GetModelParameters(ModelID);
                foreach (SlnParam param in lstParams)
                {
                    // The match is by value rather than by reference, so the caller's objects need
                    // not be the ones GetModelParameters returns.
                    bool bSelected = lstSelectedParams.Exists(delegate(SlnParam prm) { return prm.Name == param.Name && prm.DataType == param.DataType; });
                    clbParameters.Items.Add(param, bSelected);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Button Click Events
        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK with nothing ticked is refused and the form stays open, so a result that is not
            // cancelled always holds at least one selected parameter.
            if (clbParameters.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please select parameter(s) for scenario.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The caller's seed entries are dropped here. Afterwards both lists hold the model's
            // own SlnParam objects, in list order.
            lstSelectedParams.Clear();
            lstDeSelectedParams.Clear();
            for (int i = 0; i < clbParameters.Items.Count; i++)
            {
                (clbParameters.GetItemChecked(i) ? lstSelectedParams : lstDeSelectedParams).Add((SlnParam)clbParameters.Items[i]);
            }
            bCancelled = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
