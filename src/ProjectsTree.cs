using System;
using System.Linq;
using System.Windows.Forms;
using MSProjectCore.WebServer;

namespace MSProjectCore
{
    /// <summary>
    /// Дерево существующих потоков
    /// </summary>
    internal partial class ProjectsTree : Form
    {

        /// <summary>
        /// Родительский проект
        /// </summary>
        public BasicProject ParentProject { get; private set; }

        /// <summary>
        /// Признак перехода к созданию проекта
        /// </summary>
        public bool Ready { get; private set; }

        /// <summary>
        /// ID текущего проекта
        /// </summary>
        public string CurrentID { get; private set; }


        /// <summary>
        /// Идентификатор выбранного родительского проекта
        /// </summary>
        public string ParentID { get; private set; }


        /// <summary>
        /// Имя выбранного родительского проекта
        /// </summary>
        public string ParentName { get; private set; }

        /// <summary>
        /// Признак того, что модуль закрывается для создания шаблона
        /// </summary>
        public bool IsTemplate { get; private set; }


        /// <summary>
        /// Все проекты
        /// </summary>
        private BasicProject[] allProjects;

        /// <summary>
        /// Сервис, на событие которого подписано дерево
        /// </summary>
        private MSProjectExchange service;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ProjectsTree(string currentID)
        {
            InitializeComponent();
            Text = $"{IntegrationManager.Version} {Text}";
            CurrentID = currentID;

            // The tree stays inside BeginUpdate until the first response ends it (FillProjectsTree,
            // or a failed request) or no service is found, and the select button stays disabled
            // until FillProjectsTree.
            LoadProjectsTree();
        }

        /// <summary>
        /// Загрузка дерева проектов
        /// </summary>
        private void LoadProjectsTree()
        {
            // скрываем кнопку выбора проекта
            btnSelectParent.Enabled = false;

            // делаем обновление дерева
            twAllProjects.BeginUpdate();
            {
                // получаем сервис
                service = ServiceManager.Current.Service;
                if (service == null)
                {
                    twAllProjects.EndUpdate();
                    return;
                }

                // запрашиваем все проекты пользователя
                service.GetProjectsNewAsync(null);
                lblProgressInfo.Text = "Загрузка...";

                // удаляем старый обработчик
                service.GetProjectsNewCompleted -= service_GetProjectsNewCompleted;

                // среагировать на то,  что уже закончилась загрузка данных
                service.GetProjectsNewCompleted += service_GetProjectsNewCompleted;

                // пишем в лог
                LogManager.WriteBegin("загрузка всех проектов пользователя...'", "ProjectsTree.LoadProjectsTree()");
            }
        }

        /// <summary>
        /// Все проекты загружены, заполняем
        /// </summary>
        private void service_GetProjectsNewCompleted(object sender, GetProjectsNewCompletedEventArgs e)
        {
            // A failed request is reported; a failed first load still ends the tree's update, so
            // the form can be used.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, $"{IntegrationManager.Version} Ошибка загрузки");
                if (twAllProjects.Nodes.Count == 0)
                {
                    lblProgressInfo.Text = string.Empty;
                    twAllProjects.EndUpdate();
                }
                return;
            }

            // если не было проектов, то это первичная загрузка
            if (twAllProjects.Nodes.Count == 0)
            {
                // An empty tree means this is the first response, and the result is the full
                // project list. Later responses hold the subprojects of one expanded node.
                allProjects = e.Result;
                lblProgressInfo.Text = "Уже скоро...";
                FillProjectsTree();
            }
            else
            {
                // процесс пошел, добавляем || расстраиваем подпроекты в нашем древе
                if (e.Result.Length == 0)
                {
                    // With no subprojects returned, the "Загрузка..." placeholder stays under the
                    // node.
                    return;
                }

                // определяемся с родительским узлом
                var parentNode = FindNode(e.Result[0].ParentID);
                if (parentNode == null)
                {
                    return;
                }
                // Clearing drops the placeholder and any children added earlier, so expanding the
                // node again does not duplicate them.
                parentNode.Nodes.Clear();

                // цепхаем
                foreach (var project in e.Result)
                {
                    // CreateNode still looks for children in allProjects, which holds only the
                    // first response.
                    CreateNode(parentNode, project);
                }
            }
            LogManager.WriteEnd($"загружено {e.Result.Length} проектов", "ProjectsTree.service_GetProjectsNewCompleted()");
        }

        /// <summary>
        /// Заполнение дерева проектов
        /// </summary>
        private void FillProjectsTree()
        {
            // Projects whose parent is in the list are placed under it by CreateNode.
            foreach (var bProject in allProjects.Where(b => !allProjects.Any(p => p != null && p.UID == b.ParentID)))
            {
                CreateNode(null, bProject);
            }

            lblProgressInfo.Text = string.Empty;
            twAllProjects.EndUpdate();
            btnSelectParent.Enabled = true;
        }

