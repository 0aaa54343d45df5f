// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): only the members
// the add-in calls, with MS Project's own names. Not Microsoft's interop assembly.
using System;
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    public class Resource
    {
        private readonly Project project;

        internal Resource(Project project, int uniqueId, string name)
        {
            this.project = project;
            UniqueID = uniqueId;
            Name = name;
            Type = PjResourceTypes.pjResourceTypeWork;
            EMailAddress = string.Empty;
            Text29 = string.Empty;
            Text30 = string.Empty;
        }

        public int ID => project.ResourceList.IndexOf(this) + 1;

        public int UniqueID { get; }

        public string Name { get; set; }

        public PjResourceTypes Type { get; set; }

        public string EMailAddress { get; set; }

        public string Text29 { get; set; }

        public string Text30 { get; set; }
    }

    public class Resources : IEnumerable
    {
        private readonly Project project;

        internal Resources(Project project)
        {
            this.project = project;
        }

        /// <summary>
        /// Adds a work resource at the end; names with '[', ']' or ',' are refused as in MS Project.
        /// </summary>
        public Resource Add(object Name = null, object Before = null)
        {
            return project.AddResource(Convert.ToString(Name));
        }

        /// <summary>
        /// MS Project's indexed property, read as Resources.UniqueID[id] in C#.
        /// </summary>
        public ByUniqueID UniqueID => new ByUniqueID(this);

        public Resource get_UniqueID(int Index)
        {
            return project.ResourceList.FirstOrDefault(r => r.UniqueID == Index)
                ?? throw new System.Runtime.InteropServices.COMException("The argument value is not valid.");
        }

        public IEnumerator GetEnumerator() => project.ResourceList.ToList().GetEnumerator();

        public class ByUniqueID
        {
            private readonly Resources resources;

            internal ByUniqueID(Resources resources)
            {
                this.resources = resources;
            }

            public Resource this[int Index] => resources.get_UniqueID(Index);
        }
    }
}
