#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

#endregion

namespace Insight.PresentationLayer.UserControls
{
    /// <summary>
    /// Shows the first rows of the table a preview run wrote for one action.
    /// </summary>
    public partial class uCtrlPreview : UserControl
    {
        SlnModelAction modelAction;
        BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);

        public uCtrlPreview(SlnModelAction modelAction)
        {
            InitializeComponent();
            this.modelAction = modelAction;
            ReloadPreview();
        }

        /// <summary>
        /// Reads at most the model's "rows to display" rows of the action's preview table.
        /// </summary>
        public void ReloadPreview()
        {
            try
            {
                DataTable dtPreview = new DataTable();
                string previewTable = objBLModelActions.GetActionPreviewTable(modelAction.ModelActionID);
                using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM " + previewTable, objBLModelActions.GetConnectionString(modelAction.ModelID)))
                {
                    adapter.Fill(0, objBLModelActions.GetPreviewRowsToDisplay(modelAction.ModelID), dtPreview);
                }
                dgvPreview.DataSource = dtPreview;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
