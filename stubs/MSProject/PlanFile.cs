// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): reads a plan from
// MS Project's XML format (MSPDI), only the elements the add-in's jobs use. Not Microsoft's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// Project: Name, StartDate, Calendars (base calendars), ExtendedAttributes (the custom columns
    /// of the task table, with their Alias as column title) and DisplayProjectSummaryTask, the
    /// stand-in's own element for MS Project's view setting. Tasks: UID, Name, OutlineLevel, Start,
    /// Finish, Duration, Milestone, Manual, ConstraintType, ConstraintDate, PercentComplete,
    /// Priority, ActualStart, ActualFinish, CalendarUID, PredecessorLink, ExtendedAttribute.
    /// Resources: UID, Name, Type, EmailAddress, ExtendedAttribute (Text29, Text30). Assignments:
    /// TaskUID, ResourceUID, Units, TimephasedData (work per day).
    /// </summary>
    internal static class PlanFile
    {
        private const int ResourceText29 = 205521139;
        private const int ResourceText30 = 205521140;

        public static Project Read(string path)
        {
            XElement root = XDocument.Load(path).Root;
            XNamespace ns = root.Name.Namespace;
            Func<XElement, string, string> text = (e, name) => e.Element(ns + name)?.Value;
            Func<XElement, string, DateTime?> date = (e, name) => text(e, name) == null ? (DateTime?)null : DateTime.Parse(text(e, name), CultureInfo.InvariantCulture);
            Func<XElement, string, int> number = (e, name) => text(e, name) == null ? 0 : int.Parse(text(e, name), CultureInfo.InvariantCulture);

            Project project = new Project(text(root, "Name") ?? Path.GetFileNameWithoutExtension(path),
                date(root, "StartDate") ?? DateTime.Today.AddHours(8));
            project.DisplayProjectSummaryTask = text(root, "DisplayProjectSummaryTask") == "1";

            Dictionary<int, Calendar> calendars = new Dictionary<int, Calendar>();
            foreach (XElement c in root.Elements(ns + "Calendars").Elements(ns + "Calendar").Where(c => text(c, "IsBaseCalendar") != "0"))
            {
                Calendar calendar = new Calendar(text(c, "Name"), text(c, "GUID") != null ? new Guid(text(c, "GUID")) : Guid.NewGuid());
                calendars[number(c, "UID")] = calendar;
                project.Calendars.Add(calendar);
            }

            // MSPDI stores no view tables, so this stub builds one: four fixed columns, then each
            // custom field the file defines whose FieldID is a PjField member, titled by its
            // Alias. MS Project instead shows its Entry table and does not add a file's custom
            // fields to it on opening.
            List<TableField> columns = new List<TableField>
            {
                new TableField(PjField.pjTaskName, null),
                new TableField(PjField.pjTaskDuration, null),
                new TableField(PjField.pjTaskStart, null),
                new TableField(PjField.pjTaskFinish, null),
            };
            foreach (XElement a in root.Elements(ns + "ExtendedAttributes").Elements(ns + "ExtendedAttribute"))
            {
                if (Enum.IsDefined(typeof(PjField), number(a, "FieldID")))
                    columns.Add(new TableField((PjField)number(a, "FieldID"), text(a, "Alias")));
            }
            project.Tables.Add(new Table(columns));

            Dictionary<int, Task> tasks = new Dictionary<int, Task>();
            foreach (XElement t in root.Elements(ns + "Tasks").Elements(ns + "Task"))
            {
                if (number(t, "UID") == 0)
                    continue;
                Task task = project.InsertTask(text(t, "Name") ?? string.Empty, project.TaskList.Count,
                    (short)Math.Max(1, number(t, "OutlineLevel")), number(t, "UID"));
                tasks[task.UniqueID] = task;
                DateTime start = date(t, "Start") ?? project.StartDate;
                if (text(t, "Duration") != null)
                    task.SetSchedule(start, (int)XmlConvert.ToTimeSpan(text(t, "Duration")).TotalMinutes);
                else
                    task.SetSchedule(start, 480);
                if (date(t, "Finish") != null)
                    task.Finish = date(t, "Finish").Value;
                task.Milestone = text(t, "Milestone") == "1";
                task.Manual = text(t, "Manual") == "1";
                task.PercentComplete = number(t, "PercentComplete");
                if (text(t, "Priority") != null)
                    task.Priority = number(t, "Priority");
                task.SetConstraint(number(t, "ConstraintType"), date(t, "ConstraintDate"));
                if (date(t, "ActualStart") != null)
                    task.ActualStart = date(t, "ActualStart").Value;
                if (date(t, "ActualFinish") != null)
                    task.ActualFinish = date(t, "ActualFinish").Value;
                if (calendars.TryGetValue(text(t, "CalendarUID") == null ? -1 : number(t, "CalendarUID"), out Calendar calendar))
                    task.SetCalendar(calendar);
                foreach (XElement a in t.Elements(ns + "ExtendedAttribute"))
                {
                    if (Enum.IsDefined(typeof(PjField), number(a, "FieldID")))
                        task.SetField((PjField)number(a, "FieldID"), text(a, "Value"));
                }
            }
            foreach (XElement t in root.Elements(ns + "Tasks").Elements(ns + "Task"))
            {
                foreach (XElement link in t.Elements(ns + "PredecessorLink"))
                {
                    // LinkLag is in tenths of a minute.
                    project.Links.Add(new TaskDependency(tasks[number(link, "PredecessorUID")], tasks[number(t, "UID")],
                        (PjTaskLinkType)number(link, "Type"), number(link, "LinkLag") / 10));
                }
            }

            Dictionary<int, Resource> resources = new Dictionary<int, Resource>();
            foreach (XElement r in root.Elements(ns + "Resources").Elements(ns + "Resource"))
            {
                if (number(r, "UID") == 0)
                    continue;
                Resource resource = project.AddResource(text(r, "Name") ?? string.Empty, number(r, "UID"));
                resources[resource.UniqueID] = resource;
                // The file's types are 0 material, 1 work, 2 cost.
                resource.Type = text(r, "Type") == "0" ? PjResourceTypes.pjResourceTypeMaterial
                    : text(r, "Type") == "2" ? PjResourceTypes.pjResourceTypeCost : PjResourceTypes.pjResourceTypeWork;
                resource.EMailAddress = text(r, "EmailAddress") ?? string.Empty;
                // Of a resource's custom fields, only Text29 and Text30 are kept here. MS Project
                // keeps every extended attribute the file holds.
                foreach (XElement a in r.Elements(ns + "ExtendedAttribute"))
                {
                    if (number(a, "FieldID") == ResourceText29)
                        resource.Text29 = text(a, "Value");
                    else if (number(a, "FieldID") == ResourceText30)
                        resource.Text30 = text(a, "Value");
                }
            }

            foreach (XElement a in root.Elements(ns + "Assignments").Elements(ns + "Assignment"))
            {
                if (!tasks.TryGetValue(number(a, "TaskUID"), out Task task) || !resources.TryGetValue(number(a, "ResourceUID"), out Resource resource))
                    continue;
                project.AssignmentList.Add(new Assignment(task, resource,
                    text(a, "Units") == null ? 1.0 : double.Parse(text(a, "Units"), CultureInfo.InvariantCulture)));
                // Every TimephasedData element is read as that day's work on the task, whatever
                // its Type, and the assignment keeps none of it. MS Project keeps timephased data
                // per assignment and by type.
                foreach (XElement day in a.Elements(ns + "TimephasedData"))
                    task.SetWork(date(day, "Start").Value.Date, XmlConvert.ToTimeSpan(text(day, "Value")).TotalMinutes);
            }
            return project;
        }
    }
}
