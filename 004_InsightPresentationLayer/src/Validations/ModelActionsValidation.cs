using System.Data;
using System.Drawing;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls.TreeGridView;

namespace Insight.PresentationLayer.Validations
{
    /// <summary>
    /// Checks that a model can be built: it has actions, and each action has as many sources as
    /// its type takes (a source none, Join and Union two, Union All two or more, the others one).
    /// </summary>
    public class ModelActionsValidation
    {
        /// <summary>
        /// Validates every action node of the grid, invalid ones shown red with the error text.
        /// </summary>
        public bool ValidateModelActions(int modelID, InsightGridView grid)
        {
            BLModelActions objBLModelActions = new BLModelActions(GlobalVariables.InsightConnString);
            return ValidateNodes(objBLModelActions, modelID, grid.RootNode) > 0;
        }

        /// <summary>
        /// Returns the number of actions under the node, or -1 when one of them is invalid.
        /// </summary>
        private int ValidateNodes(BLModelActions objBLModelActions, int modelID, InsightTreeGridNode node)
        {
            int count = 0;
            bool isValid = true;
            foreach (InsightTreeGridNode child in node.Nodes)
            {
                SlnModelAction modelAction = child.NodeData as SlnModelAction;
                if (child.IsGroupNode || modelAction == null)
                {
                    int groupCount = ValidateNodes(objBLModelActions, modelID, child);
                    isValid &= groupCount >= 0;
                    count += System.Math.Max(groupCount, 0);
                    continue;
                }
                child.ErrorText = GetActionError(objBLModelActions, modelID, modelAction.ModelActionID, modelAction.ActionName);
                child.DefaultCellStyle.BackColor = child.ErrorText.Length > 0 ? Color.Red : Color.Empty;
                isValid &= child.ErrorText.Length == 0;
                count++;
            }
            return isValid ? count : -1;
        }

        /// <summary>
        /// The error of one action, or an empty string.
        /// </summary>
        public static string GetActionError(BLModelActions objBLModelActions, int modelID, int modelActionID, string actionName)
        {
            int inputs = 0;
            DataSet dsHierarchy = objBLModelActions.GetModelActionSourceAndDestination(modelID, modelActionID);
            if (dsHierarchy != null && dsHierarchy.Tables.Count > 0)
            {
                foreach (DataRow row in dsHierarchy.Tables[0].Rows)
                {
                    if (row["HierarchyType"].ToString() == "1")
                        inputs++;
                }
            }
            int needed = 1;
            switch (actionName)
            {
                case GlobalVariables.OleDBSource:
                case GlobalVariables.StartFlowAction:
                case GlobalVariables.GlobalAction:
                    needed = 0;
                    break;
                case GlobalVariables.Join:
                case GlobalVariables.MergeDataAction:
                    needed = 2;
                    break;
                case GlobalVariables.UnionAll:
                    needed = inputs < 2 ? 2 : inputs;
                    break;
            }
            return inputs == needed ? string.Empty : string.Format("{0} needs {1} source(s) but has {2}.", actionName, needed, inputs);
        }
    }
}
