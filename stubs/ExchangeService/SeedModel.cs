// Stand-in for the project-management web service (and its browser sign-in page), for
// development and tests; not the real service.
// The records the stand-in keeps in memory. The seed file (seed.json) is these same records
// written as JSON; uploads add more of them.
using System;
using System.Collections.Generic;

namespace ExchangeService
{
    public class SeedData
    {
        public string SystemVersion { get; set; }

        public List<BasicPerson> Users { get; set; } = new List<BasicPerson>();

        public List<ProjectTypeRecord> ProjectTypes { get; set; } = new List<ProjectTypeRecord>();

        public string DefaultProjectType { get; set; }

        public string DefaultMilestoneType { get; set; }

        // Groups of project fields.
        public List<DirectoryRecord> SystemDirectories { get; set; } = new List<DirectoryRecord>();

        // Reference books.
        public List<DirectoryRecord> Directories { get; set; } = new List<DirectoryRecord>();

        public List<ProjectRecord> Projects { get; set; } = new List<ProjectRecord>();

        public List<LinkRecord> Dependencies { get; set; } = new List<LinkRecord>();

        public List<AssignmentRecord> Assignments { get; set; } = new List<AssignmentRecord>();

        public List<CostRecord> Costs { get; set; } = new List<CostRecord>();
    }

    public class ProjectTypeRecord
    {
        public string Code { get; set; }

        public string Name { get; set; }

        // Whether a project of this type may stand at the top of a tree.
        public bool CanBeRoot { get; set; }

        // Codes of the types a project of this type may be placed under.
        public List<string> ParentTypes { get; set; } = new List<string>();
    }

    public class DirectoryRecord
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<BasicField> Fields { get; set; } = new List<BasicField>();
    }

    public class ProjectRecord
    {
        public string UID { get; set; }

        public string Name { get; set; }

        // Null for a root.
        public string ParentID { get; set; }

        public string TypeCode { get; set; }

        public DateTime StartDate { get; set; }

        // Null when the project is given by its duration instead.
        public DateTime? EndDate { get; set; }

        // Kept in hours; the exchange returns it in minutes.
        public double DurationHours { get; set; }

        public int Persent { get; set; }

        public int Priority { get; set; }

        public ConstraintType? Constraint { get; set; }

        public DateTime? ConstraintStartDate { get; set; }

        public DateTime? ConstraintEndDate { get; set; }

        public string CalendarName { get; set; }

        public Guid? CalendarId { get; set; }

        public bool Manual { get; set; }

        public bool IsTemplate { get; set; }

        public string ResponsiblePersonId { get; set; }

        public string DelegatedResponsiblePersonId { get; set; }

        // Values of project fields (fields of the system directories).
        public List<FieldValueRecord> ProjectFieldValues { get; set; } = new List<FieldValueRecord>();

        // Values of reference-book fields.
        public List<FieldValueRecord> DirectoryFieldValues { get; set; } = new List<FieldValueRecord>();
    }

    public class FieldValueRecord
    {
        // Only for reference-book fields.
        public string DirectoryId { get; set; }

        public string FieldId { get; set; }

        public string Value { get; set; }
    }

    public class LinkRecord
    {
        // Predecessor.
        public string Project1ID { get; set; }

        // Successor.
        public string Project2ID { get; set; }

        // 1 start-to-start, 2 finish-to-finish, 3 finish-to-start, 4 start-to-finish.
        public byte DependencyType { get; set; }

        // The exchange carries the lag in ticks.
        public double LagMinutes { get; set; }
    }

    public class AssignmentRecord
    {
        public string ProjectId { get; set; }

        public string UserId { get; set; }

        // Percent, 100 is full time.
        public double Units { get; set; }
    }

    public class CostRecord
    {
        public string ProjectId { get; set; }

        public string UserId { get; set; }

        public DateTime Date { get; set; }

        // Hours of work on that day.
        public double Value { get; set; }
    }
}
