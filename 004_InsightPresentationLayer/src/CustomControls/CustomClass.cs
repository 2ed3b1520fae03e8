/*
 * Presents a runtime list of CustomProperty objects to anything that reads properties through
 * TypeDescriptor, such as a property grid. Callers fill the list with Add; each GetProperties call
 * builds a fresh descriptor collection from the entries marked Visible, so changes appear on the
 * next refresh. All other descriptor members fall back to TypeDescriptor's ordinary reflection of
 * this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Insight.PresentationLayer.CustomControls
{
    /// <summary>
    /// The object a PropertyGridControl shows: each visible CustomProperty becomes one grid entry.
    /// </summary>
    public class CustomClass : ICustomTypeDescriptor
    {
        /// <summary>
        /// Descriptors are created in list order; Add does not check for duplicates.
        /// </summary>
        private List<CustomProperty> customProperties = new List<CustomProperty>();

        public List<CustomProperty> CustomProperties
        {
            get { return customProperties; }
        }

        public void Add(CustomProperty value)
        {
            customProperties.Add(value);
        }

        #region ICustomTypeDescriptor
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
            foreach (CustomProperty item in customProperties)
            {
                // A foreach variable cannot be passed by ref, so each item goes into a local
                // first.
                CustomProperty property = item;
                if (property.Visible)
                    properties.Add(new CustomPropertyDescriptor(ref property, attributes));
            }
            return properties;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Uses an empty filter array; the attributes are only passed on to each descriptor.
            return GetProperties(new Attribute[0]);
        }

        public AttributeCollection GetAttributes()
        {
            // The true argument makes TypeDescriptor skip this ICustomTypeDescriptor and reflect
            // the class itself; without it these calls would come back here and recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Every descriptor comes from this object's list, so this object is always the owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
