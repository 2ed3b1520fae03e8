/*
 * Gathers the results of an executed SSIS package and hands them to BLStatistics to be saved. The
 * constructor keeps the package, a model id and a list of row-count variable names. Save copies
 * the package's name, ID, execution status, error count and start/stop times into one
 * SlnStatisticsInfo. It then adds one detail entry per listed variable, holding that variable's
 * value as an int, and passes the whole record to SaveStatistics with the given connection string.
 */
using System;
using System.Collections.Generic;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Microsoft.SqlServer.Dts.Runtime;

namespace Insight.SSISEngine
{
    class LogStatisticsClass: DefaultEvents
    {
        private Package package;
        private int modelID;
        /// <summary>
        /// Names of package variables that Save reads back. RowCountComponent.RowCount appends
        /// names of this kind to the list it is given.
        /// </summary>
        private List<string> rowCount;

        public LogStatisticsClass(Package pkg, int modelId, List<string> rowCountList)
        {
            this.package = pkg;
            this.modelID = modelId;
            this.rowCount = rowCountList;
        }

        public void Save(string conStr)
        {
            SlnStatisticsInfo slnStatisticsInfo = new SlnStatisticsInfo();
            slnStatisticsInfo.SlnStatisticsDetailInfoList = new List<SlnStatisticsDetailInfo>();
            slnStatisticsInfo.ModelId = modelID;
            slnStatisticsInfo.PackageName = package.Name;
            // package.ID must be a GUID string, or the Guid constructor throws a FormatException.
            slnStatisticsInfo.PackegRunId = new Guid(package.ID);
            slnStatisticsInfo.ExecutionStatus = package.ExecutionStatus.ToString();
            // Stores only the number of errors, as text, and not the error messages.
            slnStatisticsInfo.ExecutionException = package.Errors.Count.ToString();
            slnStatisticsInfo.ExecutionStartDateTime = package.StartTime;
            slnStatisticsInfo.ExecutionEndDateTime = package.StopTime;
            SlnStatisticsDetailInfo slnStatisticsDetailInfo = null;
            foreach (string variableName in rowCount)
            {
                // Each name must exist in package.Variables, and its value must convert to an int.
                // For example, a count of 120 gives a detail entry with Value 120.
                Variable rowCountVariable = package.Variables[variableName];
                slnStatisticsDetailInfo = new SlnStatisticsDetailInfo();
                slnStatisticsDetailInfo.ActionName = variableName;
                slnStatisticsDetailInfo.Value = Convert.ToInt32(rowCountVariable.Value);
                slnStatisticsInfo.SlnStatisticsDetailInfoList.Add(slnStatisticsDetailInfo);
            }
            BLStatistics objBLStatistics = new BLStatistics(conStr);
            objBLStatistics.SaveStatistics(slnStatisticsInfo);
        }
    }
}
