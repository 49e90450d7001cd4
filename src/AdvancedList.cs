/*
 * Provides a BindingList that sorts on one or several properties for data binding and refuses
 * filtering. A single-column request through ApplySortCore and a multi-column request through
 * ApplySort both build a PropertyComparerCollection. It holds one PropertyComparer per sort
 * description and tries them in turn until one finds a difference. ApplySort sorts a copy of the
 * items, writes them back into the list with change events paused, then raises one reset. The
 * stored comparer collection is the only sort state: its presence makes the list report itself
 * sorted, and its first comparer supplies the reported property and direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


using System.Collections;


namespace DorvoTix
{
    public class AdvancedList<T> : BindingList<T>, IBindingListView
    {
        /// <summary>
        /// Null while unsorted; set only after ApplySort completes and cleared by RemoveSortCore.
        /// </summary>
        private PropertyComparerCollection<T> sorts;

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of a <see cref="AdvancedList{T}"/>
        /// class with an initial combination of elements.
        /// </summary>
        /// <param name="items">The items to initially populate the list with.</param>
        public AdvancedList(ICollection<T> items)
        {
            foreach (T item in items)
                Add(item);
        }

        #endregion
        #region IBindingList Members

        protected override bool IsSortedCore
        {
            get { return sorts != null; }
        }

        /// <summary>
        /// Only forgets the sort state; the items keep their current sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            sorts = null;
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get 
            {
                if (sorts != null)
                    return sorts.PrimaryDirection;

                return ListSortDirection.Ascending;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get 
            {
                if (sorts != null)
                    return sorts.PrimaryProperty;

                return null;
            }
        }

        /// <summary>
        /// Wraps the single property in a one-element description collection, so both sort entry
        /// points share ApplySort.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            //Create a temporary collection restricted to this property, and pass to ApplySort
            ListSortDescription[] sorts = new ListSortDescription[] { new ListSortDescription(prop, direction) };

            ApplySort(new ListSortDescriptionCollection(sorts));
        }

        #endregion

        #region IBindingListView Members

        public void ApplySort(ListSortDescriptionCollection sortCollection)
        {
            // Events are switched off while items are rewritten, so bound controls don't get one
            // event per SetItem. The finally block restores the previous setting and raises a
            // single reset, even if sorting throws.
            bool oldValue = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
           
            try
            {
                PropertyComparerCollection<T> customSort = new PropertyComparerCollection<T>(sortCollection);

                List<T> itemsList = new List<T>(this);
                // List.Sort is not stable, so items equal on every sort property may swap their
                // relative order.
                itemsList.Sort(customSort);

                int position = 0;
                foreach (T item in itemsList)
                {
                    this.SetItem(position++, item);
                }
                // Stored only after the rewrite finishes, so a comparison that throws leaves the
                // previous sort state in place.
                this.sorts = customSort;
            }
            finally
            {
                RaiseListChangedEvents = oldValue;
                this.ResetBindings();
            }
        }

        /// <summary>
        /// Only "no filter" is accepted: a BindingSource under Mono sets its own empty filter on
        /// every list it is given.
        /// </summary>
        string IBindingListView.Filter
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    throw new NotSupportedException();
            }
        }

        void IBindingListView.RemoveFilter()
        {
            throw new NotSupportedException();
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            get
            {
                return sorts.Sorts;
            }
        }

        bool IBindingListView.SupportsAdvancedSorting
        {
            get { return true; }
        }

        bool IBindingListView.SupportsFiltering
        {
            get { return false; }
        }
        #endregion
	 }


    public class PropertyComparerCollection<T> : IComparer<T>
    {
        readonly ListSortDescriptionCollection sorts;
        readonly PropertyComparer<T>[] comparers;

        public ListSortDescriptionCollection Sorts
        {
            get { return sorts; }
        }

        /// <summary>
        /// Each description becomes one comparer, in the same order, with Descending turned into a
        /// flag. An empty collection gives no comparers, so every pair compares equal.
        /// </summary>
        public PropertyComparerCollection(ListSortDescriptionCollection sorts)
        {
            if (sorts == null)
            {
                throw new ArgumentNullException("sorts");
            }
            this.sorts = sorts;

            List<PropertyComparer<T>> list = new List<PropertyComparer<T>>();

            foreach (ListSortDescription item in sorts)
            {
                list.Add(new PropertyComparer<T>(item.PropertyDescriptor, item.SortDirection == ListSortDirection.Descending));
            }
            comparers = list.ToArray();

        }

        public PropertyDescriptor PrimaryProperty
        {
            get
            {
                if (comparers.Length > 0)
                    return comparers[0].Property;

                return null;
            }
        }

        /// <summary>
        /// Falls back to Ascending when there are no comparers.
        /// </summary>
        public ListSortDirection PrimaryDirection
        {
            get
            {
                if (comparers.Length > 0)
                    if (comparers[0].Descending == false)
                        return ListSortDirection.Ascending;
                    else
                        return ListSortDirection.Descending;

                return ListSortDirection.Ascending;
            }
        }

        #region IComparer<T> Members

        /// <summary>
        /// Returns the first nonzero result in comparer order. When sorting by Name then Date, two
        /// items with the same Name are ordered by Date.
        /// </summary>
        int IComparer<T>.Compare(T x, T y)
        {
            int result = 0;

            for (int i = 0; i < comparers.Length; i++)
            {
                result = comparers[i].Compare(x, y);
                if (result != 0)
                    break;
            }

            return result;
        }

        #endregion
    }

	public class PropertyComparer<T> : IComparer<T>
    {
        readonly bool descending;
        readonly PropertyDescriptor property;

        public bool Descending
        {
            get { return descending; }
        }

        public PropertyDescriptor Property
        {
            get { return property; }
        }

        public PropertyComparer(PropertyDescriptor property, bool descending)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            this.descending = descending;
            this.property = property;
        }

        #region IComparer<T> Members

        /// <summary>
        /// Values are read through the PropertyDescriptor and compared with Comparer.Default, which
        /// puts null before any other value and throws when neither value implements IComparable.
        /// Descending order negates the result.
        /// </summary>
        public int Compare(T x, T y)
        {
            //Get property values
            object xValue = property.GetValue(x);
            object yValue = property.GetValue(y);

            //perform comparison
            int result = System.Collections.Comparer.Default.Compare(xValue, yValue);

            //If descending flip the comparison result
            if (descending)
                return -result;
            else
                return result;
        }

        #endregion
    }
}
