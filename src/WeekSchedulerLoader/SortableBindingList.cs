/*
 * Lets a bound grid sort by a column. ApplySortCore copies the items in order of the column's
 * property value, writes them back slot by slot, and records the sort state that the three Core
 * getters report. A single Reset then makes the grid redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace WeekSchedulerLoader
{
    /// <summary>
    /// BindingList that a bound DataGridView can sort by clicking a column header. The items are
    /// reordered in place by the column's property, null values first when ascending.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Comparer<object>.Default compares values through IComparable and puts null before
            // any value, so the column's values must implement it.
            Func<T, object> key = item => prop.GetValue(item);
            // ToList takes a full ordered copy before any slot of Items is overwritten.
            List<T> sorted = (direction == ListSortDirection.Ascending
                ? Items.OrderBy(key, Comparer<object>.Default)
                : Items.OrderByDescending(key, Comparer<object>.Default)).ToList();

            // Writing through the protected Items list raises no per-item ListChanged events, so
            // the Reset below is the only notice the grid gets.
            for (int i = 0; i < sorted.Count; i++)
            {
                Items[i] = sorted[i];
            }

            isSorted = true;
            sortProperty = prop;
            sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Only the flags are cleared: the items keep their sorted order and the last direction
        /// stays stored.
        /// </summary>
        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
