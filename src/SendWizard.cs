/*
 * Runs a step-by-step dialog that exports the projects of the active Microsoft Project plan to a
 * remote service. StartMaster loads the projects, costs, dependencies, assignments, resources,
 * plan columns and service lookup lists into fields, then shows the first page. Next and Prev move
 * currentStep through five tab pages: parent choice, project types (validated before page 3),
 * resource-to-user binding, project field bindings and directory field bindings. Finish writes the
 * resource bindings into the plan, saves settings and sends everything, then a timer polls the
 * service for progress. The same BasicProject objects are edited by several pages and sent as they
 * stand.
 */
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.Managers;
using MSProjectCore.WebServer;
using OfficeUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MSProjectCore
{
    /// <summary>
    /// The form has no control box, so it is ended through Cancel, the no-projects path or the
    /// outcome of sending. The tab pages are switched by the Load...Page methods rather than by the
    /// user.
    /// </summary>
    class SendWizard : Form
    {
        /// <summary>
        /// The host application; the wizard reads columns, tasks and resources from it, and
        /// ApplyResourceAssociations writes into its active project.
        /// </summary>
        Microsoft.Office.Interop.MSProject.Application app;

        /// <summary>
        /// The keys of allCosts; the pages edit these very objects (ParentID, TypeCode, dates), and
        /// the send uses them as they stand.
        /// </summary>
        private BasicProject[] allProjects;

        /// <summary>
        /// Per project, a map from date to cost value; LoadSixthPage flattens it into one BasicCost
        /// row per date.
        /// </summary>
        private Dictionary<BasicProject, Dictionary<DateTime, double>> allCosts;

        /// <summary>
        /// StartMaster uses the Project2ID values of these dependencies to decide which projects
        /// get a start date from their task.
        /// </summary>
        private BasicProjectDependency[] allProjectDependencies;

        /// <summary>
        /// First loaded in StartMaster, then loaded again just before sending, after the resource
        /// bindings have been written into the plan.
        /// </summary>
        private BasicProjectResource[] allProjectAssignments;

        /// <summary>
        /// Service users offered on the resource page; a resource's Text30 holds the UID of its
        /// bound user.
        /// </summary>
        private BasicPerson[] allPersons;

        /// <summary>
        /// Plan resources; copied into associatedResources on the first visit of the resource page
        /// only.
        /// </summary>
        private Resource[] allResources;

        /// <summary>
        /// StartMaster fills all three arrays through one CheckProjectApplication call;
        /// getSendingStatus appends the materials and contrains lines to the success text.
        /// </summary>
        private string[] materials;
        private string[] priority;
        private string[] contrains;

        /// <summary>
        /// Holds the page number, 1 to 5, that btnNext_Click and btnPrev_Click switch on; the send
        /// page is reached only through Finish.
        /// </summary>
        byte currentStep;

        /// <summary>
        /// Collects the messages from ValidateTypes; btnNext_Click shows them and resets the field
        /// to empty, because ValidateTypes only appends.
        /// </summary>
        string allErrors;

        /// <summary>
        /// Parents picked in the tree dialog; lbRootProjects_SelectedIndexChanged looks up parent
        /// names here.
        /// </summary>
        List<BasicProject> parentProjects;

        /// <summary>
        /// Working copy of the resource bindings. Attach and detach edit Text30 here, and
        /// ApplyResourceAssociations copies the values into the plan at Finish.
        /// </summary>
        List<Resource> associatedResources;

        List<BasicDirectory> allDirectories;

        /// <summary>
        /// The full service field list, kept to resolve saved associations. At start
        /// projectsRequisites points to the same list object; a template choice later replaces only
        /// projectsRequisites.
        /// </summary>
        List<BasicField> allProjectsRequisites;

        List<BasicDirectoryField> allDirectoriesRequisites;

        /// <summary>
        /// What the two field list boxes show at the moment; each is replaced when its combo
        /// selection changes.
        /// </summary>
        List<BasicField> projectsRequisites;
        List<BasicDirectoryField> directoriesRequisites;
        /// <summary>
        /// Plan columns that the association views can offer.
        /// </summary>
        List<TableField> allFields;

        /// <summary>
        /// The columns listed on pages 4 and 5. Each excludes the columns already bound on the
        /// other page, so a column can be bound in only one of the two.
        /// </summary>
        List<TableField> associatedProjectsRequisites;
        List<TableField> associatedDirectoriesRequisites;

        /// <summary>
        /// Saved associations from SettingsManager, each pairing a plan column id
        /// (MSProjectFieldId) with a service field id. They are read when the pages are built and
        /// when sending.
        /// </summary>
        List<BasicDirectoryFieldAssociation> allProjectsFieldsAssociations;
        List<BasicDirectoryFieldAssociation> allDirectoriesFieldsAssociations;

        List<BasicDirectory> allSystemDirectories;

        /// <summary>
        /// The parent-choice dialog; it is created on first use and only hidden afterwards, so its
        /// IsTemplate flag can still be read at send time.
        /// </summary>
        ProjectsTree tree;

        /// <summary>
        /// The static caches outlive the form and are shared by every wizard in the process. The
        /// compatibility key is ordered (child type, parent type).
        /// </summary>
        static Dictionary<Tuple<string, string>, bool> projectTypesCompatibilityCache = new Dictionary<Tuple<string, string>, bool>();
        static Dictionary<string, bool> projectTypesCanBeRootCache = new Dictionary<string, bool>();

        BasicProjectType[] types;
        /// <summary>
        /// Set by LoadProjectTypes; FillTree gives this type to zero-duration projects and
        /// milestones when it is not null.
        /// </summary>
        BasicProjectType defaultMilestoneType;

        /// <summary>
        /// robotWork stops the type combo handler from writing back while code changes the combo.
        /// roboSelect lets a tab change through tcSteps_Selecting. busy skips timer ticks while a
        /// poll is running.
        /// </summary>
        private bool robotWork;
        private bool roboSelect;
        private bool busy;

        /// <summary>
        /// InitializeComponent must run before StartMaster, because StartMaster fills the controls.
        /// The title becomes the version string, a space, and the designer text.
        /// </summary>
        public SendWizard(Microsoft.Office.Interop.MSProject.Application app)
        {
            this.app = app;

            InitializeComponent();
            Text = string.Format("{0} {1}", IntegrationManager.Version, Text);

            StartMaster();
        }

        /// <summary>
        /// Everything is loaded through one UploadManager, which is disposed when the using block
        /// ends. If no service is available, the method returns before the columns, directories and
        /// users are loaded and before LoadFirstPage runs.
        /// </summary>
        private void StartMaster()
        {
            using (UploadManager manager = new UploadManager(app))
            {
                LogManager.Write("UploadManager.LoadProjects()", "SendWizard.StartMaster()");

                allCosts = manager.LoadProjects();
                allProjects = allCosts.Keys.ToArray();

                // With nothing to send, the user is warned and the wizard closes, which disposes it
                // since it was never shown.
                if (allProjects.Length == 0)
                {
                    MessageBox.Show("Нет проектов для выгрузки.",
                                    IntegrationManager.Version + " Внимание",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    Close();
                    return;
                }

                LogManager.Write("UploadManager.GetProjectsDependencies()", "SendWizard.StartMaster()");
                allProjectDependencies = manager.GetProjectsDependencies();
                // Two hash sets: the projects that are dependency targets and the IDs that are
                // some project's parent. They give fast membership tests in the loop below.
                var dependencyTargets = allProjectDependencies.Select(d => d.Project2ID).ToHashSet();
                var parentIds = allProjects.Select(d => d.ParentID).ToHashSet();

                LogManager.Write("UploadManager.GetAllProjectsMembers()", "SendWizard.StartMaster()");

                var allTasks = manager.GetTasks().ToDictionary(t => t.UniqueID);

                // для проектов, у которых не проставлена дата начала, возьмем дату
                // начала соответствующей задачи
                foreach (var bProject in allProjects)
                {
                    // Only an unconstrained project that is neither a dependency target nor a
                    // parent, and whose numeric UID matches a task, takes the task's start.
                    // Example: UID "12" with a MinValue constraint, no incoming dependency and no
                    // children takes task 12's Start date. A UID such as "a-b" fails int.TryParse
                    // and is skipped.
                    if (bProject.ConstraintStartDate == DateTime.MinValue
                        && !dependencyTargets.Contains(bProject.UID)
                        && !parentIds.Contains(bProject.UID)
                        && int.TryParse(bProject.UID, out int uid)
                        && allTasks.TryGetValue(uid, out Task task))
                    {
                        bProject.ProjectStartDate = task != null ? (DateTime)task.Start : DateTime.MinValue;
                    }
                }

                allProjectAssignments = manager.GetAllProjectsAssignments();

                LogManager.Write("UploadManager.GetAllResources()", "SendWizard.StartMaster()");
                allResources = manager.GetAllResources();

                LogManager.Write("service.GetUsers()", "SendWizard.StartMaster()");
                var service = ServiceManager.Current.Service;
                if(service == null)
                {
                    return;
                }

                // The association lists read below must exist before the RemoveNotExists calls
                // prune them against the current service fields and plan columns.
                allFields = OfficeUtils.OfficeUtils.GetAvailableFields(app);
                allProjectsFieldsAssociations = SettingsManager.Instance.GetFieldsAssociations();
                allDirectoriesFieldsAssociations = SettingsManager.Instance.GetDirectoryFieldsAssociations();
                // The all-list and the current list start as the same List object. This lets the
                // first page-4 visit show the full list before any template is picked.
                allProjectsRequisites = projectsRequisites = service.GetSystemDirectoryFieldsByDirectoryTemplate(Guid.Empty.ToString()).ToList();
                allDirectoriesRequisites = directoriesRequisites = service.GetDirectoryFieldsByDirectoryTemplate(Guid.Empty.ToString()).ToList();

                //Удаляем из сохраненных ассоциаций реквизитов несуществующие в настоящий момент колонки и невалидные id

                SettingsManager.Instance.RemoveNotExistsFieldsAssociations(allProjectsRequisites.ToArray(),
                                                                           allFields.Select(f => f.Field).ToArray());

                // Saved directory associations are pruned the same way, so the later pages do not
                // show bindings to vanished columns or fields.
                SettingsManager.Instance.RemoveNotExistsDirectoriesFieldsAssociations(allDirectoriesRequisites.ToArray(),
                                                                                      allFields.Select(f => f.Field).ToArray());

                allSystemDirectories = service.GetSystemDirectories().ToList();
                allDirectories = service.GetDirectories().ToList();

                associatedProjectsRequisites = new List<TableField>();
                associatedDirectoriesRequisites = new List<TableField>();

                allPersons = service.GetUsers();

                LogManager.Write("UploadManager.CheckProjectApplication()", "SendWizard.StartMaster()");
                // Fills materials, priority and contrains for the success text.
                manager.CheckProjectApplication(out materials, out priority, out contrains);
            }
            
            // Runs after the manager is disposed. It is reached only when projects exist and the
            // service is available.
            parentProjects = new List<BasicProject>();
            associatedResources = new List<Resource>();
            currentStep = 1;

            allErrors = string.Empty;

            LoadFirstPage();
        }

        /// <summary>
        /// Lists root projects and selects the first, which fires
        /// lbRootProjects_SelectedIndexChanged to fill the labels. A root has an empty ParentID or
        /// one containing a '-'. Example: ParentID "" or "x-y" counts as a root, "7" does not.
        /// </summary>
        private void LoadFirstPage()
        {
            btnPrev.Visible = false;
            btnFinish.Visible = false;

            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[0];
            roboSelect = false;

            var roots = allProjects.Where(bProject => bProject.ParentID == string.Empty || bProject.ParentID.IndexOf('-') != -1).ToList();

            // With no roots, the list keeps whatever it showed before.
            if (roots.Count != 0)
            {
                lbRootProjects.Items.Clear();
                foreach (BasicProject p in roots)
                    lbRootProjects.Items.Add(p);

                lbRootProjects.DisplayMember = "Name";
                lbRootProjects.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the parent name only when the parent was picked in the tree dialog during this
        /// session. If a non-empty ParentID is not found among parentProjects, the parent label
        /// keeps its previous text.
        /// </summary>
        private void lbRootProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            BasicProject selectedProject = (BasicProject)lbRootProjects.SelectedItem;

            lblRootProjectName.Text = selectedProject.Name;

            if (selectedProject.ParentID != string.Empty)
            {
                foreach (BasicProject bProject in parentProjects)
                {
                    if (bProject.UID == selectedProject.ParentID)
                    {
                        lblParentName.Text = bProject.Name;
                        lblRootProjectName.Text = selectedProject.Name;
                        break;
                    }
                }
            }
            else
            {
                lblParentName.Text = string.Empty;
            }
        }

        /// <summary>
        /// The dialog is built once with a null argument and its closing handler is attached once;
        /// Show opens it without blocking the wizard.
        /// </summary>
        private void btnSelectRoot_Click(object sender, EventArgs e)
        {
            if (tree == null)
            {
                tree = new ProjectsTree(null);
                tree.FormClosing += tree_FormClosing;
            }

            tree.Show();
        }

        /// <summary>
        /// Applies the dialog result to the selected root. Ready with a parent sets that parent's
        /// UID as ParentID. Ready without a parent clears ParentID. When Ready is false, nothing
        /// changes.
        /// </summary>
        private void tree_FormClosing(object sender, FormClosingEventArgs e)
        {
            ProjectsTree t = sender as ProjectsTree;

            if (t.ParentProject != null && t.Ready)
            {
                if (!parentProjects.Contains(t.ParentProject))
                {
                    parentProjects.Add(t.ParentProject);
                }

                lblParentName.Text = t.ParentProject.Name;
                lblRootProjectName.Text = ((BasicProject)lbRootProjects.SelectedItem).Name;

                ((BasicProject)lbRootProjects.SelectedItem).ParentID = t.ParentProject.UID;
            }
            else if (t.Ready)
            {
                lblParentName.Text = string.Empty;
                lblRootProjectName.Text = ((BasicProject)lbRootProjects.SelectedItem).Name;

                ((BasicProject)lbRootProjects.SelectedItem).ParentID = string.Empty;
            }

            // Cancelling the close and hiding keeps the dialog alive for reuse and for the
            // IsTemplate read in LoadSixthPage.
            e.Cancel = true;
            t.Hide();
        }

        #region ProjectTypes Step

        /// <summary>
        /// Types are reloaded and the tree is rebuilt on every visit, including returns through
        /// Prev.
        /// </summary>
        private void LoadSecondPage()
        {
            btnPrev.Visible = true;
            btnNext.Visible = true;
            btnFinish.Visible = false;

            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[1];
            roboSelect = false;

            // LoadProjectTypes must run before LoadProjectsTree, because FillTree reads
            // defaultMilestoneType.
            LoadProjectTypes();
            LoadProjectsTree();
        }

        /// <summary>
        /// Without a service, both the combo and defaultMilestoneType keep their earlier values.
        /// </summary>
        private void LoadProjectTypes()
        {
            var service = ServiceManager.Current.Service;
            if(service == null)
            {
                return;
            }

            defaultMilestoneType = service.GetDefaultMilestoneType();

            types = service.GetProjectTypes();

            cbProjectsTypes.SelectedIndexChanged -= cbProjectsTypes_SelectedIndexChanged;
            cbProjectsTypes.Items.Clear();
            foreach (BasicProjectType type in types)
            {
                cbProjectsTypes.Items.Add(type);

                cbProjectsTypes.DisplayMember = "Name";
                // The change handler is detached while the list is refilled and attached after
                // this loop, so on every load the initial selection does not overwrite a
                // project's type.
                cbProjectsTypes.SelectedIndex = 0;
            }

            cbProjectsTypes.SelectedIndexChanged += new EventHandler(cbProjectsTypes_SelectedIndexChanged);
        }

        /// <summary>
        /// Writes the chosen type code into the project of the selected tree node. The write is
        /// skipped while twProjects_NodeMouseClick is syncing the combo.
        /// </summary>
        void cbProjectsTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (twProjects.SelectedNode != null)
            {
                BasicProject bProject = twProjects.SelectedNode.Tag as BasicProject;

                if (!robotWork)
                {
                    bProject.TypeCode = (cbProjectsTypes.SelectedItem as BasicProjectType).Code;                    
                }
            }
        }

        /// <summary>
        /// Roots are picked by the same ParentID rule as on page 1, and FillTree adds their
        /// descendants.
        /// </summary>
        private void LoadProjectsTree()
        {
            twProjects.Nodes.Clear();

            foreach(BasicProject bProject in allProjects.Where(t => t.ParentID == string.Empty || t.ParentID.IndexOf('-') != -1))
            {
                FillTree(null, bProject);
            }
        }

        /// <summary>
        /// Adds a node and recurses into children, normalizing milestones on the way. Because this
        /// runs on every visit of page 2, a milestone's type is reset to the default one each time.
        /// Example: Duration 0 gets the default milestone type. Duration 3 with Milestone set
        /// becomes Duration 0, and its five dates become MilestoneFinish if its task has no
        /// dependencies.
        /// </summary>
        private void FillTree(TreeNode parentNode, BasicProject bProject)
        {
            TreeNode tn = new TreeNode { Text = bProject.Name, Tag = bProject };

            //проверка для вех
            if (Math.Abs(bProject.Duration) < Double.Epsilon)
            {
                //веха - по период в манифе нулевая
                if (defaultMilestoneType != null)
                    bProject.TypeCode = defaultMilestoneType.Code;
            }
            else if ((Math.Abs(bProject.Duration) >= Double.Epsilon) && (bProject.Milestone))
            {
                //необходимо проверить, нет ли связей у такой вехи, т.к. сервис стал такие веха проверять
                //если есть связи, то будет выдаваться ошибка

                bool hasDependency = app.ActiveProject.Tasks.Cast<Task>().First(t => t.UniqueID.ToString() == bProject.UID)?.TaskDependencies.Count > 0;
                // With dependencies, only the duration is zeroed, and the dates are left as
                // loaded.
                if (!hasDependency)
                {
                    bProject.StartDate = bProject.EndDate = bProject.ProjectStartDate = bProject.ConstraintEndDate = bProject.ConstraintStartDate = bProject.MilestoneFinish;
                    bProject.Duration = 0;
                }
                else
                {
                    bProject.Duration = 0;
                }
                if (defaultMilestoneType != null)
                    bProject.TypeCode = defaultMilestoneType.Code;
            }             

            if (parentNode != null)
                parentNode.Nodes.Add(tn);
            else
                twProjects.Nodes.Add(tn);

            // Children are found by ParentID equal to this UID. Each call scans the whole array,
            // and recursion depth equals hierarchy depth.
            foreach(BasicProject subProject in allProjects.Where(t => t.ParentID == bProject.UID))
            {
                FillTree(tn, subProject);
            }
        }

        /// <summary>
        /// Syncs the combo to the clicked project's type and stops after the first match. If no
        /// combo item has that code, the combo keeps its previous selection. robotWork keeps the
        /// change handler from writing back.
        /// </summary>
        private void twProjects_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;

            BasicProject bProject = node.Tag as BasicProject;

            lblProjectName.Text = bProject.Name;

            foreach (BasicProjectType type in cbProjectsTypes.Items.Cast<BasicProjectType>().Where(type => type.Code == bProject.TypeCode))
            {
                robotWork = true;
                cbProjectsTypes.SelectedItem = type;
                robotWork = false;
                return;
            }
        }

        /// <summary>
        /// Checks each project against the cached type rules and appends one line per failure.
        /// Example: two incompatible children add two lines, and the method returns false. It
        /// returns true only when allErrors is still empty.
        /// </summary>
        private bool ValidateTypes(IEnumerable<BasicProject> projects)
        {
            var projectsDictionary = projects.ToDictionary(p => p.UID);
            foreach(var project in projects)
            {
                if(string.IsNullOrEmpty(project.ParentID))
                {
                    if (!CheckTypeIsCanBeRoot(project.TypeCode))
                        allErrors += string.Format("Проект {0} не может быть корневым с таким типом\n", project.Name);
                }
                else if(projectsDictionary.TryGetValue(project.ParentID, out BasicProject parent))
                {
                    // The parent check runs only when the parent is among the given projects, that
                    // is for a plan child; a root placed under a service project is not checked.
                    if (!CheckTypesCompatibility(project.TypeCode, parent.TypeCode))
                        allErrors += string.Format("Проект {0} не совместим по типу с родителем\n", project.Name);
                }
            }
                        
            return allErrors == null || allErrors.Length == 0;
        }

        /// <summary>
        /// The cache key is (child, parent), while the service call takes (parent, child). Example:
        /// child "A" under parent "B" calls CompatiblyProjectTypes("B", "A") and stores the result
        /// under ("A", "B").
        /// </summary>
        private bool CheckTypesCompatibility(string childTypeId, string parentTypeId)
        {
            var service = ServiceManager.Current.Service;
            if (projectTypesCompatibilityCache.TryGetValue(Tuple.Create(childTypeId, parentTypeId), out bool cachedValue))
            {
                return cachedValue;
            }

            var value = service.CompatiblyProjectTypes(parentTypeId, childTypeId);
            projectTypesCompatibilityCache.Add(Tuple.Create(childTypeId, parentTypeId), value);

            return value;
        }

        /// <summary>
        /// Asks the same service method with a null parent. The result goes into a separate cache
        /// keyed by type alone, and that cache is never cleared.
        /// </summary>
        private bool CheckTypeIsCanBeRoot(string typeId)
        {
            var service = ServiceManager.Current.Service;
            if (projectTypesCanBeRootCache.TryGetValue(typeId, out bool cachedValue))
            {
                return cachedValue;
            }

            var value = service.CompatiblyProjectTypes(null, typeId);
            projectTypesCanBeRootCache.Add(typeId, value);

            return value;
        }

        #endregion

        #region Send Step

        /// <summary>
        /// Shows the progress page and repaints it with Update before the blocking loads. It then
        /// loads the optional dates and field values, sets the template flags, flattens the costs,
        /// sends, and starts polling. Each optional load gets its own UploadManager.
        /// </summary>
        private void LoadSixthPage()
        {
            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[5];
            roboSelect = false;
            this.Update();

            BasicCost[] allCostsList;

            using (UploadManager manager = new UploadManager(app))
            {
                allProjectAssignments = manager.GetAllProjectsAssignments();
            }

            // The service's progress values are compared with this count of projects in
            // CheckProcess.
            pbSending.Maximum = allProjects.Count();
            lblProgress.Text = string.Format("Импорт проектов. 0 из {0} проектов передано...", pbSending.Maximum);

            // These three checkboxes both select the loads here and are passed to SendProjects
            // below.
            if (chkUseDates.Checked)
            {
                using (UploadManager manager = new UploadManager(app))
                {
                    manager.LoadProjectDates(allProjects);
                }
            }
            if (chkLoadDirectoriesRequisites.Checked
                && allDirectoriesFieldsAssociations.Any())
            {
                using (UploadManager manager = new UploadManager(app))
                {
                    manager.LoadDirectoryFields(allProjects, allDirectoriesFieldsAssociations.ToArray());
                }
            }
            if (chkLoadProjectsRequisites.Checked
                && allProjectsFieldsAssociations.Any())
            {
                using (UploadManager manager = new UploadManager(app))
                {
                    manager.LoadObjectDirectoryFields(allProjects, allProjectsFieldsAssociations.ToArray());
                }
            }

            //устанавливам признаки шаблона
            Array.ForEach(allProjects, p => p.IsTemplate = tree != null && tree.IsTemplate);

            // Example: project UID "5" with costs on two dates becomes two BasicCost rows, each
            // with UID "5" and its own Date and Value.
            allCostsList = allCosts.Keys.SelectMany(key => allCosts[key], (key, kvp) => new BasicCost { Date = kvp.Key, Value = kvp.Value, UID = key.UID }).ToArray();

            var service = ServiceManager.Current.Service;
            if(service == null)
            {
                return;
            }

            string sendingResult = service.SendProjects(allProjects, allProjectDependencies, allProjectAssignments, allCostsList, chkUseDates.Checked, chkLoadProjectsRequisites.Checked, chkLoadDirectoriesRequisites.Checked);

            // A non-empty result is an error text. Closing the wizard follows the user's OK, and
            // nothing is polled.
            if (sendingResult != string.Empty)
            {
                if (MessageBox.Show(sendingResult, string.Format("{0} Ошибка выгрузки проектов", IntegrationManager.Version), MessageBoxButtons.OK) == DialogResult.OK)
                    this.Close();
                return;
            }

            // The handler polls every 2000 ms until CheckProcess stops the timer.
            operationTimer.Tick += new EventHandler(operationTimer_Tick);
            operationTimer.Interval = 2000;
            operationTimer.Start();
        }

        /// <summary>
        /// Skips a tick while the previous poll has not finished.
        /// </summary>
        void operationTimer_Tick(object sender, EventArgs e)
        {
            if (!busy)
            {
                busy = true;
                ProcessProgress();
            }
        }

        /// <summary>
        /// Reads progress from the service and passes the status to CheckProcess. error starts as
        /// "NA", which CheckProcess treats as still running. If the call throws, including when a
        /// value outside 0..Maximum makes the ProgressBar setter throw, the old value stays and the
        /// status stays "NA".
        /// </summary>
        private void ProcessProgress()
        {
            var oldProgress = pbSending.Value;
            string error = "NA";
            try {
                var service = ServiceManager.Current.Service;
                if (service == null)
                {
                    // The next tick polls again.
                    busy = false;
                    return;
                }

                pbSending.Value = service.GetOperationProgress(out error);
            }
            catch (Exception)
            {
                pbSending.Value = oldProgress;
            }
            // Example: with Maximum 10 and progress 3, the label reads that 3 of 10 projects were
            // sent.
            lblProgress.Text = string.Format("Импорт проектов. {0} из {1} проектов передано...", pbSending.Value, pbSending.Maximum);
            CheckProcess(error);
            busy = false;
        }

        /// <summary>
        /// Any status other than "NA" stops polling. Success needs both a full bar and an empty
        /// status, and it shows the results dialog modally before closing. Any other status,
        /// including an empty one with the bar short of Maximum, is shown in an error box.
        /// </summary>
        private void CheckProcess(string status)
        {
            if (status != "NA")
            {
                operationTimer.Stop();
                if (pbSending.Value == pbSending.Maximum && status == string.Empty)
                {
                    var result = new SendingResults(getSendingStatus());
                    result.ShowDialog();
                    this.Close();
                }
                else if (MessageBox.Show(status, string.Format("{0} Ошибка выгрузки проектов", IntegrationManager.Version), MessageBoxButtons.OK) == DialogResult.OK)
                    this.Close();
            }
        }

        /// <summary>
        /// Builds the success text: one line per materials entry, then, if contrains is not empty,
        /// a heading, one tab-indented line per entry and a closing note. Example: contrains ["A",
        /// "B"] adds the heading line, then "\t A\n\t B\n", then the note.
        /// </summary>
        private string getSendingStatus()
        {
            var sendingStatus = "Передача проектов завершена успешно! \n\n";
            if (materials.Length > 0)
            {
                sendingStatus = materials.Aggregate(sendingStatus, (current, mat) => current + (mat + "\n"));
            }
            if (contrains.Length > 0)
            {
                sendingStatus += "Проекты\n";
                sendingStatus = contrains.Aggregate(sendingStatus, (current, con) => string.Format("{0}\t {1}\n", current, con));
                sendingStatus += " имеют прерывание. Прерывание обработано по оценке длительности.";
            }
            return sendingStatus;
        }

        #endregion

        #region ResourceBinding Step

        /// <summary>
        /// Builds the resource page. Next is disabled while loading, and ValidateAssociations
        /// decides it at the end. The working copy comes from allResources only on the first visit,
        /// so bindings edited earlier survive Prev and Next.
        /// </summary>
        private void LoadThirdPage()
        {
            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[2];
            roboSelect = false;

            //По умолчанию отображаемых ресурсов 0
            lbResources.Enabled = false;

            //Включаем сообщение "Идет загрузка"
            lblWait.Visible = true;

            //запрещаем переход к следующей фризе
            btnNext.Enabled = false;

            lbResources.Items.Clear();

            lbResources.SelectedIndexChanged += new EventHandler(lbResources_SelectedIndexChanged);

            btnAttach.Enabled = false;
            btnDetach.Enabled = false;

            this.Update();

            if (associatedResources.Count() == 0)
                associatedResources.AddRange(allResources);

            //Обновление таблички с ресурсами MS Project
            lvAssociations.BeginUpdate();
            lvAssociations.Items.Clear();

            // Users are grouped by UID and the last one wins. Example: two users with UID "x"
            // leave only the later one in the dictionary.
            var personsDict = allPersons
                                .GroupBy(p => p.UID)
                                .ToDictionary(g => g.Key, g => g.LastOrDefault());

            foreach (Resource r in associatedResources)
            {
                personsDict.TryGetValue(r.Text30, out var person);

                // The row Tag is the resource's UniqueID, used by the attach and detach handlers
                // to find it in associatedResources.
                ListViewItem item = new ListViewItem { Text = r.Name, Tag = r.UniqueID };
                // The sub-item Tag is the bound user's UID, or null when Text30 is empty or names
                // no known user. Such a row counts as unbound.
                item.SubItems.Add(new ListViewItem.ListViewSubItem { Text = r.Text30 != string.Empty ? (person != null ? person.FullName : string.Empty) : string.Empty, Tag = r.Text30 != string.Empty ? (person != null ? person.UID : null) : null });

                lvAssociations.Items.Add(item);
            }

            lvAssociations.EndUpdate();
            //КОНЕЦ: Обновление таблички с ресурсами MS Project

            //Заполняем список доступных ресурсов Адванты
            lbResources.BeginUpdate();
            lbResources.Items.AddRange(allPersons);
            lbResources.DisplayMember = "FullName";
            lbResources.EndUpdate();

            lblWait.Visible = false;

            // The user list is enabled only when there is at least one resource row.
            if (lvAssociations.Items.Count != 0)
            {
                lbResources.Enabled = true;
                lbResources.SelectedIndex = 0;
            }

            ValidateAssociations();
        }

        /// <summary>
        /// Next is enabled only if every row has a bound user. With no rows, All returns true and
        /// Next is enabled.
        /// </summary>
        private void ValidateAssociations()
        {
            btnNext.Enabled = lvAssociations.Items.Cast<ListViewItem>().All(lvItem => lvItem.SubItems[1].Tag != null); 
        }

        /// <summary>
        /// Field bindings are optional, so Next is enabled regardless of what is bound.
        /// </summary>
        private void ValidateRequisitesAssociations()
        {
            btnNext.Enabled = true;
        }

        /// <summary>
        /// Clears the binding for the selected row, both in the working copy and in the row. Next
        /// is disabled because at least one row is now unbound.
        /// </summary>
        private void btnDetach_Click(object sender, EventArgs e)
        {
            lvAssociations.BeginUpdate();

            foreach (Resource r in associatedResources)
            {
                if (r.UniqueID == (int)lvAssociations.SelectedItems[0].Tag)
                {
                    r.Text30 = string.Empty;
                    break;
                }
            }

            lvAssociations.SelectedItems[0].SubItems[1].Text = string.Empty;
            lvAssociations.SelectedItems[0].SubItems[1].Tag = null;

            btnNext.Enabled = false;

            lvAssociations.EndUpdate();
        }

        /// <summary>
        /// Hides every button so nothing can navigate while sending. The bindings are written into
        /// the plan and the settings saved before LoadSixthPage reloads assignments and sends.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            btnNext.Visible = false;
            btnFinish.Visible = false;
            btnPrev.Visible = false;
            btnCancel.Visible = false;

            ApplyResourceAssociations();
            SettingsManager.Instance.SaveSettings();

            LoadSixthPage();
        }

        #region ResourceBinding Handlers

        /// <summary>
        /// Attach needs a row on the left as well as the user just selected.
        /// </summary>
        void lbResources_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAttach.Enabled = lvAssociations.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Detach needs the selected row to be bound, and Attach needs a user selected; with no row
        /// both are off.
        /// </summary>
        private void lvAssociations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvAssociations.SelectedItems.Count != 0)
            {
                btnDetach.Enabled = lvAssociations.SelectedItems[0].SubItems[1].Tag != null;
                btnAttach.Enabled = lbResources.SelectedIndex != -1;
            }
            else
            {
                btnAttach.Enabled = btnDetach.Enabled = false;
            }
        }

        /// <summary>
        /// Binds the selected user to the selected resource row. The loop has no break, so every
        /// working-copy entry with that UniqueID gets the user's UID. ValidateAssociations then
        /// re-evaluates Next.
        /// </summary>
        private void btnManualBinding_Click(object sender, EventArgs e)
        {
            lvAssociations.BeginUpdate();

            int r = (int)lvAssociations.SelectedItems[0].Tag;
            BasicPerson p = (BasicPerson)lbResources.SelectedItem;

            foreach (Resource item in associatedResources)
            {
                if (item.UniqueID == r)
                {
                    item.Text30 = p.UID;
                }
            }

            lvAssociations.SelectedItems[0].SubItems[1].Text = p.FullName;
            lvAssociations.SelectedItems[0].SubItems[1].Tag = p.UID;

            lvAssociations.EndUpdate();

            ValidateAssociations();
        }

        /// <summary>
        /// Copies each working-copy Text30 onto the resource with the same UniqueID in the active
        /// project.
        /// </summary>
        private void ApplyResourceAssociations()
        {
            foreach (Resource r in associatedResources)
            {
                var resource = app.ActiveProject.Resources.get_UniqueID(r.UniqueID);
                resource.Text30 = r.Text30;
            }
        }

        #endregion

        #endregion

        #region ProjectRequisitesBinding Step

        /// <summary>
        /// Builds the project-field page. The column set is computed first, because the rows, and
        /// then the enabled state, depend on it. The type combo is filled on the first visit only.
        /// </summary>
        private void LoadFourthPage()
        {
            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[3];
            roboSelect = false;

            //По умолчанию отображаемых реквизитов 0
            lbProjectsRequisites.Enabled = false;

            //Включаем сообщение "Идет загрузка"
            lblWaitProjectsRequisites.Visible = true;

            //запрещаем переход к следующей фризе
            btnNext.Enabled = false;
            btnNext.Visible = true;

            btnFinish.Visible = false;
            btnFinish.Enabled = false;

            btnAttachProjectRequisite.Enabled = false;
            btnDetachProjectRequisite.Enabled = false;

            this.Update();

            UpdateAssociatedProjectsRequisites();
            UpdateProjectsRequisitesAssociations();
            UpdateProjectsRequisites();

            UpdateProjectsRequisitesTypes();

            lblWaitProjectsRequisites.Visible = false;

            if (lvProjectsRequisitesAssociations.Items.Count != 0)
            {
                lbProjectsRequisites.Enabled = true;
                lbProjectsRequisites.SelectedIndex = 0;
            }

            ValidateRequisitesAssociations();
            ValidateProjectsRequisitesPage();
        }

        /// <summary>
        /// Offers every plan column not bound on the directory page, sorted by display title.
        /// Example: a column already bound to a directory field is left out here.
        /// </summary>
        private void UpdateAssociatedProjectsRequisites()
        {
            associatedProjectsRequisites.Clear();

            var directoriesUsedColumns = allDirectoriesFieldsAssociations.Select(df => df.MSProjectFieldId);
            var columns = allFields.FindAll(f => !directoriesUsedColumns.Contains((int)f.Field));

            associatedProjectsRequisites.AddRange(columns);
            associatedProjectsRequisites = associatedProjectsRequisites.OrderBy(r => OfficeUtils.OfficeUtils.GetFieldTitle(app, r)).ToList();
        }

        /// <summary>
        /// One row per offered column, tagged with the column id as an int. The saved association
        /// is resolved against the full field list; when none exists or its field is gone, the
        /// second cell is blank.
        /// </summary>
        private void UpdateProjectsRequisitesAssociations()
        {
            lvProjectsRequisitesAssociations.BeginUpdate();
            lvProjectsRequisitesAssociations.Items.Clear();

            foreach (TableField requisite in associatedProjectsRequisites)
            {
                BasicField bField = null;

                var projectsFieldAssociation = allProjectsFieldsAssociations.FirstOrDefault(a => a.MSProjectFieldId == (int)requisite.Field);

                if (projectsFieldAssociation != null)
                {
                    bField = allProjectsRequisites.FirstOrDefault(r => r.Id == projectsFieldAssociation.FieldId);
                }

                ListViewItem item = new ListViewItem { Text = OfficeUtils.OfficeUtils.GetFieldTitle(app, requisite), Tag = (int)requisite.Field };
                item.SubItems.Add(new ListViewItem.ListViewSubItem { Text = bField?.Name, Tag = bField?.Id });

                lvProjectsRequisitesAssociations.Items.Add(item);
            }

            lvProjectsRequisitesAssociations.EndUpdate();
        }

        /// <summary>
        /// The list shows whichever field set is current, either the initial full list or the last
        /// template's list.
        /// </summary>
        private void UpdateProjectsRequisites()
        {
            lbProjectsRequisites.BeginUpdate();

            lbProjectsRequisites.Items.Clear();

            lbProjectsRequisites.SelectedIndexChanged += new EventHandler(lbProjectsRequisites_SelectedIndexChanged);

            lbProjectsRequisites.Items.AddRange(projectsRequisites.ToArray());
            lbProjectsRequisites.DisplayMember = "Name";

            lbProjectsRequisites.EndUpdate();
        }

        /// <summary>
        /// Filled on the first visit only. A leading entry carrying the same template id
        /// StartMaster used is inserted at index 0. Selecting it fires
        /// cbProjectsRequisitesTypes_SelectedIndexChanged, which refetches the list.
        /// </summary>
        private void UpdateProjectsRequisitesTypes()
        {
            if (cbProjectsRequisitesTypes.Items.Count == 0)
            {
                cbProjectsRequisitesTypes.Items.AddRange(allSystemDirectories.OrderBy(t => t.Name).ToArray());

                cbProjectsRequisitesTypes.DisplayMember = "Name";

                var allRequisites = new BasicDirectory { Id = Guid.Empty.ToString(), Name = "Показать все реквизиты" };

                cbProjectsRequisitesTypes.Items.Insert(0, allRequisites);
                cbProjectsRequisitesTypes.SelectedItem = allRequisites;
            }
        }

        #region ProjectRequisitesBinding Handlers

        /// <summary>
        /// Binds the selected service field to the selected column. Any other row showing the same
        /// field is cleared first, so in the view a field appears on at most one row. The
        /// association goes into SettingsManager, and btnFinish_Click saves it.
        /// </summary>
        private void btnAttachProjectRequisite_Click(object sender, EventArgs e)
        {
            lvProjectsRequisitesAssociations.BeginUpdate();

            int requisiteId = (int)lvProjectsRequisitesAssociations.SelectedItems[0].Tag;
            BasicField field = (BasicField)lbProjectsRequisites.SelectedItem;

            foreach (ListViewItem item in lvProjectsRequisitesAssociations.Items)
            {
                if ((string)item.SubItems[1].Tag == field.Id)
                {
                    item.SubItems[1].Tag = null;
                    item.SubItems[1].Text = string.Empty;
                }
            }

            SettingsManager.Instance.AddFieldAssociation(field.Id, requisiteId);

            lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Text = field.Name;
            lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = field.Id;

            lvProjectsRequisitesAssociations.EndUpdate();

            ValidateRequisitesAssociations();
        }

        /// <summary>
        /// Removes the saved association for the selected column and blanks its cell.
        /// </summary>
        private void btnDetachProjectRequisite_Click(object sender, EventArgs e)
        {
            lvProjectsRequisitesAssociations.BeginUpdate();

            int requisiteId = (int)lvProjectsRequisitesAssociations.SelectedItems[0].Tag;

            SettingsManager.Instance.RemoveFieldAssociation(requisiteId);

            lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Text = string.Empty;
            lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = null;

            lvProjectsRequisitesAssociations.EndUpdate();
        }

        private void lbProjectsRequisites_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAttachProjectRequisite.Enabled = lvProjectsRequisitesAssociations.SelectedItems.Count != 0;
        }

        private void lvProjectsRequisitesAssociations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvProjectsRequisitesAssociations.SelectedItems.Count != 0)
            {
                btnDetachProjectRequisite.Enabled = lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag != null;
                btnAttachProjectRequisite.Enabled = lbProjectsRequisites.SelectedIndex != -1;
            }
            else
            {
                btnAttachProjectRequisite.Enabled = btnDetachProjectRequisite.Enabled = false;
            }
        }

        /// <summary>
        /// Refetches the field list for the chosen template and replaces the list box content.
        /// </summary>
        private void cbProjectsRequisitesTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedTemplate = (BasicDirectory)cbProjectsRequisitesTypes.SelectedItem;

            if (selectedTemplate != null)
            {
                var service = ServiceManager.Current.Service;
                projectsRequisites = service.GetSystemDirectoryFieldsByDirectoryTemplate(selectedTemplate.Id).ToList();

                lbProjectsRequisites.BeginUpdate();

                lbProjectsRequisites.Items.Clear();
                lbProjectsRequisites.Items.AddRange(projectsRequisites.ToArray());
                lbProjectsRequisites.DisplayMember = "Name";

                lbProjectsRequisites.EndUpdate();
            }
        }

        private void chkLoadProjectsRequisites_CheckedChanged(object sender, EventArgs e)
        {
            ValidateProjectsRequisitesPage();
        }

        #endregion

        /// <summary>
        /// With the checkbox off, the list, the association view, the combo and both buttons are
        /// disabled. The same checkbox also decides in LoadSixthPage whether field values are
        /// loaded.
        /// </summary>
        private void ValidateProjectsRequisitesPage()
        {
            if (chkLoadProjectsRequisites.Checked)
            {
                lbProjectsRequisites.Enabled = true;
                lvProjectsRequisitesAssociations.Enabled = true;
                cbProjectsRequisitesTypes.Enabled = true;

                if (lvProjectsRequisitesAssociations.SelectedItems.Count != 0)
                {
                    btnDetachProjectRequisite.Enabled = lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag != null;
                    btnAttachProjectRequisite.Enabled = lbProjectsRequisites.SelectedIndex != -1;
                }
                else
                {
                    btnDetachProjectRequisite.Enabled = false;
                    btnAttachProjectRequisite.Enabled = false;
                }
            }
            else
            {
                btnAttachProjectRequisite.Enabled = false;

                lbProjectsRequisites.Enabled = false;
                lvProjectsRequisitesAssociations.Enabled = false;
                cbProjectsRequisitesTypes.Enabled = false;

                btnAttachProjectRequisite.Enabled = false;
                btnDetachProjectRequisite.Enabled = false;
            }
        }

        #endregion

        #region DirectoriesRequisitesBinding Step

        /// <summary>
        /// The last editing page: Next is hidden and Finish shown. Finish is enabled through
        /// ValidateDirectoriesRequisitesAssociations at the end.
        /// </summary>
        private void LoadFifthPage()
        {
            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[4];
            roboSelect = false;

            //По умолчанию отображаемых реквизитов 0
            lbDirectoriesRequisites.Enabled = false;

            //Включаем сообщение "Идет загрузка"
            lblWaitDirectoriesRequisites.Visible = true;

            //запрещаем переход к следующей фризе
            btnNext.Visible = false;

            btnFinish.Visible = true;
            btnFinish.Enabled = false;

            btnAttachDirectoryRequisite.Enabled = false;
            btnDetachDirectoryRequisite.Enabled = false;

            this.Update();

            UpdateAssociatedDirectoriesRequisites();
            UpdateDirectoriesRequisitesAssociations();
            UpdateDiectoriesRequisites();
            UpdateDirectories();

            lblWaitDirectoriesRequisites.Visible = false;

            if (lvDirectoriesRequisitesAssociations.Items.Count != 0)
            {
                lbDirectoriesRequisites.Enabled = true;
                lbDirectoriesRequisites.SelectedIndex = 0;
            }

            ValidateDirectoriesRequisitesAssociations();
            ValidateDirectoriesRequisitesPage();
        }

        /// <summary>
        /// The mirror of UpdateAssociatedProjectsRequisites: columns bound on the project page are
        /// excluded.
        /// </summary>
        private void UpdateAssociatedDirectoriesRequisites()
        {
            associatedDirectoriesRequisites.Clear();

            var projectsUsedColumns = allProjectsFieldsAssociations.Select(df => df.MSProjectFieldId);
            var columns = allFields.FindAll(f => !projectsUsedColumns.Contains((int)f.Field));

            associatedDirectoriesRequisites.AddRange(columns);
            associatedDirectoriesRequisites = associatedDirectoriesRequisites.OrderBy(r => OfficeUtils.OfficeUtils.GetFieldTitle(app, r)).ToList();
        }

        /// <summary>
        /// A saved association resolves only if both its field id and its directory id match a
        /// service field. The cell then shows "field/directory" and is tagged
        /// "fieldId;directoryId".
        /// </summary>
        private void UpdateDirectoriesRequisitesAssociations()
        {
            lvDirectoriesRequisitesAssociations.BeginUpdate();
            lvDirectoriesRequisitesAssociations.Items.Clear();

            foreach (TableField requisite in associatedDirectoriesRequisites)
            {
                BasicDirectoryField directory = null;
                var directoryFieldAssociation = allDirectoriesFieldsAssociations.FirstOrDefault(a => a.MSProjectFieldId == (int)requisite.Field);

                if (directoryFieldAssociation != null)
                {
                    directory = allDirectoriesRequisites.FirstOrDefault(r => r.Id == directoryFieldAssociation.FieldId && r.DirectoryId == directoryFieldAssociation.DirectoryId);
                }

                ListViewItem item = new ListViewItem { Text = OfficeUtils.OfficeUtils.GetFieldTitle(app, requisite), Tag = (int)requisite.Field };

                string associationTitle = string.Empty;
                object associationTag = null;

                if (directory != null
                    && directoryFieldAssociation != null)
                {
                    associationTitle = GetDirectoryRequisiteAssociationTitle(directory);
                    associationTag = GetDirectoryRequisiteAssociationTag(directory);
                }

                item.SubItems.Add(new ListViewItem.ListViewSubItem { Text = associationTitle, Tag = associationTag });
                lvDirectoriesRequisitesAssociations.Items.Add(item);
            }

            lvDirectoriesRequisitesAssociations.EndUpdate();
        }

        private void UpdateDiectoriesRequisites()
        {
            //Заполняем лист найденными реквизитами
            lbDirectoriesRequisites.BeginUpdate();
            lbDirectoriesRequisites.Items.Clear();

            lbDirectoriesRequisites.SelectedIndexChanged += new EventHandler(lbDirectoriesRequisites_SelectedIndexChanged);

            lbDirectoriesRequisites.Items.AddRange(directoriesRequisites.ToArray());
            lbDirectoriesRequisites.DisplayMember = "Name";

            lbDirectoriesRequisites.EndUpdate();
        }

        /// <summary>
        /// Filled on the first visit only. Selecting the first directory fires
        /// cbDirectories_SelectedIndexChanged, which loads its fields.
        /// </summary>
        private void UpdateDirectories()
        {
            if (cbDirectories.Items.Count == 0)
            {
                cbDirectories.Items.AddRange(allDirectories.ToArray());
                cbDirectories.DisplayMember = "Name";
                cbDirectories.SelectedItem = allDirectories.FirstOrDefault();
            }
        }

        /// <summary>
        /// Directory bindings are optional, so Finish is enabled regardless.
        /// </summary>
        private void ValidateDirectoriesRequisitesAssociations()
        {
            btnFinish.Enabled = true;
        }

        /// <summary>
        /// Same enabled-state rules as ValidateProjectsRequisitesPage, driven by the directory
        /// checkbox.
        /// </summary>
        private void ValidateDirectoriesRequisitesPage()
        {
            if (chkLoadDirectoriesRequisites.Checked)
            {
                lbDirectoriesRequisites.Enabled = true;
                lvDirectoriesRequisitesAssociations.Enabled = true;
                cbDirectories.Enabled = true;

                if (lvDirectoriesRequisitesAssociations.SelectedItems.Count != 0)
                {
                    btnDetachDirectoryRequisite.Enabled = lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag != null;
                    btnAttachDirectoryRequisite.Enabled = lbDirectoriesRequisites.SelectedIndex != -1;
                }
                else
                {
                    btnDetachDirectoryRequisite.Enabled = false;
                    btnAttachDirectoryRequisite.Enabled = false;
                }
            }
            else
            {
                btnAttachDirectoryRequisite.Enabled = false;

                lbDirectoriesRequisites.Enabled = false;
                lvDirectoriesRequisitesAssociations.Enabled = false;
                cbDirectories.Enabled = false;

                btnAttachDirectoryRequisite.Enabled = false;
                btnDetachDirectoryRequisite.Enabled = false;
            }
        }

        #region DirectoriesRequisitesBinding Handlers

        private void chkLoadDirectoriesRequisites_CheckedChanged(object sender, EventArgs e)
        {
            ValidateDirectoriesRequisitesPage();
        }

        private void lvDirectoriesRequisitesAssociations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvDirectoriesRequisitesAssociations.SelectedItems.Count != 0)
            {
                btnDetachDirectoryRequisite.Enabled = lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag != null;
                btnAttachDirectoryRequisite.Enabled = lbDirectoriesRequisites.SelectedIndex != -1;
            }
            else
            {
                btnAttachDirectoryRequisite.Enabled = btnDetachDirectoryRequisite.Enabled = false;
            }
        }

        /// <summary>
        /// Refetches the fields of the chosen directory and replaces the list box content.
        /// </summary>
        private void cbDirectories_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedTemplate = (BasicDirectory)cbDirectories.SelectedItem;

            if (selectedTemplate != null)
            {
                var service = ServiceManager.Current.Service;
                directoriesRequisites = service.GetDirectoryFieldsByDirectoryTemplate(selectedTemplate.Id).ToList();

                lbDirectoriesRequisites.BeginUpdate();
                lbDirectoriesRequisites.Items.Clear();
                lbDirectoriesRequisites.Items.AddRange(directoriesRequisites.ToArray());
                lbDirectoriesRequisites.DisplayMember = "Name";

                lbDirectoriesRequisites.EndUpdate();
            }
        }

        /// <summary>
        /// Rows are compared by the composite tag, so the same field id under another directory
        /// counts as a different binding. Example: tag "f;d1" clears other rows showing "f;d1" but
        /// not a row showing "f;d2".
        /// </summary>
        private void btnAttachDirectoryRequisite_Click(object sender, EventArgs e)
        {
            lvDirectoriesRequisitesAssociations.BeginUpdate();

            int requisiteId = (int)lvDirectoriesRequisitesAssociations.SelectedItems[0].Tag;
            BasicDirectoryField field = (BasicDirectoryField)lbDirectoriesRequisites.SelectedItem;

            string field_tag = GetDirectoryRequisiteAssociationTag(field);

            foreach (ListViewItem item in lvDirectoriesRequisitesAssociations.Items)
            {
                if ((string)item.SubItems[1].Tag == field_tag)
                {
                    item.SubItems[1].Tag = null;
                    item.SubItems[1].Text = string.Empty;
                }
            }

            SettingsManager.Instance.AddDirectoryFieldAssociation(field.Id, requisiteId, field.DirectoryId);

            lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Text = GetDirectoryRequisiteAssociationTitle(field);
            lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = field_tag;

            lvDirectoriesRequisitesAssociations.EndUpdate();

            ValidateDirectoriesRequisitesAssociations();
        }

        /// <summary>
        /// Example: field "Cost" in directory "Regions" gives "Cost/Regions".
        /// </summary>
        private string GetDirectoryRequisiteAssociationTitle(BasicDirectoryField directoryField) 
            => $"{directoryField.Name}/{allDirectories.FirstOrDefault(d => d.Id == directoryField.DirectoryId).Name}";

        /// <summary>
        /// Example: Id "f" with DirectoryId "d" gives "f;d". The attach handler compares rows by
        /// this string.
        /// </summary>
        private string GetDirectoryRequisiteAssociationTag(BasicDirectoryField directoryField) 
            => $"{directoryField.Id};{directoryField.DirectoryId}";

        /// <summary>
        /// Removes the saved directory association for the selected column and blanks its cell.
        /// </summary>
        private void btnDetachDirectoryRequisite_Click(object sender, EventArgs e)
        {
            lvDirectoriesRequisitesAssociations.BeginUpdate();

            int requisiteId = (int)lvDirectoriesRequisitesAssociations.SelectedItems[0].Tag;

            SettingsManager.Instance.RemoveDirectoryFieldAssociation(requisiteId);

            lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Text = string.Empty;
            lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = null;

            lvDirectoriesRequisitesAssociations.EndUpdate();
        }

        private void lbDirectoriesRequisites_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAttachDirectoryRequisite.Enabled = lvDirectoriesRequisitesAssociations.SelectedItems.Count != 0;
        }

        #endregion

        #endregion

        #region General Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// The step is incremented first. Leaving page 2 is gated on ValidateTypes; on failure the
        /// step is rolled back, the errors are shown and then cleared. Step 6 has no case, since
        /// Next is hidden on page 5.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            currentStep++;

            switch (currentStep)
            {
                case 2:
                    LoadSecondPage();
                    break;
                case 3:
                    if (ValidateTypes(allProjects))
                        LoadThirdPage();
                    else
                    {
                        currentStep--;
                        MessageBox.Show(allErrors);
                        allErrors = string.Empty;
                    }
                    break;
                case 4:
                    LoadFourthPage();
                    break;
                case 5:
                    LoadFifthPage();
                    break;
            }
        }

        /// <summary>
        /// Each page is rebuilt when reached backwards. Example: returning to page 2 rebuilds the
        /// tree and resets the milestone types.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            currentStep--;

            switch (currentStep)
            {
                case 1:
                    LoadFirstPage();
                    break;
                case 2:
                    LoadSecondPage();
                    break;
                case 3:
                    LoadThirdPage();
                    break;
                case 4:
                    LoadFourthPage();
                    break;
                case 5:
                    LoadFifthPage();
                    break;
            }
        }

        /// <summary>
        /// Cancels every tab change not made by the Load...Page methods, so clicking a tab header
        /// does nothing.
        /// </summary>
        private void tcSteps_Selecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = !roboSelect;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tcSteps;
        private System.Windows.Forms.TabPage tpSelectParent;
        private System.Windows.Forms.TabPage tpSelectType;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView twProjects;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblProjectType;
        private System.Windows.Forms.ComboBox cbProjectsTypes;
        private System.Windows.Forms.TabPage tpSendProgress;
        /// <summary>
        /// Created with the components container, so Dispose disposes it together with the
        /// container.
        /// </summary>
        private System.Windows.Forms.Timer operationTimer;
        private System.Windows.Forms.ProgressBar pbSending;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblParentName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblRootProjectName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectRoot;
        private System.Windows.Forms.ListBox lbRootProjects;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.TabPage tpResourceBinding;
        private System.Windows.Forms.Label lblResources;
        private System.Windows.Forms.ListBox lbResources;
        private System.Windows.Forms.Button btnAttach;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.Button btnDetach;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.ListView lvAssociations;
        private System.Windows.Forms.ColumnHeader chStreamlineResource;
        private System.Windows.Forms.ColumnHeader chProjectResource;
        private System.Windows.Forms.CheckBox chkUseDates;
        private System.Windows.Forms.TabPage tpProjectRequisitesBinding;
        private System.Windows.Forms.TabPage tpDirectoriesRequisitesBinding;
        private System.Windows.Forms.ListView lvProjectsRequisitesAssociations;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkLoadProjectsRequisites;
        private System.Windows.Forms.Button btnDetachProjectRequisite;
        private System.Windows.Forms.Label lblWaitProjectsRequisites;
        private System.Windows.Forms.ListBox lbProjectsRequisites;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbProjectsRequisitesTypes;
        private System.Windows.Forms.ComboBox cbDirectories;
        private System.Windows.Forms.Button btnDetachDirectoryRequisite;
        private System.Windows.Forms.Label lblWaitDirectoriesRequisites;
        private System.Windows.Forms.Button btnAttachDirectoryRequisite;
        private System.Windows.Forms.ListBox lbDirectoriesRequisites;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkLoadDirectoriesRequisites;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ListView lvDirectoriesRequisitesAssociations;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button btnAttachProjectRequisite;

        /// <summary>
        /// Also disposes the tree dialog, which the wizard only hides and so never closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                tree?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pages are addressed by position in tcSteps.TabPages, so the Controls.Add order below
        /// decides which page each Load...Page shows. The progress page is added last, at index 5,
        /// whatever its TabIndex value.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnAttachProjectRequisite = new System.Windows.Forms.Button();
            this.tcSteps = new System.Windows.Forms.TabControl();
            this.tpSelectParent = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSelectRoot = new System.Windows.Forms.Button();
            this.lblParentName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblRootProjectName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbRootProjects = new System.Windows.Forms.ListBox();
            this.tpSelectType = new System.Windows.Forms.TabPage();
            this.cbProjectsTypes = new System.Windows.Forms.ComboBox();
            this.lblProjectType = new System.Windows.Forms.Label();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.twProjects = new System.Windows.Forms.TreeView();
            this.tpResourceBinding = new System.Windows.Forms.TabPage();
            this.lvAssociations = new System.Windows.Forms.ListView();
            this.chProjectResource = new System.Windows.Forms.ColumnHeader();
            this.chStreamlineResource = new System.Windows.Forms.ColumnHeader();
            this.btnDetach = new System.Windows.Forms.Button();
            this.lblWait = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAttach = new System.Windows.Forms.Button();
            this.lbResources = new System.Windows.Forms.ListBox();
            this.lblResources = new System.Windows.Forms.Label();
            this.tpProjectRequisitesBinding = new System.Windows.Forms.TabPage();
            this.cbProjectsRequisitesTypes = new System.Windows.Forms.ComboBox();
            this.btnDetachProjectRequisite = new System.Windows.Forms.Button();
            this.lblWaitProjectsRequisites = new System.Windows.Forms.Label();
            this.lbProjectsRequisites = new System.Windows.Forms.ListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkLoadProjectsRequisites = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lvProjectsRequisitesAssociations = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tpDirectoriesRequisitesBinding = new System.Windows.Forms.TabPage();
            this.cbDirectories = new System.Windows.Forms.ComboBox();
            this.btnDetachDirectoryRequisite = new System.Windows.Forms.Button();
            this.lblWaitDirectoriesRequisites = new System.Windows.Forms.Label();
            this.btnAttachDirectoryRequisite = new System.Windows.Forms.Button();
            this.lbDirectoriesRequisites = new System.Windows.Forms.ListBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkLoadDirectoriesRequisites = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lvDirectoriesRequisitesAssociations = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tpSendProgress = new System.Windows.Forms.TabPage();
            this.lblProgress = new System.Windows.Forms.Label();
            this.pbSending = new System.Windows.Forms.ProgressBar();
            this.chkUseDates = new System.Windows.Forms.CheckBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.operationTimer = new System.Windows.Forms.Timer(this.components);
            this.btnFinish = new System.Windows.Forms.Button();
            this.tcSteps.SuspendLayout();
            this.tpSelectParent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpSelectType.SuspendLayout();
            this.tpResourceBinding.SuspendLayout();
            this.tpProjectRequisitesBinding.SuspendLayout();
            this.tpDirectoriesRequisitesBinding.SuspendLayout();
            this.tpSendProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAttachProjectRequisite
            // 
            this.btnAttachProjectRequisite.Location = new System.Drawing.Point(531, 67);
            this.btnAttachProjectRequisite.Name = "btnAttachProjectRequisite";
            this.btnAttachProjectRequisite.Size = new System.Drawing.Size(66, 23);
            this.btnAttachProjectRequisite.TabIndex = 13;
            this.btnAttachProjectRequisite.Text = "Связать";
            this.btnAttachProjectRequisite.UseVisualStyleBackColor = true;
            this.btnAttachProjectRequisite.Click += new System.EventHandler(this.btnAttachProjectRequisite_Click);
            // 
            // tcSteps
            // 
            this.tcSteps.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcSteps.Controls.Add(this.tpSelectParent);
            this.tcSteps.Controls.Add(this.tpSelectType);
            this.tcSteps.Controls.Add(this.tpResourceBinding);
            this.tcSteps.Controls.Add(this.tpProjectRequisitesBinding);
            this.tcSteps.Controls.Add(this.tpDirectoriesRequisitesBinding);
            this.tcSteps.Controls.Add(this.tpSendProgress);
            this.tcSteps.Location = new System.Drawing.Point(12, 12);
            this.tcSteps.Name = "tcSteps";
            this.tcSteps.SelectedIndex = 0;
            this.tcSteps.Size = new System.Drawing.Size(982, 272);
            this.tcSteps.TabIndex = 0;
            this.tcSteps.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tcSteps_Selecting);
            // 
            // tpSelectParent
            // 
            this.tpSelectParent.Controls.Add(this.panel1);
            this.tpSelectParent.Controls.Add(this.lbRootProjects);
            this.tpSelectParent.Location = new System.Drawing.Point(4, 25);
            this.tpSelectParent.Name = "tpSelectParent";
            this.tpSelectParent.Padding = new System.Windows.Forms.Padding(3);
            this.tpSelectParent.Size = new System.Drawing.Size(974, 243);
            this.tpSelectParent.TabIndex = 0;
            this.tpSelectParent.Text = "Выбор родительских проектов";
            this.tpSelectParent.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.btnSelectRoot);
            this.panel1.Controls.Add(this.lblParentName);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblRootProjectName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(495, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(473, 224);
            this.panel1.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(55, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(146, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Информация о проекте";
            // 
            // btnSelectRoot
            // 
            this.btnSelectRoot.Location = new System.Drawing.Point(47, 178);
            this.btnSelectRoot.Name = "btnSelectRoot";
            this.btnSelectRoot.Size = new System.Drawing.Size(176, 28);
            this.btnSelectRoot.TabIndex = 1;
            this.btnSelectRoot.Text = "Выбрать родительский проект";
            this.btnSelectRoot.UseVisualStyleBackColor = true;
            this.btnSelectRoot.Click += new System.EventHandler(this.btnSelectRoot_Click);
            // 
            // lblParentName
            // 
            this.lblParentName.AutoSize = true;
            this.lblParentName.Location = new System.Drawing.Point(3, 128);
            this.lblParentName.Name = "lblParentName";
            this.lblParentName.Size = new System.Drawing.Size(0, 13);
            this.lblParentName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(174, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Название родителького проекта";
            // 
            // lblRootProjectName
            // 
            this.lblRootProjectName.AutoSize = true;
            this.lblRootProjectName.Location = new System.Drawing.Point(3, 69);
            this.lblRootProjectName.Name = "lblRootProjectName";
            this.lblRootProjectName.Size = new System.Drawing.Size(0, 13);
            this.lblRootProjectName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Название";
            // 
            // lbRootProjects
            // 
            this.lbRootProjects.FormattingEnabled = true;
            this.lbRootProjects.Location = new System.Drawing.Point(6, 6);
            this.lbRootProjects.Name = "lbRootProjects";
            this.lbRootProjects.Size = new System.Drawing.Size(483, 225);
            this.lbRootProjects.TabIndex = 0;
            this.lbRootProjects.SelectedIndexChanged += new System.EventHandler(this.lbRootProjects_SelectedIndexChanged);
            // 
            // tpSelectType
            // 
            this.tpSelectType.Controls.Add(this.cbProjectsTypes);
            this.tpSelectType.Controls.Add(this.lblProjectType);
            this.tpSelectType.Controls.Add(this.lblProjectName);
            this.tpSelectType.Controls.Add(this.lblName);
            this.tpSelectType.Controls.Add(this.twProjects);
            this.tpSelectType.Location = new System.Drawing.Point(4, 25);
            this.tpSelectType.Name = "tpSelectType";
            this.tpSelectType.Padding = new System.Windows.Forms.Padding(3);
            this.tpSelectType.Size = new System.Drawing.Size(974, 243);
            this.tpSelectType.TabIndex = 1;
            this.tpSelectType.Text = "Выбор типов проектов";
            this.tpSelectType.UseVisualStyleBackColor = true;
            // 
            // cbProjectsTypes
            // 
            this.cbProjectsTypes.FormattingEnabled = true;
            this.cbProjectsTypes.Location = new System.Drawing.Point(495, 130);
            this.cbProjectsTypes.Name = "cbProjectsTypes";
            this.cbProjectsTypes.Size = new System.Drawing.Size(207, 21);
            this.cbProjectsTypes.TabIndex = 4;
            // 
            // lblProjectType
            // 
            this.lblProjectType.AutoSize = true;
            this.lblProjectType.Location = new System.Drawing.Point(492, 113);
            this.lblProjectType.Name = "lblProjectType";
            this.lblProjectType.Size = new System.Drawing.Size(73, 13);
            this.lblProjectType.TabIndex = 3;
            this.lblProjectType.Text = "Тип проекта:";
            // 
            // lblProjectName
            // 
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProjectName.Location = new System.Drawing.Point(492, 41);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Padding = new System.Windows.Forms.Padding(3);
            this.lblProjectName.Size = new System.Drawing.Size(6, 19);
            this.lblProjectName.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(492, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(104, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Название проекта:";
            // 
            // twProjects
            // 
            this.twProjects.Location = new System.Drawing.Point(6, 6);
            this.twProjects.Name = "twProjects";
            this.twProjects.Size = new System.Drawing.Size(480, 234);
            this.twProjects.TabIndex = 0;
            this.twProjects.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.twProjects_NodeMouseClick);
            // 
            // tpResourceBinding
            // 
            this.tpResourceBinding.Controls.Add(this.lvAssociations);
            this.tpResourceBinding.Controls.Add(this.btnDetach);
            this.tpResourceBinding.Controls.Add(this.lblWait);
            this.tpResourceBinding.Controls.Add(this.label2);
            this.tpResourceBinding.Controls.Add(this.btnAttach);
            this.tpResourceBinding.Controls.Add(this.lbResources);
            this.tpResourceBinding.Controls.Add(this.lblResources);
            this.tpResourceBinding.Location = new System.Drawing.Point(4, 25);
            this.tpResourceBinding.Name = "tpResourceBinding";
            this.tpResourceBinding.Size = new System.Drawing.Size(974, 243);
            this.tpResourceBinding.TabIndex = 3;
            this.tpResourceBinding.Text = "Связывание ресурсов";
            this.tpResourceBinding.UseVisualStyleBackColor = true;
            // 
            // lvAssociations
            // 
            this.lvAssociations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chProjectResource,
            this.chStreamlineResource});
            this.lvAssociations.GridLines = true;
            this.lvAssociations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvAssociations.HideSelection = false;
            this.lvAssociations.Location = new System.Drawing.Point(3, 28);
            this.lvAssociations.MultiSelect = false;
            this.lvAssociations.Name = "lvAssociations";
            this.lvAssociations.Size = new System.Drawing.Size(414, 211);
            this.lvAssociations.TabIndex = 7;
            this.lvAssociations.UseCompatibleStateImageBehavior = false;
            this.lvAssociations.View = System.Windows.Forms.View.Details;
            this.lvAssociations.SelectedIndexChanged += new System.EventHandler(this.lvAssociations_SelectedIndexChanged);
            // 
            // chProjectResource
            // 
            this.chProjectResource.Text = "Ресурс MS Project";
            this.chProjectResource.Width = 150;
            // 
            // chStreamlineResource
            // 
            this.chStreamlineResource.Text = "Пользователь Адванты";
            this.chStreamlineResource.Width = 148;
            // 
            // btnDetach
            // 
            this.btnDetach.Location = new System.Drawing.Point(423, 111);
            this.btnDetach.Name = "btnDetach";
            this.btnDetach.Size = new System.Drawing.Size(66, 23);
            this.btnDetach.TabIndex = 6;
            this.btnDetach.Text = "Отвязать";
            this.btnDetach.UseVisualStyleBackColor = true;
            this.btnDetach.Click += new System.EventHandler(this.btnDetach_Click);
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(399, 12);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(90, 13);
            this.lblWait.TabIndex = 5;
            this.lblWait.Text = "Идет загрузка...";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(3, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(166, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Ассоциированные ресурсы";
            // 
            // btnAttach
            // 
            this.btnAttach.Location = new System.Drawing.Point(423, 76);
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Size = new System.Drawing.Size(66, 23);
            this.btnAttach.TabIndex = 2;
            this.btnAttach.Text = "Связать";
            this.btnAttach.UseVisualStyleBackColor = true;
            this.btnAttach.Click += new System.EventHandler(this.btnManualBinding_Click);
            // 
            // lbResources
            // 
            this.lbResources.FormattingEnabled = true;
            this.lbResources.Location = new System.Drawing.Point(495, 28);
            this.lbResources.Name = "lbResources";
            this.lbResources.Size = new System.Drawing.Size(476, 212);
            this.lbResources.TabIndex = 0;
            // 
            // lblResources
            // 
            this.lblResources.AutoSize = true;
            this.lblResources.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblResources.Location = new System.Drawing.Point(492, 12);
            this.lblResources.Name = "lblResources";
            this.lblResources.Size = new System.Drawing.Size(148, 13);
            this.lblResources.TabIndex = 1;
            this.lblResources.Text = "Пользователи Адванты";
            // 
            // tpProjectRequisitesBinding
            // 
            this.tpProjectRequisitesBinding.Controls.Add(this.cbProjectsRequisitesTypes);
            this.tpProjectRequisitesBinding.Controls.Add(this.btnDetachProjectRequisite);
            this.tpProjectRequisitesBinding.Controls.Add(this.lblWaitProjectsRequisites);
            this.tpProjectRequisitesBinding.Controls.Add(this.btnAttachProjectRequisite);
            this.tpProjectRequisitesBinding.Controls.Add(this.lbProjectsRequisites);
            this.tpProjectRequisitesBinding.Controls.Add(this.label7);
            this.tpProjectRequisitesBinding.Controls.Add(this.chkLoadProjectsRequisites);
            this.tpProjectRequisitesBinding.Controls.Add(this.label4);
            this.tpProjectRequisitesBinding.Controls.Add(this.lvProjectsRequisitesAssociations);
            this.tpProjectRequisitesBinding.Location = new System.Drawing.Point(4, 25);
            this.tpProjectRequisitesBinding.Name = "tpProjectRequisitesBinding";
            this.tpProjectRequisitesBinding.Padding = new System.Windows.Forms.Padding(3);
            this.tpProjectRequisitesBinding.Size = new System.Drawing.Size(974, 243);
            this.tpProjectRequisitesBinding.TabIndex = 4;
            this.tpProjectRequisitesBinding.Text = "Связывание реквизитов проектов";
            this.tpProjectRequisitesBinding.UseVisualStyleBackColor = true;
            // 
            // cbProjectsRequisitesTypes
            // 
            this.cbProjectsRequisitesTypes.FormattingEnabled = true;
            this.cbProjectsRequisitesTypes.Location = new System.Drawing.Point(603, 24);
            this.cbProjectsRequisitesTypes.Name = "cbProjectsRequisitesTypes";
            this.cbProjectsRequisitesTypes.Size = new System.Drawing.Size(365, 21);
            this.cbProjectsRequisitesTypes.TabIndex = 16;
            this.cbProjectsRequisitesTypes.SelectedIndexChanged += new System.EventHandler(this.cbProjectsRequisitesTypes_SelectedIndexChanged);
            // 
            // btnDetachProjectRequisite
            // 
            this.btnDetachProjectRequisite.Location = new System.Drawing.Point(531, 106);
            this.btnDetachProjectRequisite.Name = "btnDetachProjectRequisite";
            this.btnDetachProjectRequisite.Size = new System.Drawing.Size(66, 23);
            this.btnDetachProjectRequisite.TabIndex = 15;
            this.btnDetachProjectRequisite.Text = "Отвязать";
            this.btnDetachProjectRequisite.UseVisualStyleBackColor = true;
            this.btnDetachProjectRequisite.Click += new System.EventHandler(this.btnDetachProjectRequisite_Click);
            // 
            // lblWaitProjectsRequisites
            // 
            this.lblWaitProjectsRequisites.AutoSize = true;
            this.lblWaitProjectsRequisites.Location = new System.Drawing.Point(435, 10);
            this.lblWaitProjectsRequisites.Name = "lblWaitProjectsRequisites";
            this.lblWaitProjectsRequisites.Size = new System.Drawing.Size(90, 13);
            this.lblWaitProjectsRequisites.TabIndex = 14;
            this.lblWaitProjectsRequisites.Text = "Идет загрузка...";
            // 
            // lbProjectsRequisites
            // 
            this.lbProjectsRequisites.FormattingEnabled = true;
            this.lbProjectsRequisites.Location = new System.Drawing.Point(603, 51);
            this.lbProjectsRequisites.Name = "lbProjectsRequisites";
            this.lbProjectsRequisites.Size = new System.Drawing.Size(365, 186);
            this.lbProjectsRequisites.TabIndex = 11;
            this.lbProjectsRequisites.SelectedIndexChanged += new System.EventHandler(this.lbProjectsRequisites_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(600, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(128, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Реквизиты Адванты";
            // 
            // chkLoadProjectsRequisites
            // 
            this.chkLoadProjectsRequisites.AutoSize = true;
            this.chkLoadProjectsRequisites.Location = new System.Drawing.Point(9, 6);
            this.chkLoadProjectsRequisites.Name = "chkLoadProjectsRequisites";
            this.chkLoadProjectsRequisites.Size = new System.Drawing.Size(242, 17);
            this.chkLoadProjectsRequisites.TabIndex = 10;
            this.chkLoadProjectsRequisites.Text = "Выгрузить значения реквизитов проектов";
            this.chkLoadProjectsRequisites.UseVisualStyleBackColor = true;
            this.chkLoadProjectsRequisites.CheckedChanged += new System.EventHandler(this.chkLoadProjectsRequisites_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(6, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(179, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Ассоциированные реквизиты";
            // 
            // lvProjectsRequisitesAssociations
            // 
            this.lvProjectsRequisitesAssociations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvProjectsRequisitesAssociations.GridLines = true;
            this.lvProjectsRequisitesAssociations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvProjectsRequisitesAssociations.HideSelection = false;
            this.lvProjectsRequisitesAssociations.Location = new System.Drawing.Point(9, 42);
            this.lvProjectsRequisitesAssociations.MultiSelect = false;
            this.lvProjectsRequisitesAssociations.Name = "lvProjectsRequisitesAssociations";
            this.lvProjectsRequisitesAssociations.Size = new System.Drawing.Size(516, 195);
            this.lvProjectsRequisitesAssociations.TabIndex = 8;
            this.lvProjectsRequisitesAssociations.UseCompatibleStateImageBehavior = false;
            this.lvProjectsRequisitesAssociations.View = System.Windows.Forms.View.Details;
            this.lvProjectsRequisitesAssociations.SelectedIndexChanged += new System.EventHandler(this.lvProjectsRequisitesAssociations_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Колонка MS Project";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Реквизит Адванты";
            this.columnHeader2.Width = 148;
            // 
            // tpDirectoriesRequisitesBinding
            // 
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.cbDirectories);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.btnDetachDirectoryRequisite);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.lblWaitDirectoriesRequisites);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.btnAttachDirectoryRequisite);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.lbDirectoriesRequisites);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.label9);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.chkLoadDirectoriesRequisites);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.label10);
            this.tpDirectoriesRequisitesBinding.Controls.Add(this.lvDirectoriesRequisitesAssociations);
            this.tpDirectoriesRequisitesBinding.Location = new System.Drawing.Point(4, 25);
            this.tpDirectoriesRequisitesBinding.Name = "tpDirectoriesRequisitesBinding";
            this.tpDirectoriesRequisitesBinding.Size = new System.Drawing.Size(974, 243);
            this.tpDirectoriesRequisitesBinding.TabIndex = 5;
            this.tpDirectoriesRequisitesBinding.Text = "Связывание реквизитов справочников";
            this.tpDirectoriesRequisitesBinding.UseVisualStyleBackColor = true;
            // 
            // cbDirectories
            // 
            this.cbDirectories.FormattingEnabled = true;
            this.cbDirectories.Location = new System.Drawing.Point(603, 24);
            this.cbDirectories.Name = "cbDirectories";
            this.cbDirectories.Size = new System.Drawing.Size(365, 21);
            this.cbDirectories.TabIndex = 25;
            this.cbDirectories.SelectedIndexChanged += new System.EventHandler(this.cbDirectories_SelectedIndexChanged);
            // 
            // btnDetachDirectoryRequisite
            // 
            this.btnDetachDirectoryRequisite.Location = new System.Drawing.Point(531, 106);
            this.btnDetachDirectoryRequisite.Name = "btnDetachDirectoryRequisite";
            this.btnDetachDirectoryRequisite.Size = new System.Drawing.Size(66, 23);
            this.btnDetachDirectoryRequisite.TabIndex = 24;
            this.btnDetachDirectoryRequisite.Text = "Отвязать";
            this.btnDetachDirectoryRequisite.UseVisualStyleBackColor = true;
            this.btnDetachDirectoryRequisite.Click += new System.EventHandler(this.btnDetachDirectoryRequisite_Click);
            // 
            // lblWaitDirectoriesRequisites
            // 
            this.lblWaitDirectoriesRequisites.AutoSize = true;
            this.lblWaitDirectoriesRequisites.Location = new System.Drawing.Point(435, 10);
            this.lblWaitDirectoriesRequisites.Name = "lblWaitDirectoriesRequisites";
            this.lblWaitDirectoriesRequisites.Size = new System.Drawing.Size(90, 13);
            this.lblWaitDirectoriesRequisites.TabIndex = 23;
            this.lblWaitDirectoriesRequisites.Text = "Идет загрузка...";
            // 
            // btnAttachDirectoryRequisite
            // 
            this.btnAttachDirectoryRequisite.Location = new System.Drawing.Point(531, 67);
            this.btnAttachDirectoryRequisite.Name = "btnAttachDirectoryRequisite";
            this.btnAttachDirectoryRequisite.Size = new System.Drawing.Size(66, 23);
            this.btnAttachDirectoryRequisite.TabIndex = 22;
            this.btnAttachDirectoryRequisite.Text = "Связать";
            this.btnAttachDirectoryRequisite.UseVisualStyleBackColor = true;
            this.btnAttachDirectoryRequisite.Click += new System.EventHandler(this.btnAttachDirectoryRequisite_Click);
            // 
            // lbDirectoriesRequisites
            // 
            this.lbDirectoriesRequisites.FormattingEnabled = true;
            this.lbDirectoriesRequisites.Location = new System.Drawing.Point(603, 51);
            this.lbDirectoriesRequisites.Name = "lbDirectoriesRequisites";
            this.lbDirectoriesRequisites.Size = new System.Drawing.Size(365, 186);
            this.lbDirectoriesRequisites.TabIndex = 20;
            this.lbDirectoriesRequisites.SelectedIndexChanged += new System.EventHandler(this.lbDirectoriesRequisites_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label9.Location = new System.Drawing.Point(600, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(148, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Реквизиты справочника";
            // 
            // chkLoadDirectoriesRequisites
            // 
            this.chkLoadDirectoriesRequisites.AutoSize = true;
            this.chkLoadDirectoriesRequisites.Location = new System.Drawing.Point(9, 6);
            this.chkLoadDirectoriesRequisites.Name = "chkLoadDirectoriesRequisites";
            this.chkLoadDirectoriesRequisites.Size = new System.Drawing.Size(266, 17);
            this.chkLoadDirectoriesRequisites.TabIndex = 19;
            this.chkLoadDirectoriesRequisites.Text = "Выгрузить значения реквизитов справочников";
            this.chkLoadDirectoriesRequisites.UseVisualStyleBackColor = true;
            this.chkLoadDirectoriesRequisites.CheckedChanged += new System.EventHandler(this.chkLoadDirectoriesRequisites_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label10.Location = new System.Drawing.Point(6, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(179, 13);
            this.label10.TabIndex = 18;
            this.label10.Text = "Ассоциированные реквизиты";
            // 
            // lvDirectoriesRequisitesAssociations
            // 
            this.lvDirectoriesRequisitesAssociations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.lvDirectoriesRequisitesAssociations.GridLines = true;
            this.lvDirectoriesRequisitesAssociations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDirectoriesRequisitesAssociations.HideSelection = false;
            this.lvDirectoriesRequisitesAssociations.Location = new System.Drawing.Point(9, 42);
            this.lvDirectoriesRequisitesAssociations.MultiSelect = false;
            this.lvDirectoriesRequisitesAssociations.Name = "lvDirectoriesRequisitesAssociations";
            this.lvDirectoriesRequisitesAssociations.Size = new System.Drawing.Size(516, 195);
            this.lvDirectoriesRequisitesAssociations.TabIndex = 17;
            this.lvDirectoriesRequisitesAssociations.UseCompatibleStateImageBehavior = false;
            this.lvDirectoriesRequisitesAssociations.View = System.Windows.Forms.View.Details;
            this.lvDirectoriesRequisitesAssociations.SelectedIndexChanged += new System.EventHandler(this.lvDirectoriesRequisitesAssociations_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Колонка MS Project";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Реквизит Адванты/Справочник";
            this.columnHeader4.Width = 148;
            // 
            // tpSendProgress
            // 
            this.tpSendProgress.Controls.Add(this.lblProgress);
            this.tpSendProgress.Controls.Add(this.pbSending);
            this.tpSendProgress.Location = new System.Drawing.Point(4, 25);
            this.tpSendProgress.Name = "tpSendProgress";
            this.tpSendProgress.Size = new System.Drawing.Size(974, 243);
            this.tpSendProgress.TabIndex = 2;
            this.tpSendProgress.Text = "Импорт проектов";
            this.tpSendProgress.UseVisualStyleBackColor = true;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(61, 143);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 1;
            // 
            // pbSending
            // 
            this.pbSending.Location = new System.Drawing.Point(64, 96);
            this.pbSending.Name = "pbSending";
            this.pbSending.Size = new System.Drawing.Size(840, 23);
            this.pbSending.TabIndex = 0;
            this.pbSending.UseWaitCursor = true;
            // 
            // chkUseDates
            // 
            this.chkUseDates.AutoSize = true;
            this.chkUseDates.Location = new System.Drawing.Point(16, 296);
            this.chkUseDates.Name = "chkUseDates";
            this.chkUseDates.Size = new System.Drawing.Size(222, 17);
            this.chkUseDates.TabIndex = 5;
            this.chkUseDates.Text = "Выгрузить даты как жестко заданные";
            this.chkUseDates.UseVisualStyleBackColor = true;
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(656, 292);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 23);
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "Назад";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(737, 292);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Далее";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(909, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(828, 292);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Выгрузить";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // SendWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1006, 327);
            this.ControlBox = false;
            this.Controls.Add(this.chkUseDates);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.tcSteps);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SendWizard";
            this.Text = "Импорт проектов в Адванту";
            this.tcSteps.ResumeLayout(false);
            this.tpSelectParent.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpSelectType.ResumeLayout(false);
            this.tpSelectType.PerformLayout();
            this.tpResourceBinding.ResumeLayout(false);
            this.tpResourceBinding.PerformLayout();
            this.tpProjectRequisitesBinding.ResumeLayout(false);
            this.tpProjectRequisitesBinding.PerformLayout();
            this.tpDirectoriesRequisitesBinding.ResumeLayout(false);
            this.tpDirectoriesRequisitesBinding.PerformLayout();
            this.tpSendProgress.ResumeLayout(false);
            this.tpSendProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
