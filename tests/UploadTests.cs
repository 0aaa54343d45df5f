/*
 * These tests drive the upload wizard end to end, with handlers for each form it opens passed to
 * Ui.Run, and then read the result back through the service proxy. Other tests cover a service
 * lost during sending, a plan with no tasks, types rejected on the types step, and the fields
 * offered for mapping. The helper SetType picks a node in the wizard's project tree and a type for
 * it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MSProjectCore.Managers;
using MSProjectCore.WebServer;
using Xunit;

namespace MSProjectCore.Tests
{
    public class UploadTests
    {
        // The plan goes under a project that no download test loads, so the order of tests does not matter.
        private const string Portfolio = "20000000-0000-4000-8000-000000000012";

        [Fact]
        public void TheWizardSendsThePlanAndTheServiceStoresIt()
        {
            var proxy = Session.Connect();
            // The read-back at the end uses the associations saved in settings, so the run starts
            // from cleared settings and the check sees only the mappings made in this wizard.
            SettingsManager.Instance.ClearSettings();
            var app = Session.Open("plan.xml");
            // The full name to pick in the resource list is fetched from the service rather than
            // written into the test.
            string petrova = proxy.GetUsers().Single(u => u.LastName == "Петрова").FullName;
            string[] results = null;

            // Each Ui.Window handler is listed in the order its form is expected to appear while
            // UploadProjects runs.
            Ui.Run(() => new IntegrationManager().UploadProjects(app),
                Ui.Window("SendWizard", w =>
                {
                    Ui.Select(w, "lbRootProjects", "Реконструкция склада");
                    Ui.Click(w, "btnSelectRoot");
                }),
                Ui.Window("ProjectsTree", t => Ui.Get<Button>(t, "btnSelectParent").Enabled, t =>
                {
                    // The extra condition in this Ui.Window waits until the select button is
                    // enabled. The handler then searches the tree by name and takes the match as
                    // the parent.
                    Ui.Get<TextBox>(t, "txtFindName").Text = "Портфель проектов 2026";
                    Ui.Click(t, "btnFindProject");
                    Ui.Click(t, "btnSelectParent");
                }),
                Ui.Window("SendWizard", w =>
                {
                    // The two Next clicks move past the earlier steps to the resource mapping,
                    // where a plan resource is attached to a service user.
                    Ui.Click(w, "btnNext");
                    Ui.Click(w, "btnNext");
                    Ui.Select(w, "lvAssociations", "Смирнов Олег");
                    Ui.Select(w, "lbResources", petrova);
                    Ui.Click(w, "btnAttach");
                    Ui.Click(w, "btnNext");
                    // The project requisite step is switched on, and the plan column shown as
                    // "Код" is mapped to the service requisite.
                    Ui.Get<CheckBox>(w, "chkLoadProjectsRequisites").Checked = true;
                    Ui.Select(w, "lvProjectsRequisitesAssociations", "Код");
                    Ui.Select(w, "lbProjectsRequisites", "Код проекта");
                    Ui.Click(w, "btnAttachProjectRequisite");
                    Ui.Click(w, "btnNext");
                    // The directory requisite step is switched on, and a plan column is mapped to
                    // a requisite of the chosen directory.
                    Ui.Get<CheckBox>(w, "chkLoadDirectoriesRequisites").Checked = true;
                    Ui.Select(w, "cbDirectories", "Подразделения");
                    Ui.Select(w, "lvDirectoriesRequisitesAssociations", "Подразделение");
                    Ui.Select(w, "lbDirectoriesRequisites", "Наименование");
                    Ui.Click(w, "btnAttachDirectoryRequisite");
                    Ui.Click(w, "btnFinish");
                }),
                Ui.Window("SendingResults", r =>
                {
                    // The result lines are copied out before Close, while the list box still
                    // exists.
                    results = Ui.Get<ListBox>(r, "lbxResult").Items.Cast<string>().ToArray();
                    Ui.Click(r, "btnClose");
                }));

            // The expected text includes its trailing space.
            Assert.Equal("Передача проектов завершена успешно! ", results[0]);
            string root = proxy.GetProjectsNew(Portfolio).Single(p => p.Name == "Реконструкция склада").UID;
            // The task that the plan keeps at the top level is sent as a root project of its own,
            // not under the chosen portfolio, so it is looked up among projects with no parent.
            Assert.Contains(proxy.GetProjectsNew(null), p => p.Name == "Закупка стеллажей");
            var projects = proxy.GetProjects(root,
                SettingsManager.Instance.GetFieldsAssociations().ToArray(), SettingsManager.Instance.GetDirectoryFieldsAssociations().ToArray());
            // The summary task is not among the stored projects, and the top-level task found
            // above is not under this root.
            Assert.Equal(new[] { "Реконструкция склада", "Обследование", "Проект перепланировки", "Приемка проекта" }, projects.Select(p => p.Name));
            Assert.Equal(new[] { "PROJECT", "PROJECT", "PROJECT", "MILESTONE" }, projects.Select(p => p.TypeCode));
            Assert.All(projects.Skip(1), p => Assert.Equal(root, p.ParentID));
            Assert.Equal("СКЛ-01", projects[0].ObjectDirectoryFieldsValues.Single().Value);
            Assert.Equal("Отдел логистики", projects[0].DirectoryFieldsValues.Single().Value);
            // This is the task that CheckProjectApplication lists as constrained.
            Assert.Equal(ConstraintType.StartNoEarlerThan, projects[2].Constraint);
            var link = proxy.GetProjectsDependencies(root).Single();
            // These are the same type and lag that UploadManager reads from the plan, now stored
            // against the service ids.
            Assert.Equal((projects[1].UID, projects[2].UID, (byte)3, TimeSpan.FromMinutes(480).Ticks), (link.Project1ID, link.Project2ID, link.DependencyType, link.Lag));
            // OrderBy on Item3 == 50.0 puts false before true, so the 100-unit assignment comes
            // first whatever order the service returns. The 50-unit one belongs to the resource
            // attached in the wizard.
            Assert.Equal(new[] { (projects[1].UID, "10000000-0000-4000-8000-000000000001", 100.0), (projects[2].UID, "10000000-0000-4000-8000-000000000002", 50.0) },
                proxy.GetProjectResourcesByRoot(root).Select(a => (a.BasicProjectID, a.BasicPersonID, a.Units)).OrderBy(a => a.Item3 == 50.0));
            Assert.Equal(Enumerable.Repeat(6.0, 5), proxy.GetProjectCostsWithChilds(root).Where(c => c.BasicProjectID == projects[1].UID).Select(c => c.Value));
        }
    
        [Fact]
        public void PollingGoesOnAfterTheServiceIsLostAndTheReconnectIsCancelled()
        {
            var app = Session.Open("plan.xml");
            using (Service service = new Service())
            {
                // CanceledConnect is set before signing in to the local service.
                ServiceManager.Current.CanceledConnect = true;
                Ui.Run(() => ServiceManager.Current.Service, Session.SignIn(service.Address));

                Ui.Run(() => new IntegrationManager().UploadProjects(app),
                    Ui.Window("SendWizard", w =>
                    {
                        // With no root chosen and both requisite steps passed by, only the
                        // resource mapping is made before Finish.
                        Ui.Click(w, "btnNext");
                        Ui.Click(w, "btnNext");
                        Ui.Select(w, "lvAssociations", "Смирнов Олег");
                        Ui.Select(w, "lbResources", "Петрова Анна Викторовна");
                        Ui.Click(w, "btnAttach");
                        Ui.Click(w, "btnNext");
                        Ui.Click(w, "btnNext");
                        Ui.Click(w, "btnFinish");
                        // The service is disposed right after Finish, so sending meets a lost
                        // connection. Each of the two connect forms that follow is cancelled.
                        service.Dispose();
                    }),
                    Ui.Window("FormConnect", f => Ui.Click(f, "btnCancel")),
                    Ui.Window("FormConnect", f => Ui.Click(f, "btnCancel")),
                    Ui.Window("SendWizard", w => w.Close()));

                // After both cancellations the session is left with no proxy.
                Assert.Null(Session.Proxy);
            }
        }

        [Fact]
        public void APlanWithoutTasksIsWarnedAboutWithoutAWizard()
        {
            Session.Connect();
            var app = Session.Open("empty.xml");

            // Ui.Message handles a single message box, so the run must end with that message and
            // no wizard.
            Ui.Run(() => new IntegrationManager().UploadProjects(app), Ui.Message());

            Assert.Equal(new[] { "Нет проектов для выгрузки." }, Ui.Messages);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "SendWizard" && f.Visible);
        }

        [Fact]
        public void TypesThatDoNotFitKeepTheWizardOnTheTypesStep()
        {
            Session.Connect();
            var app = Session.Open("plan.xml");
            int step = 0;

            Ui.Run(() => new IntegrationManager().UploadProjects(app),
                Ui.Window("SendWizard", w =>
                {
                    // This Next reaches the types step, which has index 1 in the step tab control.
                    Ui.Click(w, "btnNext");
                    SetType(w, "Обследование", "Программа");
                    SetType(w, "Закупка стеллажей", "Этап");
                    // A step back and a return to the types keep the chosen types.
                    Ui.Click(w, "btnPrev");
                    Ui.Click(w, "btnNext");
                    // Leaving the types step checks the chosen types. The rejected types raise a
                    // message and keep the wizard on that step, as the next handler records.
                    Ui.Click(w, "btnNext");
                }),
                Ui.Message(),
                Ui.Window("SendWizard", w =>
                {
                    step = Ui.Get<TabControl>(w, "tcSteps").SelectedIndex;
                    Ui.Click(w, "btnCancel");
                }));

            Assert.Equal(1, step);
            // Both problems come in one message, each line ending with a newline.
            Assert.Equal(new[] { "Проект Обследование не совместим по типу с родителем\nПроект Закупка стеллажей не может быть корневым с таким типом\n" }, Ui.Messages);
        }

        [Fact]
        public void TheColumnsHoldingTheCompanyAndTheServiceIdAreNeverOffered()
        {
            var fields = OfficeUtils.OfficeUtils.GetAvailableFields(Session.Open("plan.xml"));

            // Substring removes the "pjTask" prefix from the enum name, so pjTaskText1 becomes
            // Text1. The list is compared in order, and no other column may appear.
            Assert.Equal(new[] { "Text1", "Text2", "Text3", "Number1" }, fields.Select(f => f.Field.ToString().Substring("pjTask".Length)));
        }

        private static void SetType(Form wizard, string project, string type)
        {
            TreeView tree = Ui.Get<TreeView>(wizard, "twProjects");
            // FlattenTree lets nested nodes be matched by text. First throws if no node has that
            // text.
            tree.SelectedNode = tree.Nodes.FlattenTree().First(n => n.Text == project);
            Ui.Select(wizard, "cbProjectsTypes", type);
        }
    }
}
