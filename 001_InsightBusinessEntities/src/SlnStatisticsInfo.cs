/*
 * Records one execution run for a model: status and exception text, start and end times, a run
 * Guid, a package name and a list of detail lines. Every member is a direct field accessor, so
 * nothing is computed or checked here.
 */
using System;
using System.Collections.Generic;

namespace Insight.BusinessEntities
{
    public class SlnStatisticsInfo
    {
        private int modelId;
        public int ModelId
        {
            set { modelId = value; }
            get { return modelId; }
        }

        private int statisticsId;
        public int StatisticsId
        {
            set { statisticsId = value; }
            get { return statisticsId; }
        }

        /// <summary>
        /// Status and exception are free text, null until set; nothing links a particular status to
        /// a non-null exception.
        /// </summary>
        private string executionStatus;
        public string ExecutionStatus
        {
            set { executionStatus = value; }
            get { return executionStatus; }
        }

        private string executionException;
        public string ExecutionException
        {
            set { executionException = value; }
            get { return executionException; }
        }

        /// <summary>
        /// Both times are non-nullable and read as DateTime.MinValue until set; a duration taken as
        /// end minus start is negative if only the start is set.
        /// </summary>
        private DateTime executionStartDateTime;
        public DateTime ExecutionStartDateTime
        {
            set { executionStartDateTime = value; }
            get { return executionStartDateTime; }
        }

        private DateTime executionEndDateTime;
        public DateTime ExecutionEndDateTime
        {
            set { executionEndDateTime = value; }
            get { return executionEndDateTime; }
        }

        /// <summary>
        /// Defaults to Guid.Empty until assigned.
        /// </summary>
        private Guid packegRunId;
        public Guid PackegRunId
        {
            set { packegRunId = value; }
            get { return packegRunId; }
        }

        private String packageName;
        public String PackageName
        {
            set { packageName = value; }
            get { return packageName; }
        }

        /// <summary>
        /// Null until assigned, and the getter returns the same list object, so changes by a caller
        /// show here. Each detail carries its own StatisticsId, and nothing here checks that it
        /// matches this one.
        /// </summary>
        private List<SlnStatisticsDetailInfo> slnStatisticsDetailInfoList;
        public List<SlnStatisticsDetailInfo> SlnStatisticsDetailInfoList
        {
            set { slnStatisticsDetailInfoList = value; }
            get { return slnStatisticsDetailInfoList; }
        }
    }
}
