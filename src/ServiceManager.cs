/*
 * Lazily creates one shared ServiceManager that holds the token and the MSProjectExchange proxy.
 * Init builds the proxy from a base URL and keeps it only if its own check passes. The Service
 * getter reconnects whenever the proxy is missing, fails its check or throws. Reconnecting goes
 * through the connect form until a proxy is held or CanceledConnect is set. On cancel, Service
 * returns null, and callers must handle that.
 */
using MSProjectCore.WebServer;
using System;
using System.Net;
using System.Windows.Forms;

namespace MSProjectCore
{
    public class ServiceManager
    {
        private string token;
        public string Token { get { return token; } }

        private MSProjectExchange service { get; set; }

        private bool canceledConnect;
        public bool CanceledConnect
        {
            get { return canceledConnect; }
            // Setting this in either direction drops the proxy, so the next Service read starts
            // the connect flow again.
            set { canceledConnect = value; service = null; }
        }

        private static ServiceManager instance;
        public static ServiceManager Current
        {
            get
            {
                return instance ?? (instance = new ServiceManager());
            }
        }

        /// <summary>
        /// Opens the connect form only when no proxy is held. It returns false if the proxy is
        /// still missing afterwards, and the error box is skipped when the user cancelled.
        /// </summary>
        private bool CheckService()
        {
            if (service == null)
            {
                FormConnect.Instance.Connect();
                if (service == null)
                {
                    if (!CanceledConnect)
                        MessageBox.Show("Ошибка при подключении: сервис не загружен");
                    return false;                    
                }
            }
            return true;
        }

        public void Init(string url, string token, SecurityProtocolType securityProtocolType)
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this choice applies to
            // every later HTTP connection, not only this proxy.
            ServicePointManager.SecurityProtocol = securityProtocolType;
            this.token = token;
            service = new MSProjectExchange
            {
                CookieContainer = new CookieContainer(),
                Url = url
            };
            // Inserts a "/" only when the base URL lacks one, so bases given with or without a
            // trailing slash yield the same endpoint path.
            service.Url += string.Format("{0}components/services/MSProjectexchange.asmx", service.Url.EndsWith("/") ? "" : "/");
            // A proxy whose check failed is not kept, so the connect loop asks again.
            if (!service.CheckService())
                service = null;
        }
        public MSProjectExchange Service
        {
            get
            {
                try
                {
                    if (service == null)
                    {
                        // Repeats the connect form until a proxy exists or the user cancels. On
                        // cancel, the getter falls through and returns null.
                        while (!CheckService())
                        {
                            if (CanceledConnect)
                                break;
                        }
                    }
                    else
                    {
                        if (service.CheckService())
                            service.Timeout = 10 * 60 * 1000;
                        else
                        {
                            service = null;
                            // Drops the failed proxy and re-enters the getter, which then takes
                            // the connect branch.
                            return Service;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the check is logged and then treated like a failed check:
                    // the proxy is dropped and the getter retried.
                    LogManager.Write(ex.ToString(), "Ошибка подключения к сервису");
                    service = null;
                    return Service;
                }
                return service;
            }
        }
    }
}
