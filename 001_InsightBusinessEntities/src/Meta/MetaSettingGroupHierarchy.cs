/*
 * Links a child setting group to its parent by id, one parent per instance; nothing here checks
 * that either id exists or that they differ.
 */
namespace Insight.BusinessEntities.Meta
{
    public class MetaSettingGroupHierarchy
    {
        private int childGroupId;
        public int ChildGroupId
        {
            get { return childGroupId; }
            set { childGroupId = value; }
        }
        private int parentGroupId;
        public int ParentGroupId
        {
            get { return parentGroupId; }
            set { parentGroupId = value; }
        }
    }
}
