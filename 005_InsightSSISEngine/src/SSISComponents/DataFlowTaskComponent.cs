/*
 * Adds a pipeline task to a package and returns it two ways: its TaskHost through the out
 * parameter, and the MainPipe inside it, which is the pipeline argument that AggregateComponent,
 * DestinationComponent and MulticastComponent take.
 */
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Insight.SSISEngine.Common;

namespace Insight.SSISEngine.SSISComponents
{
    public class DataFlowTaskComponent
    {
        #region Members
        TaskHost dataFlowTask;
        string name;
        string description;
        #endregion

        #region Properties
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public string Description
        {
            set { description = value; }
            get { return description; }
        }
        #endregion

        /// <summary>
        /// The task is always named "Data Flow Task". If the created task's inner object is not a
        /// MainPipe, the as cast returns null instead of throwing.
        /// </summary>
        public MainPipe AddDataFlowInPackage(Package package, string ClassId, out TaskHost tsDataFlowTask)
        {
            //Add Data Flow Task to the Package
            dataFlowTask = (TaskHost)package.Executables.Add(ClassId);

            // set the dataflow task name.
            dataFlowTask.Name = "Data Flow Task";

            tsDataFlowTask = dataFlowTask;

            return dataFlowTask.InnerObject as MainPipe;
        }
    }
}
