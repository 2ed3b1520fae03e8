/*
 * Represents one parameter with a name, description, data type and type id, links to a model,
 * project and solution, one value each for model, project, solution and global level, and
 * per-level inheritance flags. Setters for the descriptive fields and the four values raise
 * IsDirty, while ids, linked objects, inheritance flags and IsDeleted change silently.
 * ParamDataType and ParameterType also push derived values into DataType and TypeId. As a
 * TreeGridBaseData it renders nine grid columns through GetValueAtColumn, and GetDuplicate copies
 * part of another parameter's state into this one.
 */
using Insight.BusinessEntities;

namespace Insight.BusinessEntities
{
    public class SlnParam : TreeGridBaseData
    {
        #region Member Variables
        int id;
        string name;
        string description;
        string dataType;        // Derived Param 
        /// <summary>
        /// Each new SlnParam creates its own empty MetaDataType, SlnModel, SlnProject and
        /// SlnSolution, so these references are non-null on a fresh instance; parameterType, by
        /// contrast, starts as null.
        /// </summary>
        MetaDataType paramDataType= new MetaDataType();
        short typeId;
        MetaParamType parameterType;
        SlnModel model = new SlnModel();
        int? modelId;               // SlnModel Id
        SlnProject project = new SlnProject();
        int? projectId;             // SlnProject Id
        SlnSolution solution = new SlnSolution();
        int? solutionId;
        string modelValue;          // Param value defined in Solution
        string projectValue;        // Param value defined in Project
        string solutionValue;       // Param value defined in Solution
        string globalValue;         // Param value defined in Global Settings
        /// <summary>
        /// All three inheritance flags start as false rather than null; null appears only if a
        /// caller assigns it, and GetValueAtColumn shows null differently per column.
        /// </summary>
        bool? inherited = false;    // Is parameter inherited or not
        bool? projectInherited = false;
        bool? solutionInherited = false;
        /// <summary>
        /// Both flags start false; isDirty becomes true through most setters below, and isDeleted
        /// changes only through IsDeleted.
        /// </summary>
        bool isDeleted;             // Is parameter to be deleted
        bool isDirty;               // Some property is modified.
        #endregion Member Variables        

        #region Methods
        /// <summary>
        /// Copies id, name, description, data type, type id, the model, project and solution ids
        /// and objects, the model value and Inherited from param. It leaves the project, solution
        /// and global values, ProjectInherited, SolutionInherited, IsDeleted, IsDirty,
        /// ParamDataType, GroupID and IsAddedToGrid as they were on this instance. Fields are
        /// written directly, so no setter runs and the copy does not raise isDirty; a null param
        /// throws NullReferenceException.
        /// </summary>
        public void GetDuplicate(SlnParam param)
        {
            this.id = param.id;
            this.name = param.name;
            this.description = param.description;
                    this.dataType = param.dataType;
            this.typeId = param.typeId;
            // A new default MetaParamType is stored instead of param's, so afterwards
            // ParameterType is a fresh object while TypeId still holds param's value.
            this.parameterType = new MetaParamType();
            this.modelId = param.modelId;
            // SlnModel and SlnSolution are classes, so these references are shared with param;
            // changing Model.ModelName through either object shows on both.
            this.model = param.model;
            this.projectId = param.projectId;
            this.project = param.project;
            this.solutionId = param.solutionId;
            this.solution = param.solution;
            this.modelValue = param.modelValue;
            this.inherited = param.inherited;
        }
        #endregion Methods

        #region Properties
        public int ID
        {
            get 
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get 
            {
                return name;
            }
            set
            {
                name = value;
                isDirty = true;
            }
        }

        public string Description
        {
            get 
            {
                return description;
            }
            set
            {
                description = value;
                isDirty = true;
            }
        }
        
        public string DataType
        {
            get 
            {
                return dataType;
            }
            set
            {
                dataType = value;
                isDirty = true;
            }
        }

        public MetaDataType ParamDataType
        {
            get
            {
                return paramDataType;
            }
            set
            {
                paramDataType = value;
                // Copies the name only when both the object and its DataType are non-null;
                // assigning null, or a MetaDataType with no name, keeps the previous dataType, yet
                // isDirty is still set.
                if(paramDataType != null && paramDataType.DataType!=null)
                {
                    dataType = paramDataType.DataType;
                }
                isDirty = true;
            }
        }
        
