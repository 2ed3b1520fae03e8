/*
 * Describes a named group of model actions with a description, its model id and a parent group id
 * for nesting, plus a flag recording whether it has been added to a grid.
 */
using System;

namespace Insight.BusinessEntities
{
    public class SlnModelActionGroup
    {
        private int _groupID;
        private string _groupName;
        private string _groupDescription;
        private int _modelID;
        /// <summary>
        /// Defaults to 0 when unset; nothing here checks that the parent exists or that groups do
        /// not form a cycle.
        /// </summary>
        private int _parentGroupID;
        /// <summary>
        /// Starts false and changes only when a caller sets IsAddedToGrid.
        /// </summary>
        private Boolean _addedToGrid;
        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        public string GroupDescription
        {
            get { return _groupDescription; }
            set { _groupDescription = value; }
        }
        public int ModelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }
        public int ParentGroupID
        {
            get { return _parentGroupID; }
            set { _parentGroupID = value; }
        }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        public bool IsAddedToGrid
        {
            get { return _addedToGrid; }
            set { _addedToGrid = value; }
        }
    }
}
