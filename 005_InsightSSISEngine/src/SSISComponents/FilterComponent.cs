/*
 * Adds a splitting component, created from classId, to a data flow and gives it one inserted
 * output named "Split Output 1". That output's FriendlyExpression is built from the
 * semicolon-separated filter conditions in the FriendlyExpression property. Filter instantiates
 * and names the component, refreshes its metadata and links it to the parent's output. It then
 * inserts the new output and marks every upstream column read-only. When any upstream columns
 * exist, it translates the conditions with BuildFriedlyExpression and sets the result on the new
 * output.
 */
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using System;
using System.Text;

namespace Insight.SSISEngine.SSISComponents
{
    public class FilterComponent
    {
        #region Class Level Variables
        private string name;
        private string description;
        private bool validateExternalMetadata;
        private string friendlyExpression;
        #endregion

        /// <summary>
        /// Used to create Filter friendly expression
        /// </summary>
        /// <param name="filterCriteria">To Create Friendly Expression</param>
        /// <returns>StringBuilder</returns>
        private StringBuilder BuildFriedlyExpression(string filterCriteria)
        {
            // Conditions are separated by ';' and their fields by '|': 0 is prefix text, 1 the
            // column, 2 the operator name, 3 and 4 are appended verbatim, and 5 is "AND" or "OR"
            // joining to the next condition. Example: "(|Age|Greater Than|18|)|AND;|City|Equal
            // To|1||" gives "([Age]>18)&&[City]==1". The last condition needs five fields and
            // every other condition six, or indexing throws.
            string[] filterCondition = filterCriteria.Split(';');
            StringBuilder friendlyExpression = new StringBuilder();
            Int32 lenFilter = 1;
            string modes = string.Empty;
            string conditionOperator = string.Empty;
            string columnValue = string.Empty;
            string conditionSign = string.Empty;

            foreach (string filter in filterCondition)
            {
                string[] dvalue = filter.Split('|');
                friendlyExpression.Append(dvalue[0]);

                // Operator names become SSIS expression operators. "Like", "Is Null" and "Is Not
                // Null" blank the column and emit no operator, so their whole test must come from
                // fields 3 and 4. An unrecognised name is copied as written.
                if (dvalue[2] == "Equal To")
                {
                    modes = dvalue[2].Replace("Equal To", "==");

                }
                else if (dvalue[2] == "Not Equal To")
                {
                    modes = dvalue[2].Replace("Not Equal To", "!=");
                }

                else if (dvalue[2] == "Greater Than")
                {
                    modes = dvalue[2].Replace("Greater Than", ">");
                }

                else if (dvalue[2] == "Less Than")
                {
                    modes = dvalue[2].Replace("Less Than", "<");
                }
                else if (dvalue[2] == "Like")
                {
                    dvalue[1] = "";
                    modes = dvalue[2].Replace("Like", "");

                }

                else if (dvalue[2] == "Is Null")
                {
                    dvalue[1] = "";
                    modes = dvalue[2].Replace("Is Null", "");
                }
                else if (dvalue[2] == "Is Not Null")
                {
                    dvalue[1] = "";
                    modes = dvalue[2].Replace("Is Not Null", "");
                }
                else { modes = dvalue[2]; }

                // lenFilter counts conditions from 1, so only the last condition gets no joiner
                // appended.
                if (lenFilter != filterCondition.Length)
                {
                    // Any joiner other than "AND" goes through Replace("OR", "||"), so other text
                    // is kept as written.
                    if (dvalue[5] == "AND")
                    {
                        conditionOperator = dvalue[5].Replace("AND", "&&");
                    }
                    else { conditionOperator = dvalue[5].Replace("OR", "||"); }
                    // In non-final conditions the column is always wrapped in brackets. Only the
                    // last condition lets a column containing ISNULL, FINDSTRING or TRIM through
                    // unbracketed.
                    if (dvalue[1].CompareTo(string.Empty) != 0)
                    {
                        friendlyExpression.Append("[" + dvalue[1] + "]");
                    }
                    friendlyExpression.Append(modes);
                    friendlyExpression.Append(dvalue[3]);
                    friendlyExpression.Append(dvalue[4]);
                    friendlyExpression.Append(conditionOperator);

                }
                else
                {
                    if (dvalue[1].Contains("ISNULL") || dvalue[1].Contains("FINDSTRING") || dvalue[1].Contains("TRIM"))
                    {
                        friendlyExpression.Append(dvalue[1]);
                    }
                    else if (dvalue[1].CompareTo(string.Empty) != 0)
                    {
                        friendlyExpression.Append("[" + dvalue[1] + "]");
                    }

                    friendlyExpression.Append(modes);
                    friendlyExpression.Append(dvalue[3]);
                    friendlyExpression.Append(dvalue[4]);

                }

                lenFilter = lenFilter + 1;
            }
            return friendlyExpression;
        }

