/*
 * Runs a sign-in dialog that gets an access token through the user's browser and connects the
 * service with it. Connect shows the form modally; the sign-in button saves the settings, starts a
 * local HttpListener on the chosen port, opens the service login page with a return address on
 * that listener, and waits up to three minutes for a GET carrying the token or an error in its
 * query. The click handler sets DialogResult, which closes the dialog, and Connect then acts on OK
 * or Cancel. The token, the cancellation source and the protocol choice are fields shared between
 * the handler and Connect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using MSProjectCore.Managers;
using MSProjectCore.Models;

namespace MSProjectCore
{
    /// <summary>
    /// Форма аутентификации пользователя и подключения к службе
    /// </summary>
    public partial class FormConnect : Form
    {
        #region ... Variables ...

        // Текущее значение токена
        private string token = null;

        /// <summary>
        /// Экземпляр текущего диалога аутентификации
        /// </summary>
        private static FormConnect instance;

        // Источник отмены ожидания ответа от браузера
        private CancellationTokenSource cancellationTokenSource;

        #endregion

        #region ... Properties ...

        /// <summary>
        /// Экземпляр текущего диалога аутентификации
        /// </summary>
        public static FormConnect Instance => instance ?? (instance = new FormConnect());

        #endregion

        #region ... ProtocolsVariables ...

        // Значения протокола по-умолчанию.
        private const string protocolAutoString = "Auto";
        private const string protocolDefaultString = "System Default";
        private const string protocolTls12String = "TLS 1.2";
        private const string protocolSsl30String = "SSL 3.0";
        private const string protocolTls11String = "TLS 1.1";
        private const string protocolTls10String = "TLS 1.0";

        // "Авто" включает в себя суммник протоколов tls11 | tls12.
        const string defaultProtocolString = protocolAutoString;
        private const SecurityProtocolType autoProtocolTypes = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

        /// <summary>Словарь используемых протоколов.</summary>
        Dictionary<string, SecurityProtocolType> protocolValues = new Dictionary<string, SecurityProtocolType>()
        {
            { protocolAutoString, SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 },
            { protocolDefaultString, SecurityProtocolType.SystemDefault },
            { protocolTls12String, SecurityProtocolType.Tls12 },
            { protocolSsl30String, SecurityProtocolType.Ssl3 },
            { protocolTls11String, SecurityProtocolType.Tls11 },
            { protocolTls10String, SecurityProtocolType.Tls },
        };

        // Текущий протокол.
        private string _protocol;

        #endregion

        #region ...Init methods...

        /// <summary>
        /// Private so that the only way to get a form is the Instance property, which builds one
        /// and reuses it.
        /// </summary>
        private FormConnect()
        {
            InitializeComponent();

            // Дополним заголовок окна
            Text = string.Format("{0} {1}", IntegrationManager.Version, Text);
            // Reload drops any unsaved in-memory setting changes, so Load below reads the values
            // last saved to disk.
            Properties.Settings.Default.Reload();
        }

        private void FormConnect_Load(object sender, EventArgs e)
        {
            tbUrl.Text = Properties.Settings.Default.Path;
            InputValidation();

            // протоколы
            if (cmbProtocol.Items.Count > 0)
            {
                // The guard and clear mean a repeated run of this handler never lists a protocol
                // twice.
                cmbProtocol.Items.Clear();
            }

            cmbProtocol.Items.AddRange(protocolValues.Keys.ToArray());

            // Goes through the protocol setter, so a missing or unknown saved value becomes "Auto"
            // before it is selected.
            protocol = Properties.Settings.Default.Protocol;

            // The saved value is now a dictionary key, so it matches a list item; a changed
            // selection also raises cmbProtocol_IndexChanged, which writes the same value back.
            cmbProtocol.SelectedItem = protocol;
        }

        #endregion

        #region ... Вспомогательные методы...

        private SecurityProtocolType securityProtocolType
        {
            // Indexes the dictionary with the current name; this relies on the setter having run,
            // which Load ensures.
            get { return protocolValues[protocol]; }
        }

        private string protocol
        {
            get { return _protocol; }
            // Null, empty or unknown names map to "Auto"; for example a saved "TLS 1.3" is not a
            // key, so the protocol becomes "Auto", which stands for Tls11 | Tls12.
            set { _protocol = (string.IsNullOrEmpty(value) || !protocolValues.ContainsKey(value)) ? protocolAutoString : value; }
        }

        #endregion ...Вспомогательные методы...

        #region ... Events handlers …

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion ... Events handlers …

        #region ... Public methods...

        /// <summary>
        /// Выполняет подключение к службе
        /// </summary>
        internal void Connect()
        {
            // Очищаем индикатор отмена подключения
            ServiceManager.Current.CanceledConnect = false;
            // Cancel is the default so that a failure inside ShowDialog is treated like a user
            // cancel below.
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = ShowDialog();
            }
            catch (Exception ex)
            {
                // Unwraps nested TargetInvocationException layers to show the real message; if an
                // inner exception is null, the ?. falls back to the generic text.
                while (ex is TargetInvocationException)
                    ex = ex.InnerException;

                MessageBox.Show(ex?.Message ?? "При попытке подключения произошла неизвестная ошибка.",
                   "Ошибка при подключении");
            }

            // Retry, set by the click handler after an error, matches neither branch, so nothing
            // more is done here.
            if (result == DialogResult.OK)
            {
                // Подключаемся к сервису
                ServiceManager.Current.Init(tbUrl.Text, token, securityProtocolType);

                //проверка версии расширения на сервере
                VersionManager.CheckSystemVersion(tbUrl.Text);
            }
            else if (result == DialogResult.Cancel)
            {
                // Задача была отменена пользователем; отключаемся
                cancellationTokenSource?.Cancel();
                // Only this branch and the handler's error branch set the flag, so callers can
                // tell a cancelled connection from a completed one.
                ServiceManager.Current.CanceledConnect = true;
            }
        }

        #endregion ... Public methods...

        #region ... InputValidation...

        private void InputValidation()
        {
            // Browser sign-in needs a base address, so the button is only enabled while the URL
            // box holds text.
            btnSignInWithBrowser.Enabled = !(tbUrl.Text.Length == 0);
        }

        private void tbUrl_TextChanged(object sender, EventArgs e)
        {
            InputValidation();
        }

        #endregion ... InputValidation...

        #region ... браузерный вход …

        private void OpenLoginPage(string port)
        {
            // The login path is added with a slash only when the base address lacks one, so the
            // joined address never has a doubled slash.
            string uri = tbUrl.Text;

            // добавляем редирект на локальный обработчик
            string functionalPart = $"{(uri.EndsWith("/") ? "" : "/")}pages/Login.aspx?ClientId=MSProjectPlugin&ReturnUrl=http://localhost:{port}";

            // Запускаем дефолтный браузер
            try
            {
                // With a plain URL, Process.Start on .NET Framework uses the shell, which opens
                // the default browser.
                Process.Start(uri + functionalPart);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Mono on Linux never hands a URL on to xdg-open itself, so it is started directly.
                Process.Start("xdg-open", "\"" + uri + functionalPart + "\"");
            }
        }

        private async Task<LoginResult> OpenLoginPageAndGetTokenAsync(string port)
        {
            // The using block disposes the listener on every exit, including exceptions thrown
            // while waiting.
            using (HttpListener listener = new HttpListener())
            {
                // HttpListener prefixes have to end with a slash; the login page redirects to this
                // same host and port.
                listener.Prefixes.Add("http://localhost:" + port + "/");

                try
                {
                    // запускаем сервер
                    listener.Start();

                    // Открываем браузер со страницей входа
                    OpenLoginPage(port);
                }
                catch (Exception ex)
                {
                    // The port already passed IsPortValid, so the conversion cannot fail here; for
                    // port 80 with an access-denied message an AccessDeniedException advising 1025
                    // to 65535 is thrown, while for port 8080 the original exception is rethrown.
                    if(Convert.ToInt32(port)<1025)
                    {
                        if (ex.Message.Contains("Отказано в доступе") ||
                            ex.Message.Contains("Access denied"))
                        {
                            throw new AccessDeniedException(
                                "Рекомендуется использовать диапазон для порта от 1025 до 65535", ex);
                        }
                    }

                    throw;
                }

                // A new source for each sign-in, kept in a field so that Connect can cancel the
                // wait when the dialog ends with Cancel.
                cancellationTokenSource = new CancellationTokenSource();

                // Отменяем задачу через 3 минуты, если не было получение данных
                cancellationTokenSource.CancelAfter(new TimeSpan(0, 3, 0));

                LoginResult result = null;

                // OPTIONS preflights are answered and the loop keeps waiting; the first GET ends
                // it; any other method is closed without an answer.
                while (!cancellationTokenSource.Token.IsCancellationRequested)
                {
                    var context = await listener.GetContextAsync().AsCancellable(cancellationTokenSource.Token);

                    if (context.Request.HttpMethod == "OPTIONS")
                    {
                        ProcessOptionsResponse(context.Response);
                    }
                    else if (context.Request.HttpMethod == "GET")
                    {
                        // получение переданного токена                        
                        var queryParams = context.Request.QueryString;

                        // A missing query key gives null, so a GET with neither key yields a
                        // result with a null token and a null error.
                        result = new LoginResult()
                        {
                            ErrorMessage = queryParams["error"],
                            TokenValue = queryParams["token"]
                        };

                        // Answers the browser before the loop ends so that its request does not
                        // hang.
                        ProcessResponse(context.Response);
                        break;
                    }
                    else
                        context.Response.Close();
                }

                // Frees the port before the result is handed back.
                listener.Stop();

                // Без GET ожидание заканчивается только отменой или по истечении времени
                if (result == null)
                    throw new TaskCanceledException();

                return result;
            }
        }

        /// <summary>
        /// Sends an empty 200 reply; Close completes and sends the response.
        /// </summary>
        private void ProcessResponse(HttpListenerResponse response)
        {
            response.StatusCode = 200;
            response.StatusDescription = "OK";
            response.Close();
        }
        private void ProcessOptionsResponse(HttpListenerResponse response)
        {
            response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Accept, X-Requested-With");
            response.AddHeader("Access-Control-Allow-Methods", "GET, POST");
            // The browser may cache this preflight answer for 1728000 seconds, which is 20 days.
            response.AddHeader("Access-Control-Max-Age", "1728000");
            response.AppendHeader("Access-Control-Allow-Origin", "*");

            ProcessResponse(response);
        }

        #region ... вход с помощью браузера …

        private async void btnSignInWithBrowser_Click(object sender, EventArgs e)
        {
            // An empty port box falls back to the last saved port.
            string port = string.IsNullOrWhiteSpace(tbPort.Text)
                    ? Properties.Settings.Default.Port
                    : tbPort.Text;

            if (!IsPortValid(port))
            {
                MessageBox.Show("Значение порта должно содержать число от 1 до 65535", IntegrationManager.Version + " Порт некорректен");
                return;
            }

            // обрабатываем введенные данные
            Properties.Settings.Default.Path = tbUrl.Text;
            Properties.Settings.Default.Port = port;
            // DropDownList style and the selection made in Load mean an item is selected here.
            Properties.Settings.Default.Protocol = cmbProtocol.SelectedItem.ToString();

            // сохраняем введенные данные для последующего использования
            Properties.Settings.Default.Save();

            // показывать ли лог
            LogManager.UseLog = cbLog.Checked;

            // Disabled during the wait so that a second click cannot try to start another listener
            // on the same port; finally turns it back on.
            btnSignInWithBrowser.Enabled = false;

            try
            {
                // The await resumes on the UI thread, so the form's controls and DialogResult can
                // be set directly afterwards.
                var loginResult = await OpenLoginPageAndGetTokenAsync(port);

                if (string.IsNullOrWhiteSpace(loginResult.ErrorMessage))
                {
                    // получили токен
                    token = loginResult.TokenValue;

                    // Keeps the token value out of the log; only the fact that it arrived is
                    // written.
                    LogManager.Write("Токен получен", $"{nameof(FormConnect)}.{nameof(btnSignInWithBrowser_Click)}()");

                    // Подключаемся к сервису
                    ServiceManager.Current.Init(tbUrl.Text, loginResult.TokenValue, securityProtocolType);

                    // все процедуры завершены - закрываем окно подключения к сервису
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // Set before the message box, so the flag is already in place when the dialog
                    // closes with Retry.
                    ServiceManager.Current.CanceledConnect = true;

                    // сообщение прерывания выполняения операции
                    MessageBox.Show(EncodeToUtf8(loginResult.ErrorMessage), IntegrationManager.Version + " Ошибка в процессе входа");

                    // все процедуры завершены - закрываем окно подключения к сервису
                    DialogResult = DialogResult.Retry;
                }
            }
            catch (AccessDeniedException ex)
            {
                // The full exception, with the inner listener error, goes to the log, while the
                // user sees only the advice text.
                LogManager.Write(ex.ToString(),
                    $"{nameof(FormConnect)}.{nameof(btnSignInWithBrowser_Click)}()");

                // сообщение прерывания выполняения операции
                MessageBox.Show(ex.Message, IntegrationManager.Version + " Отказано в доступе");

                // все процедуры завершены - закрываем окно подключения к сервису
                DialogResult = DialogResult.Retry;
            }
            catch (TaskCanceledException)
            {
                // сообщение прерывания выполняения операции
                MessageBox.Show("Операция была отменена или истекло время ожидания", IntegrationManager.Version + " Вход через браузер");

                // все процедуры завершены - закрываем окно подключения к сервису
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.ToString(),
                    $"{nameof(FormConnect)}.{nameof(btnSignInWithBrowser_Click)}()");

                // сообщение прерывания выполняения операции
                MessageBox.Show(ex.Message, IntegrationManager.Version + " Ошибка в процессе входа");

                // все процедуры завершены - закрываем окно подключения к сервису
                DialogResult = DialogResult.Retry;
            }
            finally
            {
                btnSignInWithBrowser.Enabled = true;
            }
        }

        /// <summary>
        /// Gets the bytes of the text in the system default code page and reads them back as UTF-8,
        /// which turns UTF-8 bytes that were decoded as that code page back into the intended
        /// characters; plain ASCII passes through unchanged.
        /// </summary>
        private string EncodeToUtf8(string text)
        {
            var bytes = Encoding.Default.GetBytes(text);

            var result = Encoding.UTF8.GetString(bytes);

            return result;
        }
        // Порт может содержать только цифры
        private void tbPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // цифры
            if (char.IsDigit(e.KeyChar))
                return;
            // backspace
            if (char.IsControl(e.KeyChar))
                return;

            // Pasted text never raises KeyPress, so IsPortValid still checks the final value.
            e.Handled = true; // блокируем ввод всего остального
        }
        // Проверяет, что введённое значение - целочисленное положительное
        private bool IsPortValid(string port)
        {
            try
            {
                // A null string converts to 0 and fails the range check; text that is not a number
                // throws FormatException and a value beyond Int32 throws OverflowException, and
                // the catch turns both into false.
                var number = Convert.ToInt32(port);

                // Accepts 1 to 65535; for example "70000" and "0" give false.
                if (number > 0 && number < 65536)
                    return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion … вход с помощью браузера …

        private void cmbProtocol_IndexChanged(object sender, EventArgs e)
        {
            // The setter also maps any unknown item to "Auto".
            protocol = cmbProtocol.SelectedItem.ToString();
        }

        /// <summary>
        /// Its own type lets the click handler tell a refused low port apart from other listener
        /// failures and show only the advice message.
        /// </summary>
        private class AccessDeniedException : Exception
        {
            public AccessDeniedException(string message, Exception inner) : base(message, inner)
            {
            }
        }
    }

    #endregion ... браузерный вход ...

}
