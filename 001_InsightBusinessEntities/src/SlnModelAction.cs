/*
 * Represents one action in a model: its id, owning model id, a byte action id, name, description,
 * order, audit fields, logic, inputs and destination strings, an action name and a preview flag.
 * It derives from TreeGridBaseData, inheriting GroupID and IsAddedToGrid, and implements
 * GetValueAtColumn so a grid can ask for one display string per column number.
 */
using System;


namespace Insight.BusinessEntities
{
    public class SlnModelAction:TreeGridBaseData
    {
        #region Member Variables

        private Int32 modelActionID;
        private Int32 modelID;
        /// <summary>
        /// Byte action id, 0 to 255; ActionName is stored separately and is not looked up from this
        /// id here.
        /// </summary>
        private byte actionID;
        private string modelActionName;
        private string modelActionDescription;
        /// <summary>
        /// Shown by column 2 as decimal text, so an order of 12 is displayed as 12.
        /// </summary>
        private Int32 modelActionOrder;
        /// <summary>
        /// Audit fields are plain values; unlike SlnModel, this class keeps no dirty flag.
        /// </summary>
        private DateTime createdDate;
        private string createdByUser;
        private DateTime? modifiedDate;
        private string modifiedByUser;
        /// <summary>
        /// ActionLogic, ActionInputs and ActionDestinations are opaque strings here; the class
        /// neither parses nor checks them.
        /// </summary>
        private string actionLogic;
        private string actionInputs;
        private string actionDestinations;
        private string actionName;
        /// <summary>
        /// False on a new instance; no member here sets it, and it is not one of the grid columns.
        /// </summary>
        private bool isPreviewed; 

        #endregion Member Variables

        #region Properties

        public Int32 ModelActionID
        {
            get
            {
                return modelActionID;
            }
            set
            {
                modelActionID = value;
            }
        }
        public Int32 ModelID
        {
            get
            {
                return modelID;
            }
            set
            {
                modelID = value;
            }
        }

        public byte ActionID
        {
            get
            {
                return actionID;
            }
            set
            {
                actionID = value;
            }
        }

        public string ModelActionName
        {
            get
            {
                return modelActionName;
            }
            set
            {
                modelActionName = value;
            }
        }

        public string ModelActionDescription
        {
            get
            {
                return modelActionDescription;
            }
            set
            {
                modelActionDescription = value;
            }
        }

        public Int32 ModelActionOrder
        {
            get
            {
                return modelActionOrder;
            }
            set
            {
                modelActionOrder = value;
            }
        }

        public DateTime CreatedDate
        {
            get
            {
                return createdDate;
            }
            set
            {
                createdDate = value;
            }
        }

        public string CreatedByUser
        {
            get
            {
                return createdByUser;
            }
            set
            {
                createdByUser = value;
            }
        }

        public DateTime? ModifiedDate
        {
            get
            {
                return modifiedDate;
            }
            set
            {
                modifiedDate = value;
            }
        }

        public string ModifiedByUser
        {
            get
            {
                return modifiedByUser;
            }
            set
            {
                modifiedByUser = value;
            }
        }

        public string ActionLogic
        {
            get
            {
                return actionLogic;
            }
            set
            {
                actionLogic = value;
            }
        }

        public string ActionInputs
        {
            get
            {
                return actionInputs;
            }
            set
            {
                actionInputs = value;
            }
        }

        public string ActionDestinations
        {
            get
            {
                return actionDestinations;
            }
            set
            {
                actionDestinations = value;
            }
        }

        public string ActionName
        {
            get
            {
                return actionName;
            }
            set
            {
                actionName = value;
            }
        }

        public bool IsPreviewed
        {
            get
            {
                return isPreviewed;
            }
            set
            {
                isPreviewed = value;
            }
        }

        /// <summary>
        /// Maps a 1-based column number to text: 1 name, 2 order, 3 description, 4 action name, 5
        /// logic, 6 inputs, 7 destinations. Any other number, including 0, returns string.Empty,
        /// while a listed column whose string is null returns null, so callers can see both.
        /// </summary>
        public override string GetValueAtColumn(int ColumnNo)
        {
            string str = string.Empty;
            switch (ColumnNo)
            {
                case 1:
                    str = ModelActionName;
                    break;
                case 2:
                    // The only non-string column; Int32.ToString never yields null, so column 2
                    // always has text.
                    str = ModelActionOrder.ToString();
                    break;
                case 3:
                    str =  ModelActionDescription;
                    break;
                case 4:
                    str = ActionName;
                    break;
                case 5:
                    str = ActionLogic;
                    break;
                case 6:
                    str = ActionInputs;
                    break;
                case 7:
                    str = ActionDestinations;
                    break;
            };
            return str;
        }


        #endregion Properties

    }
}
