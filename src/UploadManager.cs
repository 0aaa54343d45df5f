/*
 * Reads the active Microsoft Project plan through COM interop and converts its tasks into service
 * objects. These cover project records with daily work, dates and directory field values, plus
 * dependencies, work resources and assignments, and a list of plan issues. Every reader starts
 * from GetTasks, so the positional loaders expect their arrays in that same task order.
 * LoadProjects alone needs the ServiceManager proxy, for the default project type, and yields
 * nothing without it. The application reference is held until Dispose clears it.
 */
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.WebServer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace MSProjectCore
{
    public class UploadManager : IDisposable
    {
        /// <summary>
        /// COM application whose active project every method reads. After Dispose sets it to null,
        /// any method touching it throws.
        /// </summary>
        private Application app;

        public UploadManager(Application app)
        {
            this.app = app;
        }

        public List<Task> GetTasks()
        {
            List<Task> tasks = new List<Task>();
            // The project summary task goes first, but only while the plan displays it.
            if (app.ActiveProject.DisplayProjectSummaryTask)
                tasks.Add(app.ActiveProject.ProjectSummaryTask);
            // Null entries and unnamed tasks are removed by the filter on return. An index into
            // the list therefore counts only named tasks.
            tasks.AddRange(app.ActiveProject.Tasks.Cast<Task>());
            // Index-based loaders below read this same list: the summary task first, then the
            // tasks in plan order.
            return tasks.Where(t => t != null && !string.IsNullOrEmpty(t.Name)).ToList();
        }

        /// <summary>
        /// Builds one record per task, keyed to that task's work per day. A work cell of "480" is
        /// stored as 8, and an empty cell as 0.
        /// </summary>
        public Dictionary<BasicProject, Dictionary<DateTime, double>> LoadProjects()
        {
            Dictionary<BasicProject, Dictionary<DateTime, double>> result = new Dictionary<BasicProject, Dictionary<DateTime, double>>();
            MSProjectExchange service = ServiceManager.Current.Service;
            // A null proxy means the connection was cancelled, so an empty result is returned
            // without reading the plan.
            if (service == null) return result;
            // This one type code is given to every record built below.
            BasicProjectType defaultProjectType = service.GetDefaultProjectType();

            foreach (Task task in GetTasks())
            {
                LogManager.Write($"Name: {task.Name} Index: {task.Index} ID: {task.ID} OutlineNumber: {task.OutlineNumber} OutlineLevel: {task.OutlineLevel}", "UploadManager.LoadProjects() - Обработка задачи");

                BasicProject project = ConvertToBasicProject(task, defaultProjectType.Code);

                // Day-level work cells from the task's start to its finish. The collection is
                // 1-based, hence the loop from 1 to Count.
                TimeScaleValues workTimeArray = task.TimeScaleData(task.Start, task.Finish, PjTaskTimescaledData.pjTaskTimescaledWork, PjTimescaleUnit.pjTimescaleDays);
                //выгрузка фактических трудозатрат по дням
                Dictionary<DateTime, double> workByDayDict = new Dictionary<DateTime, double>();

                // Each pass writes by date key, so repeated passes overwrite rather than add. A
                // date whose cell fails in all three passes gets no entry.
                for (int attempt = 0; attempt < 3; attempt++)
                {
                    for (int i = 1; i <= workTimeArray.Count; i++)
                    {
                        try
                        {
                            string value = workTimeArray[i].Value.ToString();
                            if (string.IsNullOrEmpty(value))
                                workByDayDict[(DateTime)workTimeArray[i].StartDate] = 0;
                            else
                                workByDayDict[(DateTime)workTimeArray[i].StartDate] = double.Parse(value) / 60;
                        }
                        catch
                        {
                            // On a COM read failure, releases the values, reacquires them and goes
                            // on with the next cell; the next pass reads the failed one again.
                            Marshal.FinalReleaseComObject(workTimeArray);
                            // Forcing collection and finalization lets the released wrapper go
                            // before the values are fetched again.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            workTimeArray = task.TimeScaleData(task.Start, task.Finish, PjTaskTimescaledData.pjTaskTimescaledWork, PjTimescaleUnit.pjTimescaleDays);
                        }
                    }
                }

                result.Add(project, workByDayDict);
            }
            return result;
        }

        [HandleProcessCorruptedStateExceptions]
        private BasicProject ConvertToBasicProject(Task task, string defaultTypeCode)
        {
            BasicProject project = new BasicProject
            {
                Name = task.Name,
                UID = task.UniqueID.ToString(),
            };
            // With the summary shown, it gets an empty parent and every other task points at its
            // outline parent. When the summary is hidden, a parent UniqueID of 0 becomes empty, so
            // top-level tasks have no parent.
            if (app.ActiveProject.DisplayProjectSummaryTask)
                project.ParentID = task.UniqueID != app.ActiveProject.ProjectSummaryTask.UniqueID ? task.OutlineParent.UniqueID.ToString() : string.Empty;
            else
                project.ParentID = task.OutlineParent.UniqueID != 0 ? task.OutlineParent.UniqueID.ToString() : string.Empty;
            project.TypeCode = defaultTypeCode;
            project.Persent = Convert.ToInt32(task.PercentComplete);
            // new Guid throws FormatException if CalendarGuid is not GUID text.
            project.CalendarId = new Guid(task.CalendarGuid);
            project.CalendarName = task.Calendar;
            // These dates come from actual or constraint dates, with DateTime.MinValue meaning
            // none. LoadProjectDates can later overwrite them with scheduled dates.
            project.StartDate = DefineStartDate(task);
            project.EndDate = DefineEndDate(task);
            project.ConstraintStartDate = DefineConstraintStartDate(task);
            project.ConstraintEndDate = DefineConstraintEndDate(task);
            project.Constraint = DefineConstraint(task);
            // Divided by 60, so a Duration of 2400 becomes 40.
            project.Duration = Convert.ToDouble(task.Duration) / 60;
            project.Milestone = Convert.ToBoolean(task.Milestone);
            project.MilestoneFinish = task.Finish;
            project.DurationUnit = 1;
            project.ProjectStartDate = DateTime.MinValue;
            // If reading Manual raises an AccessViolationException, the field keeps its default.
            // The attribute above is what lets this catch receive that exception type.
            try
            {
                project.Manual = Convert.ToBoolean(task.Manual);
            }
            catch (AccessViolationException) { }

            project.OutlineLevel = task.OutlineLevel;
            project.OutlineNumber = task.OutlineNumber;
            return project;
        }

        /// <summary>
        /// Maps the plan's numeric constraint code to the service enum. Any code without a constant
        /// in ConstraintTypes gives null.
        /// </summary>
        private static ConstraintType? DefineConstraint(Task task)
        {
            switch (Convert.ToInt32(task.ConstraintType))
            {
                case ConstraintTypes.FinishNoEarlerThen:
                    return ConstraintType.FinishNoEarlerThan;
                case ConstraintTypes.FinishNoLaterThen:
                    return ConstraintType.FinishNoLaterThan;
                case ConstraintTypes.MustFinishOn:
                    return ConstraintType.MustFinishOn;
                case ConstraintTypes.MustStartOn:
                    return ConstraintType.MustStartOn;
                case ConstraintTypes.StartNoEarlerThan:
                    return ConstraintType.StartNoEarlerThan;
                case ConstraintTypes.StartNoLaterThen:
                    return ConstraintType.StartNoLaterThan;
            }
            return null;
        }

        /// <summary>
        /// Returns the constraint date only for the three start-type codes. DefineConstraintEndDate
        /// takes only the three finish-type codes, so at most one of the two is not
        /// DateTime.MinValue.
        /// </summary>
        private DateTime DefineConstraintStartDate(Task task)
        {
            // An unset constraint date is recognised by its text "NA".
            if (task.ConstraintDate.ToString() != "NA")
            {
                if (Convert.ToInt32(task.ConstraintType) == ConstraintTypes.MustStartOn ||
                   Convert.ToInt32(task.ConstraintType) == ConstraintTypes.StartNoEarlerThan ||
                   Convert.ToInt32(task.ConstraintType) == ConstraintTypes.StartNoLaterThen)
                    return task.ConstraintDate;
            }
            return DateTime.MinValue;
        }

        private DateTime DefineConstraintEndDate(Task task)
        {
            if (task.ConstraintDate.ToString() != "NA")
            {
                if (Convert.ToInt32(task.ConstraintType) == ConstraintTypes.MustFinishOn ||
                   Convert.ToInt32(task.ConstraintType) == ConstraintTypes.FinishNoEarlerThen ||
                   Convert.ToInt32(task.ConstraintType) == ConstraintTypes.FinishNoLaterThen)
                    return task.ConstraintDate;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Prefers the actual start. A value that is a string, or reads "NA" or "НД", counts as
        /// unset. It then falls back to a start-type constraint date, else returns
        /// DateTime.MinValue.
        /// </summary>
        private DateTime DefineStartDate(Task task)
        {
            if (!(task.ActualStart is string) && task.ActualStart.ToString() != "NA" && task.ActualStart.ToString() != "НД")
                return task.ActualStart;

            if (task.ConstraintDate.ToString() != "NA")
            {
                if (Convert.ToInt32(task.ConstraintType) == ConstraintTypes.MustStartOn ||
                    Convert.ToInt32(task.ConstraintType) == ConstraintTypes.StartNoEarlerThan ||
                    Convert.ToInt32(task.ConstraintType) == ConstraintTypes.StartNoLaterThen)
                    return task.ConstraintDate;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Same order as DefineStartDate, but uses the actual finish and then only a finish-type
        /// constraint date.
        /// </summary>
        private DateTime DefineEndDate(Task task)
        {
            if (!(task.ActualFinish is string) && task.ActualFinish.ToString() != "NA" && task.ActualFinish.ToString() != "НД")
                return task.ActualFinish;

            if (task.ConstraintDate.ToString() != "NA")
            {
                if (Convert.ToInt32(task.ConstraintType) == ConstraintTypes.MustFinishOn ||
                    Convert.ToInt32(task.ConstraintType) == ConstraintTypes.FinishNoEarlerThen ||
                    Convert.ToInt32(task.ConstraintType) == ConstraintTypes.FinishNoLaterThen)
                    return task.ConstraintDate;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Positional: allProjects[i] must line up with GetTasks order, which is taken here, so the
        /// summary task and skipped blank rows keep the alignment.
        /// </summary>
        public void LoadProjectDates(BasicProject[] allProjects)
        {
            List<Task> tasks = GetTasks();
            for (int i = 0; i < allProjects.Length; i++)
            {
                BasicProject project = allProjects[i];

                // Throws if allProjects is longer than the task list. Tasks beyond the length of
                // allProjects are ignored.
                Task task = tasks[i];

                // Each date is written only when the COM value is a DateTime. Otherwise the date
                // from ConvertToBasicProject stays.
                if (task.Start is DateTime)
                    project.StartDate = task.Start;

                if (task.Finish is DateTime)
                    project.EndDate = task.Finish;
            }
        }

        /// <summary>
        /// For each project, reads every associated Project field by its numeric ID and keeps the
        /// non-null text values. Each value is tagged with the association's directory and field
        /// IDs. Arrays are aligned with GetTasks order as in LoadProjectDates.
        /// </summary>
        public void LoadDirectoryFields(BasicProject[] allProjects, BasicDirectoryFieldAssociation[] fieldsAssociations)
        {
            List<Task> tasks = GetTasks();
            for (int i = 0; i < allProjects.Length; i++)
            {
                BasicProject project = allProjects[i];

                Task task = tasks[i];

                List<BasicDirectoryFieldValue> fieldsValues = new List<BasicDirectoryFieldValue>();
                foreach (BasicDirectoryFieldAssociation association in fieldsAssociations)
                {
                    // MSProjectFieldId is converted to an int and used as the PjField to read.
                    string fieldValue = (string)task.GetField((PjField)Convert.ToInt32(association.MSProjectFieldId));
                    if (fieldValue != null)
                    {
                        BasicDirectoryFieldValue value = new BasicDirectoryFieldValue
                        {
                            DirectoryId = association.DirectoryId,
                            Id = association.FieldId,
                            Value = fieldValue
                        };
                        fieldsValues.Add(value);
                    }
                }
                // The array is replaced, not merged, on each call, and is empty when no field has
                // a value.
                project.DirectoryFieldsValues = fieldsValues.ToArray();
            }
        }

        /// <summary>
        /// Works like LoadDirectoryFields for IBasicFieldAssociation. The values carry no
        /// DirectoryId and go to ObjectDirectoryFieldsValues.
        /// </summary>
        public void LoadObjectDirectoryFields(BasicProject[] allProjects, IBasicFieldAssociation[] fieldsAssociations)
        {
            List<Task> tasks = GetTasks();
            for (int i = 0; i < allProjects.Length; i++)
            {
                BasicProject project = allProjects[i];

                Task task = tasks[i];

                List<BasicDirectoryFieldValue> fieldsValues = new List<BasicDirectoryFieldValue>();
                foreach (IBasicFieldAssociation association in fieldsAssociations)
                {
                    string fieldValue = (string)task.GetField((PjField)Convert.ToInt32(association.MSProjectFieldId));
                    if (fieldValue != null)
                    {
                        BasicDirectoryFieldValue value = new BasicDirectoryFieldValue
                        {
                            Id = association.FieldId,
                            Value = fieldValue
                        };
                        fieldsValues.Add(value);
                    }
                }
                project.ObjectDirectoryFieldsValues = fieldsValues.ToArray();
            }
        }

        public BasicProjectDependency[] GetProjectsDependencies()
        {
            List<BasicProjectDependency> dependenciesArray = new List<BasicProjectDependency>();
            // Maps each predecessor UniqueID to the successor UniqueIDs already added, so a
            // From/To pair met from more than one task is kept only once.
            Dictionary<string, HashSet<string>> keys = new Dictionary<string, HashSet<string>>();

            foreach (Task task in GetTasks())
            {
                foreach (TaskDependency taskDependency in task.TaskDependencies)
                {
                    BasicProjectDependency dependency = new BasicProjectDependency
                    {
                        Project1ID = taskDependency.From.UniqueID.ToString(),
                        Project2ID = taskDependency.To.UniqueID.ToString(),
                        DependencyType = ConvertToSLDependencyType(taskDependency.Type),
                        Lag = Convert.ToInt64(taskDependency.Lag) * 60 /*секунды*/ * 1000/*мл сек*/ * 10000 /*задержка в тиках*/
                    };
                    if (!keys.ContainsKey(dependency.Project1ID) || !keys[dependency.Project1ID].Contains(dependency.Project2ID))
                    {
                        dependenciesArray.Add(dependency);
                        if (!keys.ContainsKey(dependency.Project1ID))
                            keys[dependency.Project1ID] = new HashSet<string>();
                        keys[dependency.Project1ID].Add(dependency.Project2ID);
                    }
                }
            }
            return dependenciesArray.ToArray();
        }

        /// <summary>
        /// Finish-to-finish, finish-to-start and start-to-finish map to codes 2, 3 and 4. Every
        /// other link type, start-to-start included, gives 1.
        /// </summary>
        private byte ConvertToSLDependencyType(PjTaskLinkType pjTaskLinkType)
        {
            switch (pjTaskLinkType)
            {
                case PjTaskLinkType.pjFinishToFinish:
                    return 2;
                case PjTaskLinkType.pjFinishToStart:
                    return 3;
                case PjTaskLinkType.pjStartToFinish:
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Collects work resources assigned to any task, each UniqueID once, in order of first
        /// appearance. Material and other types are skipped.
        /// </summary>
        public Resource[] GetAllResources()
        {
            List<Resource> resourcesList = new List<Resource>();
            foreach (Task task in GetTasks())
            {
                foreach (Resource member in task.Resources)
                {
                    if (member.Type == PjResourceTypes.pjResourceTypeWork && resourcesList.All(res => res.UniqueID != member.UniqueID))
                        resourcesList.Add(member);
                }
            }
            return resourcesList.ToArray();
        }

        public BasicProjectResource[] GetAllProjectsAssignments()
        {
            List<BasicProjectResource> resourcesList = new List<BasicProjectResource>();
            foreach (Task task in GetTasks())
            {
                foreach (Assignment assignment in task.Assignments)
                {
                    // Looks up the assigned resource in the plan's resource list by UniqueID.
                    Resource resource = app.ActiveProject.Resources.UniqueID[assignment.ResourceUniqueID];
                    // Only resources with a '-' in Text30 are exported, and Text30 is sent as the
                    // person ID.
                    if (resource.Text30.IndexOf('-') != -1)
                    {
                        BasicProjectResource projectResource = new BasicProjectResource
                        {
                            BasicPersonID = resource.Text30,
                            BasicProjectID = task.UniqueID.ToString(),
                            Units = Convert.ToDouble(assignment.Units) * 100.0
                        };
                        resourcesList.Add(projectResource);
                    }
                }
            }
            return resourcesList.ToArray();
        }

        /// <summary>
        /// Gathers three issue lists: messages naming material resources on tasks, names of tasks
        /// with priority above 5, and names of tasks with a constraint date set.
        /// </summary>
        public void CheckProjectApplication(out string[] materials, out string[] priority, out string[] contrains)
        {
            List<string> materialIssues = new List<string>();
            List<string> priorityIssues = new List<string>();
            List<string> contraints = new List<string>();

            foreach (Task task in GetTasks())
            {
                materialIssues.AddRange(
                    from Resource res in task.Resources
                    where res.Type == PjResourceTypes.pjResourceTypeMaterial
                    select $"В проекте \"{task.Name}\" ресурс \"{res.Name}\" имеет тип \"Материал\" ");

                if (Convert.ToInt16(task.Priority) > 5)
                    priorityIssues.Add(task.Name);

                // A date value cast with "as string" gives null, which differs from "NA". So every
                // task whose constraint date is not the text "NA" is listed.
                if (task.ConstraintDate as string != "NA")
                    contraints.Add(task.Name);
            }

            materials = materialIssues.ToArray();
            priority = priorityIssues.ToArray();
            contrains = contraints.ToArray();
        }

        /// <summary>
        /// Only drops the application reference. No COM object is released here.
        /// </summary>
        public void Dispose()
        {
            app = null;
        }
    }
}
