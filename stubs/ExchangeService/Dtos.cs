// Stand-in for the project-management web service (and its browser sign-in page), for
// development and tests; not the real service.
// The wire types of the exchange. Names, member order and namespaces follow what the add-in's
// SOAP client sends and expects (document/literal, namespace http://streamline/).
using System;
using System.Xml.Serialization;

namespace ExchangeService
{
    public static class Wire
    {
        public const string Namespace = "http://streamline/";
    }

    [XmlType(Namespace = Wire.Namespace)]
    public enum ConstraintType
    {
        MustStartOn,
        MustFinishOn,
        StartNoEarlerThan,
        StartNoLaterThan,
        FinishNoEarlerThan,
        FinishNoLaterThan,
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicProject
    {
        // The client declares these four first, so they travel first.
        public bool Milestone { get; set; }

        public DateTime MilestoneFinish { get; set; }

        public short OutlineLevel { get; set; }

        public string OutlineNumber { get; set; }

        public string UID { get; set; }

        public string Name { get; set; }

        public int Persent { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime ConstraintStartDate { get; set; }

        public DateTime ConstraintEndDate { get; set; }

        public double Duration { get; set; }

        public int DurationUnit { get; set; }

        public int Priority { get; set; }

        public string ParentID { get; set; }

        public string CalendarName { get; set; }

        public Guid CalendarId { get; set; }

        public bool Visibly { get; set; }

        public string TypeCode { get; set; }

        public bool ContainsChilds { get; set; }

        public bool IsTemplate { get; set; }

        public bool Manual { get; set; }

        public DateTime ProjectStartDate { get; set; }

        [XmlElement(IsNullable = true)]
        public ConstraintType? Constraint { get; set; }

        public string ResponsiblePersonId { get; set; }

        public string DelegatedResponsiblePersonId { get; set; }

        public BasicDirectoryFieldValue[] ObjectDirectoryFieldsValues { get; set; } = new BasicDirectoryFieldValue[0];

        public BasicDirectoryFieldValue[] DirectoryFieldsValues { get; set; } = new BasicDirectoryFieldValue[0];
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicDirectoryFieldAssociation
    {
        public string FieldId { get; set; }

        public int MSProjectFieldId { get; set; }

        public string DirectoryId { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicDirectoryFieldValue
    {
        public string Id { get; set; }

        public string DirectoryId { get; set; }

        public string Value { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicField
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicDirectoryField
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DirectoryId { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicDirectory
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicPerson
    {
        public string UID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string FullName { get; set; }

        public string EMail { get; set; }

        public string Company { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicProjectType
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicProjectDependency
    {
        public string Project1ID { get; set; }

        public string Project2ID { get; set; }

        // 1 start-to-start, 2 finish-to-finish, 3 finish-to-start, 4 start-to-finish.
        public byte DependencyType { get; set; }

        // In ticks (100 ns units).
        public long Lag { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicProjectResource
    {
        public string BasicPersonID { get; set; }

        public string BasicProjectID { get; set; }

        // Percent, 100 is full time.
        public double Units { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicProjectCost
    {
        public string BasicProjectID { get; set; }

        public string BasicPersonID { get; set; }

        public DateTime Date { get; set; }

        // Hours of work on that day.
        public double Value { get; set; }
    }

    [XmlType(Namespace = Wire.Namespace)]
    public class BasicCost
    {
        public string UID { get; set; }

        public DateTime Date { get; set; }

        public double Value { get; set; }
    }
}
