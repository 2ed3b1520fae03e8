/*
 * Holds one detail line of a statistics run: its own id, the owning statistics id, an action name
 * and an integer value.
 */
namespace Insight.BusinessEntities
{
    public class SlnStatisticsDetailInfo
    {        
        private int statisticsId;
        public int StatisticsId
        {
            set { statisticsId = value; }
            get { return statisticsId; }
        }

        private int statisticsDetailId;
        public int StatisticsDetailId
        {
            set { statisticsDetailId = value; }
            get { return statisticsDetailId; }
        }

        private string actionName;
        public string ActionName
        {
            set { actionName = value; }
            get { return actionName; }
        }

        private int value;
        public int Value
        {
            // The setter's implicit parameter is also named value, so this.value is needed to
            // reach the field; the getter has no such parameter, so its plain value is the field.
            set { this.value = value; }
            get { return value; }
        }
    }
}