        public short TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                isDirty = true;
            }
        }

        public MetaParamType ParameterType
        {
            get 
            {
                return parameterType;
            }
            set
            {
                parameterType = value;
                // The id is copied only when value is non-null and ParamTypeId is greater than 0,
                // and it goes through the TypeId setter, which also sets isDirty; otherwise TypeId
                // keeps its previous value.
                if (value != null && parameterType.ParamTypeId > 0)
                {
                    TypeId = parameterType.ParamTypeId;
                }
                isDirty = true;
            }
        }

        public int? ModelId
        {
            get 
            {
                return modelId;
            }
            set
            {
                modelId = value;
            }
        }

        public SlnModel Model
        {
            get 
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        public int? ProjectId
        {
            get 
            {
                return projectId;
            }
            set
            {
                projectId = value;
            }
        }

        public SlnProject Project
        {
            get 
            {
                return project;
            }
            set
            {
                project = value;
            }
        }

        public int? SolutionId
        {
            get 
            {
                return solutionId;
            }
            set
            {
                solutionId = value;
            }
        }

        public SlnSolution Solution
        {
            get 
            {
                return solution;
            }
            set
            {
                solution = value;
            }
        }

        public string ModelValue
        {
            get 
            {
                return modelValue;
            }
            set
            {
                modelValue = value;
                isDirty = true;
            }
        }

        public string ProjectValue
        {
            get 
            {
                return projectValue;
            }
            set
            {
                projectValue = value;
                isDirty = true;
            }
        }

        public string SolutionValue
        {
            get 
            {
                return solutionValue;
            }
            set
            {
                solutionValue = value;
                isDirty = true;
            }
        }

        public string GlobalValue
        {
            get 
            {
                return globalValue;
            }
            set
            {
                globalValue = value;
                isDirty = true;
            }
        }

        public bool? Inherited
        {
            get 
            {
                return inherited;
            }
            set
            {
                inherited = value;
            }
        }

        public bool? ProjectInherited
        {
            get 
            {
                return projectInherited;
            }
            set
            {
                projectInherited = value;
            }
        }

        public bool? SolutionInherited
        {
            get 
            {
                return solutionInherited;
            }
            set
            {
                solutionInherited = value;
            }
        }

        public bool IsDeleted
        {
            get 
            {
                return isDeleted;
            }
            set
            {
                isDeleted = value;
            }
        }

        public bool IsDirty
        {
            get 
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }
        #endregion Properties

        #region Instance methods
        /// <summary>
        /// Maps a 1-based column number to text: 1 name, 2 data type, 3 model value or Inherited, 4
        /// model value, 5 ProjectInherited, 6 project value, 7 SolutionInherited, 8 solution value,
        /// 9 global value. Any other number returns string.Empty.
        /// </summary>
        public override string GetValueAtColumn(int ColumnNo)
        {
            string str = string.Empty;
            switch (ColumnNo)
            {
                case 1:
                    str = Name;
                    break;
                case 2:
                    str = DataType;
                    break;
                case 3:
                    // With no solution, project or model id, column 3 shows the model value
                    // itself; otherwise it shows Inherited as True or False, and a null Inherited
                    // gives an empty string because Nullable<bool>.ToString returns an empty
                    // string when it has no value.
                    if(SolutionId== null && ProjectId== null && ModelId== null)
                    {
                        str = ModelValue;
                    }
                    else
                    {
                        str = Inherited.ToString();
                    }
                    break;
                case 4:
                    str = ModelValue;
                    break;
                case 5:
                    // A null flag yields null here, not the empty string column 3 gives; true or
                    // false become True or False.
                    str = ProjectInherited != null ? ProjectInherited.Value.ToString() : null;
                    break;
                case 6:
                    str = ProjectValue;
                    break;
                case 7:
                    str = SolutionInherited != null ? SolutionInherited.Value.ToString() : null ;
                    break;
                case 8:
                    str = SolutionValue;
                    break;
                case 9:
                    str = GlobalValue;
                    break;
            };
            return str;
        }
        #endregion Instance methods
    }
}