        #region  Object  Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool ValidateExternalMetadata
        {
            get { return validateExternalMetadata; }
            set { validateExternalMetadata = value; }
        }

        public string FriendlyExpression
        {
            get { return friendlyExpression; }
            set { friendlyExpression = value; }
        }
        #endregion

        #region  Filter
        /// <summary>
        /// Used to Create Filter Component
        /// </summary>
        /// <param name="mainPipeLine">To Provide access to dataFlow Object</param>
        /// <param name="parentComponent">To Set ParentComponent</param>
        /// <param name="classId">To Create Instance Of a Component</param>
        /// <returns>IDTSComponentMetaData90</returns>
        public IDTSComponentMetaData90 Filter(MainPipe mainPipeLine, IDTSComponentMetaData90 parentComponent, string classId)
        {

            IDTSComponentMetaData90 filterDataView = null;
            // With a null pipeline or parent, nothing is added and null is returned.
            if (mainPipeLine != null && parentComponent != null)
            {
                filterDataView = mainPipeLine.ComponentMetaDataCollection.New();
                filterDataView.ComponentClassID = classId;
                CManagedComponentWrapper filter = filterDataView.Instantiate();
                filter.ProvideComponentProperties();
                filterDataView.Name = this.Name;
                filter.AcquireConnections(null);
                filter.ReinitializeMetaData();
                filter.ReleaseConnections();

                IDTSPath90 pathC = mainPipeLine.PathCollection.New();

                // A parent whose name contains "Multicast" and that has more than one output is
                // linked from its last output; any other parent is linked from output 0.
                if (parentComponent.Name.Contains("Multicast") && parentComponent.OutputCollection.Count > 1)
                {
                    pathC.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], filterDataView.InputCollection[0]);
                }
                else
                {
                    pathC.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], filterDataView.InputCollection[0]);
                }

                // The new output is placed before the existing output 0 and gets its condition
                // below. IsErrorOut false keeps it a regular output.
                IDTSOutput90 output = filter.InsertOutput(DTSInsertPlacement.IP_BEFORE, filterDataView.OutputCollection[0].ID);
                output.Name = "Split Output 1";
                output.IsErrorOut = false;

                IDTSInput90 input = filterDataView.InputCollection[0];
                IDTSInputColumnCollection90 inputColumnCollection = input.InputColumnCollection;
                IDTSVirtualInput90 vInput = input.GetVirtualInput();
                IDTSVirtualInputColumnCollection90 inputColumns = vInput.VirtualInputColumnCollection;
                int cols = inputColumns.Count;

                // Every upstream column is made read-only so the condition can refer to it.
                for (int x = 0; x < cols; x++)
                {
                    filter.SetUsageType(input.ID, vInput, inputColumns[x].LineageID, DTSUsageType.UT_READONLY);
                }
                // With no upstream columns, the inserted output gets no expression.
                if (cols > 0)
                {
                    StringBuilder friendlyExpression = BuildFriedlyExpression(FriendlyExpression);
                    // The expression is set on the inserted output through SetOutputProperty, not
                    // on the component.
                    filter.SetOutputProperty(output.ID, "FriendlyExpression", friendlyExpression.ToString());
                }
            }
            return filterDataView;
        }
        #endregion
    }
}
