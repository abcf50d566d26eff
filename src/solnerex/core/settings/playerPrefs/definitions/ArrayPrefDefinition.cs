/*
 * Builds a fixed-size, read-only group of pref definitions from one base key, giving element n the
 * key base[n]. For example, size 3 and key scores give scores[0], scores[1] and scores[2]. The
 * group can be indexed, enumerated or deleted as a whole.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace solnerex.core.settings.playerPrefs.definitions
{
    public class ArrayPrefDefinition<T,S> : IEnumerable<T> where T : PrefDefinition<S>
    {
        #region Members

        readonly ReadOnlyCollection<T> data;

        #endregion

        #region Construction

        public ArrayPrefDefinition(int size, string key, Func<string,T> factory)
        {
            var arrayData = new T[size];


            for (int n=0;n<size;++n)
            {
                // Size 0 gives an empty group, and a negative size throws when the array is
                // allocated.
                arrayData[n] = factory(key + "[" + n + "]");
            }

            this.data = new ReadOnlyCollection<T>(arrayData);

        }
        #endregion

        #region Accessors
        public int Length { get { return data.Count; } }
        public T this[int i] { get { return data[i]; } }

        #endregion

        #region IEnumerable<T> implementation
        public IEnumerator<T> GetEnumerator()
        {
            return data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return data.GetEnumerator();
        }
        #endregion

        #region Methods
        public SaveRequest Delete()
        {
            for (int n=0;n<Length;++n)
            {
                var value = this[n];
                value.Delete();
            }

            return new SaveRequest();
        }
        #endregion

    }
}
