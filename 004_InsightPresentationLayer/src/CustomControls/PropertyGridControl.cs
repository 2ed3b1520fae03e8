/*
 * Shows a set of properties built at runtime in a Windows Forms property grid. SetProperties turns
 * the rows of a DataSet's first table, or a list of PropertySet entries, into CustomProperty
 * objects held in one CustomClass, then makes that CustomClass the grid's SelectedObject;
 * AddProperty adds single entries later. A property whose values list has more than one
 * comma-separated item is typed as Values, and the ValuesList converter on Values shows that
 * property's ValueList as a fixed drop-down. CaptionWidth uses reflection to reach the grid's
 * internal view, trying both the .NET and the Mono field names, and moves the label splitter. The
 * two event overrides keep the old value reported for an edit correct under Mono's grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Insight.BusinessEntities;
using System.Data;
using Insight.BusinessLayer;
using System.ComponentModel.Design;

namespace Insight.PresentationLayer.CustomControls
{
    public class PropertyGridControl : PropertyGrid
    {
        private int id;
        public int ID
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }

        private string categoryName;
        /// <summary>
        /// Decides two things in the DataSet overload of SetProperties: which ID column it reads
        /// (the category name followed by PropertyID) and whether it reads IsVisible, which only
        /// the category "Action" does.
        /// </summary>
        public string CategoryName
        {
            set
            {
                categoryName = value;
            }
            get
            {
                return categoryName;
            }
        }

        public PropertyGridControl(string categoryName)
        {
            CategoryName = categoryName;
        }

        public PropertyGridControl(string categoryName, int id)
        {
            CategoryName = categoryName;
            ID = id;
        }

        /// <summary>
        /// Hidden keeps the designer from writing this value into generated code, so the setter's
        /// reflection is not run from designer-generated initialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CaptionWidth
        {
            set
            {
                // BaseType of this instance's runtime type; for a PropertyGridControl itself that
                // is PropertyGrid, which declares the private view field looked up next.
                Type pgType = this.GetType().BaseType;
                BindingFlags bFlags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
                // Get the private field 'gridView'
                FieldInfo fi = pgType.GetField("gridView", bFlags) ?? pgType.GetField("property_grid_view", bFlags);
                object o = fi.GetValue(this);
                // Invoke the method 'MoveSplitterTo'
                Type t = o.GetType();
                // Looked up on the view's runtime type; if MoveSplitterTo exists, the pixel value
                // is passed to it unchanged. If it is missing, the width becomes a fraction of the
                // view's width capped at 0.9: asking for 150 on a 300-pixel view sets 0.5, and a
                // view of width 0 counts as 1 pixel wide, so any value of 1 or more gives 0.9.
                MethodInfo mi = t.GetMethod("MoveSplitterTo", bFlags);
                // Mono's grid view (property_grid_view) has no MoveSplitterTo: it places the splitter by a fraction of its width.
                if (mi == null) { t.GetProperty("SplitterPercent", bFlags).SetValue(o, Math.Min(0.9, (double)value / Math.Max(1, ((Control)o).Width)), null); return; }
                // Reached only when MoveSplitterTo exists, since the Mono branch returns early.
                mi.Invoke(o, new object[] { value });
            }
            get
            {
                // Reads back through the same view field as the setter. It takes
                // InternalLabelWidth if the view has it, otherwise SplitterLocation, and casts the
                // result to int, so whichever property is found must hold an int.
                Type pgType = this.GetType().BaseType;
                BindingFlags bFlags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
                FieldInfo fi = pgType.GetField("gridView", bFlags) ?? pgType.GetField("property_grid_view", bFlags);
                object o = fi.GetValue(this);
                Type t = o.GetType();
                PropertyInfo pi = t.GetProperty("InternalLabelWidth", bFlags) ?? t.GetProperty("SplitterLocation", bFlags);
                object ret = pi.GetValue(o, BindingFlags.GetProperty, null, null, null);
                return (int)ret;
            }
        }

        /// <summary>
        /// The single property bag that every SetProperties and AddProperty call fills, and that
        /// both SetProperties overloads hand to the grid as SelectedObject; it is created with the
        /// control and never replaced.
        /// </summary>
        CustomClass customProperties = new CustomClass();

        // Mono's grid hands the new value as the old one; the value the item had when selected is handed on instead.
        object selectedValue;
        /// <summary>
        /// Records the value the newly selected item holds at the moment of selection, or null when
        /// nothing is selected, so OnPropertyValueChanged has a pre-edit value to report.
        /// </summary>
        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            selectedValue = e.NewSelection == null ? null : e.NewSelection.Value;
            base.OnSelectedGridItemChanged(e);
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            // When the changed item's value is the same object as OldValue (compared by reference,
            // since both are typed object), the event is raised with the value recorded at
            // selection as the old value; otherwise the grid's own arguments pass through
            // unchanged.
            base.OnPropertyValueChanged(e.ChangedItem.Value == e.OldValue ? new PropertyValueChangedEventArgs(e.ChangedItem, selectedValue) : e);
            // Updated after the event is raised, so a second edit of the same item without
            // reselecting it reports this edit's result as its old value.
            selectedValue = e.ChangedItem.Value;
        }

        /// <summary>
        /// Adds the entry to the bag and repaints; nothing here sets SelectedObject, so the entry
        /// only appears once a SetProperties call has bound the bag to the grid.
        /// </summary>
        public void AddProperty(CustomProperty objCustomProperty)
        {
            customProperties.Add(objCustomProperty);
            this.Refresh();
        }

        /// <summary>
        /// Returns the first entry whose name, with surrounding whitespace removed, equals the
        /// argument exactly and case-sensitively. The argument itself is not trimmed, so an
        /// argument with a leading or trailing space never matches. Returns null when the bag is
        /// empty or nothing matches.
        /// </summary>
        public CustomProperty GetCustomProperty(string strPropertyName)
        {
            CustomProperty obj = null;

            if (customProperties.CustomProperties != null && customProperties.CustomProperties.Count > 0)
            {
                foreach (CustomProperty temp in customProperties.CustomProperties)
                {
                    if (temp.Name.Trim().Equals(strPropertyName))
                    {
                        obj = temp;
                        break;
                    }
                }
            }            

            return obj;
        }

        /// <summary>
        /// Reads only the DataSet's first table. With bAddToExisting false the bag is emptied
        /// first; otherwise the new rows are appended after the entries already there.
        /// </summary>
        public void SetProperties(DataSet dsProperties, bool bAddToExisting)
        {
            DataTable dtProperties = dsProperties.Tables[0];

            if (!bAddToExisting)
            {
                if (customProperties.CustomProperties != null)
                {
                    customProperties.CustomProperties.Clear();
                }
            }
            
            foreach (DataRow row in dtProperties.Rows)
            {
                // PropertyDataType is tried as given and then with a System. prefix, so both
                // System.Int32 and Int32 resolve; a row whose type still does not resolve is
                // skipped without error.
                Type type = Type.GetType(row["PropertyDataType"].ToString());
                if (type == null)
                {
                    type = Type.GetType("System." + row["PropertyDataType"].ToString());
                }
                if (type != null)
                {
                    if (row["PropertyValuesList"] != null)
                    {
                        string temp = row["PropertyValuesList"].ToString();
                        // Used only to count the pieces: "Low,Medium,High" gives three and becomes
                        // a Values drop-down, while "High" gives one and keeps the resolved type.
                        string[] temp_list = temp.Split(',');

                        if (temp_list.Length > 1)
                        {
                            // The list object is passed to CustomProperty together with
                            // typeof(Values); the pieces keep any spaces after the commas because
                            // they are not trimmed.
                            ValuesList objList = new ValuesList();
                            objList.Properties = temp.Split(',');

                            // For the Action category, visibility comes from the row's IsVisible
                            // column, which must hold a boolean because it is cast directly; other
                            // categories are always visible.
                            if (CategoryName == "Action")
                            {
                                // The ID column name is built from CategoryName, for example
                                // ActionPropertyID for the Action category, and its text is
                                // converted to int.
                                customProperties.Add(new CustomProperty(Convert.ToInt32(row[CategoryName + "PropertyID"].ToString()),
                                (string)row["PropertyName"].ToString(),
                                                (string)row["PropertyDisplayName"].ToString(),
                                                null,
                                                string.Empty,
                                                row["PropertyValue"].ToString(),
                                                objList,
                                                typeof(Values), false, (Boolean)row["IsVisible"]));
                            }
                            else
                            {
                                customProperties.Add(new CustomProperty(Convert.ToInt32(row[CategoryName + "PropertyID"].ToString()),
                                (string)row["PropertyName"].ToString(),
                                                (string)row["PropertyDisplayName"].ToString(),
                                                null,
                                                string.Empty,
                                                row["PropertyValue"].ToString(),
                                                objList,
                                                typeof(Values), false, true));
                            }
                           
                        }
                        else
                        {
                            if (CategoryName == "Action")
                            {
                                // Single-value rows get the resolved data type and no values list;
                                // they are otherwise built like the drop-down rows.
                                customProperties.Add(new CustomProperty(Convert.ToInt32(row[CategoryName + "PropertyID"]),
                            (string)row["PropertyName"].ToString(),
                                            (string)row["PropertyDisplayName"].ToString(),
                                            null,
                                            string.Empty,
                                            row["PropertyValue"].ToString(),
                                            type, false, (Boolean)row["IsVisible"]));
                            }
                            else
                            {
                                customProperties.Add(new CustomProperty(Convert.ToInt32(row[CategoryName + "PropertyID"]),
                            (string)row["PropertyName"].ToString(),
                                            (string)row["PropertyDisplayName"].ToString(),
                                            null,
                                            string.Empty,
                                            row["PropertyValue"].ToString(),
                                            type, false,true));
                            }

                            }
                    }
                }                
            }
            // Assigning the bag to SelectedObject again makes the grid show the updated
            // collection.
            this.SelectedObject = customProperties;
        }

        /// <summary>
        /// Maps entries the same way as the DataSet overload, with these differences: names,
        /// display names, the data type and the values list are trimmed, PropertyID is cast to
        /// Int32, every property is visible, and string.Empty is passed where the DataSet overload
        /// passes null. A null or empty list only clears or keeps the bag before binding it.
        /// </summary>
        public void SetProperties(List<PropertySet> lstProperties, bool bAddToExisting)
        {
            if (!bAddToExisting)
            {
                if (customProperties.CustomProperties != null)
                {
                    customProperties.CustomProperties.Clear();
                }
            }            

            if (lstProperties != null && lstProperties.Count > 0)
            {
                foreach (PropertySet context in lstProperties)
                {
                    Type type = Type.GetType(context.PropertyDataType.Trim());
                    if (type == null)
                    {
                        type = Type.GetType("System." + context.PropertyDataType.Trim());
                    }
                    if (type != null)
                    {
                        // An entry whose PropertyValuesList is null is skipped, just like one
                        // whose type does not resolve.
                        if (context.PropertyValuesList != null)
                        {
                            string temp = context.PropertyValuesList.ToString().Trim();
                            string[] temp_list = temp.Split(',');

                            if (temp_list.Length > 1)
                            {
                                ValuesList objList = new ValuesList();
                                objList.Properties = temp.Split(',');

                                customProperties.Add(new CustomProperty((Int32)context.PropertyID,
                                                context.PropertyName.Trim(),
                                                context.PropertyDisplayName.Trim(),
                                                string.Empty,
                                                string.Empty,
                                                context.PropertyValue,
                                                objList,
                                                typeof(Values), false,true));
                            }
                            else
                            {
                                customProperties.Add(new CustomProperty((Int32)context.PropertyID,
                                                context.PropertyName.Trim(),
                                                context.PropertyDisplayName.Trim(),
                                                string.Empty,
                                                string.Empty,
                                                context.PropertyValue,
                                                type, false, true));
                            }

                        }
                    }
                }
                
            }
            this.SelectedObject = customProperties;
        }

        /// <summary>
        /// Type converter attached to Values. It supplies the drop-down choices for whichever
        /// property the grid asks about, looked up by display name in the CustomClass being edited.
        /// </summary>
        public class ValuesList : System.ComponentModel.TypeConverter
        {
            private object[] _Properties;
            public object[] Properties
            {
                get { return _Properties; }
                set { _Properties = value; }
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The edited object must be the CustomClass. The choices come from the first
                // CustomProperty whose DisplayName equals the grid row's display name, so two
                // properties with the same display name share the first one's list; null is
                // returned when none matches.
                CustomClass objCustomClass = context.Instance as CustomClass;

                foreach (CustomProperty customProperties in objCustomClass.CustomProperties)
                {
                    if (customProperties.DisplayName == context.PropertyDescriptor.DisplayName)
                    {
                        return new StandardValuesCollection(customProperties.ValueList);
                    }
                }
                return null;
            }

            /// <summary>
            /// Always true, so the grid offers a drop-down for every property typed Values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // Mono's grid hands the picked choice back as its text and converts it to the property
            // type; the choice is kept as that text, as the .NET grid keeps it.
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // A string is returned unchanged as the stored value; any other input goes to the
                // base converter.
                return value is string ? value : base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// True makes the list exclusive, so the grid limits input to the listed choices
            /// instead of free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
        }

        /// <summary>
        /// Empty marker type: a property declared with this type gets ValuesList as its converter
        /// through this attribute, which is how the comma-separated lists become drop-downs.
        /// </summary>
        [TypeConverter(typeof(PropertyGridControl.ValuesList))]
        public class Values
        {
        }


        /// <summary>
        /// Returns a new list holding the same CustomProperty objects: adding to or removing from
        /// it leaves the bag unchanged, but the entries themselves are shared, not copied. Returns
        /// null rather than an empty list when the bag has no entries.
        /// </summary>
        public List<CustomProperty> GetAllProperties()
        {
            List<CustomProperty> lstProperties = null;

            if (customProperties != null && customProperties.CustomProperties.Count > 0)
            {
                lstProperties = new List<CustomProperty>();
                foreach(CustomProperty obj in customProperties.CustomProperties)
                {
                    lstProperties.Add(obj);
                }
            }

            return lstProperties;
        }

    }
}