        /// <summary>
        /// Создание отдельного узла
        /// </summary>
        /// <param name="parentNode">родительская нода</param>
        /// <param name="bProject">проект для создания</param>
        private void CreateNode(TreeNode parentNode, BasicProject bProject)
        {
            // создаем новый узел
            var bpNode = new TreeNode
            {
                Tag = bProject,
                Name = bProject.Name,
                Text = bProject.Name
            };

            // вешаем
            if (parentNode == null)
            {
                lock (twAllProjects)
                {
                    twAllProjects.Nodes.Add(bpNode);
                }
            }
            else
            {
                lock (parentNode)
                {
                    parentNode.Nodes.Add(bpNode);
                }
            }

            // создаем временный узел
            if (bProject.ContainsChilds)
            {
                // создаем новый узел
                var tempNode = new TreeNode()
                {
                    Tag = bProject,
                    Name = @"tempNode",
                    Text = @"Загрузка..."
                };

                // добавляем
                bpNode.Nodes.Add(tempNode);
            }

            // проверяем наличие подуровневых проектов
            var childs = allProjects.Where(bbProject => bbProject != null && bbProject.ParentID == bProject.UID);
            // This recursion ends only if ParentID links in allProjects form no cycle.
            foreach (var child in childs)
            {
                // The placeholder is added before these children. When children exist here, the
                // last node is a real project, and BeforeExpand then skips the server request.
                CreateNode(bpNode, child);
            }
        }

        #region Events

        /// <summary>
        /// Создавать проект в корне
        /// </summary>
        private void btnCreateRoot_Click(object sender, EventArgs e)
        {
            // All parent fields are cleared, so Ready with a null ParentID means the new project
            // goes at the root.
            ParentID = null;
            ParentName = null;
            ParentProject = null;
            IsTemplate = false;
            Ready = true;
            Close();
        }

        /// <summary>
        /// Родительский проект выбран
        /// </summary>
        private void btnSelectParent_Click(object sender, EventArgs e)
        {
            if (twAllProjects.SelectedNode == null)
            {
                return;
            }

            ParentID = ((BasicProject)twAllProjects.SelectedNode.Tag).UID;
            ParentName = ((BasicProject)twAllProjects.SelectedNode.Tag).Name;
            ParentProject = twAllProjects.SelectedNode.Tag as BasicProject;
            IsTemplate = false;

            Ready = true;
            Close();
        }

        /// <summary>
        /// Скрыть форму без перехода к созданию проекта
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            // Ready set to false tells the caller not to create anything.
            Ready = false;
            Close();
        }


        /// <summary>
        /// Поиск проекта по имени
        /// </summary>
        private void btnFindProject_Click(object sender, EventArgs e)
        {
            // если искать нечего, то выходим
            if (string.IsNullOrEmpty(txtFindName.Text))
            {
                return;
            }

            // пробуем найти
            var nodes = twAllProjects.Nodes.Find(txtFindName.Text, true);
            if (nodes.Length == 0)
            {
                return;
            }

            // выделяем первый найденный узел
            twAllProjects.SelectedNode = nodes[0];
            twAllProjects.Focus();
        }

        #endregion

        #region Прогресс и загрузка

        /// <summary>
        /// Получение подпроектов
        /// </summary>
        private void twAllProjects_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // если в текущем доабвлении уже есть элемент, то подпроекты по идее уже загружены
            // отмечено, что мы подгружали подпроекты
            if (e.Node.LastNode.Text == e.Node.LastNode.Name)
            {
                return;
            }

            // получаем сервис
            MSProjectExchange service = ServiceManager.Current.Service;
            if (service == null)
            {
                return;
            }

            // запрашиваем подпоректы
            var lastProject = (BasicProject)e.Node.Tag;
            // The answer arrives in service_GetProjectsNewCompleted, which replaces this node's
            // children. The node expands at once and shows the placeholder until then.
            service.GetProjectsNewAsync(lastProject.UID);

            LogManager.WriteBegin($"загрузка подпроектов для проекта {lastProject.Name}", "GetWizard.tvProjectsTree_BeforeExpand()");
        }

        #endregion

        /// <summary>
        /// Поиск необходимого узла
        /// </summary>
        /// <param name="id">id </param>
        /// <returns>Поиск ноды по ID</returns>
        private TreeNode FindNode(string id)
        {
            // The search is depth-first from the roots and returns the first node whose UID
            // matches.
            return twAllProjects.Nodes.Cast<TreeNode>().Select(node => FindNode(node, id)).FirstOrDefault(res => res != null);
        }

        /// <summary>
        /// Поиск необходимого узла
        /// </summary>
        /// <param name="parentNode">узел</param>
        /// <param name="id">id</param>
        /// <returns>Поиск ноды по ID</returns>
        private TreeNode FindNode(TreeNode parentNode, string id)
        {
            // если нод первого уровня
            if (((BasicProject)parentNode.Tag).UID == id)
            {
                return parentNode;
            }

            // углубляемся
            foreach (TreeNode node in parentNode.Nodes)
            {
                // проверяем наличие
                if (((BasicProject)node.Tag).UID == id)
                {
                    return node;
                }

                // получаем дополнительную точку входа
                var currentNode = FindNode(node, id);
                if (currentNode != null)
                {
                    return currentNode;
                }
            }

            // не нашли
            return null;
        }

        /// <summary>
        /// Создать как шаблон
        /// </summary>
        private void btnCreateTemplate_Click(object sender, EventArgs e)
        {
            ParentID = null;
            ParentName = null;
            ParentProject = null;
            // Same as a root project, except that IsTemplate tells the caller to create a
            // template.
            IsTemplate = true;
            Ready = true;
            Close();
        }
    }
}
