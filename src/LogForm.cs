using System.Windows.Forms;

namespace MSProjectCore
{
    /// <summary>
    /// Окно лога, в которое LogManager дописывает записи
    /// </summary>
    public partial class LogForm : Form
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public LogForm()
        {
            InitializeComponent();
            Text = $"{IntegrationManager.Version} {Text}";
        }
    }
}
