/*
 * Base for tree grid row data: a group id, an added-to-grid flag, and an abstract GetValueAtColumn
 * that SlnModelAction and SlnParam implement.
 */
namespace Insight.BusinessEntities
{
    public abstract class TreeGridBaseData
    {
        private int _groupID;
        private bool _addedToGrid;

        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        public bool IsAddedToGrid
        {
            get { return _addedToGrid; }
            set { _addedToGrid = value; }
        }

        public abstract string GetValueAtColumn(int ColumnNo);
    }
}
