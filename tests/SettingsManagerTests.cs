using System.Linq;
using MSProjectCore.Managers;
using Xunit;

namespace MSProjectCore.Tests
{
    public class SettingsManagerTests
    {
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

            Assert.Equal(new[] { ("A", 7) }, settings.GetFieldsAssociations().Select(a => (a.FieldId, a.MSProjectFieldId)));
            Assert.Equal(new[] { ("A", 6, "d2"), ("A", 7, "d1") }, settings.GetDirectoryFieldsAssociations().Select(a => (a.FieldId, a.MSProjectFieldId, a.DirectoryId)));
        }
    }
}
