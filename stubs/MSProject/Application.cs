// Stand-in for MS Project's object model (Microsoft.Office.Interop.MSProject): only the members
// the add-in calls, with MS Project's own names. Not Microsoft's interop assembly.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// The application with its active plan; there is none until a plan file is opened.
    /// </summary>
    public class Application
    {
        public Project ActiveProject { get; private set; }

        /// <summary>
        /// Opens a plan file (MS Project's XML format). With no name the user picks the file in an
        /// open dialog, as MS Project does; a cancelled dialog opens nothing and returns false.
        /// </summary>
        public bool FileOpen(object Name = null, object ReadOnly = null, object Merge = null, object TaskInformation = null,
            object Table = null, object Sheet = null, object NoAuto = null, object UserID = null, object DatabasePassWord = null,
            object FormatID = null, object Map = null, PjPoolOpen openPool = PjPoolOpen.pjPromptPool, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object XMLName = null)
        {
            string path = Name as string;
            if (string.IsNullOrEmpty(path))
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "XML (*.xml)|*.xml" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return false;
                    path = dialog.FileName;
                }
            }
            ActiveProject = PlanFile.Read(path);
            return true;
        }

        /// <summary>
        /// The field's name as MS Project shows it, e.g. "Text1" for pjTaskText1.
        /// </summary>
        public string FieldConstantToFieldName(PjField Field)
        {
            return Field.ToString().Substring("pjTask".Length);
        }

        /// <summary>
        /// The date as text in the default date format, which date properties accept back.
        /// </summary>
        public string DateFormat(object Date, object Format)
        {
            return Convert.ToDateTime(Date).ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
