/*
 * Compares two items by one property read through a PropertyDescriptor, for sorting bound lists by
 * a chosen column. The constructor fetches Comparer<P>.Default for the property's type P through
 * reflection and keeps it behind the non-generic IComparer. Each comparison multiplies its result
 * by 1 or -1 for the sort direction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DriverManager
{
    public class PropertyComparer<T>
        : System.Collections.Generic.IComparer<T>
    {
        private readonly
            System.Collections.IComparer comparer;
        private
            System.ComponentModel.PropertyDescriptor
                propertyDescriptor;
        private int reverse;

        public PropertyComparer(
            System.ComponentModel.PropertyDescriptor
                property
                                , System.ComponentModel.ListSortDirection
                                        direction)
        {
            this.propertyDescriptor = property;
            Type comparerForPropertyType =
                typeof(Comparer<>).MakeGenericType(
                    property.PropertyType);
            // The comparer is fixed here for this property's type; SetPropertyAndDirection does
            // not rebuild it, so a later descriptor must have a property of the same type.
            this.comparer =
                (System.Collections.IComparer)
                comparerForPropertyType.InvokeMember(
                    "Default",
                    BindingFlags.GetProperty |
                    BindingFlags.Static |
                    BindingFlags.Public,
                    null, null,
                    new object[] { });
            this.SetListSortDirection(direction);
        }

        #region IComparer<T> Members

        public int Compare(T x, T y)
        {
            // With values 3 and 5 the default comparer returns a negative number, and descending
            // makes it positive, so 5 sorts before 3. Null values compare as smaller than any
            // other value.
            return reverse * comparer.Compare(
                                 propertyDescriptor.GetValue(x),
                                 propertyDescriptor.GetValue(y));
        }

        #endregion

        private void SetPropertyDescriptor(
            System.ComponentModel.PropertyDescriptor
                descriptor)
        {
            this.propertyDescriptor = descriptor;
        }

        private void SetListSortDirection(
            System.ComponentModel.ListSortDirection direction)
        {
            reverse = direction ==
                      System.ComponentModel.ListSortDirection.
                          Ascending
                          ? 1 : -1;
        }

        public void SetPropertyAndDirection(
            System.ComponentModel.PropertyDescriptor
                descriptor,
            System.ComponentModel.ListSortDirection
                direction)
        {
            this.SetPropertyDescriptor(descriptor);
            this.SetListSortDirection(direction);
        }
    }
}
