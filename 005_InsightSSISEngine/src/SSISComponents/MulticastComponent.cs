/*
 * Adds a component of the class given by classId to a data flow pipeline and connects it to the
 * first output of an upstream component. Multicast sets the class, locale and validation flag,
 * instantiates the component, names it, attaches the path and switches off error and truncation
 * row handling on output 0. It then refreshes the metadata and returns the component.
 * AggregateComponent and DestinationComponent read from the last output of a parent whose name
 * contains "Multicast" when that parent has more than one output. The Name given here therefore
 * decides whether those builders treat the result that way.
 */
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Insight.SSISEngine.SSISComponents
{
    public class MulticastComponent
    {
        #region Members
        /// <summary>
        /// These fields are overwritten by each Multicast call, so they always refer to the most
        /// recently built component.
        /// </summary>
        IDTSComponentMetaData90 multicastComponentMetaData = null;
        CManagedComponentWrapper multicastComponentWrapper = null;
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

        public IDTSComponentMetaData90 Multicast(Package package, MainPipe dataFlowTask, IDTSComponentMetaData90 parentComponent, string classId)
        {
            multicastComponentMetaData = ((IDTSPipeline90)dataFlowTask).ComponentMetaDataCollection.New();

            multicastComponentMetaData.ComponentClassID = classId;
            multicastComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;
            multicastComponentMetaData.LocaleID = package.LocaleID;
            multicastComponentMetaData.ValidateExternalMetadata = ValidateExternalMetadata;

            multicastComponentWrapper = multicastComponentMetaData.Instantiate();

            ((IDTSDesigntimeComponent90)multicastComponentWrapper).ProvideComponentProperties();
            multicastComponentMetaData.Name = Name;

            IDTSPath90 sortPathMerge = ((IDTSPipeline90)dataFlowTask).PathCollection.New();
            // Unlike the other builders, this always reads from the parent's output 0, even when
            // the parent has several outputs.
            sortPathMerge.AttachPathAndPropagateNotifications(parentComponent.OutputCollection[0], multicastComponentMetaData.InputCollection[0]);

            // Error and truncation row handling is switched off for output 0 only.
            multicastComponentMetaData.OutputCollection[0].TruncationRowDisposition = Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSRowDisposition.RD_NotUsed;
            multicastComponentMetaData.OutputCollection[0].ErrorRowDisposition = DTSRowDisposition.RD_NotUsed;
            
            IDTSInput90 input = multicastComponentMetaData.InputCollection[0];
            IDTSVirtualInput90 virtualInput = input.GetVirtualInput();

            ((IDTSDesigntimeComponent90)multicastComponentWrapper).AcquireConnections(null);

            ((IDTSDesigntimeComponent90)multicastComponentWrapper).ReinitializeMetaData();
            ((IDTSDesigntimeComponent90)multicastComponentWrapper).ReleaseConnections();

            // The metadata is returned after the refresh, so its outputs reflect the attached
            // input.
            return multicastComponentMetaData;
        }
    }
}
