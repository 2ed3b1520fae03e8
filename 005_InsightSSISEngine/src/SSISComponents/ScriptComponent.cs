/*
 * Adds a script component to an SSIS data flow and fills it with generated Visual Basic code.
 * Script creates the component, connects it to the parent's first output, or to its last output
 * for a multi-output Multicast, and marks every incoming column read-write. It then stores the
 * project paths and the generated code in the SourceCode property. IsRegEx equal to "True" selects
 * the pattern-filter script and a synchronous "ValidOutput" output. Any other value selects the
 * row-numbering script, which writes into RankColName.
 */
namespace Insight.SSISEngine.SSISComponents
{
    #region USING STATEMENTS...
    using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
    using Microsoft.SqlServer.Dts.Runtime;
    #endregion

    /// <summary>
    /// Callers set Name together with either RankColName or IsRegEx, RegEx and RegExColName before
    /// calling Script.
    /// </summary>
    public class ScriptComponent
    {

        #region DECLARATION...
        
        private string name;
        private string sourceCode;
        private bool preCompile;
        private string rankColName;
        private string isRegEx;
        private string regEx;
        private string regExColName;

        #endregion

        #region PROPERTY INITIALIZE...
        
        
        /// <summary>
        /// SSISComponents.SourceCode
        /// </summary>
        public string SourceCode
        {
            get
            {
                return sourceCode;
            }

            set
            {
                sourceCode = value;
            }
        }

        /// <summary>
        /// SSISComponents.PreCompile
        /// </summary>
        public bool PreCompile
        {
            get
            {
                return preCompile;
            }

            set
            {
                preCompile = value;
            }
        }

        /// <summary>
        /// SSISComponents.IsRegEx
        /// </summary>
        public string IsRegEx
        {
            // Script compares this to the exact string "True", so "true" or "TRUE" selects the
            // ranking script.
            get
            {
                return isRegEx;
            }

            set
            {
                isRegEx = value;
            }
        }

        /// <summary>
        /// SSISComponents.RegExColName
        /// </summary>
        public string RegExColName 
        {
            get
            {
                return regExColName;
            }

            set
            {
                regExColName = value;
            }
        }

        /// <summary>
        /// SSISComponents.RegEx
        /// </summary>
        public string RegEx
        {
            get
            {
                return regEx;
            }

            set
            {
                regEx = value;
            }
        }

        /// <summary>
        /// SSISComponents.RankColName
        /// </summary>
        public string RankColName
        {
            get
            {
                return rankColName;
            }

            set
            {
                rankColName = value;
            }
        }

        /// <summary>
        /// SSISComponents.Name
        /// </summary>
        
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        #endregion

