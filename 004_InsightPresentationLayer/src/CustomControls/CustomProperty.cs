/*
 * Lets a property grid show and edit a free-form set of properties. CustomProperty holds one
 * entry's name, display name, category, description, type, read-only and visible flags, current
 * value and optional value lists. CustomPropertyDescriptor exposes one CustomProperty through the
 * PropertyDescriptor API. The descriptor ignores the component argument and reads and writes the
 * wrapped CustomProperty's Value directly, so edits made through it land in that object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Insight.PresentationLayer.CustomControls
{
    public class CustomProperty
    {
        private int iPropertyID;
        private string sName = string.Empty;
        private string sDisplayName = string.Empty;
        private string sCategory;
        private string sDescription;
        private bool bVisible = true;
        private bool bReadOnly;
        private object objValue;
        private Type type;
        /// <summary>
        /// Backs ValueList; it is filled by the second constructor, the property setter or direct
        /// assignment, and is null otherwise.
        /// </summary>
        public object[] valueList;
        /// <summary>
        /// Backs ValueListWithIds; no constructor fills it, so it stays null until the property or
        /// the field is assigned.
        /// </summary>
        public object[,] valueListWithIds;
        /// <summary>
        /// Constructor for CustomProperty
        /// </summary>
        public CustomProperty(int id, string sName, string sDisplayName, string strCategory, string strDescription, object value, Type type, bool bReadOnly, bool bVisible)
        {
            this.iPropertyID = id;
            this.sName = sName;
            this.sDisplayName = sDisplayName;
            this.sCategory = strCategory;
            this.sDescription = strDescription;
            this.objValue = value;
            this.type = type;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
        }

        /// <summary>
        /// Does the same as the first constructor and also stores vl.Properties in valueList; a
        /// null vl throws NullReferenceException.
        /// </summary>
        public CustomProperty(int id, string sName, string sDisplayName, string strCategory, string strDescription, object value, PropertyGridControl.ValuesList vl, Type type, bool bReadOnly, bool bVisible)     
        {
            this.iPropertyID = id;
            this.sName = sName;
            this.sDisplayName = sDisplayName;
            this.sCategory = strCategory;
            this.sDescription = strDescription;
            this.objValue = value;
            this.type = type;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
            this.valueList = vl.Properties;
            
        }
        /// <summary>
        /// property identifier
        /// </summary>
        public int PropertyID
        {
            get { return this.iPropertyID; }
        }

        /// <summary>
        /// get/set field type
        /// </summary>
        public Type Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// ReadOnly
        /// </summary>
        public bool ReadOnly
        {
            get { return this.bReadOnly; }
            set { this.bReadOnly = value; }
        }

        /// <summary>
        /// Name of the property
        /// </summary>
        public string Name
        {
            get 
            {
                return sName;
            }
        }

        public string DisplayName
        {
            get
            {
                return sDisplayName;
            }
        }
        
        /// <summary>
        /// property category
        /// </summary>
        public string Category
        {
            get
            {
                return sCategory;
            }
        }

        /// <summary>
        /// tip for the property
        /// </summary>
        public string Description
        {
            get
            {
                return sDescription;
            }
        }

        /// <summary>
        /// flag shows is this property visible
        /// </summary>
        public bool Visible
        {
            get
            {
                return bVisible;
            }
            set
            {
                bVisible = value;
            }
        }

        /// <summary>
        /// value of the property
        /// </summary>
        public object Value
        {
            get
            {
                return objValue;
            }
            set
            {
                objValue = value;
            }
        }

        /// <summary>
        /// value list for this property
        /// </summary>
        public object[] ValueList
        {
            get
            {
                return valueList;
            }
            set
            {
                valueList = value;
            }
        }

        /// <summary>
        /// value list with Ids for this property
        /// </summary>
        public object[,] ValueListWithIds
        {
            get
            {
                return valueListWithIds;
            }
            set
            {
                valueListWithIds = value;
            }
        }
    }

    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private CustomProperty m_Property;

        /// <summary>
        /// Keeps the given CustomProperty instance, so later changes to its fields show through
        /// this descriptor; the base descriptor's name is fixed from Name at this point.
        /// </summary>
        public CustomPropertyDescriptor(ref CustomProperty myProperty, Attribute[] attrs)
            : base(myProperty.Name, attrs)
        {
            m_Property = myProperty;
        }

        #region PropertyDescriptor specific
        /// <summary>
        /// No owning component type is reported, since values come from the wrapped property and
        /// not from any component.
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                return null;
            }
        }

        public override string Description {
            get
            {
                return m_Property.Description;
            }
        }

        public override string Category {
            get
            {
                return m_Property.Category;
            }
        }

        public override string Name
        {
            get
            {           
                return m_Property.Name;
            }
        }
        
        public override string DisplayName {
            get
            {
                return m_Property.DisplayName;
            }
        }

        /// <summary>
        /// Read-only state, type and visibility are read from the wrapped property on every call,
        /// so changing them on the CustomProperty takes effect the next time the grid asks.
        /// </summary>
        public override bool IsReadOnly {
            get { return m_Property.ReadOnly; }
        }

        public override Type PropertyType
        {
            get { return m_Property.Type; }
        }

        public override bool IsBrowsable
        {
            get
            {
                return m_Property.Visible;
            }
           }

        /// <summary>
        /// Reset is unsupported and ShouldSerializeValue returns false, so a PropertyGrid offers no
        /// Reset and does not show the value in bold as changed.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// The component argument is ignored; each descriptor returns its own CustomProperty's
        /// value.
        /// </summary>
        public override object GetValue(object component)
        {
            return m_Property.Value;
        }

        public override void ResetValue(object component) { ; }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Writes straight into the wrapped CustomProperty without calling the base implementation,
        /// so no value-changed notification is raised from here.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            m_Property.Value = value;
        }

        // Not cached: a control may turn a property into a drop-down after the grid has read it, and Mono's grid keeps its entries.
        public override TypeConverter Converter
        {
            // The converter follows PropertyType, which is the wrapped property's current Type.
            get { return TypeDescriptor.GetConverter(PropertyType); }
        }

        /// <summary>
        /// Defers to the base lookup, which resolves an editor from the property type and
        /// attributes.
        /// </summary>
        public override object GetEditor(Type editorBaseType) {
            return base.GetEditor(editorBaseType);
        }
    }
    #endregion PropertyDescriptor specific
}
