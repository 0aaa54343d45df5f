/*
 * A three-step Windows Forms wizard that imports a project from the server into MS Project. Step
 * one shows a tree of projects: the root list comes from an async GetProjectsNew request, and a
 * branch's children are fetched only when it is first expanded. Steps two and three let the user
 * bind MS Project columns to project requisites and to directory fields, and each bind or unbind
 * goes to SettingsManager. The Get button saves those settings and passes the chosen project's UID
 * and the association lists that are switched on to DownloadManager. Navigation is driven by
 * currentStep, and tabs may only be switched while roboSelect is true.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using PjField = Microsoft.Office.Interop.MSProject.PjField; 
using MSProjectCore.Managers;
using MSProjectCore.WebServer;

namespace MSProjectCore
{
    /// <summary>
    /// Мастер импорта проектов
    /// </summary>
    internal class GetWizard : Form
    {
        /// <summary>
        /// Holds the whole array from the first GetProjectsNew response. FillProjectsTree and
        /// CreateNode search it for roots and children; responses to later expand requests never
        /// replace it.
        /// </summary>
        private BasicProject[] allProjects;
        /// <summary>
        /// The MS Project instance; it supplies the available fields and their titles and is handed
        /// to DownloadManager.
        /// </summary>
        Microsoft.Office.Interop.MSProject.Application application;
        /// <summary>
        /// The proxy whose GetProjectsNewCompleted the wizard is subscribed to; Dispose unsubscribes.
        /// </summary>
        private MSProjectExchange service;

        /// <summary>
        /// Project names and search text of this length or longer are cut to their first 254
        /// characters.
        /// </summary>
        private const int maxTextLength = 255;
        /// <summary>
        /// The wizard page number, 1 to 3. btnNext_Click and btnPrev_Click change it before
        /// choosing which page to load.
        /// </summary>
        private byte currentStep;
        /// <summary>
        /// Set only around code that changes tcSteps.SelectedTab. tcSteps_Selecting cancels any tab
        /// change made while it is false, so clicking a tab header does nothing.
        /// </summary>
        private bool roboSelect;
        /// <summary>
        /// Directories from the server, filled once on load; they fill cbDirectories and supply
        /// directory names for association titles.
        /// </summary>
        private List<BasicDirectory> allDirectories;
        /// <summary>
        /// The full requisite list, fetched with the Guid.Empty template; it is used to find names
        /// for saved associations. projectsRequisites starts as this same list and is replaced
        /// whenever a type is picked in cbProjectsRequisitesTypes.
        /// </summary>
        private List<BasicField> allProjectsRequisites;
        /// <summary>
        /// The full directory-field list, fetched with the Guid.Empty template. Saved directory
        /// associations are matched against it by field Id and DirectoryId; directoriesRequisites
        /// is replaced whenever a directory is picked.
        /// </summary>
        private List<BasicDirectoryField> allDirectoriesRequisites;
        private List<BasicField> projectsRequisites;
        private List<BasicDirectoryField> directoriesRequisites;
        /// <summary>
        /// MS Project fields that can be bound; the column lists of both binding pages are filtered
        /// from it.
        /// </summary>
        private List<TableField> allFields;
        /// <summary>
        /// The columns offered on page two, rebuilt and sorted by title each time that page loads.
        /// </summary>
        private List<TableField> associatedProjectsRequisites;
        private List<TableField> associatedDirectoriesRequisites;
        /// <summary>
        /// Saved project associations, read once on load after stale entries are pruned. They are
        /// passed to the download only when chkLoadProjectsRequisites is checked.
        /// </summary>
        private List<BasicDirectoryFieldAssociation> allProjectsFieldsAssociations;
        /// <summary>
        /// Saved directory associations; they keep their columns off page two and go to the
        /// download only when chkLoadDirectoriesRequisites is checked.
        /// </summary>
        private List<BasicDirectoryFieldAssociation> allDirectoriesFieldsAssociations;
        /// <summary>
        /// System directories that fill the requisite-type combo on page two.
        /// </summary>
        private List<BasicDirectory> allSystemDirectories;

        /// <summary>
        /// Конструктор мастера
        /// </summary>
        /// <param name="app"></param>
        public GetWizard(Microsoft.Office.Interop.MSProject.Application app)
        {
            application = app;
            InitializeComponent();
            // Puts the integration version in front of the title that InitializeComponent set.
            Text = string.Format("{0} {1}", IntegrationManager.Version, Text);
            // The form opens on page one; the Load handler shows that tab.
            currentStep = 1;
        }

        #region События

        /// <summary>
        /// Событие загрузки формы
        /// </summary>
        private void GetWizard_Load(object sender, EventArgs e)
        {
            // The order matters here. LoadFirstPage enables Next, and then
            // PrepareForSelectProjects disables it until the tree is filled. The project request
            // runs in the background while PrepareForAssociations makes its blocking service
            // calls. If there is no service, both prepare methods return early and the association
            // lists stay null.
            LoadFirstPage();
            PrepareForSelectProjects();
            PrepareForAssociations();
        }

        /// <summary>
        /// Подготовка формы выбора проектов к работе
        /// </summary>
        private void PrepareForSelectProjects()
        {
            btnNext.Enabled = false;
            // The font is set on the selection before AppendText, so the appended text takes it:
            // the first run is bold and the second is regular.
            reb.SelectionFont = new Font(reb.Font, FontStyle.Bold);
            reb.AppendText("Примечание:");
            reb.SelectionFont = new Font(reb.Font, FontStyle.Regular);
            reb.AppendText("Названия объектов будут сокращены до первых 255 символов, "
                + "если  они превышают данное ограничение."
                + "Измененные названия объектов будут выделены в плане проекта MS Project желтым цветом."); 
            // Kept in the field so that tvProjectsTree_BeforeExpand can reuse it and Dispose can
            // unsubscribe from it.
            service = ServiceManager.Current.Service;
            if (service == null) return;
            // A null argument asks for the root projects. The response arrives in
            // service_GetProjectsNewCompleted, which builds the tree because it is still empty.
            service.GetProjectsNewAsync(null);
            // Removing the handler before adding it keeps a single subscription, however often
            // this method and tvProjectsTree_BeforeExpand run.
            service.GetProjectsNewCompleted -= service_GetProjectsNewCompleted;
            service.GetProjectsNewCompleted += service_GetProjectsNewCompleted;
            lbStatus.Text = "Загрузка списка проектов. Пожалуйста подождите...";
            LogManager.WriteBegin("загрузка всех проектов пользователя...'", "GetWizard.GetWizard_Load()");
        }

        /// <summary>
        /// Подготовка данных для связывания
        /// </summary>
        private void PrepareForAssociations()
        {
            // The fields are read first because the two prune calls below need their ids.
            allFields = OfficeUtils.OfficeUtils.GetAvailableFields(application);
            var service = ServiceManager.Current.Service;
            if (service == null) return;
            allDirectories = service.GetDirectories().ToList();
            // An empty Guid template fetches every requisite. The "show all" entry of
            // cbProjectsRequisitesTypes uses the same id to get this list back.
            allProjectsRequisites = projectsRequisites = service.GetSystemDirectoryFieldsByDirectoryTemplate(Guid.Empty.ToString()).ToList();
            allDirectoriesRequisites = directoriesRequisites = service.GetDirectoryFieldsByDirectoryTemplate(Guid.Empty.ToString()).ToList();

            // Pruning runs before GetFieldsAssociations and GetDirectoryFieldsAssociations read
            // the associations back, so the pages start from the pruned set.
            SettingsManager.Instance.RemoveNotExistsFieldsAssociations(allProjectsRequisites.ToArray(), allFields.Select(f => f.Field).ToArray());
            SettingsManager.Instance.RemoveNotExistsDirectoriesFieldsAssociations(allDirectoriesRequisites.ToArray(), allFields.Select(f => f.Field).ToArray());

            allProjectsFieldsAssociations = SettingsManager.Instance.GetFieldsAssociations();
            allDirectoriesFieldsAssociations = SettingsManager.Instance.GetDirectoryFieldsAssociations();

            allSystemDirectories = service.GetSystemDirectories().ToList();

            // These start empty; UpdateAssociatedProjectsRequisites and
            // UpdateAssociatedDirectoriesRequisites clear and refill them.
            associatedProjectsRequisites = new List<TableField>();
            associatedDirectoriesRequisites = new List<TableField>();
        }

        /// <summary>
        /// Загрузка наполнения первой страницы
        /// </summary>
        private void LoadFirstPage()
        {
            // roboSelect frames the tab change so that tcSteps_Selecting lets it through.
            roboSelect = true;
            tcSteps.SelectedTab = tcSteps.TabPages[0];
            roboSelect = false;
            // Page one shows only Next; Get appears on page three and Prev from page two onward.
            btnGet.Visible = false;
            btnGet.Enabled = false;
            btnNext.Visible = true;
            btnNext.Enabled = true;
            btnPrev.Visible = false;
        }

        /// <summary>
        /// Событие получения списка всех проектов
        /// </summary>
        private void service_GetProjectsNewCompleted(object sender, GetProjectsNewCompletedEventArgs e)
        {
            // A failed request is reported, and the tree stays as it was.
            if (e.Error != null)
            {
                // The status text is cleared so the waiting message does not stay after the error
                // box closes.
                lbStatus.Text = string.Empty;
                MessageBox.Show(e.Error.Message, $"{IntegrationManager.Version} Ошибка загрузки");
                return;
            }
            // An empty tree means this is the reply to the root request. Its array becomes
            // allProjects, and the whole tree is built from it.
            if (tvProjectsTree.Nodes.Count == 0)
            {
                allProjects = e.Result;
                lbStatus.Text = "Уже скоро...";
                FillProjectsTree();
            }
            else
            {
                // Otherwise the reply holds the children of an expanded node. That node is found
                // by the first child's ParentID, and its placeholder is replaced with the real
                // children. An empty reply returns before logging and leaves the placeholder in
                // place.
                if (e.Result.Length == 0) return;
                TreeNode insteadNode = FindNode(tvProjectsTree.Nodes, e.Result[0].ParentID);
                if (insteadNode == null) return;
                insteadNode.Nodes.Clear();
                foreach (var project in e.Result)
                {
                    // For example, a 300-character name becomes its first 254 characters; a
                    // 254-character name is kept as it is.
                    if (project.Name.Length >= maxTextLength) project.Name = project.Name.Substring(0, 254);
                    // CreateNode also adds any children of this project that appear in
                    // allProjects, and adds a placeholder when ContainsChilds is set.
                    CreateNode(insteadNode, project);
                }
            }
            // Logs the number of projects received, both for the root reply and for a children
            // reply.
            LogManager.WriteEnd(string.Format("загружено {0} проектов", e.Result.Length), "GetWizard.service_GetProjectsNewCompleted()");
        }

        /// <summary>
        /// Заполнение дерева полученными проектами
        /// </summary>
        private void FillProjectsTree()
        {
            // Projects whose parent is in the list are placed under it by CreateNode.
            foreach (var b in allProjects.Where(b => !allProjects.Any(p => p != null && p.UID == b.ParentID)))
                CreateNode(null, b);
            lbStatus.Text = string.Empty;
            tvProjectsTree.EndUpdate();
            // Next becomes usable only after the tree is built.
            btnNext.Enabled = true;
        }

        /// <summary>
        /// Создание узла в дереве проектов
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="bProject"></param>
        private void CreateNode(TreeNode parentNode, BasicProject bProject)
        {
            // Tag holds the project. FindNode and btnGet_Click read its UID, and Name and Text
            // start equal, which tvProjectsTree_BeforeExpand relies on.
            var node = new TreeNode { Tag = bProject, Name = bProject.Name, Text = bProject.Name };
            if (parentNode == null)
                lock (tvProjectsTree) tvProjectsTree.Nodes.Add(node);
            else
                lock (parentNode) parentNode.Nodes.Add(node);
            // A branch whose children are not loaded yet gets a placeholder. Its Name ("tempNode")
            // differs from its Text, which is how tvProjectsTree_BeforeExpand tells it apart. The
            // placeholder carries the parent's project in Tag so that the casts in FindNode still
            // work.
            if (bProject.ContainsChilds)
            {
                var attachNode = new TreeNode { Tag = bProject, Name = "tempNode", Text = "Загрузка..." };
                node.Nodes.Add(attachNode);
            }
            // Children already present in allProjects are added after the placeholder. In that
            // case LastNode is a real child, so expanding the node sends no request.
            foreach (var inBProject in allProjects.Where(bbProject => bbProject != null && bbProject.ParentID == bProject.UID))
                CreateNode(node, inBProject);
        }

        /// <summary>
        /// Поиск нода в дереве
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private TreeNode FindNode(TreeNodeCollection nodes, string id)
        { return nodes.Cast<TreeNode>().Select(node => FindNode(node, id)).FirstOrDefault(res => res != null); }

        /// <summary>
        /// Поиск нода в дереве
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private TreeNode FindNode(TreeNode parentNode, string id)
        {
            // Checks the node itself, then each child, then that child's subtree, depth first.
            // Every node's Tag must be a BasicProject, placeholders included.
            if (((BasicProject)parentNode.Tag).UID == id) return parentNode;
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (((BasicProject)node.Tag).UID == id) return node;
                TreeNode resultNode = FindNode(node, id);
                if (resultNode != null) return resultNode;
            }
            return null;
        }

        /// <summary>
        /// Событие открытия папки в дереве проектов
        /// </summary>
        private void tvProjectsTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // When the last child's Text equals its Name, the children are real and already
            // loaded. Only a placeholder, whose Text is "Загрузка..." and Name is "tempNode",
            // leads to a request.
            if (e.Node.LastNode.Text == e.Node.LastNode.Name) return;
            service = ServiceManager.Current.Service;
            if (service == null) return;
            var p = (BasicProject)e.Node.Tag;
            // The reply is matched to its node by the children's ParentID in
            // service_GetProjectsNewCompleted, not by this event's node.
            service.GetProjectsNewAsync(p.UID);
            service.GetProjectsNewCompleted -= service_GetProjectsNewCompleted;
            service.GetProjectsNewCompleted += service_GetProjectsNewCompleted;
            LogManager.WriteBegin(string.Format("загрузка подпроектов для проекта {0}", p.Name), "GetWizard.tvProjectsTree_BeforeExpand()");
        }

        /// <summary>
        /// Событие нажатия кнопки поиска в дереве проектов
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // The search text is cut to 254 characters in the same way as project names, so a long
            // name can still match its own truncated text.
            string searchText = tbFind.Text.Length >= maxTextLength ? tbFind.Text.Substring(0, 254) : tbFind.Text;
            // The match is a case-insensitive substring search on node text.
            var nodes = tvProjectsTree.Nodes.FlattenTree().Where(n => n.Text.Contains(searchText, StringComparison.OrdinalIgnoreCase)).ToList();
            try
            {
                // When nothing matches, nodes[0] throws, and the catch turns that into the
                // "nothing found" message.
                tvProjectsTree.SelectedNode = nodes[0];
                tvProjectsTree.Select();
            }
            catch
            {
                MessageBox.Show("По вашему запросу ничего не найдено.", IntegrationManager.Version + " Внимание");
            }
        }

        /// <summary>
        /// Событие изменения флага загрузки ресурсов
        /// </summary>
        private void cbWithResources_CheckedChanged(object sender, EventArgs e)
        { tvProjectsTree.Select(); }

        /// <summary>
        /// Нажатие клавиши Return в поле ввода имени для поиска
        /// </summary>
        private void tbFind_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        { if (e.KeyCode == Keys.Return) btnFind_Click(sender, e); }

        private void tpProjectRequisitesBinding_Click(object sender, EventArgs e)
        {

        }

    private void label9_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Загрузка второй страницы
    /// </summary>
    private void LoadSecondPage()
    {
        // roboSelect lets this tab change pass tcSteps_Selecting.
        roboSelect = true;
        tcSteps.SelectedTab = tcSteps.TabPages[1];
        roboSelect = false;
        btnPrev.Visible = true;
        // The list is disabled and the wait label shown, and Update() repaints the page before the
        // blocking refresh calls below, so the label is visible while they run.
        lbProjectsRequisites.Enabled = false;
        lblWaitProjectsRequisites.Visible = true;
        btnNext.Enabled = false;
        btnNext.Visible = true;
        btnGet.Visible = false;
        btnGet.Enabled = false;
        lbProjectsRequisites.Items.Clear();
        lbProjectsRequisites.SelectedIndexChanged += lbProjectsRequisites_SelectedIndexChanged;

        btnAttachProjectRequisite.Enabled = false;
        btnDetachProjectRequisite.Enabled = false;

        Update();

        // The order is required: the columns are computed first, then the list view is built from
        // them, then the requisites and the type combo are filled.
        UpdateAssociatedProjectsRequisites();
        UpdateProjectsRequisitesAssociations();
        UpdateProjectsRequisites();
        // On the first visit, selecting the "show all" entry raises
        // cbProjectsRequisitesTypes_SelectedIndexChanged, which fetches the requisite list again
        // with Guid.Empty.
        UpdateProjectsRequisitesTypes();

        lblWaitProjectsRequisites.Visible = false;

        // The requisite list is enabled only when there is at least one plan column to bind, and
        // its first item is selected when it has one.
        if (lvProjectsRequisitesAssociations.Items.Count != 0)
        {
            lbProjectsRequisites.Enabled = true; 
            if (lbProjectsRequisites.Items.Count != 0)
                lbProjectsRequisites.SelectedIndex = 0;
        }

        // ValidateProjectsRequisitesPage runs last and overrides the enabling above: with the
        // checkbox cleared, the list is disabled again.
        ValidateRequisitesAssociations();
        ValidateProjectsRequisitesPage();
    }

    /// <summary>
    /// Обновление списка колонок MS Project, доступных для связывания с реквизитами проектов
    /// </summary>
    private void UpdateAssociatedProjectsRequisites()
    {
        // For example, if allFields holds Text1, Text2 and Number1 and a directory association
        // uses Text2, this page offers Text1 and Number1, sorted by title.
        associatedProjectsRequisites.Clear();
        // Колонки MS Project, которые уже связаны с реквизитами справочников
        var directoriesUsedColumns = allDirectoriesFieldsAssociations.Select(df => df.MSProjectFieldId);
        var reqs = allFields.FindAll(f => !directoriesUsedColumns.Contains((int)f.Field));
        associatedProjectsRequisites.AddRange(reqs);
        // OrderBy builds a new list, so the field now refers to that list and not to the one
        // created in PrepareForAssociations.
        associatedProjectsRequisites = associatedProjectsRequisites.OrderBy(r => OfficeUtils.OfficeUtils.GetFieldTitle(application, r)).ToList();
    }

    /// <summary>
    /// Обновление списка ассоциаций реквизитов проекта 
    /// </summary>
    private void UpdateProjectsRequisitesAssociations()
    {
        lvProjectsRequisitesAssociations.BeginUpdate();
        lvProjectsRequisitesAssociations.Items.Clear();

        foreach (var requisite in associatedProjectsRequisites)
        {
            BasicField beField = null;
            // The first saved association for this column gives a requisite Id, and the name is
            // looked up in allProjectsRequisites. If no requisite has that Id, the row shows as
            // unbound.
            var projectsFieldAssociation = allProjectsFieldsAssociations.FirstOrDefault(a => a.MSProjectFieldId == (int)requisite.Field);
            if (projectsFieldAssociation != null)
                beField = allProjectsRequisites.FirstOrDefault(r => r.Id == projectsFieldAssociation.FieldId);
            // The row Tag is the column's int field id. The sub-item Tag holds the requisite Id or
            // null, and null is what the validation and detach code treat as unbound.
            var item = new ListViewItem { Text = OfficeUtils.OfficeUtils.GetFieldTitle(application, requisite), Tag = (int)requisite.Field };
            item.SubItems.Add(new ListViewItem.ListViewSubItem { Text = (beField == null) ? null : beField.Name, Tag = (beField == null) ? null : beField.Id });
            lvProjectsRequisitesAssociations.Items.Add(item);
        }
        lvProjectsRequisitesAssociations.EndUpdate();
    }

    /// <summary>
    /// Обновление списка реквизитов Адванты проекта
    /// </summary>
    private void UpdateProjectsRequisites()
    {
        lbProjectsRequisites.BeginUpdate();
        lbProjectsRequisites.Items.Clear();
        lbProjectsRequisites.SelectedIndexChanged += lbProjectsRequisites_SelectedIndexChanged;
        // Shows projectsRequisites, which holds the requisites of the type chosen in the combo, or
        // every requisite.
        lbProjectsRequisites.Items.AddRange(projectsRequisites.ToArray());
        lbProjectsRequisites.DisplayMember = "Name";
        lbProjectsRequisites.EndUpdate();
    }

    /// <summary>
    /// Обновление списка системных справочников
    /// </summary>
    private void UpdateProjectsRequisitesTypes()
    {
        // The combo is filled only on the first visit, so coming back to this page keeps the type
        // chosen earlier.
        if (cbProjectsRequisitesTypes.Items.Count == 0)
        {
            cbProjectsRequisitesTypes.Items.AddRange(allSystemDirectories.OrderBy(t => t.Name).ToArray());
            cbProjectsRequisitesTypes.DisplayMember = "Name";
            // A synthetic entry with the Guid.Empty id goes at index 0 and is selected, so the
            // full requisite list is shown by default.
            var allProjectsRequisitesType = new BasicDirectory { Id = Guid.Empty.ToString(), Name = "Показать все реквизиты" };
            cbProjectsRequisitesTypes.Items.Insert(0, allProjectsRequisitesType);
            cbProjectsRequisitesTypes.SelectedItem = allProjectsRequisitesType;
        }
    }

    /// <summary>
    /// Проверка корректности связывания
    /// </summary>
    private void ValidateRequisitesAssociations()
    {
        // Enables Next without checking any binding.
        btnNext.Enabled = true;
    }

    /// <summary>
    /// Проверка корректности связывания на странице связывания реквизитов проекта
    /// </summary>
    private void ValidateProjectsRequisitesPage()
    {
        // The checkbox switches the whole page. When it is checked, Detach needs a selected row
        // with a bound requisite, and Attach needs a selected row and a selected requisite.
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

    /// <summary>
    /// Runs only while a row and a requisite are both selected, which the enabling rules ensure;
    /// both index [0] and SelectedItem depend on it.
    /// </summary>
    private void btnAttachProjectRequisite_Click(object sender, EventArgs e)
    {
        lvProjectsRequisitesAssociations.BeginUpdate();
        var fieldId = (int)lvProjectsRequisitesAssociations.SelectedItems[0].Tag;
        var directoryField = (BasicField)lbProjectsRequisites.SelectedItem;

        // Отвязка возможных старых поключений
        foreach (ListViewItem item in lvProjectsRequisitesAssociations.Items)
            if ((string)item.SubItems[1].Tag == directoryField.Id)
            {
                item.SubItems[1].Tag = null;
                item.SubItems[1].Text = string.Empty;
            } 

        // Связывание
        SettingsManager.Instance.AddFieldAssociation(directoryField.Id, fieldId);
        lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Text = directoryField.Name;
        lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = directoryField.Id;
        lvProjectsRequisitesAssociations.EndUpdate();
        ValidateRequisitesAssociations();

    }

    private void btnDetachProjectRequisite_Click(object sender, EventArgs e)
    {
        lvProjectsRequisitesAssociations.BeginUpdate();
        var fieldId = (int)lvProjectsRequisitesAssociations.SelectedItems[0].Tag;
        // The association is removed by column id, the key this page stores in the row Tag.
        SettingsManager.Instance.RemoveFieldAssociation(fieldId);
        lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Text = string.Empty;
        lvProjectsRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = null;
        lvProjectsRequisitesAssociations.EndUpdate();
    }

    private void lbProjectsRequisites_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Enables Attach whenever a column row is selected; it does not check the load checkbox.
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
            btnAttachProjectRequisite.Enabled = btnDetachProjectRequisite.Enabled = false;
    }

    private void cbProjectsRequisitesTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
        var projectType = (BasicDirectory)cbProjectsRequisitesTypes.SelectedItem;

        if (projectType != null)
        {
            var service = ServiceManager.Current.Service;
            // "Show all" sends Guid.Empty here, matching the initial load; any other entry sends
            // that directory's Id.
            projectsRequisites = service.GetSystemDirectoryFieldsByDirectoryTemplate(projectType.Id).ToList();

            lbProjectsRequisites.BeginUpdate();
            lbProjectsRequisites.Items.Clear();
            lbProjectsRequisites.Items.AddRange(projectsRequisites.ToArray());
            lbProjectsRequisites.DisplayMember = "Name";
            lbProjectsRequisites.EndUpdate();
            // The refilled list has no requisite chosen, so there is nothing to attach.
            btnAttachProjectRequisite.Enabled = false;
        }
    }

    private void chkLoadProjectsRequisites_CheckedChanged(object sender, EventArgs e)
    {
        ValidateProjectsRequisitesPage();
    }

    /// <summary>
    /// Загрузка третьей страницы
    /// </summary>
    private void LoadThirdPage()
    {
        // roboSelect lets this tab change pass tcSteps_Selecting.
        roboSelect = true;
        tcSteps.SelectedTab = tcSteps.TabPages[2];
        roboSelect = false;

        lbDirectoriesRequisites.Enabled = false;
        lblWaitDirectoriesRequisites.Visible = true;
        // On the last page Get takes the place of Next. It stays disabled until
        // ValidateDirectoriesRequisitesAssociations enables it, and Prev stays visible from page
        // two.
        btnNext.Visible = false;
        btnGet.Visible = true;
        btnGet.Enabled = false;

        btnAttachDirectoryRequisite.Enabled = false;
        btnDetachDirectoryRequisite.Enabled = false;

        // Repaints so the wait label shows during the blocking refresh calls below.
        Update();

        UpdateAssociatedDirectoriesRequisites();
        UpdateDirectoriesRequisitesAssociations();
        UpdateDiectoriesRequisites();
        UpdateDirectories();

        lblWaitDirectoriesRequisites.Visible = false;

        if (lvDirectoriesRequisitesAssociations.Items.Count != 0)
        {
            lbDirectoriesRequisites.Enabled = true; 
            if (lbDirectoriesRequisites.Items.Count != 0)
                lbDirectoriesRequisites.SelectedIndex = 0;
        }
        ValidateDirectoriesRequisitesAssociations();
        ValidateDirectoriesRequisitesPage();
    }

    /// <summary>
    /// Обновление списка колонок MS Project, доступных для связывания с реквизитами справочников
    /// </summary>
    private void UpdateAssociatedDirectoriesRequisites()
    {
        associatedDirectoriesRequisites.Clear();

        // Колонки MS Project, которые уже связаны с реквизитами проектов
        var projectsUsedColumns = allProjectsFieldsAssociations.Select(df => df.MSProjectFieldId);
        // Mirrors page two: columns already used by project associations are left out.
        var reqs = allFields.FindAll(f => !projectsUsedColumns.Contains((int)f.Field));
        associatedDirectoriesRequisites.AddRange(reqs);

        associatedDirectoriesRequisites = associatedDirectoriesRequisites.OrderBy(r => OfficeUtils.OfficeUtils.GetFieldTitle(application, r)).ToList();
    }

    /// <summary>
    /// Обновление списка ассоциаций реквизитов справочников 
    /// </summary>
    private void UpdateDirectoriesRequisitesAssociations()
    {
        lvDirectoriesRequisitesAssociations.BeginUpdate();
        lvDirectoriesRequisitesAssociations.Items.Clear();

        foreach (var requisite in associatedDirectoriesRequisites)
        {
            BasicDirectoryField beField = null;
            // The match needs both field Id and DirectoryId, because the same field Id can appear
            // under more than one directory.
            var directoryFieldAssociation = allDirectoriesFieldsAssociations.FirstOrDefault(a => a.MSProjectFieldId == (int)requisite.Field);
            if (directoryFieldAssociation != null)
                beField = allDirectoriesRequisites.FirstOrDefault(r => r.Id == directoryFieldAssociation.FieldId && r.DirectoryId == directoryFieldAssociation.DirectoryId);

            var item = new ListViewItem { Text = OfficeUtils.OfficeUtils.GetFieldTitle(application, requisite), Tag = (int)requisite.Field };
            string text = string.Empty;
            object tag = null;
            // The title and the composite tag are set only for a resolved field; otherwise the row
            // shows an empty text and a null tag, meaning unbound.
            if (beField != null && directoryFieldAssociation != null)
            {
                text = GetDirectoryRequisiteAssociationTitle(beField);
                tag = GetDirectoryRequisiteAssociationTag(beField);
            }
            item.SubItems.Add(new ListViewItem.ListViewSubItem { Text = text, Tag = tag });
            lvDirectoriesRequisitesAssociations.Items.Add(item);
        }
        lvDirectoriesRequisitesAssociations.EndUpdate();
    }

    /// <summary>
    /// Обновление списка реквизитов справочника
    /// </summary>
    private void UpdateDiectoriesRequisites()
    {
        lbDirectoriesRequisites.BeginUpdate();
        lbDirectoriesRequisites.Items.Clear();
        // Fills the list from directoriesRequisites, which cbDirectories_SelectedIndexChanged
        // replaces with the fields of the chosen directory.
        lbDirectoriesRequisites.SelectedIndexChanged += lbDirectoriesRequisites_SelectedIndexChanged;
        lbDirectoriesRequisites.Items.AddRange(directoriesRequisites.ToArray());
        lbDirectoriesRequisites.DisplayMember = "Name";
        lbDirectoriesRequisites.EndUpdate();
    }

    /// <summary>
    /// Обновление списка справочников
    /// </summary>
    private void UpdateDirectories()
    {
        // The combo is filled only on the first visit. Selecting the first directory raises
        // cbDirectories_SelectedIndexChanged, which loads that directory's fields.
        if (cbDirectories.Items.Count == 0)
        {
            cbDirectories.Items.AddRange(allDirectories.ToArray());
            cbDirectories.DisplayMember = "Name";
            cbDirectories.SelectedItem = allDirectories.FirstOrDefault();
        }
    }

    /// <summary>
    /// Проверка корректности связывания
    /// </summary>
    private void ValidateDirectoriesRequisitesAssociations()
    {
        // Enables Get without checking any binding.
        btnGet.Enabled = true;
    }

    /// <summary>
    /// Проверка корректности связывания на странице связывания реквизитов справочников
    /// </summary>
    private void ValidateDirectoriesRequisitesPage()
    {
        // Same rules as page two, applied to the directory controls.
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
            btnAttachDirectoryRequisite.Enabled = btnDetachDirectoryRequisite.Enabled = false;
    }

    /// <summary>
    /// Событие изменения выбранного типа справочника
    /// </summary>
    private void cbDirectories_SelectedIndexChanged(object sender, EventArgs e)
    {
        var selectedDirectory = (BasicDirectory)cbDirectories.SelectedItem;

        if (selectedDirectory != null)
        {
            var service = ServiceManager.Current.Service;
            // The chosen directory's Id is the template passed to the service.
            directoriesRequisites = service.GetDirectoryFieldsByDirectoryTemplate(selectedDirectory.Id).ToList();

            lbDirectoriesRequisites.BeginUpdate();
            lbDirectoriesRequisites.Items.Clear();
            lbDirectoriesRequisites.Items.AddRange(directoriesRequisites.ToArray());
            lbDirectoriesRequisites.DisplayMember = "Name";
            lbDirectoriesRequisites.EndUpdate();
            // The refilled list has no field chosen, so there is nothing to attach.
            btnAttachDirectoryRequisite.Enabled = false;
        }
    }

    private void btnAttachDirectoryRequisite_Click(object sender, EventArgs e)
    {
        lvDirectoriesRequisitesAssociations.BeginUpdate();
        var fieldId = (int)lvDirectoriesRequisitesAssociations.SelectedItems[0].Tag;
        var directoryField = (BasicDirectoryField)lbDirectoriesRequisites.SelectedItem;
        // The composite tag is what rows are compared on, so the same field Id under another
        // directory does not clear that row.
        string tag = GetDirectoryRequisiteAssociationTag(directoryField);
        // Отвязка возможных старых поключений
        foreach (ListViewItem item in lvDirectoriesRequisitesAssociations.Items)
            if ((string)item.SubItems[1].Tag == tag)
            {
                item.SubItems[1].Tag = null;
                item.SubItems[1].Text = string.Empty;
            } 

        // Связывание
        SettingsManager.Instance.AddDirectoryFieldAssociation(directoryField.Id, fieldId, directoryField.DirectoryId);
        lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Text = GetDirectoryRequisiteAssociationTitle(directoryField);
        lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = tag;
        lvDirectoriesRequisitesAssociations.EndUpdate();
        ValidateDirectoriesRequisitesAssociations();

    }

    /// <summary>
    /// The field's DirectoryId must match an entry in allDirectories. For a field "Code" in
    /// directory "Units", the title is "Code/Units".
    /// </summary>
    private string GetDirectoryRequisiteAssociationTitle(BasicDirectoryField directoryField)
    {
        return String.Join("/", directoryField.Name,
            allDirectories.FirstOrDefault(d => d.Id == directoryField.DirectoryId).Name);
    }

    /// <summary>
    /// For field Id "f1" in directory "d7", the tag is "f1;d7"; this is the value stored in and
    /// compared against the sub-item Tag.
    /// </summary>
    private string GetDirectoryRequisiteAssociationTag(BasicDirectoryField directoryField)
    {
        return String.Join(";", directoryField.Id, directoryField.DirectoryId);
    }

        private void btnDetachDirectoryRequisite_Click(object sender, EventArgs e)
    {
        lvDirectoriesRequisitesAssociations.BeginUpdate();
        var fieldId = (int)lvDirectoriesRequisitesAssociations.SelectedItems[0].Tag;
        // The association is removed by column id alone.
        SettingsManager.Instance.RemoveDirectoryFieldAssociation(fieldId);
        lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Text = string.Empty;
        lvDirectoriesRequisitesAssociations.SelectedItems[0].SubItems[1].Tag = null;
        lvDirectoriesRequisitesAssociations.EndUpdate();
    }

    private void lbDirectoriesRequisites_SelectedIndexChanged(object sender, EventArgs e)
    {
            // Enables Attach whenever a column row is selected, the same as on page two.
            btnAttachDirectoryRequisite.Enabled = lvDirectoriesRequisitesAssociations.SelectedItems.Count != 0;
    }
    /// <summary>
    /// Событие нажатия отмены
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
       // Closing the form leads to Dispose, which removes the service subscription.
       Close();
    }

    /// <summary>
    /// Событие нажатия кнопки "Далее"
    /// </summary>
    private void btnNext_Click(object sender, EventArgs e)
    {
        // Only steps 2 and 3 load a page here. Next is hidden on page three, so the step cannot go
        // past 3.
        currentStep++;
        switch (currentStep)
        {
            case 2: LoadSecondPage(); break;
            case 3: LoadThirdPage(); break;
        }
    }

    /// <summary>
    /// Событие нажатия кнопки "Назад"
    /// </summary>
    private void btnPrev_Click(object sender, EventArgs e)
    {
        // Going back from step 3 loads page two again, which rebuilds its column and requisite
        // lists from the current field lists.
        currentStep--;
        switch (currentStep)
        {
            case 1: LoadFirstPage(); break;
            case 2: LoadSecondPage(); break;
            case 3: LoadThirdPage(); break;
        }
    }

        /// <summary>
        /// Событие изменения вкладки
        /// </summary>
        private void tcSteps_Selecting(object sender, TabControlCancelEventArgs e)
        { if (!roboSelect) e.Cancel = true; }

        /// <summary>
        /// Событие нажатия кнопки "Загрузить"
        /// </summary>
        private void btnGet_Click(object sender, EventArgs e)
        {
            DownloadManager downloader = new DownloadManager();
            // A project must be selected. A selected placeholder node carries its parent's project
            // in Tag, so that parent is what gets imported.
            if (tvProjectsTree.SelectedNode != null)
            {
                lbStatus.Text = "Выполняется импорт проектов. Пожалуйста ждите...";
                btnGet.Enabled = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                // Refresh repaints the status text and the hidden buttons before the download,
                // which blocks the form.
                Refresh();
                string typeProjects = "Старт импорта проектов...";
                if (cbWithResources.Checked) typeProjects = "Старт импорта проектов с ресурсами...";

                LogManager.Write(typeProjects, "");

                // Settings are saved before the download, so the bindings made on pages two and
                // three are persisted even if the download fails.
                SettingsManager.Instance.SaveSettings();

                // An unchecked load box sends an empty array, so values of that kind are not
                // loaded. cbWithResources decides whether resources are included.
                downloader.DownloadProjects(application, ((BasicProject)tvProjectsTree.SelectedNode.Tag).UID, cbWithResources.Checked,
                                            chkLoadProjectsRequisites.Checked ? allProjectsFieldsAssociations.ToArray() : new BasicDirectoryFieldAssociation[0],
                                            chkLoadDirectoriesRequisites.Checked ? allDirectoriesFieldsAssociations.ToArray() : new BasicDirectoryFieldAssociation[0]);
                LogManager.Write("Импорт проектов закончен.", "");
                // The form closes as soon as DownloadProjects returns.
                Close();
            }
            else
                MessageBox.Show("Не выбран проект для загрузки", IntegrationManager.Version + " Внимание");
        }

        #endregion

        #region Автогенерируемые

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The shared proxy must not keep calling back into this form after it is gone.
            if (disposing && service != null)
            {
                service.GetProjectsNewCompleted -= service_GetProjectsNewCompleted;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Конструктор формы
        /// </summary>
        private void InitializeComponent()
        {
            tvProjectsTree = new System.Windows.Forms.TreeView();
            btnGet = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            cbWithResources = new System.Windows.Forms.CheckBox();
            tbFind = new System.Windows.Forms.TextBox();
            btnFind = new System.Windows.Forms.Button();
            lbStatus = new System.Windows.Forms.Label();
            reb = new System.Windows.Forms.RichTextBox();
            tcSteps = new System.Windows.Forms.TabControl();
            tpSelectProjects = new System.Windows.Forms.TabPage();
            tpProjectRequisitesBinding = new System.Windows.Forms.TabPage();
            cbProjectsRequisitesTypes = new System.Windows.Forms.ComboBox();
            btnDetachProjectRequisite = new System.Windows.Forms.Button();
            lblWaitProjectsRequisites = new System.Windows.Forms.Label();
            btnAttachProjectRequisite = new System.Windows.Forms.Button();
            lbProjectsRequisites = new System.Windows.Forms.ListBox();
            label7 = new System.Windows.Forms.Label();
            chkLoadProjectsRequisites = new System.Windows.Forms.CheckBox();
            label4 = new System.Windows.Forms.Label();
            lvProjectsRequisitesAssociations = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            tpDirectoriesRequisitesBinding = new System.Windows.Forms.TabPage();
            cbDirectories = new System.Windows.Forms.ComboBox();
            btnDetachDirectoryRequisite = new System.Windows.Forms.Button();
            lblWaitDirectoriesRequisites = new System.Windows.Forms.Label();
            btnAttachDirectoryRequisite = new System.Windows.Forms.Button();
            lbDirectoriesRequisites = new System.Windows.Forms.ListBox();
            label9 = new System.Windows.Forms.Label();
            chkLoadDirectoriesRequisites = new System.Windows.Forms.CheckBox();
            label10 = new System.Windows.Forms.Label();
            lvDirectoriesRequisitesAssociations = new System.Windows.Forms.ListView();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            btnNext = new System.Windows.Forms.Button();
            btnPrev = new System.Windows.Forms.Button();
            tcSteps.SuspendLayout();
            tpSelectProjects.SuspendLayout();
            tpProjectRequisitesBinding.SuspendLayout();
            tpDirectoriesRequisitesBinding.SuspendLayout();
            SuspendLayout();

            tvProjectsTree.Location = new System.Drawing.Point(6, 33);
            tvProjectsTree.Name = "tvProjectsTree";
            tvProjectsTree.Size = new System.Drawing.Size(954, 178);
            tvProjectsTree.TabIndex = 0;
            tvProjectsTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(tvProjectsTree_BeforeExpand);

            btnGet.Location = new System.Drawing.Point(795, 262);
            btnGet.Name = "btnGet";
            btnGet.Size = new System.Drawing.Size(92, 25);
            btnGet.TabIndex = 1;
            btnGet.Text = "Загрузить";
            btnGet.UseVisualStyleBackColor = true;
            btnGet.Click += new EventHandler(btnGet_Click);

            btnCancel.Location = new System.Drawing.Point(893, 262);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(92, 25);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Отмена";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            cbWithResources.AutoSize = true;
            cbWithResources.Location = new System.Drawing.Point(17, 262);
            cbWithResources.Name = "cbWithResources";
            cbWithResources.Size = new System.Drawing.Size(145, 17);
            cbWithResources.TabIndex = 3;
            cbWithResources.Text = "Загрузить с ресурсами";
            cbWithResources.UseVisualStyleBackColor = true;
            cbWithResources.CheckedChanged += new System.EventHandler(cbWithResources_CheckedChanged);

            tbFind.Location = new System.Drawing.Point(6, 7);
            tbFind.Name = "tbFind";
            tbFind.Size = new System.Drawing.Size(864, 20);
            tbFind.TabIndex = 4;
            tbFind.PreviewKeyDown += new PreviewKeyDownEventHandler(tbFind_PreviewKeyDown);
            btnFind.Location = new System.Drawing.Point(876, 7);
            btnFind.Name = "btnFind";
            btnFind.Size = new System.Drawing.Size(84, 21);
            btnFind.TabIndex = 5;
            btnFind.Text = "Найти";
            btnFind.UseVisualStyleBackColor = true;
            btnFind.Click += new System.EventHandler(btnFind_Click);

            lbStatus.AutoSize = true;
            lbStatus.Location = new System.Drawing.Point(14, 282);
            lbStatus.Name = "lbStatus";
            lbStatus.Size = new System.Drawing.Size(35, 13);
            lbStatus.TabIndex = 6;
            lbStatus.Text = "label1";

            reb.BackColor = System.Drawing.SystemColors.Control;
            reb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            reb.Location = new System.Drawing.Point(13, 298);
            reb.Name = "reb";
            reb.ReadOnly = true;
            reb.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            reb.Size = new System.Drawing.Size(972, 30);
            reb.TabIndex = 10;
            reb.Text = "";

            tcSteps.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            tcSteps.Controls.Add(tpSelectProjects);
            tcSteps.Controls.Add(tpProjectRequisitesBinding);
            tcSteps.Controls.Add(tpDirectoriesRequisitesBinding);

            tcSteps.Location = new System.Drawing.Point(13, 13);
            tcSteps.Name = "tcSteps";
            tcSteps.SelectedIndex = 0;
            tcSteps.Size = new System.Drawing.Size(974, 243);
            tcSteps.TabIndex = 11;
            tcSteps.Selecting += new TabControlCancelEventHandler(tcSteps_Selecting);

            tpSelectProjects.Controls.Add(tvProjectsTree);
            tpSelectProjects.Controls.Add(btnFind);
            tpSelectProjects.Controls.Add(tbFind);
            tpSelectProjects.Location = new System.Drawing.Point(4, 25);
            tpSelectProjects.Name = "tpSelectProjects";
            tpSelectProjects.Padding = new System.Windows.Forms.Padding(3);
            tpSelectProjects.Size = new System.Drawing.Size(966, 214);
            tpSelectProjects.TabIndex = 0;
            tpSelectProjects.Text = "Выбор проектов";
            tpSelectProjects.UseVisualStyleBackColor = true;

            tpProjectRequisitesBinding.Controls.Add(cbProjectsRequisitesTypes);
            tpProjectRequisitesBinding.Controls.Add(btnDetachProjectRequisite);
            tpProjectRequisitesBinding.Controls.Add(lblWaitProjectsRequisites);
            tpProjectRequisitesBinding.Controls.Add(btnAttachProjectRequisite);
            tpProjectRequisitesBinding.Controls.Add(lbProjectsRequisites);
            tpProjectRequisitesBinding.Controls.Add(label7);
            tpProjectRequisitesBinding.Controls.Add(chkLoadProjectsRequisites);
            tpProjectRequisitesBinding.Controls.Add(label4);
            tpProjectRequisitesBinding.Controls.Add(lvProjectsRequisitesAssociations);
            tpProjectRequisitesBinding.Location = new System.Drawing.Point(4, 25);
            tpProjectRequisitesBinding.Name = "tpProjectRequisitesBinding";
            tpProjectRequisitesBinding.Padding = new System.Windows.Forms.Padding(3);
            tpProjectRequisitesBinding.Size = new System.Drawing.Size(966, 214);
            tpProjectRequisitesBinding.TabIndex = 1;
            tpProjectRequisitesBinding.Text = "Связывание реквизитов проектов";
            tpProjectRequisitesBinding.UseVisualStyleBackColor = true;
            tpProjectRequisitesBinding.Click += new EventHandler(tpProjectRequisitesBinding_Click);

            cbProjectsRequisitesTypes.FormattingEnabled = true;
            cbProjectsRequisitesTypes.Location = new System.Drawing.Point(597, 24);
            cbProjectsRequisitesTypes.Name = "cbProjectsRequisitesTypes";
            cbProjectsRequisitesTypes.Size = new System.Drawing.Size(366, 21);
            cbProjectsRequisitesTypes.TabIndex = 25;
            cbProjectsRequisitesTypes.SelectedIndexChanged += new System.EventHandler(cbProjectsRequisitesTypes_SelectedIndexChanged);

            btnDetachProjectRequisite.Location = new System.Drawing.Point(525, 119);
            btnDetachProjectRequisite.Name = "btnDetachProjectRequisite";
            btnDetachProjectRequisite.Size = new System.Drawing.Size(66, 23);
            btnDetachProjectRequisite.TabIndex = 24;
            btnDetachProjectRequisite.Text = "Отвязать";
            btnDetachProjectRequisite.UseVisualStyleBackColor = true;
            btnDetachProjectRequisite.Click += new EventHandler(btnDetachProjectRequisite_Click);

            lblWaitProjectsRequisites.AutoSize = true;
            lblWaitProjectsRequisites.Location = new System.Drawing.Point(429, 27);
            lblWaitProjectsRequisites.Name = "lblWaitProjectsRequisites";
            lblWaitProjectsRequisites.Size = new System.Drawing.Size(90, 13);
            lblWaitProjectsRequisites.TabIndex = 23;
            lblWaitProjectsRequisites.Text = "Идет загрузка...";

            btnAttachProjectRequisite.Location = new System.Drawing.Point(525, 80);
            btnAttachProjectRequisite.Name = "btnAttachProjectRequisite";
            btnAttachProjectRequisite.Size = new System.Drawing.Size(66, 23);
            btnAttachProjectRequisite.TabIndex = 22;
            btnAttachProjectRequisite.Text = "Связать";
            btnAttachProjectRequisite.UseVisualStyleBackColor = true;
            btnAttachProjectRequisite.Click += new EventHandler(btnAttachProjectRequisite_Click);

            lbProjectsRequisites.FormattingEnabled = true;
            lbProjectsRequisites.Location = new System.Drawing.Point(597, 51);
            lbProjectsRequisites.Name = "lbProjectsRequisites";
            lbProjectsRequisites.Size = new System.Drawing.Size(365, 160);
            lbProjectsRequisites.TabIndex = 20;
            lbProjectsRequisites.SelectedIndexChanged += new EventHandler(lbProjectsRequisites_SelectedIndexChanged);

            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label7.Location = new System.Drawing.Point(595, 7);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(128, 13);
            label7.TabIndex = 21;
            label7.Text = "Реквизиты Адванты";

            chkLoadProjectsRequisites.AutoSize = true;
            chkLoadProjectsRequisites.Location = new System.Drawing.Point(3, 7);
            chkLoadProjectsRequisites.Name = "chkLoadProjectsRequisites";
            chkLoadProjectsRequisites.Size = new System.Drawing.Size(240, 17);
            chkLoadProjectsRequisites.TabIndex = 19;
            chkLoadProjectsRequisites.Text = "Загрузить значения реквизитов проектов";
            chkLoadProjectsRequisites.UseVisualStyleBackColor = true;
            chkLoadProjectsRequisites.CheckedChanged += new EventHandler(chkLoadProjectsRequisites_CheckedChanged);

            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label4.Location = new System.Drawing.Point(3, 32);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(179, 13);
            label4.TabIndex = 18;
            label4.Text = "Ассоциированные реквизиты";

            lvProjectsRequisitesAssociations.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            lvProjectsRequisitesAssociations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2 });
            lvProjectsRequisitesAssociations.GridLines = true;
            lvProjectsRequisitesAssociations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvProjectsRequisitesAssociations.HideSelection = false;
            lvProjectsRequisitesAssociations.Location = new System.Drawing.Point(3, 51);
            lvProjectsRequisitesAssociations.MultiSelect = false;
            lvProjectsRequisitesAssociations.Name = "lvProjectsRequisitesAssociations";
            lvProjectsRequisitesAssociations.Size = new System.Drawing.Size(516, 160);
            lvProjectsRequisitesAssociations.TabIndex = 17;
            lvProjectsRequisitesAssociations.UseCompatibleStateImageBehavior = false;
            lvProjectsRequisitesAssociations.View = System.Windows.Forms.View.Details;
            lvProjectsRequisitesAssociations.SelectedIndexChanged += new EventHandler(lvProjectsRequisitesAssociations_SelectedIndexChanged);

            columnHeader1.Text = "Колонка MS Project";
            columnHeader1.Width = 150;

            columnHeader2.Text = "Реквизит Адванты";
            columnHeader2.Width = 148;

            tpDirectoriesRequisitesBinding.Controls.Add(cbDirectories);
            tpDirectoriesRequisitesBinding.Controls.Add(btnDetachDirectoryRequisite);
            tpDirectoriesRequisitesBinding.Controls.Add(lblWaitDirectoriesRequisites);
            tpDirectoriesRequisitesBinding.Controls.Add(btnAttachDirectoryRequisite);
            tpDirectoriesRequisitesBinding.Controls.Add(lbDirectoriesRequisites);
            tpDirectoriesRequisitesBinding.Controls.Add(label9);
            tpDirectoriesRequisitesBinding.Controls.Add(chkLoadDirectoriesRequisites);
            tpDirectoriesRequisitesBinding.Controls.Add(label10);
            tpDirectoriesRequisitesBinding.Controls.Add(lvDirectoriesRequisitesAssociations);
            tpDirectoriesRequisitesBinding.Location = new System.Drawing.Point(4, 25);
            tpDirectoriesRequisitesBinding.Name = "tpDirectoriesRequisitesBinding";
            tpDirectoriesRequisitesBinding.Size = new System.Drawing.Size(966, 214);
            tpDirectoriesRequisitesBinding.TabIndex = 2;
            tpDirectoriesRequisitesBinding.Text = "Связывание реквизитов справочников";
            tpDirectoriesRequisitesBinding.UseVisualStyleBackColor = true;

            cbDirectories.FormattingEnabled = true;
            cbDirectories.Location = new System.Drawing.Point(597, 24);
            cbDirectories.Name = "cbDirectories";
            cbDirectories.Size = new System.Drawing.Size(366, 21);
            cbDirectories.TabIndex = 34;
            cbDirectories.SelectedIndexChanged += new System.EventHandler(cbDirectories_SelectedIndexChanged);

            btnDetachDirectoryRequisite.Location = new System.Drawing.Point(525, 119);
            btnDetachDirectoryRequisite.Name = "btnDetachDirectoryRequisite";
            btnDetachDirectoryRequisite.Size = new System.Drawing.Size(66, 23);
            btnDetachDirectoryRequisite.TabIndex = 33;
            btnDetachDirectoryRequisite.Text = "Отвязать";
            btnDetachDirectoryRequisite.UseVisualStyleBackColor = true;
            btnDetachDirectoryRequisite.Click += new EventHandler(btnDetachDirectoryRequisite_Click);

            lblWaitDirectoriesRequisites.AutoSize = true;
            lblWaitDirectoriesRequisites.Location = new System.Drawing.Point(429, 27);
            lblWaitDirectoriesRequisites.Name = "lblWaitDirectoriesRequisites";
            lblWaitDirectoriesRequisites.Size = new System.Drawing.Size(90, 13);
            lblWaitDirectoriesRequisites.TabIndex = 32;
            lblWaitDirectoriesRequisites.Text = "Идет загрузка...";

            btnAttachDirectoryRequisite.Location = new System.Drawing.Point(525, 80);
            btnAttachDirectoryRequisite.Name = "btnAttachDirectoryRequisite";
            btnAttachDirectoryRequisite.Size = new System.Drawing.Size(66, 23);
            btnAttachDirectoryRequisite.TabIndex = 31;
            btnAttachDirectoryRequisite.Text = "Связать";
            btnAttachDirectoryRequisite.UseVisualStyleBackColor = true;
            btnAttachDirectoryRequisite.Click += new EventHandler(btnAttachDirectoryRequisite_Click);

            lbDirectoriesRequisites.FormattingEnabled = true;
            lbDirectoriesRequisites.Location = new System.Drawing.Point(597, 51);
            lbDirectoriesRequisites.Name = "lbDirectoriesRequisites";
            lbDirectoriesRequisites.Size = new System.Drawing.Size(367, 160);
            lbDirectoriesRequisites.TabIndex = 29;
            lbDirectoriesRequisites.SelectedIndexChanged += new EventHandler(lbDirectoriesRequisites_SelectedIndexChanged);

            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label9.Location = new System.Drawing.Point(594, 6);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(148, 13);
            label9.TabIndex = 30;
            label9.Text = "Реквизиты справочника";
            label9.Click += new EventHandler(label9_Click);

            chkLoadDirectoriesRequisites.AutoSize = true;
            chkLoadDirectoriesRequisites.Location = new System.Drawing.Point(3, 7);
            chkLoadDirectoriesRequisites.Name = "chkLoadDirectoriesRequisites";
            chkLoadDirectoriesRequisites.Size = new System.Drawing.Size(264, 17);
            chkLoadDirectoriesRequisites.TabIndex = 28;
            chkLoadDirectoriesRequisites.Text = "Загрузить значения реквизитов справочников";
            chkLoadDirectoriesRequisites.UseVisualStyleBackColor = true;
            chkLoadDirectoriesRequisites.CheckedChanged += new EventHandler(chkLoadDirectoriesRequisites_CheckedChanged);

            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label10.Location = new System.Drawing.Point(3, 32);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(179, 13);
            label10.TabIndex = 27;
            label10.Text = "Ассоциированные реквизиты";

            lvDirectoriesRequisitesAssociations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader3, columnHeader4 });
            lvDirectoriesRequisitesAssociations.GridLines = true;
            lvDirectoriesRequisitesAssociations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvDirectoriesRequisitesAssociations.HideSelection = false;
            lvDirectoriesRequisitesAssociations.Location = new System.Drawing.Point(3, 51);
            lvDirectoriesRequisitesAssociations.MultiSelect = false;
            lvDirectoriesRequisitesAssociations.Name = "lvDirectoriesRequisitesAssociations";
            lvDirectoriesRequisitesAssociations.Size = new System.Drawing.Size(516, 160);
            lvDirectoriesRequisitesAssociations.TabIndex = 26;
            lvDirectoriesRequisitesAssociations.UseCompatibleStateImageBehavior = false;
            lvDirectoriesRequisitesAssociations.View = System.Windows.Forms.View.Details;
            lvDirectoriesRequisitesAssociations.SelectedIndexChanged += new EventHandler(lvDirectoriesRequisitesAssociations_SelectedIndexChanged);

            columnHeader3.Text = "Колонка MS Project";
            columnHeader3.Width = 150;

            columnHeader4.Text = "Реквизит Адванты/Справочник";
            columnHeader4.Width = 148;

            btnNext.Location = new System.Drawing.Point(697, 262);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(92, 25);
            btnNext.TabIndex = 12;
            btnNext.Text = "Далее";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += new System.EventHandler(btnNext_Click);

            btnPrev.Location = new System.Drawing.Point(599, 262);
            btnPrev.Name = "btnPrev";
            btnPrev.Size = new System.Drawing.Size(92, 25);
            btnPrev.TabIndex = 13;
            btnPrev.Text = "Назад";
            btnPrev.UseVisualStyleBackColor = true;
            btnPrev.Click += new System.EventHandler(btnPrev_Click);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1006, 327);
            Controls.Add(btnPrev);
            Controls.Add(btnNext);
            Controls.Add(tcSteps);
            Controls.Add(reb);
            Controls.Add(btnGet);
            Controls.Add(cbWithResources);
            Controls.Add(lbStatus);
            Controls.Add(btnCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GetWizard";
            Text = "Загрузка проектов из Адванты";
            Load += new EventHandler(GetWizard_Load);
            tcSteps.ResumeLayout(false);
            tpSelectProjects.ResumeLayout(false);
            tpSelectProjects.PerformLayout();
            tpProjectRequisitesBinding.ResumeLayout(false);
            tpProjectRequisitesBinding.PerformLayout();
            tpDirectoriesRequisitesBinding.ResumeLayout(false);
            tpDirectoriesRequisitesBinding.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components;
        private System.Windows.Forms.TreeView tvProjectsTree;
        private System.Windows.Forms.Button btnGet;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbWithResources;
        private System.Windows.Forms.TextBox tbFind;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lbStatus;
        /// <summary>
        /// A read-only note area filled once in PrepareForSelectProjects.
        /// </summary>
        private System.Windows.Forms.RichTextBox reb;
        /// <summary>
        /// The tab headers are shown as flat buttons, but the pages change only through code,
        /// because tcSteps_Selecting cancels user clicks.
        /// </summary>
        private System.Windows.Forms.TabControl tcSteps;
        private System.Windows.Forms.TabPage tpSelectProjects;
        private System.Windows.Forms.TabPage tpProjectRequisitesBinding;
        private System.Windows.Forms.TabPage tpDirectoriesRequisitesBinding;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.ComboBox cbProjectsRequisitesTypes;
        private System.Windows.Forms.Button btnDetachProjectRequisite;
        private System.Windows.Forms.Label lblWaitProjectsRequisites;
        private System.Windows.Forms.Button btnAttachProjectRequisite;
        private System.Windows.Forms.ListBox lbProjectsRequisites;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkLoadProjectsRequisites;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListView lvProjectsRequisitesAssociations;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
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
        private System.Windows.Forms.Button btnPrev;
        #endregion
    }
}
