/*
 * Asks the connected service for its system version and shows a compatibility warning in a message
 * box when that version is null, lower than RequiredSystemVersion, or cannot be fetched or parsed.
 * Failures are logged before the warning, and the check returns normally in every case, so callers
 * continue once the user dismisses the box.
 */
using MSProjectCore.Managers;
using MSProjectCore.Models;
using System;
using System.Windows.Forms;

namespace MSProjectCore.Managers
{
    public class VersionManager
    {
        /// <summary>
        /// {0} receives the found version as " (x)" or nothing, and {1} receives the required
        /// version.
        /// </summary>
        public const string OldSystemVersionMessage = "Версия системы{0}, к которой вы подключены, не совместима с текущей версией модуля интеграции. Требуется версия системы {1} и выше";

        /// <summary>
        /// Parsed part by part as integers, so "00" counts as 0 and the threshold is effectively
        /// 4.0.5583.
        /// </summary>
        private const string RequiredSystemVersion = "4.00.5583";

        public static void CheckSystemVersion(string url)
        {
            try
            {
                var systemVersion = ServiceManager.Current.Service.GetSystemVersion();

                // The null test runs first, so IsSystemVersionLess never splits a null string.
                if (systemVersion == null || IsSystemVersionLess(systemVersion))
                {
                    ShowSystemVersionLessMessage(systemVersion);
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.ToString(), $"MSProjectExchange.GetSystemVersion() - Получение версии системы");
                ShowSystemVersionLessMessage();
            }
        }

        private static void ShowSystemVersionLessMessage(string systemVersion = null)
        {
            // The leading space and parentheses keep the message sentence readable whether or not
            // a version is known.
            var systemVersionText = systemVersion != null ? $" ({systemVersion})" : String.Empty;
            MessageBox.Show(string.Format(OldSystemVersionMessage, systemVersionText, RequiredSystemVersion), $"{IntegrationManager.Version} Ошибка совместимости", MessageBoxButtons.OK);
        }


        /// <summary>
        /// Compares the first three parts as numbers, one part after another, so "5.0.1" is newer
        /// than "4.00.5583". Fewer than three parts or a non-numeric part throws, and the caller
        /// then shows the warning without a version.
        /// </summary>
        private static bool IsSystemVersionLess(string systemVersion)
        {
            var currentVersionParts = RequiredSystemVersion.Split('.');
            var systemVersionParts = systemVersion.Split('.');

            var systemVersionNum = new Version(Convert.ToInt32(systemVersionParts[0]), Convert.ToInt32(systemVersionParts[1]), Convert.ToInt32(systemVersionParts[2]));

            var currentVersionNum = new Version(Convert.ToInt32(currentVersionParts[0]), Convert.ToInt32(currentVersionParts[1]), Convert.ToInt32(currentVersionParts[2]));

            // Equal versions are not less, so "4.0.5583" passes without a warning.
            if (systemVersionNum < currentVersionNum)
            {
                return true;
            }

            return false;
        }

    }
}
