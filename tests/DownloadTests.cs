/*
 * Drives the add-in's project download wizard and user import end to end against a plan opened in
 * MS Project, then reads the plan back through the interop objects. Each test calls Prepare first,
 * then passes the job and a list of Steps to Ui.Run, which plays the user's clicks in each window
 * as it appears. Choose, Map and Refilter script the wizard pages, and Tasks and Assignments
 * flatten the result for the assertions. Message boxes shown during a run are gathered in
 * Ui.Messages, and one that no step expects fails the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.Managers;
using Xunit;
using Application = Microsoft.Office.Interop.MSProject.Application;

namespace MSProjectCore.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Task names already in plan.xml, in order. Downloads append after them, and tests that
        /// expect nothing written compare the whole plan with this list.
        /// </summary>
        private static readonly string[] PlanTasks = { "Реконструкция склада", "Обследование", "Проект перепланировки", "Приемка проекта", "Закупка стеллажей" };

        [Fact]
        public void TheWizardWritesTheChosenSubprojectWithItsMappedValues()
        {
            var app = Prepare("plan.xml");

            // The first tree level holds a parent project. Choose expands it, searches for the
            // subproject by text, attaches three column-to-field pairs on the two mapping pages,
            // and presses Get with resources off.
            Ui.Run(() => new IntegrationManager().DownloadProjects(app), Choose("Модернизация цеха №2", "Монтаж", false,
                page2 =>
                {
                    // Each Map ticks the page's checkbox, picks a plan column by its display name,
                    // picks a service field and attaches them. The assertions below read these
                    // pairs back from Text1 and Number1.
                    Map(page2, "chkLoadProjectsRequisites", "lvProjectsRequisitesAssociations", "Код", "lbProjectsRequisites", "Статья затрат", "btnAttachProjectRequisite");
                    Map(page2, "chkLoadProjectsRequisites", "lvProjectsRequisitesAssociations", "Количество", "lbProjectsRequisites", "Бюджет, руб.", "btnAttachProjectRequisite");
                },
                page3 =>
                {
                    // Map selects the field by its text, so the directory whose fields include it
                    // is chosen first. This pair ends up in Text2.
                    Ui.Select(page3, "cbDirectories", "Договоры");
                    Map(page3, "chkLoadDirectoriesRequisites", "lvDirectoriesRequisitesAssociations", "Подразделение", "lbDirectoriesRequisites", "Контрагент", "btnAttachDirectoryRequisite");
                }));

            Assert.Empty(Ui.Messages);
            var tasks = Tasks(app);
            // Only the chosen subproject and its tasks are appended after the existing ones; its
            // parent is not written.
            Assert.Equal(PlanTasks.Concat(new[] { "Монтаж оборудования", "Поставка оборудования", "Пусконаладка" }), tasks.Select(t => t.Name));
            // The five plan tasks come first, so indexes 5 to 7 are the three new tasks.
            Task stage = tasks[5], supply = tasks[6], tuning = tasks[7];
            // OutlineLevel is a short in the interop. The subproject sits at level 1 with its two
            // tasks under it.
            Assert.Equal(new short[] { 1, 2, 2 }, new[] { stage.OutlineLevel, supply.OutlineLevel, tuning.OutlineLevel });
            // Text30 receives each task's identifier from the service.
            Assert.Equal(new[] { "20000000-0000-4000-8000-000000000006", "20000000-0000-4000-8000-000000000007", "20000000-0000-4000-8000-000000000008" }, new[] { stage.Text30, supply.Text30, tuning.Text30 });
            // Start and Finish come back as object and must be cast before comparing them to
            // DateTime.
            Assert.Equal((new DateTime(2026, 4, 13, 8, 0, 0), new DateTime(2026, 5, 8, 17, 0, 0)), ((DateTime)supply.Start, (DateTime)supply.Finish));
            // A start-no-earlier-than constraint on the task's start date is expected.
            Assert.Equal((int)PjConstraintType.pjSNET, (int)supply.ConstraintType);
            Assert.Equal(new DateTime(2026, 4, 13, 8, 0, 0), (DateTime)supply.ConstraintDate);
            Assert.Equal("Standard", supply.Calendar);
            // GetField returns a column's text, so the mapped number is compared as a string.
            Assert.Equal(new[] { "Оборудование", "8400000", "АО «Станкопром»" },
                new[] { PjField.pjTaskText1, PjField.pjTaskNumber1, PjField.pjTaskText2 }.Select(f => supply.GetField(f)));
            // MS Project keeps Duration in minutes, so 80 * 60 is eighty hours. The task is also
            // expected to be manually scheduled.
            Assert.Equal((80 * 60, true), ((int)tuning.Duration, (bool)tuning.Manual));
            // Single fails unless exactly one dependency is attached to the tuning task.
            var link = tuning.TaskDependencies.Cast<TaskDependency>().Single();
            // The dependency must run from the supply task, start to start, with a lag of 9600.
            Assert.Equal((supply.ID, PjTaskLinkType.pjStartToStart, 9600), (link.From.ID, link.Type, (int)link.Lag));
        }

        [Fact]
        public void WithResourcesTheAssignmentsDailyWorkAndApprovedMilestonesAreWritten()
        {
            var app = Prepare("empty.xml");

            // With no parent, Choose finds the top-level project itself and ticks the resources
            // box, so the empty plan receives the whole project together with its assignments.
            Ui.Run(() => new IntegrationManager().DownloadProjects(app), Choose(null, "Модернизация цеха №2", true, null, null));

            Assert.Empty(Ui.Messages);
            var tasks = Tasks(app);
            // After the project's summary come two marker tasks for its approved start and finish,
            // then its stages in order.
            Assert.Equal(new[] { "Модернизация цеха №2", "Утвержденный Cтарт", "Утвержденный Финиш", "Проектирование", "Техническое задание", "Рабочая документация",
                "Согласование проекта", "Монтаж оборудования", "Поставка оборудования", "Пусконаладка" }, tasks.Select(t => t.Name));
            Task finishMarker = tasks[2], supply = tasks[8], tuning = tasks[9];
            // The finish marker has no length: its start and finish are the same moment.
            Assert.Equal((new DateTime(2026, 6, 30, 17, 0, 0), new DateTime(2026, 6, 30, 17, 0, 0)), ((DateTime)finishMarker.Start, (DateTime)finishMarker.Finish));
            Assert.Equal("20000000-0000-4000-8000-000000000007", supply.Text30);
            Assert.Equal(new[] { "Сидоров Павел 1" }, Assignments(supply));
            // Units are formatted with the current culture, so the decimal point is turned into a
            // comma before the half-time assignment is compared.
            Assert.Equal(new[] { "Кузнецова Мария 1", "Сидоров Павел 0,5" }, Assignments(tuning).Select(a => a.Replace('.', ',')));
            // Timescaled work is reported in minutes, so the expected 360 for the first day is six
            // hours.
            TimeScaleValues days = supply.TimeScaleData(supply.Start, supply.Finish, PjTaskTimescaledData.pjTaskTimescaledWork, PjTimescaleUnit.pjTimescaleDays);
            Assert.Equal(360.0, days.Cast<TimeScaleValue>().Single(d => (DateTime)d.StartDate == new DateTime(2026, 4, 13)).Value);
        }

        [Fact]
        public void LoadWithoutAChosenProjectOnlyWarns()
        {
            var app = Prepare("plan.xml");

            Ui.Run(() => new IntegrationManager().DownloadProjects(app),
                Ui.Window("GetWizard", w => Ui.Get<Button>(w, "btnNext").Enabled, w =>
                {
                    // With the tree selection removed, the user walks both pages and presses Get
                    // with nothing chosen. Click throws on a disabled button, so Next and Get must
                    // stay enabled.
                    Ui.Get<TreeView>(w, "tvProjectsTree").SelectedNode = null;
                    Ui.Click(w, "btnNext");
                    Ui.Click(w, "btnNext");
                    Ui.Click(w, "btnGet");
                }),
                Ui.Message(),
                Ui.Window("GetWizard", w => Ui.Click(w, "btnCancel")));

            // The warning is the only message. The wizard stays open for the next step, which
            // cancels it, and the plan is left untouched.
            Assert.Equal(new[] { "Не выбран проект для загрузки" }, Ui.Messages);
            Assert.Equal(PlanTasks, Tasks(app).Select(t => t.Name));
        }

        [Fact]
        public void AFilterOrAReferenceBookThatLeavesNoFieldChosenDisablesAttachAndAnEmptyListCanBeRevisited()
        {
            var app = Prepare("plan.xml");
            // Holds whether Attach stayed enabled after each filter switch, one entry per page.
            var attach = new List<bool>();

            Ui.Run(() => new IntegrationManager().DownloadProjects(app),
                Ui.Window("GetWizard", w => Ui.Get<Button>(w, "btnNext").Enabled, w =>
                {
                    Ui.Click(w, "btnNext");
                    // On the project-fields page, picks a column and a field, moves the type
                    // filter to another list, then to one with no fields.
                    attach.Add(Refilter(w, "chkLoadProjectsRequisites", "lvProjectsRequisitesAssociations", "lbProjectsRequisites", "cbProjectsRequisitesTypes", "Финансы", "Риски", "btnAttachProjectRequisite"));
                    // Leaving page 2 and coming back while its list is empty must work. A disabled
                    // button or a thrown exception here ends the run.
                    Ui.Click(w, "btnNext");
                    Ui.Click(w, "btnPrev");
                    Ui.Click(w, "btnNext");
                    attach.Add(Refilter(w, "chkLoadDirectoriesRequisites", "lvDirectoriesRequisitesAssociations", "lbDirectoriesRequisites", "cbDirectories", "Договоры", "Площадки", "btnAttachDirectoryRequisite"));
                    // The same round trip for page 3, returning after its directory list was left
                    // empty.
                    Ui.Click(w, "btnPrev");
                    Ui.Click(w, "btnNext");
                    Ui.Click(w, "btnCancel");
                }));

            // Switching the list dropped the chosen field, so Attach was disabled on both pages.
            Assert.Equal(new[] { false, false }, attach);
            Assert.Empty(Ui.Messages);
        }

        [Theory]
        [InlineData("Да", new[] { "Внедрение ERP", "Анализ бизнес-процессов", "Настройка системы" })]
        [InlineData("Нет", new string[0])]
        public void ALinkThePlanRefusesIsAskedAboutAndNoRollsTheDownloadBack(string answer, string[] written)
        {
            var app = Prepare("plan.xml");

            // The project holds a link the plan refuses. The added message step answers the
            // question that follows with Yes or No.
            Ui.Run(() => new IntegrationManager().DownloadProjects(app), Choose(null, "Внедрение ERP", false, null, null).Concat(new[] { Ui.Message(answer == "Да" ? "Yes" : "No") }).ToArray());

            // The question names both ends of the refused link.
            Assert.Equal(new[] { "MS Project не позволяет создать зависимость\n между проектами \nВнедрение ERP и Анализ бизнес-процессов.\n Продолжить без создания зависимости?" }, Ui.Messages);
            // Yes keeps the project and its tasks without the link; No leaves the plan as it was.
            Assert.Equal(PlanTasks.Concat(written), Tasks(app).Select(t => t.Name));
        }

        [Fact]
        public void AValueTheColumnCannotTakeRollsTheDownloadBack()
        {
            var app = Prepare("plan.xml");

            // Maps a text field of the service into a number column, whose values cannot be
            // converted.
            Ui.Run(() => new IntegrationManager().DownloadProjects(app), Choose(null, "Внедрение ERP", false,
                page2 => Map(page2, "chkLoadProjectsRequisites", "lvProjectsRequisitesAssociations", "Количество", "lbProjectsRequisites", "Код проекта", "btnAttachProjectRequisite"),
                null).Concat(new[] { Ui.Message() }).ToArray());

            Assert.Equal(new[] { "Проект \"Внедрение ERP\". Значение колонки \"Number1\" не может быть преобразовано" }, Ui.Messages);
            // The error names the project and the column, and the whole download is undone.
            Assert.Equal(PlanTasks, Tasks(app).Select(t => t.Name));
        }

        [Fact]
        public void UsersBecomeResourcesAndASecondImportUpdatesThem()
        {
            var app = Prepare("plan.xml");
            // Gives the plan's first resource a different e-mail, so the import has to overwrite
            // it.
            app.ActiveProject.Resources.Cast<Resource>().First().EMailAddress = "old@example.com";

            // Two imports in a row: the second must update resources, not add them again.
            Ui.Run(() => new IntegrationManager().DownloadUsers(app));
            Ui.Run(() => new IntegrationManager().DownloadUsers(app));

            Assert.Empty(Ui.Messages);
            // The plan's three resources stay first. The one the service knows gets its e-mail,
            // organisation in Text29 and identifier in Text30, while the other two keep empty
            // columns. The remaining users are appended once each.
            Assert.Equal(new[]
                {
                    "Иванов Иван|i.ivanov@example.ru|ООО «Северный завод»|10000000-0000-4000-8000-000000000001",
                    "Смирнов Олег|||",
                    "Стеллажи|||",
                    "Петрова Анна|a.petrova@example.ru|ООО «Северный завод»|10000000-0000-4000-8000-000000000002",
                    "Сидоров Павел|p.sidorov@example.ru|ООО «Северный завод»|10000000-0000-4000-8000-000000000003",
                    "Кузнецова Мария|m.kuznetsova@example.ru|ООО «Монтажсервис»|10000000-0000-4000-8000-000000000004",
                },
                app.ActiveProject.Resources.Cast<Resource>().Select(r => $"{r.Name}|{r.EMailAddress}|{r.Text29}|{r.Text30}"));
        }

        private static Application Prepare(string plan)
        {
            // Signs in only when needed, then clears saved mappings so an earlier test's pairs
            // cannot change what a download writes. Each call opens the plan in a new Application.
            Session.Connect();
            SettingsManager.Instance.ClearSettings();
            return Session.Open(plan);
        }

        private static List<Task> Tasks(Application app)
        {
            return app.ActiveProject.Tasks.Cast<Task>().ToList();
        }

        private static IEnumerable<string> Assignments(Task task)
        {
            // Each assignment becomes the resource name plus its units as a double, formatted with
            // the current culture.
            return task.Assignments.Cast<Assignment>().Select(a => a.ResourceName + " " + (double)a.Units);
        }

        /// <summary>
        /// The user's part in GetWizard: expands the parent (if any), finds the project, goes
        /// through both mapping pages and presses "Загрузить".
        /// </summary>
        private static Step[] Choose(string parent, string search, bool withResources, Action<Form> page2, Action<Form> page3)
        {
            // Reads the wizard's project tree from the window each time it is called.
            Func<Form, TreeView> tree = w => Ui.Get<TreeView>(w, "tvProjectsTree");
            return new[]
            {
                Ui.Window("GetWizard", w => Ui.Get<Button>(w, "btnNext").Enabled, w =>
                {
                    // Only a named parent is expanded. The first step waits just for Next to
                    // become enabled.
                    if (parent != null)
                        tree(w).Nodes.Cast<TreeNode>().Single(n => n.Text == parent).Expand();
                }),
                Ui.Window("GetWizard", w => parent == null || tree(w).Nodes.Cast<TreeNode>().Single(n => n.Text == parent).LastNode.Name != "tempNode", w =>
                {
                    // The second step waits until the expanded parent's last child is no longer
                    // the node named tempNode, so the search runs over its loaded children.
                    // Without a parent it matches at once.
                    Ui.Get<TextBox>(w, "tbFind").Text = search;
                    Ui.Click(w, "btnFind");
                    Ui.Click(w, "btnNext");
                    // The page hooks run between Next clicks: page2 acts on the project-fields
                    // page and page3 on the directory page. Either may be null.
                    page2?.Invoke(w);
                    Ui.Click(w, "btnNext");
                    page3?.Invoke(w);
                    // The resources box is set just before Get.
                    Ui.Get<CheckBox>(w, "cbWithResources").Checked = withResources;
                    Ui.Click(w, "btnGet");
                }),
            };
        }

        /// <summary>
        /// Chooses the column "Код" and the first field, switches the filter to another list and
        /// tells whether Attach is still enabled, then switches it to a list with no fields.
        /// </summary>
        private static bool Refilter(Form wizard, string check, string columns, string fields, string filter, string other, string empty, string attach)
        {
            Ui.Get<CheckBox>(wizard, check).Checked = true;
            Ui.Select(wizard, columns, "Код");
            Ui.Get<ListBox>(wizard, fields).SelectedIndex = 0;
            Ui.Select(wizard, filter, other);
            // Read between the two switches: after the list changed, the field picked from the
            // earlier list should no longer count as chosen.
            bool enabled = Ui.Get<Button>(wizard, attach).Enabled;
            Ui.Select(wizard, filter, empty);
            return enabled;
        }

        private static void Map(Form wizard, string check, string columns, string column, string fields, string field, string attach)
        {
            // Attach is pressed through Ui.Click, which throws when the button is disabled, so a
            // pair the page refuses fails the run.
            Ui.Get<CheckBox>(wizard, check).Checked = true;
            Ui.Select(wizard, columns, column);
            Ui.Select(wizard, fields, field);
            Ui.Click(wizard, attach);
        }
    }
}
