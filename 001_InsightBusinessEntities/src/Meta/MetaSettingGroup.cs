/*
 * Holds one setting group's integer id, name and display order as a plain mutable record, with no
 * validation on any value.
 */
namespace Insight.BusinessEntities.Meta
{
    public class MetaSettingGroup
    {
        int groupId;
        string name;
        /// <summary>
        /// Display order is kept as text, so a string comparison puts "10" before "2".
        /// </summary>
        string displayOrder;
        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }
    }
}
