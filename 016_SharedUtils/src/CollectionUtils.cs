/*
 * Linear predicate searches over any IList that test elements from index 0 upward and stop at the
 * first element the delegate accepts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Utils
{
    public class CollectionUtils
    {
        public CollectionUtils()
        {
        }

        // simple implementation of the linq style Exists method
        public static bool Exists<T>(IList<T> list, IdentifyFunc<T> identifyDel)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                bool result = identifyDel(list[i]);
                if (result == true)
                {
                    return true;
                }
            }
            return false;
        }

        // simple implementation of the FindViaPredicate method from List
        public static T Find<T>(IList<T> list, IdentifyFunc<T> identifyDel)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                bool result = identifyDel(list[i]);
                if (result == true)
                {
                    return list[i];
                }
            }
            // With no match the result is default(T), which for a value type cannot be told apart
            // from a matching element equal to its default.
            return default(T);
        }
    }
}
