// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): only the members
// the add-in calls, with MS Project's own names. Not Microsoft's interop assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// A task. VARIANT members are dynamic as in the interop: unset dates read "NA", unset texts "".
    /// Durations and work are in minutes.
    /// </summary>
    public class Task
    {
        private readonly Project project;
        private readonly Dictionary<PjField, string> fields = new Dictionary<PjField, string>();
        private readonly Dictionary<DateTime, double> work = new Dictionary<DateTime, double>();
        private DateTime start;
        private DateTime finish;
        private int duration;
        private bool milestone;
        private int constraintType;
        private DateTime? constraintDate;
        private Calendar calendar;

        internal Task(Project project, int uniqueId, string name)
        {
            this.project = project;
            UniqueID = uniqueId;
            Name = name;
            Priority = 500;
            PercentComplete = 0;
            Manual = false;
            ActualStart = "NA";
            ActualFinish = "NA";
        }

        internal short Level;

        public int UniqueID { get; }

        public int ID => project.TaskList.IndexOf(this) + 1;

        public int Index => ID;

        public string Name { get; set; }

        public short OutlineLevel
        {
            get { return Level; }
            set
            {
                // A task can be at most one level below the task above it.
                int position = project.TaskList.IndexOf(this);
                short above = position > 0 ? project.TaskList[position - 1].Level : (short)0;
                Level = (short)Math.Max(1, Math.Min(value, above + 1));
            }
        }

        public string OutlineNumber
        {
            get
            {
                if (this == project.ProjectSummaryTask)
                    return "0";
                Task parent = OutlineParent;
                int number = project.TaskList.Count(t => t.OutlineParent == parent && t.ID <= ID);
                return parent == project.ProjectSummaryTask ? number.ToString() : parent.OutlineNumber + "." + number;
            }
        }

        /// <summary>
        /// The nearest task above with a lower outline level; the project summary task for top-level
        /// tasks.
        /// </summary>
        public Task OutlineParent
        {
            get
            {
                if (this == project.ProjectSummaryTask)
                    return null;
                for (int i = project.TaskList.IndexOf(this) - 1; i >= 0; i--)
                {
                    if (project.TaskList[i].Level < Level)
                        return project.TaskList[i];
                }
                return project.ProjectSummaryTask;
            }
        }

        public Tasks OutlineChildren => new Tasks(project, this);

        internal IEnumerable<Task> Subtree
        {
            get
            {
                if (this == project.ProjectSummaryTask)
                    return project.TaskList.ToList();
                int position = project.TaskList.IndexOf(this);
                return project.TaskList.Skip(position + 1).TakeWhile(t => t.Level > Level).ToList();
            }
        }

        public dynamic Start
        {
            get { return this == project.ProjectSummaryTask ? SummaryStart() : start; }
            set { SetSchedule(ToDate(value), duration); }
        }

        /// <summary>
        /// As in MS Project, an entered finish puts a Finish No Earlier Than constraint on that date.
        /// </summary>
        public dynamic Finish
        {
            get { return this == project.ProjectSummaryTask ? SummaryFinish() : finish; }
            set
            {
                DateTime date = ToDate(value);
                if (date < start)
                    start = date;
                finish = date;
                duration = WorkTime.MinutesBetween(start, finish);
                SetConstraint((int)PjConstraintType.pjFNET, date);
            }
        }

        /// <summary>
        /// Moves the finish, or under a Finish No Earlier Than constraint the start.
        /// </summary>
        public dynamic Duration
        {
            get { return this == project.ProjectSummaryTask ? WorkTime.MinutesBetween(SummaryStart(), SummaryFinish()) : duration; }
            set
            {
                int minutes = (int)Math.Round(Convert.ToDouble(value));
                if (constraintType == (int)PjConstraintType.pjFNET)
                    SetSchedule(WorkTime.SubtractMinutes(finish, minutes), minutes);
                else
                    SetSchedule(start, minutes);
            }
        }

        /// <summary>
        /// A task with no duration is always a milestone; one with a duration only when marked.
        /// </summary>
        public dynamic Milestone
        {
            get { return milestone || (int)Duration == 0; }
            set { milestone = Convert.ToBoolean(value); }
        }

        public dynamic PercentComplete { get; set; }

        public dynamic Priority { get; set; }

        public dynamic Manual { get; set; }

        public dynamic ConstraintType
        {
            get { return constraintType; }
            set { constraintType = Convert.ToInt32(value); }
        }

        /// <summary>
        /// "NA" for as soon / as late as possible; otherwise the date set, or the task's start.
        /// </summary>
        public dynamic ConstraintDate
        {
            get
            {
                if (constraintType == (int)PjConstraintType.pjASAP || constraintType == (int)PjConstraintType.pjALAP)
                    return "NA";
                return constraintDate ?? start;
            }
            set { constraintDate = ToDate(value); }
        }

        public dynamic ActualStart { get; set; }

        public dynamic ActualFinish { get; set; }

        /// <summary>
        /// The task calendar's name, "None" without one; only a base calendar of the plan is taken.
        /// </summary>
        public string Calendar
        {
            get { return calendar?.Name ?? "None"; }
            set
            {
                if (string.IsNullOrEmpty(value) || value == "None")
                {
                    calendar = null;
                    return;
                }
                calendar = project.Calendars.FirstOrDefault(c => c.Name == value)
                    ?? throw new COMException("The argument value is not valid.");
            }
        }

        public string CalendarGuid => (calendar?.Guid ?? Guid.Empty).ToString();

        public bool IgnoreResourceCalendar { get; set; }

        public string Text29
        {
            get { return GetField(PjField.pjTaskText29); }
            set { SetField(PjField.pjTaskText29, value); }
        }

        public string Text30
        {
            get { return GetField(PjField.pjTaskText30); }
            set { SetField(PjField.pjTaskText30, value); }
        }

        public string GetField(PjField FieldID)
        {
            if (fields.TryGetValue(FieldID, out string value))
                return value;
            string name = FieldID.ToString();
            return name.StartsWith("pjTaskNumber") ? "0" : name.StartsWith("pjTaskFlag") ? "No" : string.Empty;
        }

        /// <summary>
        /// Refuses, as MS Project does, a value the field can't take: text that is not a number in a
        /// Number field, not yes/no in a Flag field, or over 255 characters in a Text field.
        /// </summary>
        public void SetField(PjField FieldID, string Value)
        {
            string name = FieldID.ToString();
            Value = Value ?? string.Empty;
            if (name.StartsWith("pjTaskNumber"))
            {
                if (!double.TryParse(Value, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
                    && !double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    throw new COMException("The argument value is not valid.");
                fields[FieldID] = number.ToString(CultureInfo.CurrentCulture);
            }
            else if (name.StartsWith("pjTaskFlag"))
            {
                string flag = Value.Trim().ToLowerInvariant();
                if (new[] { "yes", "да", "true", "1" }.Contains(flag))
                    fields[FieldID] = "Yes";
                else if (new[] { "no", "нет", "false", "0" }.Contains(flag))
                    fields[FieldID] = "No";
                else
                    throw new COMException("The argument value is not valid.");
            }
            else
            {
                if (Value.Length > 255)
                    throw new COMException("The argument value is not valid.");
                fields[FieldID] = Value;
            }
        }

        public TaskDependencies TaskDependencies => new TaskDependencies(project, this);

        public Assignments Assignments => new Assignments(project, this);

        public IEnumerable Resources => project.AssignmentList.Where(a => a.Task == this).Select(a => a.Resource).Distinct().ToList();

        /// <summary>
        /// One value a day from StartDate to EndDate: the work set for that day, else 480 minutes
        /// times the units of the task's work resources on a working day inside the task, else "".
        /// </summary>
        public TimeScaleValues TimeScaleData(object StartDate, object EndDate, PjTaskTimescaledData Type = PjTaskTimescaledData.pjTaskTimescaledWork,
            PjTimescaleUnit TimeScaleUnit = PjTimescaleUnit.pjTimescaleDays, int Count = 1)
        {
            List<TimeScaleValue> values = new List<TimeScaleValue>();
            for (DateTime day = ToDate(StartDate).Date; day <= ToDate(EndDate).Date; day = day.AddDays(1))
                values.Add(new TimeScaleValue(this, day));
            return new TimeScaleValues(values);
        }

        internal object WorkOn(DateTime day)
        {
            if (work.TryGetValue(day, out double minutes))
                return minutes;
            double units = project.AssignmentList.Where(a => a.Task == this && a.Resource.Type == PjResourceTypes.pjResourceTypeWork).Sum(a => (double)a.Units);
            if (units > 0 && WorkTime.IsWorkingDay(day) && day >= start.Date && day <= finish.Date)
                return 480 * units;
            return string.Empty;
        }

        internal void SetWork(DateTime day, object minutes)
        {
            work[day] = Convert.ToDouble(minutes);
        }

        /// <summary>
        /// Deletes the task; a summary task goes with its subtasks.
        /// </summary>
        public void Delete()
        {
            project.Remove(new[] { this }.Concat(Subtree));
        }

        internal void SetSchedule(DateTime newStart, int minutes)
        {
            start = newStart;
            duration = Math.Max(0, minutes);
            finish = WorkTime.AddMinutes(start, duration);
        }

        internal void SetConstraint(int type, DateTime? date)
        {
            constraintType = type;
            constraintDate = date;
        }

        internal void SetCalendar(Calendar value)
        {
            calendar = value;
        }

        private DateTime SummaryStart()
        {
            return project.TaskList.Count == 0 ? project.StartDate : project.TaskList.Min(t => (DateTime)t.Start);
        }

        private DateTime SummaryFinish()
        {
            return project.TaskList.Count == 0 ? project.StartDate : project.TaskList.Max(t => (DateTime)t.Finish);
        }

        private static DateTime ToDate(object value)
        {
            if (value is string text)
                return DateTime.Parse(text, CultureInfo.CurrentCulture);
            return Convert.ToDateTime(value);
        }
    }

    /// <summary>
    /// The plan's tasks, or the outline children of one task. 1-based.
    /// </summary>
    public class Tasks : IEnumerable
    {
        private readonly Project project;
        private readonly Task parent;

        internal Tasks(Project project, Task parent)
        {
            this.project = project;
            this.parent = parent;
        }

        private List<Task> Items => parent == null
            ? project.TaskList.ToList()
            : parent.Subtree.Where(t => t.Level == parent.Level + 1).ToList();

        public Task this[object Index] => Items[Convert.ToInt32(Index) - 1];

        /// <summary>
        /// Adds a task at the end of the plan at the level of the last task, or, for outline
        /// children, at the end of the parent's subtree one level below it.
        /// </summary>
        public Task Add(object Name, object Before = null)
        {
            string name = Convert.ToString(Name);
            if (parent == null)
            {
                short level = project.TaskList.Count > 0 ? project.TaskList.Last().Level : (short)1;
                return project.InsertTask(name, project.TaskList.Count, level);
            }
            Task last = parent.Subtree.LastOrDefault() ?? parent;
            return project.InsertTask(name, project.TaskList.IndexOf(last) + 1, (short)(parent.Level + 1));
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>
    /// The links of a task, as predecessor or successor.
    /// </summary>
    public class TaskDependencies : IEnumerable
    {
        private readonly Project project;
        private readonly Task task;

        internal TaskDependencies(Project project, Task task)
        {
            this.project = project;
            this.task = task;
        }

        private List<TaskDependency> Items => project.Links.Where(l => l.From == task || l.To == task).ToList();

        public int Count => Items.Count;

        /// <summary>
        /// Links From as a predecessor of this task. Like MS Project it refuses a link between a
        /// task and itself or between a summary task and its own subtask.
        /// </summary>
        public TaskDependency Add(Task From, PjTaskLinkType Type = PjTaskLinkType.pjFinishToStart, object Lag = null)
        {
            if (From == task || From.Subtree.Contains(task) || task.Subtree.Contains(From))
                throw new COMException("Tasks cannot be linked to their own summary tasks.");
            TaskDependency link = new TaskDependency(From, task, Type, Lag == null ? 0 : Convert.ToInt32(Lag));
            project.Links.RemoveAll(l => l.From == From && l.To == task);
            project.Links.Add(link);
            return link;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class TaskDependency
    {
        internal TaskDependency(Task from, Task to, PjTaskLinkType type, int lag)
        {
            From = from;
            To = to;
            Type = type;
            Lag = lag;
        }

        public Task From { get; }

        public Task To { get; }

        public PjTaskLinkType Type { get; }

        /// <summary>
        /// In minutes.
        /// </summary>
        public dynamic Lag { get; }
    }

    public class Assignments : IEnumerable
    {
        private readonly Project project;
        private readonly Task task;

        internal Assignments(Project project, Task task)
        {
            this.project = project;
            this.task = task;
        }

        /// <summary>
        /// Assigns the resource with that ID to the task with that ID; units 1 is 100%. A resource
        /// that is already assigned to the task is refused.
        /// </summary>
        public Assignment Add(object TaskID = null, object ResourceID = null, object Units = null)
        {
            Task target = TaskID == null ? task : project.TaskList[Convert.ToInt32(TaskID) - 1];
            Resource resource = project.ResourceList.ElementAtOrDefault(Convert.ToInt32(ResourceID) - 1);
            if (resource == null || project.AssignmentList.Any(a => a.Task == target && a.Resource == resource))
                throw new COMException("The argument value is not valid.");
            Assignment assignment = new Assignment(target, resource, Units == null ? 1.0 : Convert.ToDouble(Units));
            project.AssignmentList.Add(assignment);
            return assignment;
        }

        public IEnumerator GetEnumerator() => project.AssignmentList.Where(a => a.Task == task).ToList().GetEnumerator();
    }

    public class Assignment
    {
        internal Assignment(Task task, Resource resource, double units)
        {
            Task = task;
            Resource = resource;
            Units = units;
        }

        internal Task Task { get; }

        internal Resource Resource { get; }

        public int ResourceUniqueID => Resource.UniqueID;

        public string ResourceName => Resource.Name;

        public dynamic Units { get; }
    }

    public class TimeScaleValues : IEnumerable
    {
        private readonly List<TimeScaleValue> items;

        internal TimeScaleValues(List<TimeScaleValue> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public TimeScaleValue this[int Index] => items[Index - 1];

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class TimeScaleValue
    {
        private readonly Task task;
        private readonly DateTime day;

        internal TimeScaleValue(Task task, DateTime day)
        {
            this.task = task;
            this.day = day;
        }

        public dynamic StartDate => day;

        /// <summary>
        /// Work in minutes, or "" for a day without work.
        /// </summary>
        public dynamic Value
        {
            get { return task.WorkOn(day); }
            set { task.SetWork(day, value); }
        }
    }

    /// <summary>
    /// The Standard calendar's working time: Monday to Friday, 8:00-12:00 and 13:00-17:00.
    /// </summary>
    internal static class WorkTime
    {
        private static readonly int[][] Shifts = { new[] { 8 * 60, 12 * 60 }, new[] { 13 * 60, 17 * 60 } };

        public static bool IsWorkingDay(DateTime day)
        {
            return day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;
        }

        public static DateTime AddMinutes(DateTime start, int minutes)
        {
            if (minutes <= 0)
                return start;
            DateTime time = start;
            while (true)
            {
                if (IsWorkingDay(time))
                {
                    foreach (int[] shift in Shifts)
                    {
                        DateTime from = time.Date.AddMinutes(shift[0]);
                        DateTime to = time.Date.AddMinutes(shift[1]);
                        if (time >= to)
                            continue;
                        DateTime begin = time < from ? from : time;
                        int available = (int)(to - begin).TotalMinutes;
                        if (minutes <= available)
                            return begin.AddMinutes(minutes);
                        minutes -= available;
                        time = to;
                    }
                }
                time = time.Date.AddDays(1);
            }
        }

        public static DateTime SubtractMinutes(DateTime finish, int minutes)
        {
            if (minutes <= 0)
                return finish;
            DateTime time = finish;
            while (true)
            {
                if (IsWorkingDay(time))
                {
                    foreach (int[] shift in Shifts.Reverse())
                    {
                        DateTime from = time.Date.AddMinutes(shift[0]);
                        DateTime to = time.Date.AddMinutes(shift[1]);
                        if (time <= from)
                            continue;
                        DateTime end = time > to ? to : time;
                        int available = (int)(end - from).TotalMinutes;
                        if (minutes <= available)
                            return end.AddMinutes(-minutes);
                        minutes -= available;
                        time = from;
                    }
                }
                time = time.Date.AddTicks(-1);
            }
        }

        public static int MinutesBetween(DateTime start, DateTime finish)
        {
            double minutes = 0;
            for (DateTime day = start.Date; day <= finish.Date; day = day.AddDays(1))
            {
                if (!IsWorkingDay(day))
                    continue;
                foreach (int[] shift in Shifts)
                {
                    DateTime from = day.AddMinutes(shift[0]) > start ? day.AddMinutes(shift[0]) : start;
                    DateTime to = day.AddMinutes(shift[1]) < finish ? day.AddMinutes(shift[1]) : finish;
                    if (to > from)
                        minutes += (to - from).TotalMinutes;
                }
            }
            return (int)Math.Round(minutes);
        }
    }
}