        #region METHOD - SSISComponents.Script(Package dataFlowTask.MainPipe, IDTSComponentMetaData90, string)
        /// <summary>
        /// SSISComponents.Script
        /// </summary>
        /// <param name="package"></param>
        /// <param name="dataFlowTask"></param>
        /// <param name="parentComponent"></param>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        
        public IDTSComponentMetaData90 Script(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string ClassId)
        {
            IDTSComponentMetaData90 scriptComponentMetaData = dataFlowTask.ComponentMetaDataCollection.New();
            // The component type is the fixed script host named here. The ClassId argument does
            // not change it.
            scriptComponentMetaData.ComponentClassID = "Microsoft.SqlServer.Dts.Pipeline.ScriptComponentHost, Microsoft.SqlServer.TxScript, Version=9.0.242.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
            scriptComponentMetaData.LocaleID = package.LocaleID;
            CManagedComponentWrapper scriptWrapper = scriptComponentMetaData.Instantiate();
            // ProvideComponentProperties creates the default input and output and the
            // VsaProjectName custom property that the script paths below read.
            scriptWrapper.ProvideComponentProperties();
            scriptComponentMetaData.Name = Name;
            IDTSPath90 path = dataFlowTask.PathCollection.New();
            // For a parent whose name contains "Multicast" and that has more than one output, the
            // last output in its collection is used. Every other parent uses output 0.
            if (parentComponent.Name.Contains("Multicast") && parentComponent.OutputCollection.Count > 1)
            {
                path.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[parentComponent.OutputCollection.Count - 1], scriptComponentMetaData.InputCollection[0]);
            }
            else
            {
                path.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], scriptComponentMetaData.InputCollection[0]);
            }
            IDTSInput90 input = scriptComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 vInput = input.GetVirtualInput();
            // Every upstream column becomes read-write, which lets the generated script assign
            // values. RankColName or RegExColName must name one of these columns, since no new
            // output column is added.
            foreach (IDTSVirtualInputColumn90 column in vInput.VirtualInputColumnCollection)
            {
                scriptWrapper.SetUsageType(input.ID, vInput, column.LineageID, DTSUsageType.UT_READWRITE);
            }
            if (IsRegEx == "True")
            {
                // The name "ValidOutput" is what gives the script its DirectRowToValidOutput
                // method. A non-zero exclusion group with a synchronous input means rows reach the
                // output only when the script directs them there.
                scriptComponentMetaData.OutputCollection[0].Name = "ValidOutput";
                scriptComponentMetaData.OutputCollection[0].ExclusionGroup = 1;
                scriptComponentMetaData.OutputCollection[0].SynchronousInputID = scriptComponentMetaData.InputCollection[0].ID;
            }
            // SourceCode takes path and content pairs: the project item path with the project file
            // from the resources, then the ScriptMain item path with the generated code.
            string[] arguments = new string[4];
            arguments[0] = "dts://Scripts/" + scriptComponentMetaData.CustomPropertyCollection["VsaProjectName"].Value + "/" + scriptComponentMetaData.CustomPropertyCollection["VsaProjectName"].Value + ".vsaproj";
            arguments[1] = Properties.Resources.ProjectFile;
            arguments[2] = "dts://Scripts/" + scriptComponentMetaData.CustomPropertyCollection["VsaProjectName"].Value + "/" + "ScriptMain.vsaitem";
            if (IsRegEx == "True")
            {
                arguments[3] = CreateRegularExpressionScript();
            }
            else
            {
                arguments[3] = CreateRankingScript();
            }
            scriptWrapper.SetComponentProperty("SourceCode", arguments);
            // With PreCompile false, the script is stored as source and is not precompiled here.
            scriptWrapper.SetComponentProperty("PreCompile", false);
            return scriptComponentMetaData;
        } 
        #endregion

        #region METHOD - SSISComponents.CreateRankingScript
        /// <summary>
        /// Creating the Rank in the SSIS.
        /// </summary>
        /// <returns></returns>
        private string CreateRankingScript()
        {
            // The generated counter starts at 0, and the first row sets it to 1. Each later row
            // adds 1, so rows are numbered 1, 2, 3 in arrival order. RankColName is spliced in as
            // raw VB text and must be a valid column identifier.
            string code = @"' Microsoft SQL Server Integration Services user script component
' This is your new script component in Microsoft Visual Basic .NET 
' ScriptMain is the entrypoint class for script components

Imports System 
Imports System.Data 
Imports System.Math 
Imports Microsoft.SqlServer.Dts.Pipeline.Wrapper 
Imports Microsoft.SqlServer.Dts.Runtime.Wrapper 
 
Public Class ScriptMain 
 Inherits UserComponent 
 Private intRowNo As UInt32 = 0 
 
 Public Overrides Sub Input0_ProcessInputRow(ByVal Row As Input0Buffer) 
 ' 
If intRowNo = 0 Then 
intRowNo = 1
Else
intRowNo = intRowNo + Convert.ToUInt32(1) 
End If
Row." + RankColName + @" = intRowNo 
 'Code Here 
 ' 
 End Sub 
 
End Class  
";
            return code;
        }
        #endregion
        
        #region METHOD - SSISComponents.CreateRegularExpressionScript
        /// <summary>
        /// Creating the regularexpression script
        /// </summary>
        /// <returns></returns>
        private string CreateRegularExpressionScript()
        {
            // Turns RegEx into a VB string literal by doubling every quote and wrapping the result
            // in quotes. For example, a"b becomes "a""b", and a null RegEx becomes "". Without
            // this doubling, a quote in the pattern would end the literal early.
            string regExp = '"' + (RegEx ?? string.Empty).Replace("\"", "\"\"") + '"';
            // Rows whose RegExColName value matches the pattern are directed to ValidOutput. Other
            // rows are directed nowhere and so do not leave the component. Regex.Match succeeds on
            // any partial match: for example, the pattern \d+ accepts "ab12" unless the pattern is
            // anchored.
            string code = @"' Microsoft SQL Server Integration Services user script component 
' This is your new script component in Microsoft Visual Basic .NET 
' ScriptMain is the entrypoint class for script components 
Imports System.Text.RegularExpressions 
Imports System 
Imports System.Data 
Imports System.Math 
Imports Microsoft.SqlServer.Dts.Pipeline.Wrapper 
Imports Microsoft.SqlServer.Dts.Runtime.Wrapper 
Public Class ScriptMain 
Inherits UserComponent 
Public Overrides Sub Input0_ProcessInputRow(ByVal Row As Input0Buffer) 
If PatternCheck(Row." + RegExColName + @" .ToString()) Then 
Row.DirectRowToValidOutput() 
Else 
End If 
End Sub 
Function PatternCheck(ByVal patternValue As String) As Boolean 
Dim pattern As String = " + regExp.ToString() + @" 
Dim patternRestult As Match = Regex.Match(patternValue, pattern) 
If patternRestult.Success Then 
PatternCheck = True 
Else 
PatternCheck = False 
End If 
End Function 
End Class 
";
            return code;
        } 
        #endregion

    }

}
