using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Insight.SSISEngine.SSISComponents
{
    public class MulticastComponent
    {
        #region Members
        IDTSComponentMetaData90 mergeComponentMetaData = null;
        CManagedComponentWrapper mergeComponentWrapper = null;
        string name;
        string description;
        bool validateExternalMetadata;

        #endregion

        #region Public Properties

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
        #endregion

        /// <summary>
        /// Adds a Multicast transformation fed from the parent's first output, regardless of parent
        /// type. Later components attach to its last output once it has more than one.
        /// </summary>
        public IDTSComponentMetaData90 Multicast(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string classId)
        {
            mergeComponentMetaData = ((IDTSPipeline90)dataFlowTask).ComponentMetaDataCollection.New();

            mergeComponentMetaData.ComponentClassID = classId;
            mergeComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            mergeComponentMetaData.LocaleID = package.LocaleID;
            mergeComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;

            mergeComponentWrapper = mergeComponentMetaData.Instantiate();

            ((IDTSDesigntimeComponent90)mergeComponentWrapper).ProvideComponentProperties();
            mergeComponentMetaData.Name = Name;

            // The path must exist before the metadata is refreshed, so the input exposes the
            // parent's columns.
            IDTSPath90 sortPathMerge = ((IDTSPipeline90)dataFlowTask).PathCollection.New();
            sortPathMerge.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], mergeComponentMetaData.InputCollection[0]);

            mergeComponentMetaData.OutputCollection[0].TruncationRowDisposition = Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSRowDisposition.RD_NotUsed;
            mergeComponentMetaData.OutputCollection[0].ErrorRowDisposition = DTSRowDisposition.RD_NotUsed;
            
            IDTSInput90 input = mergeComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 virtualInput = input.GetVirtualInput();

            ((IDTSDesigntimeComponent90)mergeComponentWrapper).AcquireConnections(null);

            ((IDTSDesigntimeComponent90)mergeComponentWrapper).ReinitializeMetaData();
            ((IDTSDesigntimeComponent90)mergeComponentWrapper).ReleaseConnections();

            return mergeComponentMetaData;
        }
    }
}
