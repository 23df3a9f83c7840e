/*
 * A BindingList that a BindingSource can sort: ApplySort orders the items by one property through
 * PropertyComparer and tells bound controls to reload.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DriverManager
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool FSorted;
        private ListSortDirection FDirection;
        private PropertyDescriptor FProperty;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return FSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return FDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return FProperty; }
        }

        /// <summary>
        /// The sort reorders the inner list in place. The cast relies on Items being the
        /// List&lt;T&gt; that BindingList creates by default.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor AProperty, ListSortDirection ADirection)
        {
            ((List<T>)Items).Sort(new PropertyComparer<T>(AProperty, ADirection));
            FProperty = AProperty;
            FDirection = ADirection;
            FSorted = true;
            // A Reset with index -1 tells bound grids to reload every row, not just one.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Only the flag is cleared. The items keep their sorted order and no ListChanged event is
        /// raised.
        /// </summary>
        protected override void RemoveSortCore()
        {
            FSorted = false;
        }
    }
}
