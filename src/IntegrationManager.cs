/*
 * Entry points for the project and user transfers. Each one first makes sure the application has
 * an active project, opening one through OfficeUtils if there is none. UploadProjects and
 * DownloadProjects return when ServiceManager has no service. Otherwise they run the send or get
 * wizard modally and dispose it afterwards. Begin and end log entries bracket the project check
 * and the wizard run.
 */
using Microsoft.Office.Interop.MSProject;

namespace MSProjectCore
{
    public class IntegrationManager
    {
        public const string AssemblyFileVersion = "2.5.0.0";
        public const string MinSystemVersion = "4.00.5583";
        public const string ProductVersion = "3.0.4";
        public static readonly string Version = $"[v{AssemblyFileVersion}]";

        public void UploadProjects(Application app)
        {
            LogManager.WriteBegin("проверяю 'app.ActiveProject == null'", "IntegrationManager.UploadProjects()");
            // Open is called only when no project is active.
            if (app.ActiveProject == null)
                OfficeUtils.OfficeUtils.Open(app);
            LogManager.WriteEnd("проверил 'app.ActiveProject == null'", "IntegrationManager.UploadProjects()");

            if (ServiceManager.Current.Service == null)
                return;

            LogManager.WriteBegin("открываю 'new SendWizard()", "IntegrationManager.UploadProjects()");
            var send = new SendWizard(app);
            // ShowDialog blocks until the wizard closes, so the end log entry follows the wizard's
            // whole run. A wizard that closed itself at once (nothing to send) is not shown.
            if (!send.IsDisposed)
                send.ShowDialog();
            // Runs whether or not the dialog was shown, so the wizard is released in both cases.
            send.Dispose();
            LogManager.WriteEnd("закрываю 'new SendWizard()", "IntegrationManager.UploadProjects()");
        }

        public void DownloadProjects(Application app)
        {
            LogManager.WriteBegin("проверяю 'app.ActiveProject == null'", "IntegrationManager.DownloadProjects()");
            if (app.ActiveProject == null)
                OfficeUtils.OfficeUtils.Open(app);
            LogManager.WriteEnd("проверил 'app.ActiveProject == null'", "IntegrationManager.DownloadProjects()");

            if (ServiceManager.Current.Service == null)
                return;

            LogManager.WriteBegin("открываю 'new GetWizard()'", "IntegrationManager.DownloadProjects()");
            var download = new GetWizard(app);
            // Unlike SendWizard, this wizard is always shown.
            download.ShowDialog();
            download.Dispose();
            LogManager.WriteEnd("закрыл 'new GetWizard()'", "IntegrationManager.DownloadProjects()");
        }

        public void DownloadUsers(Application app)
        {
            // Если свойство ActiveProject ничего не возвращает, то нужно открыть проект
            if (app.ActiveProject == null)
                OfficeUtils.OfficeUtils.Open(app);

            // There is no service check here because DownloadResources does its own. A new manager
            // per call means its name cache is rebuilt from the project's current resources each
            // time.
            DownloadResourcesManager download = new DownloadResourcesManager();
            download.DownloadResources(app);
        }
    }
}
