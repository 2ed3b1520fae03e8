/*
 * Carries one setting row for a tree grid: name, value list, default, data type and level, plus a
 * value, an inherited flag and a two-part text for each of the model, project and solution levels,
 * and a value and two-part text for the global level. It overrides GetValueAtColumn from
 * TreeGridBaseData to map grid column numbers to text. That mapping draws only on Name, the
 * inherited flags and the two-part strings, so ModelValue, ProjectValue, SolutionValue and
 * GlobalValue never reach the grid through it.
 */
namespace Insight.BusinessEntities
{
    public class SlnSetting : TreeGridBaseData
    {
        string name;
        string valueList;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string ValueList
        {
            get { return valueList; }
            set { valueList = value; }
        }
        string defaultValue;
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }

        }
        string twoPartValue;
        public string TwoPartValue
        {
            get { return twoPartValue; }
            set { twoPartValue = value; }

        }
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }

        }
        int settingId;
        public int SettingId
        {
            get { return settingId; }
            set { settingId = value; }

        }

        /// <summary>
        /// Ids and inherited flags default to 0 and false until set; nothing here ties ModelId,
        /// ProjectId and SolutionId to one another.
        /// </summary>
        int modelId;
        string modelValue;
        bool modelInherited;
        public int ModelId
        {
            get { return modelId; }
            set { modelId = value; }

        }
        public string ModelValue
        {
            get { return modelValue; }
            set { modelValue = value; }

        }
        public bool ModelInherited
        {
            get { return modelInherited; }
            set { modelInherited = value; }

        }

        int projectId;
        string projectValue;
        bool projectInherited;
        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }

        }
        public string ProjectValue
        {
            get { return projectValue; }
            set { projectValue = value; }

        }
        public bool ProjectInherited
        {
            get { return projectInherited; }
            set { projectInherited = value; }

        }

        int solutionId;
        string solutionValue;
        string globalValue;
        public string GlobalValue
        {
            get { return globalValue; }
            set { globalValue = value; }
        }

        bool solutionInherited;
        public int SolutionId
        {
            get { return solutionId; }
            set { solutionId = value; }
        }
        public string SolutionValue
        {
            get { return solutionValue; }
            set { solutionValue = value; }
        }
         public bool SolutionInherited
        {
            get { return solutionInherited; }
            set { solutionInherited = value; }
        }

         /// <summary>
         /// These four strings are what the grid shows for each level's value, in columns 4, 7, 10
         /// and 12.
         /// </summary>
         string modelTwoPart;
         string solutionTwoPart;
         string projectTwoPart;
         string globalTwoPart;
         public string ModelTwoPart
         {
             get { return modelTwoPart; }
             set { modelTwoPart = value; }
         }
         public string SolutionTwoPart
         {
             get { return solutionTwoPart; }
             set { solutionTwoPart = value; }
         }
         public string ProjectTwoPart
         {
             get { return projectTwoPart; }
             set { projectTwoPart = value; }
         }
         public string GlobalTwoPart
         {
             get { return globalTwoPart; }
             set { globalTwoPart = value; }
         }

        int level;
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        string datatype;
        public string DataType
        {
            get { return datatype; }
            set { datatype = value; }
        }
        /// <summary>
        /// Columns come in groups of three per level, an inherited flag, a blank, then the two-part
        /// text: model 2 to 4, project 5 to 7, solution 8 to 10. The global level has only a blank
        /// at 11 and its text at 12. Any other number, such as 0, 13 or a negative, matches no case
        /// and returns string.Empty.
        /// </summary>
        public override string GetValueAtColumn(int ColumnNo)
        {
            string value = string.Empty;
            switch (ColumnNo)
            {
                case 1: value = this.Name; break;
                // bool.ToString yields "True" or "False", so a true ModelInherited shows as "True"
                // in column 2, as the project and solution flags do in columns 5 and 8.
                case 2: value = this.ModelInherited.ToString(); break;
                case 3: value = string.Empty; break;
                // A null Name or two-part string comes back as null, not string.Empty, because the
                // case returns the field unchanged.
                case 4: value = this.ModelTwoPart; break;
                case 5: value = this.ProjectInherited.ToString(); break;
                case 6: value = string.Empty; break;
                case 7: value = this.ProjectTwoPart; break;
                case 8: value = this.SolutionInherited.ToString(); break;
                case 9: value = string.Empty; break;
                case 10: value = this.SolutionTwoPart; break;
                case 11: value = string.Empty; break;
                case 12: value = this.GlobalTwoPart; break;
            }
            return value;
        }
    }
}
