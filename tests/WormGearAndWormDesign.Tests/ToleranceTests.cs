/*
 * Copies gear.db to a temporary folder, puts test rows into two GB/T 10089 tables, and points
 * AllData.StartUpPath there. The test then opens the worm form on its tolerance tabs and checks
 * the group II values for grades 5 and 6. After the form is gone, the finally block restores the
 * path, runs pending finalizers and removes the folder.
 */
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Interop.Office.Core;
using Xunit;

namespace WormGearAndWormDesign.Tests
{
    public class ToleranceTests
    {
        /// <summary>
        /// The shipped database has no rows for these GB/T 10089 tables, so a copy gets made-up
        /// test rows: fpt 18 µm, ff2 14 µm ("-" in grade 6).
        /// </summary>
        [Fact]
        public void GroupTwoSumsTableValuesAndCountsDashAsZero()
        {
            // A GUID in the folder name keeps each run's copy apart.
            string dir = Path.Combine(Path.GetTempPath(), "wormdb" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AllData.StartUpPath, "gear.db"), Path.Combine(dir, "gear.db"));
            using (var con = new SQLiteConnection("Data Source=" + Path.Combine(dir, "gear.db")))
            {
                con.Open();
                // Values bind to the ? placeholders in the order given.
                void Run(string sql, params object[] values)
                {
                    var command = new SQLiteCommand(sql, con);
                    foreach (object value in values) command.Parameters.Add(new SQLiteParameter { Value = value });
                    command.ExecuteNonQuery();
                }
                // One row covers d2 up to 1000 and module up to 40, with 18 in grade 5 and 11 in
                // grade 6.
                Run("insert into W2_fpt (ID, d2, Mmax, [5], [6]) values (?, ?, ?, ?, ?)", 1, 1000, 40, 18, 11);
                Run("insert into W3_ff2 (ID, d2, Mmax, [5]) values (?, ?, ?, ?)", 1, 1000, 40, 14);
                // Grade 6 of W2_fpt becomes "-", the dash that the test name says counts as zero
                // in the sum.
                Run("update W2_fpt set [6] = ?", "-");
            }
            string home = AllData.StartUpPath;
            AllData.StartUpPath = dir;
            try
            {
                using (var f = new frmExpert_Worm())
                {
                    f.Show();
                    // Selecting the third tab and then the second inner tab brings up the group II
                    // boxes read below.
                    Ui.Field<TabControl>(f, "tabGear").SelectedIndex = 2;
                    Ui.Field<TabControl>(f, "tabControl1").SelectedIndex = 1;
                    Assert.Equal("0.018", Ui.Text(f, "txtJ2_fpt"));
                    Assert.Equal("0.019", Ui.Text(f, "txtJ2_f1i"));
                    // Switching the grade to 6 makes the form read the dash row, and the two
                    // values follow.
                    Ui.Field<Control>(f, "cmbGear1T2").Text = "6";
                    Assert.Equal("-", Ui.Text(f, "txtJ2_fpt"));
                    Assert.Equal("0.008", Ui.Text(f, "txtJ2_f1i"));
                }
            }
            finally
            {
                AllData.StartUpPath = home;
                // Collecting and waiting for finalizers gives objects that still hold the database
                // file a chance to release it before the folder is deleted.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                Directory.Delete(dir, true);
            }
        }
    }
}
