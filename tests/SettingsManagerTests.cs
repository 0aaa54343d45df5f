/*
 * Checks SettingsManager's rules for column and field pairs, its pruning against current fields
 * and columns, and the import, export and clear commands that go through file dialogs. The manager
 * is a shared instance, so most tests call ClearSettings first. Dialogs are answered by Ui.File
 * steps inside Ui.Run, and files land in the working folder the session set up.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using MSProjectCore.Managers;
using MSProjectCore.WebServer;
using Newtonsoft.Json;
using Xunit;

namespace MSProjectCore.Tests
{
    public class SettingsManagerTests
    {
        public SettingsManagerTests()
        {
            // The session's setup gives the tests their own working folder, where settings.json
            // and the exported files go, whichever test class runs first.
            _ = Session.Root;
        }

        [Fact]
        public void AFieldKeepsOneColumnAndAColumnOneField()
        {
            var settings = SettingsManager.Instance;
            settings.ClearSettings();

            settings.AddFieldAssociation("A", 5);
            settings.AddFieldAssociation("B", 7);
            settings.AddFieldAssociation("A", 7);
            settings.AddDirectoryFieldAssociation("A", 5, "d1");
            settings.AddDirectoryFieldAssociation("A", 6, "d2");
            settings.AddDirectoryFieldAssociation("B", 7, "d1");
            settings.AddDirectoryFieldAssociation("A", 7, "d1");

            // Adding A to column 7 removed both A's earlier pair and B's pair on column 7, so only
            // A,7 remains.
            Assert.Equal(new[] { ("A", 7) }, settings.GetFieldsAssociations().Select(a => (a.FieldId, a.MSProjectFieldId)));
            // A keeps its pair in d2, while A,7 in d1 replaced both A,5 and B,7 in d1. So these
            // rules hold within one directory, and the new pair comes last.
            Assert.Equal(new[] { ("A", 6, "d2"), ("A", 7, "d1") }, settings.GetDirectoryFieldsAssociations().Select(a => (a.FieldId, a.MSProjectFieldId, a.DirectoryId)));
        }
    
        [Fact]
        public void ExportWritesTheMappingsToTheChosenFile()
        {
            var settings = SettingsManager.Instance;
            settings.ClearSettings();
            settings.AddFieldAssociation("A", 5);
            // A full path, since the dialog receives it as typed text.
            string file = Path.GetFullPath("export.json");

            Ui.Run(() => settings.SaveSettingsToFile(), Ui.File(file, "Save"));

            // The exported file is read back as Settings JSON to check its contents.
            var exported = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(file));
            Assert.Equal(new[] { ("A", 5) }, exported.FieldsAssociations.Select(a => (a.FieldId, a.MSProjectFieldId)));
        }

        [Fact]
        public void ClearRemovesSettingsJsonAndTheMappings()
        {
            var settings = SettingsManager.Instance;
            // There is no ClearSettings here: the mapping is added and saved to settings.json in
            // the working folder, so there is a file to remove.
            settings.AddFieldAssociation("A", 5);
            settings.SaveSettings();

            // Runs on the UI thread with no steps, so any message box shown would fail the test.
            Ui.Run(() => settings.ClearSettings());

            Assert.False(File.Exists("settings.json"));
            Assert.Empty(settings.GetFieldsAssociations());
        }

        [Fact]
        public void ImportReplacesAndSavesTheMappingsAndACancelledDialogChangesNothing()
        {
            var settings = SettingsManager.Instance;
            settings.ClearSettings();
            settings.AddFieldAssociation("A", 5);
            string file = Path.GetFullPath("import.json");
            File.WriteAllText(file, "{\"FieldsAssociations\":[],\"DirectoryFieldsAssociations\":[{\"FieldId\":\"F\",\"MSProjectFieldId\":7,\"DirectoryId\":\"D\"}]}");

            // A cancelled dialog leaves the one mapping added above.
            Ui.Run(() => settings.LoadSettings(), Ui.File(null, "Cancel"));
            Assert.Single(settings.GetFieldsAssociations());

            Ui.Run(() => settings.LoadSettings(), Ui.File(file, "Open"));

            Assert.Empty(settings.GetFieldsAssociations());
            Assert.Equal(new[] { ("F", 7, "D") }, settings.GetDirectoryFieldsAssociations().Select(a => (a.FieldId, a.MSProjectFieldId, a.DirectoryId)));
            // Import also saves: settings.json ends up with the same text as the imported file.
            Assert.Equal(File.ReadAllText(file), File.ReadAllText("settings.json"));
        }

        [Fact]
        public void MappingsOfAFieldOrAColumnThatNoLongerExistsArePruned()
        {
            var settings = SettingsManager.Instance;
            settings.ClearSettings();
            settings.AddFieldAssociation("kept", (int)PjField.pjTaskText1);
            settings.AddFieldAssociation("gone", (int)PjField.pjTaskText2);
            settings.AddFieldAssociation("kept too", (int)PjField.pjTaskText3);
            settings.AddDirectoryFieldAssociation("kept", (int)PjField.pjTaskText4, "d");
            settings.AddDirectoryFieldAssociation("kept", (int)PjField.pjTaskText5, "other");
            settings.AddDirectoryFieldAssociation("kept too", (int)PjField.pjTaskText6, "d");
            var columns = new[] { PjField.pjTaskText1, PjField.pjTaskText2, PjField.pjTaskText4, PjField.pjTaskText5 };

            // gone is not among the current fields, and kept too maps to Text3, which is not among
            // the columns, so both pairs are removed.
            settings.RemoveNotExistsFieldsAssociations(new[] { new BasicField { Id = "kept" }, new BasicField { Id = "kept too" } }, columns);
            // A directory pair needs a current field in the same directory and a current column.
            // kept in other and kept too on Text6 are dropped, leaving Text4.
            settings.RemoveNotExistsDirectoriesFieldsAssociations(new[] { new BasicDirectoryField { Id = "kept", DirectoryId = "d" }, new BasicDirectoryField { Id = "kept too", DirectoryId = "d" } }, columns);

            Assert.Equal(new[] { "kept" }, settings.GetFieldsAssociations().Select(a => a.FieldId));
            Assert.Equal(new[] { (int)PjField.pjTaskText4 }, settings.GetDirectoryFieldsAssociations().Select(a => a.MSProjectFieldId));
        }
    }
}
