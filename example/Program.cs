using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using MSProjectCore;
using MSProjectCore.Managers;
using OfficeUtils;
using Forms = System.Windows.Forms;

namespace Host
{
    /// <summary>
    /// The host's part: does what MS Project and the add-in's ribbon do. Opens the plan, runs one
    /// ribbon command and prints the plan as MS Project would show it.
    /// </summary>
    internal static class Program
    {
        private static readonly string[] Commands = { "upload", "download", "users", "import-settings", "export-settings", "clear-settings" };

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0 || !Commands.Contains(args[0]))
            {
                Console.Error.WriteLine("Host.exe <{0}> [plan file]", string.Join("|", Commands));
                return 2;
            }
            Application app = new Application();
            if (args.Length > 1)
                app.FileOpen(args[1]);

            switch (args[0])
            {
                case "upload":
                    new IntegrationManager().UploadProjects(app);
                    break;
                case "download":
                    new IntegrationManager().DownloadProjects(app);
                    break;
                case "users":
                    new IntegrationManager().DownloadUsers(app);
                    break;
                case "import-settings":
                    SettingsManager.Instance.LoadSettings();
                    break;
                case "export-settings":
                    SettingsManager.Instance.SaveSettingsToFile();
                    break;
                case "clear-settings":
                    SettingsManager.Instance.ClearSettings();
                    break;
            }

            if (app.ActiveProject != null)
                Print(app);

            // MS Project keeps running after a command, so a window the add-in left open (the log)
            // stays until the user closes it.
            Forms.Form open = Forms.Application.OpenForms.Cast<Forms.Form>().FirstOrDefault(f => f.Visible);
            if (open != null)
                Forms.Application.Run(open);
            return 0;
        }

        private static void Print(Application app)
        {
            Project project = app.ActiveProject;
            List<TableField> customColumns = app.GetAvailableFields();
            Console.WriteLine("Задачи:");
            foreach (Task task in project.Tasks)
            {
                Console.WriteLine("{0,3} {1} {2}{3} | {4:g} - {5:g} | ограничение {6} {7} | Text30 {8}",
                    task.ID, task.OutlineLevel, new string(' ', 2 * (task.OutlineLevel - 1)), task.Name,
                    task.Start, task.Finish, (PjConstraintType)task.ConstraintType, task.ConstraintDate, task.Text30);
                string columns = string.Join(", ", customColumns.Where(f => task.GetField(f.Field) != string.Empty)
                    .Select(f => app.GetFieldTitle(f) + ": " + task.GetField(f.Field)));
                if (columns != string.Empty)
                    Console.WriteLine("      {0}", columns);
                foreach (TaskDependency link in task.TaskDependencies.Cast<TaskDependency>().Where(l => l.To.UniqueID == task.UniqueID))
                    Console.WriteLine("      связь от {0} ({1}, задержка {2} мин)", link.From.ID, link.Type, link.Lag);
                foreach (Assignment assignment in task.Assignments)
                    Console.WriteLine("      назначение {0} ({1:P0})", assignment.ResourceName, assignment.Units);
                TimeScaleValues days = task.TimeScaleData(task.Start, task.Finish, PjTaskTimescaledData.pjTaskTimescaledWork, PjTimescaleUnit.pjTimescaleDays);
                foreach (TimeScaleValue day in days.Cast<TimeScaleValue>().Where(d => d.Value.ToString() != string.Empty))
                    Console.WriteLine("      {0:d}: {1} мин", day.StartDate, day.Value);
            }
            Console.WriteLine("Ресурсы:");
            foreach (Resource resource in project.Resources)
                Console.WriteLine("{0,3} {1} | {2} | Text29 {3} | Text30 {4}", resource.ID, resource.Name, resource.EMailAddress, resource.Text29, resource.Text30);
        }
    }
}
