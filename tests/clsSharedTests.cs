using System;
using System.Data;
using System.IO;
using Xunit;

namespace AttribHideUnHide.Tests
{
    /// <summary>
    /// clsShared reads and writes pathDetails.xml in the current directory, so each test runs in
    /// a folder of its own. Tests of one class never run in parallel.
    /// </summary>
    public class clsSharedTests : IDisposable
    {
        private readonly string stringOldDirectory = Directory.GetCurrentDirectory();
        private readonly string stringTempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public clsSharedTests()
        {
            Directory.CreateDirectory(stringTempDirectory);
            Directory.SetCurrentDirectory(stringTempDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(stringOldDirectory);
            Directory.Delete(stringTempDirectory, true);
        }

        [Fact]
        public void SavedPasswordIsVerifiedAfterReload()
        {
            // The row is saved the way SignUp saves it and read back the way Login reads it.
            var objDataSet = clsShared.GetPathDetails();
            DataRow objDrow = objDataSet.Tables[0].NewRow();
            objDrow["name"] = clsShared.stringUsername;
            objDrow["password"] = clsShared.HashPassword("secret");
            objDataSet.Tables[0].Rows.Add(objDrow);
            objDataSet.WriteXml("pathDetails.xml", XmlWriteMode.WriteSchema);

            string DBPassword = clsShared.GetPathDetails().Tables[0].Rows[0]["password"].ToString();
            Assert.True(clsShared.VerifyPassword("secret", DBPassword));
            Assert.False(clsShared.VerifyPassword("Secret", DBPassword));
        }

        [Fact]
        public void PathIdsAreIntegersThatKeepCountingAfterReload()
        {
            var objDataSet = clsShared.GetPathDetails();
            Assert.Empty(objDataSet.Tables[0].Rows);
            Assert.True(objDataSet.Tables[0].Columns.Contains("password"));

            // Summary reads the id with "as int?" and finds the row with "id = '{0}'". Rows are
            // added as clsShared.AddtoXml adds them, since it references MessageBox, which Mono lacks.
            DataRow objDrow = objDataSet.Tables[1].NewRow();
            objDrow["path"] = "first";
            objDataSet.Tables[1].Rows.Add(objDrow);
            objDataSet.WriteXml("pathDetails.xml", XmlWriteMode.WriteSchema);

            objDataSet = clsShared.GetPathDetails();
            objDrow = objDataSet.Tables[1].NewRow();
            objDrow["path"] = "second";
            objDataSet.Tables[1].Rows.Add(objDrow);
            objDataSet.WriteXml("pathDetails.xml", XmlWriteMode.WriteSchema);

            objDataSet = clsShared.GetPathDetails();
            int? nullableInt = objDataSet.Tables[1].Rows[1]["id"] as int?;
            Assert.NotEqual(objDataSet.Tables[1].Rows[0]["id"] as int?, nullableInt);
            var foundRow = objDataSet.Tables[1].Select(string.Format("id = '{0}'", nullableInt));
            Assert.Equal("second", Assert.Single(foundRow)["path"]);
        }

        [Fact]
        public void VerifyPasswordThrowsOnAStoredValueThatIsNoHash()
        {
            Assert.Throws<FormatException>(() => clsShared.VerifyPassword("secret", "not-a-hash"));
            Assert.Throws<ArgumentException>(() => clsShared.VerifyPassword("secret", "AAAA"));
        }
    }
}
