/*
 * Checks each action of a model on a BackgroundWorker and reports progress only for actions that
 * have an error. Handlers must be added through AddValidatingHandler before StartValidation,
 * because results arrive only as ProgressChanged events.
 */
using System;
using System.ComponentModel;
using System.Data;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;

namespace Insight.PresentationLayer.Validations
{
    /// <summary>
    /// Validates the rows of a model's action table (ModelID, ModelActionID, ActionName) on a
    /// background thread and reports an ActionErrorInfo as UserState for each invalid row.
    /// </summary>
    public class BackgroundValidation
    {
        private DataTable dtModelActions;
        private BackgroundWorker worker = new BackgroundWorker();

        public BackgroundValidation(DataTable dtModelActions)
        {
            this.dtModelActions = dtModelActions;
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        }

        public void AddValidatingHandler(ProgressChangedEventHandler handler)
        {
            worker.ProgressChanged += handler;
        }

        public void StartValidation()
        {
            // RunWorkerAsync throws while the worker is still busy, so a second start must wait
            // for the first run to finish.
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // One business object is created per run and shared by every row's check.
            BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
            // Progress is the share of rows done, e.g. row 3 of 8 reports 3*100/8 = 37; rows
            // without an error report nothing, so a run with no errors raises no event.
            for (int i = 0; i < dtModelActions.Rows.Count; i++)
            {
                DataRow row = dtModelActions.Rows[i];
                ActionErrorInfo errorInfo = new ActionErrorInfo();
                errorInfo.ModelActionID = Convert.ToInt32(row["ModelActionID"]);
                errorInfo.ErrorInfo = ModelActionsValidation.GetActionError(objBLModelActions, Convert.ToInt32(row["ModelID"]), errorInfo.ModelActionID, row["ActionName"].ToString());
                if (errorInfo.ErrorInfo.Length > 0)
                    worker.ReportProgress((i + 1) * 100 / dtModelActions.Rows.Count, errorInfo);
            }
        }
    }
}
