/*
 * Treats two Project tasks as equal when their UniqueIDs match, and uses that ID as the hash code.
 */
using Microsoft.Office.Interop.MSProject;
using System.Collections.Generic;

namespace MSProjectCore
{
    public class TaskEqualityComparer : IEqualityComparer<Task>
    {
        public bool Equals(Task x, Task y)
        {
            return x.UniqueID == y.UniqueID;
        }

        public int GetHashCode(Task obj)
        {
            return obj.UniqueID;
        }
    }
}
