/*
 * Keeps one shared, in-memory set of mappings between external field identifiers and MS Project
 * field numbers, split into plain field associations and associations tied to a directory. The
 * object is created on first access to Instance, and it then loads those mappings from
 * settings.json if that file exists. The add and remove calls change only the in-memory lists;
 * nothing reaches disk until SaveSettings runs. Settings can also be imported from or exported to
 * a file the user picks in a Windows file dialog, and an import is written straight back to
 * settings.json.
 */
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.WebServer;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MSProjectCore.Managers
{
    public class SettingsManager
    {
        /// <summary>
        /// The path is relative, so the file is read and written in the process's current working
        /// directory.
        /// </summary>
        private const string SettingsPath = "settings.json";

        private const string JsonFileFilter = "Json files (*.json)|*.json|Text files (*.txt)|*.txt";
        private static SettingsManager instance = null;
        private Settings Settings { get; set; }

        public static SettingsManager Instance
        {
            get
            {
                // The first call builds the instance, and its constructor immediately reads
                // settings from disk.
                return instance ?? (instance = new SettingsManager());
            }
        }

        private SettingsManager()
        {
            ReadSettings();
        }

        public List<BasicDirectoryFieldAssociation> GetFieldsAssociations()
        {
            // If the stored list is null, a new empty list is returned without being stored, so
            // items added to it are not kept.
            return Settings.FieldsAssociations ?? new List<BasicDirectoryFieldAssociation>();
        }

        public List<BasicDirectoryFieldAssociation> GetDirectoryFieldsAssociations()
        {
            return Settings.DirectoryFieldsAssociations ?? new List<BasicDirectoryFieldAssociation>();
        }

        public void AddDirectoryFieldAssociation(string fieldId, int msProjectFieldId, string directoryId)
        {
            // Both removals run before the add, so a pair of field and directory appears only once
            // and each MS Project field ends up mapped to at most one directory field. For
            // example, adding ("a", 7, "d") drops any earlier ("a", *, "d") entry and any entry
            // that uses field 7.
            RemoveDirectoryFieldAssociation(fieldId, directoryId);
            RemoveDirectoryFieldAssociation(msProjectFieldId);
            var newAssoc = new BasicDirectoryFieldAssociation()
            {
                DirectoryId = directoryId,
                FieldId = fieldId,
                MSProjectFieldId = msProjectFieldId,
            };
            Settings.DirectoryFieldsAssociations.Add(newAssoc);
        }

        public void AddFieldAssociation(string fieldId, int msProjectFieldId)
        {
            // As with directory associations, both the old mapping for this field id and any
            // mapping that uses this MS Project field are dropped first, keeping the mapping
            // one-to-one.
            RemoveFieldAssociation(fieldId);
            RemoveFieldAssociation(msProjectFieldId);
            var newAssoc = new BasicDirectoryFieldAssociation()
            {
                FieldId = fieldId,
                MSProjectFieldId = msProjectFieldId,
            };
            Settings.FieldsAssociations.Add(newAssoc);
        }

        public void RemoveDirectoryFieldAssociation(string fieldId, string directoryId)
        {
            // FirstOrDefault removes only the first match; if duplicates were already present, the
            // others remain.
            var association = Settings.DirectoryFieldsAssociations
                .FirstOrDefault(d => d.FieldId == fieldId && d.DirectoryId == directoryId);

            if (association != null)
            {
                Settings.DirectoryFieldsAssociations.Remove(association);
            }
        }

        public void RemoveFieldAssociation(int msProjectFieldId)
        {
            var association = Settings.FieldsAssociations
                .FirstOrDefault(d => d.MSProjectFieldId == msProjectFieldId);

            if (association != null)
            {
                Settings.FieldsAssociations.Remove(association);
            }
        }

        public void RemoveDirectoryFieldAssociation(int msProjectFieldId)
        {
            var association = Settings.DirectoryFieldsAssociations
                .FirstOrDefault(d => d.MSProjectFieldId == msProjectFieldId);

            if (association != null)
            {
                Settings.DirectoryFieldsAssociations.Remove(association);
            }
        }

        public void RemoveFieldAssociation(string fieldId)
        {
            var association = Settings.FieldsAssociations
                .FirstOrDefault(d => d.FieldId == fieldId);

            if (association != null)
            {
                Settings.FieldsAssociations.Remove(association);
            }
        }

        public void RemoveNotExistsDirectoriesFieldsAssociations(BasicDirectoryField[] directoryFields, PjField[] availableTableFields)
        {
            // Two filters run in turn: an association stays only if its directory and field pair
            // still exists, and only if its MS Project number matches an available PjField cast to
            // int. For example, an entry with number 12 is kept only if some available PjField has
            // the value 12.
            Settings.DirectoryFieldsAssociations.RemoveAll(a => !directoryFields.Any(d => d.DirectoryId == a.DirectoryId && d.Id == a.FieldId));
            Settings.DirectoryFieldsAssociations.RemoveAll(a => !availableTableFields.Any(f => (int)f == a.MSProjectFieldId));
        }

        public void RemoveNotExistsFieldsAssociations(BasicField[] fields, PjField[] availableTableFields)
        {
            // This applies the same two-step pruning as for directory associations, but it matches
            // on field id alone.
            Settings.FieldsAssociations.RemoveAll(a => !fields.Any(f => f.Id == a.FieldId));
            Settings.FieldsAssociations.RemoveAll(a => !availableTableFields.Any(f => (int)f == a.MSProjectFieldId));
        }

        public void LoadSettings()
        {
            string contents = string.Empty;
            string filePath = string.Empty;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = JsonFileFilter;
                openFileDialog.RestoreDirectory = true;

                // If the dialog is cancelled, the current settings and settings.json stay as they
                // were.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //Get the path of specified file
                    filePath = openFileDialog.FileName;

                    //Read the contents of the file into a stream
                    var fileStream = openFileDialog.OpenFile();

                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        contents = reader.ReadToEnd();
                        // The imported object replaces the whole settings object, including both
                        // association lists.
                        Settings = JsonConvert.DeserializeObject<Settings>(contents);
                    }

                    // The imported settings are saved at once, so they replace the local
                    // settings.json.
                    SaveSettings();
                }
            }
        }

        public void SaveSettingsToFile()
        {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = JsonFileFilter;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the chosen file is written; settings.json is left unchanged.
                File.WriteAllText(saveFileDialog.FileName, JsonConvert.SerializeObject(Settings));
            }
        }

        public void SaveSettings()
        {
            // The existing file is deleted before the new JSON is written.
            ClearSettingsFile();
            File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(Settings));
        }

        public void ClearSettingsFile()
        {
            if (File.Exists(SettingsPath))
                File.Delete(SettingsPath);
        }

        public void ClearSettings()
        {
            ClearSettingsFile();
            // The in-memory settings are reset to defaults and the file is removed; nothing is
            // written until SaveSettings is called.
            this.Settings = new Settings();
        }

        public void ReadSettings()
        {
            // If the file is missing, a default Settings object is used instead of raising an
            // error.
            if (File.Exists(SettingsPath))
            {
                string contents = File.ReadAllText(SettingsPath);
                Settings = JsonConvert.DeserializeObject<Settings>(contents);
            }
            else
            {
                Settings = new Settings();
            }
        }
    }
}
