/*
 * Builds an UploadManager over a plan opened by Session.Open and checks, without a service
 * connection, the data it prepares for sending. Each test opens its own session, so no state
 * passes between tests. The theory fills one BasicProject per task through three loaders,
 * switching the project summary task on and off and inserting an unnamed task.
 */
using System;
using System.IO;
using System.Linq;
using MSProjectCore.WebServer;
using Xunit;

namespace MSProjectCore.Tests
{
    /// <summary>
    /// What UploadManager reads from a plan without the service: links, resources, assignments,
    /// the checks, and the positional loaders with and without the project summary task and a blank row.
    /// </summary>
    public class UploadManagerTests
    {
        [Fact]
        public void LinksAreReadOnceWithTheServiceTypeAndTheLagInTicks()
        {
            var manager = new UploadManager(Session.Open("plan.xml"));

            // Assert.Single fails unless the plan yields exactly one link, and it hands that link
            // back for the checks below.
            var link = Assert.Single(manager.GetProjectsDependencies());

            Assert.Equal("2", link.Project1ID);
            Assert.Equal("3", link.Project2ID);
            Assert.Equal(3, link.DependencyType);
            // The lag is compared in ticks: 480 minutes is 480 × 60 × 10,000,000 = 288,000,000,000
            // ticks.
            Assert.Equal(TimeSpan.FromMinutes(480).Ticks, link.Lag);
        }

        [Fact]
        public void OnlyWorkResourcesAndOnlyBoundAssignmentsAreSent()
        {
            var manager = new UploadManager(Session.Open("plan.xml"));

            // Assert.Equal on sequences compares element by element, so both the set of names and
            // their order are checked.
            Assert.Equal(new[] { "Иванов Иван", "Смирнов Олег" }, manager.GetAllResources().Select(r => r.Name));
            var assignment = Assert.Single(manager.GetAllProjectsAssignments());
            // Comparing one tuple checks the person id, the task id and the units together.
            Assert.Equal(("10000000-0000-4000-8000-000000000001", "2", 100.0), (assignment.BasicPersonID, assignment.BasicProjectID, assignment.Units));
        }

        [Fact]
        public void TheChecksListMaterialsAndConstrainedTasks()
        {
            // Only the materials and constraints lists are asserted; the priority list is read but
            // not checked.
            new UploadManager(Session.Open("plan.xml")).CheckProjectApplication(out string[] materials, out string[] priority, out string[] constraints);

            Assert.Equal(new[] { "В проекте \"Закупка стеллажей\" ресурс \"Стеллажи\" имеет тип \"Материал\" " }, materials);
            Assert.Equal(new[] { "Проект перепланировки" }, constraints);
        }

        [Theory]
        [InlineData(false, false, new[] { "Реконструкция склада", "Обследование", "Проект перепланировки", "Приемка проекта", "Закупка стеллажей" })]
        [InlineData(true, false, new[] { "Склад", "Реконструкция склада", "Обследование", "Проект перепланировки", "Приемка проекта", "Закупка стеллажей" })]
        [InlineData(false, true, new[] { "Реконструкция склада", "Обследование", "Проект перепланировки", "Приемка проекта", "Закупка стеллажей" })]
        public void PositionalLoadersFollowTheTaskOrderWithAndWithoutTheSummaryTaskAndBlankRows(bool summary, bool blankRow, string[] names)
        {
            string plan = "plan.xml";
            if (blankRow)
            {
                // Session.Open takes a full path as it is.
                plan = Path.GetFullPath("blank-row.xml");
                // The replacement inserts a task that has only a UID, an ID and an outline level
                // ahead of the task with UID 1. That gives a row with no name for the loaders to
                // handle.
                File.WriteAllText(plan, File.ReadAllText(Path.Combine(Session.Root, "example", "plans", "plan.xml")).Replace("<Task><UID>1</UID>", "<Task><UID>9</UID><ID>1</ID><OutlineLevel>1</OutlineLevel></Task><Task><UID>1</UID>"));
            }
            var app = Session.Open(plan);
            // With the summary task shown, GetTasks also returns the plan's summary task, which is
            // why the second data row starts with one extra name.
            app.ActiveProject.DisplayProjectSummaryTask = summary;
            var manager = new UploadManager(app);
            // The array holds only names, in the order GetTasks returns them. The loaders below
            // get this same array, so their values land on the right names only if they walk the
            // tasks in the same order and skip the same rows.
            var projects = manager.GetTasks().Select(t => new BasicProject { Name = t.Name }).ToArray();

            manager.LoadProjectDates(projects);
            // The numbers are the plan's field ids that the association maps to the service field
            // ids "code" and "name".
            manager.LoadObjectDirectoryFields(projects, new IBasicFieldAssociation[] { new BasicDirectoryFieldAssociation { FieldId = "code", MSProjectFieldId = 188743731 } });
            manager.LoadDirectoryFields(projects, new[] { new BasicDirectoryFieldAssociation { FieldId = "name", DirectoryId = "departments", MSProjectFieldId = 188743734 } });

            // The first and third data rows expect the same names, so the inserted unnamed task
            // must not produce an entry.
            Assert.Equal(names, projects.Select(p => p.Name));
            var survey = projects.Single(p => p.Name == "Обследование");
            // The dates are checked on a task found by name, so an offset between the array and
            // the tasks would show up here.
            Assert.Equal((new DateTime(2027, 1, 11, 8, 0, 0), new DateTime(2027, 1, 15, 17, 0, 0)), (survey.StartDate, survey.EndDate));
            Assert.Equal("СКЛ-01.1", survey.ObjectDirectoryFieldsValues.Single().Value);
            Assert.Equal("Отдел логистики", projects.Single(p => p.Name == "Реконструкция склада").DirectoryFieldsValues.Single().Value);
        }
    }
}
