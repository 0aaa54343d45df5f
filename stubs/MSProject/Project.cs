// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): only the members
// the add-in calls, with MS Project's own names. Not Microsoft's interop assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// An in-memory plan: tasks in plan order (their outline levels give the tree), resources,
    /// links, assignments, base calendars and the table of columns the plan shows.
    /// </summary>
    public class Project
    {
        internal readonly List<Task> TaskList = new List<Task>();
        internal readonly List<TaskDependency> Links = new List<TaskDependency>();
        internal readonly List<Assignment> AssignmentList = new List<Assignment>();
        internal readonly List<Resource> ResourceList = new List<Resource>();
        internal readonly List<Calendar> Calendars = new List<Calendar>();
        internal readonly List<Table> Tables = new List<Table>();
        internal DateTime StartDate;
        private int nextTaskUid = 1;
        private int nextResourceUid = 1;

        internal Project(string name, DateTime startDate)
        {
            StartDate = startDate;
            ProjectSummaryTask = new Task(this, 0, name) { Level = 0 };
            Tasks = new Tasks(this, null);
            Resources = new Resources(this);
        }

        public Tasks Tasks { get; }

        public Resources Resources { get; }

        public IEnumerable BaseCalendars => Calendars;

        public IEnumerable TaskTables => Tables;

        /// <summary>
        /// Task 0, whose dates span the whole plan; it is not in Tasks.
        /// </summary>
        public Task ProjectSummaryTask { get; }

        public bool DisplayProjectSummaryTask { get; set; }

        internal Task InsertTask(string name, int position, short level, int uniqueId = 0)
        {
            if (name.Length > 255)
                throw new System.Runtime.InteropServices.COMException("The argument value is not valid.");
            Task task = new Task(this, uniqueId != 0 ? uniqueId : nextTaskUid, name) { Level = level };
            nextTaskUid = Math.Max(nextTaskUid, task.UniqueID + 1);
            task.SetSchedule(StartDate, 480);
            TaskList.Insert(position, task);
            return task;
        }

        internal Resource AddResource(string name, int uniqueId = 0)
        {
            // MS Project does not take these characters in a resource name.
            if (name.IndexOfAny(new[] { '[', ']', ',' }) != -1)
                throw new System.Runtime.InteropServices.COMException("The argument value is not valid.");
            Resource resource = new Resource(this, uniqueId != 0 ? uniqueId : nextResourceUid, name);
            nextResourceUid = Math.Max(nextResourceUid, resource.UniqueID + 1);
            ResourceList.Add(resource);
            return resource;
        }

        internal void Remove(IEnumerable<Task> tasks)
        {
            HashSet<Task> removed = new HashSet<Task>(tasks);
            TaskList.RemoveAll(removed.Contains);
            Links.RemoveAll(l => removed.Contains(l.From) || removed.Contains(l.To));
            AssignmentList.RemoveAll(a => removed.Contains(a.Task));
        }
    }

    public class Calendar
    {
        internal Calendar(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; }

        internal Guid Guid { get; }
    }

    /// <summary>
    /// A task table: the columns a plan's view shows.
    /// </summary>
    public class Table
    {
        internal Table(IEnumerable<TableField> fields)
        {
            TableFields = new TableFields(fields.ToList());
        }

        public TableFields TableFields { get; }
    }

    public class TableFields : IEnumerable
    {
        private readonly List<TableField> items;

        internal TableFields(List<TableField> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        /// <summary>
        /// 1-based, as in MS Project.
        /// </summary>
        public TableField this[int Index] => items[Index - 1];

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class TableField
    {
        internal TableField(PjField field, string title)
        {
            Field = field;
            Title = title;
        }

        public PjField Field { get; }

        /// <summary>
        /// The column's own title; null when the column shows the field's name.
        /// </summary>
        public string Title { get; }
    }
}
