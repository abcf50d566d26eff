/*
 * Wraps a list as a versioned data component. An IList that already is an IVersionedList is used
 * as it is; any other list is wrapped in a new VersionedList.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace cardinal.data
{
	public class SimpleListComponent<T>: VersionedDataComponent
	{
		public readonly IVersionedList<T> List;

		public SimpleListComponent(IVersionedList<T> list)
		{
			List = list;
		}

		public SimpleListComponent(IList<T> list)
		{
			var vl = list as IVersionedList<T> ?? new VersionedList<T>(list);
			List = vl;
		}

        public override ulong Version
        {
            get
            {
                // The sum makes a version change in either the list or the component itself show
                // up in Version.
                return base.Version + List.Version;
            }
        }
    }
}
