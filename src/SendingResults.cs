using System;
using System.Windows.Forms;

namespace MSProjectCore
{
    /// <summary>
    /// Форма для вывода информации о передаче проектов
    /// </summary>
    public partial class SendingResults : Form
    {
        /// <summary>
        /// Список проектов
        /// </summary>
        string[] Projects;

        /// <summary>
        /// Конструктор
        /// </summary>
        public SendingResults(string result)
        {
            InitializeComponent();
            Text = $"{IntegrationManager.Version} {Text}";
            // Each line of result becomes one list item. A trailing '\n' adds an empty last item,
            // and "\r\n" input leaves a '\r' at the end of each item.
            Projects = result.Split('\n');
        }

        /// <summary>
        /// Загрузка формы
        /// </summary>
        private void SendingResults_Load(object sender, EventArgs e)
        {
            // заполняем список проектов
            lbxResult.Items.Clear();
            foreach (var project in Projects)
            {
                lbxResult.Items.Add(project);
            }
        }

        /// <summary>
        /// Закрыть
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so ShowDialog returns OK.
            Close();
        }
    }
}
