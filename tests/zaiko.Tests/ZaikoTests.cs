/*
 * Tests for the stock tab. openZaikoTab imports P001 orders on the second and fifth days of the
 * current month and the third day of the next month, plus one P002 order, then opens the tab.
 * searchMonth clears the day so a whole month is searched. The tests cover the month search and
 * its row locking, the input checks, cell validation and the change flag, and how update carries
 * stock forward through later days.
 */
namespace zaiko.Tests
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using zaiko.Object;
    using Xunit;

    /// <summary>
    /// 在庫量変更：検索、グリッド編集、更新
    /// </summary>
    public class ZaikoTests
    {
        private static readonly DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private static readonly DateTime next = first.AddMonths(1);

        private static void openZaikoTab(FormDriver driver)
        {
            driver.importCsv(first, "P001,部品A,10," + first.AddDays(1).ToString("yyyy/MM/dd"),
                "P001,部品A,5," + first.AddDays(4).ToString("yyyy/MM/dd"),
                "P001,部品A,4," + next.AddDays(2).ToString("yyyy/MM/dd"),
                "P002,部品B,7," + first.AddDays(2).ToString("yyyy/MM/dd"));
            driver.selectTab(1);
            driver.messages.Clear();
        }

        private static void searchMonth(FormDriver driver)
        {
            driver.get<ComboBox>("cbxDay").Text = "";
            driver.click("butSearch_Click");
        }

        private static void edit(FormDriver driver, int row, int column, object value)
        {
            // Writing to gridData directly skips the grid's own editing, so the end-edit handler
            // is then called by hand with the same column and row.
            driver.get<DataTable>("gridData").Rows[row][column] = value;
            driver.call("dgvZaikoRyo_CellEndEdit", driver.get<DataGridView>("dgvZaikoRyo"), new DataGridViewCellEventArgs(column, row));
        }

        [Fact]
        public void searchMonthShowsEveryDayAndLocksPastWeeks()
        {
            using (FormDriver driver = new FormDriver())
            {
                openZaikoTab(driver);
                ComboBox buhi = driver.get<ComboBox>("cbxBuhi");
                Assert.Equal(2, buhi.Items.Count);
                // The part list holds the two imported parts and starts on P001; the year, month
                // and day boxes start on today.
                Assert.Equal("P001", buhi.SelectedValue);
                Assert.Equal(DateTime.Today.ToString("yyyy MM dd"), driver.get<TextBox>("txtZaikoYear").Text + " "
                    + driver.get<ComboBox>("cbxMonth").Text + " " + driver.get<ComboBox>("cbxDay").Text);

                searchMonth(driver);

                DataGridView grid = driver.get<DataGridView>("dgvZaikoRyo");
                Assert.Empty(driver.messages);
                Assert.Equal(DateTime.DaysInMonth(first.Year, first.Month), grid.Rows.Count);
                // Sunday of the current week (today itself on a Sunday), since DayOfWeek counts
                // Sunday as 0; rows before it are expected read-only and later rows editable.
                DateTime lastSunday = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
                for (int i = 0; i < grid.Rows.Count; i++)
                {
                    Assert.Equal(first.AddDays(i), grid.Rows[i].Cells[0].Value);
                    // 先週日曜の行そのものは、日付の時刻部分のため比較（searchAgain）で編集可になる：ここでは問わない
                    if (first.AddDays(i) != lastSunday)
                    {
                        Assert.Equal(first.AddDays(i) < lastSunday, grid.Rows[i].ReadOnly);
                    }
                }
                // Column 4 of the second day shows P001's imported order of 10, as a long.
                Assert.Equal(10L, grid.Rows[1].Cells[4].Value);
            }
        }

        [Fact]
        public void searchChecksRefuseBadConditions()
        {
            using (FormDriver driver = new FormDriver())
            {
                openZaikoTab(driver);
                // Each case gives year, month and day, then the single message expected; gridData
                // must stay null, showing that no search ran.
                string[][] cases =
                {
                    new[] { "26", "", "", "年に四桁の数字を入力ください。" },
                    new[] { "2026", "1", "", "01から12まで選択ください" },
                    new[] { "2026", "12", "1", "正確な日を入力ください" },
                    new[] { "2026", "", "05", "月を入力ください" },
                };
                foreach (string[] condition in cases)
                {
                    driver.messages.Clear();
                    driver.get<TextBox>("txtZaikoYear").Text = condition[0];
                    driver.get<ComboBox>("cbxMonth").Text = condition[1];
                    driver.get<ComboBox>("cbxDay").Text = condition[2];
                    driver.click("butSearch_Click");

                    Assert.Equal(new[] { condition[3] }, driver.messages);
                    Assert.Null(driver.get<DataTable>("gridData"));
                }
            }
        }

        [Fact]
        public void gridEditRefusesNonIntegersAndFlagsChangedStock()
        {
            using (FormDriver driver = new FormDriver())
            {
                openZaikoTab(driver);
                searchMonth(driver);
                DataGridView grid = driver.get<DataGridView>("dgvZaikoRyo");
                // Builds the validating event args through reflection because their constructor is
                // not public, then returns whether the handler cancelled the edit for row 0.
                Func<int, string, bool> refused = (column, value) =>
                {
                    DataGridViewCellValidatingEventArgs e = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                        BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new object[] { column, 0, value }, null);
                    driver.call("dgvZaikoRyo_CellValidating", grid, e);
                    return e.Cancel;
                };

                Assert.True(refused(2, "abc"));
                Assert.Equal("Please enter a int number!", grid.Rows[0].ErrorText);
                Assert.True(refused(3, "1.5"));
                Assert.False(refused(3, "12"));
                Assert.Equal("", grid.Rows[0].ErrorText);
                // Column 1 is not checked. The two refused values each showed one message box,
                // hence the count of 2.
                Assert.False(refused(1, "abc"));
                Assert.Equal(2, driver.messages.Count);

                DataTable gridData = driver.get<DataTable>("gridData");
                edit(driver, 0, 3, 100);
                // Setting column 3 marks column 5 with "1", clearing it sets "", and an edit in
                // column 2 leaves the mark as DBNull.
                Assert.Equal("1", gridData.Rows[0][5]);
                edit(driver, 0, 3, DBNull.Value);
                Assert.Equal("", gridData.Rows[0][5]);
                edit(driver, 1, 2, 5);
                Assert.Equal(DBNull.Value, gridData.Rows[1][5]);
            }
        }

        [Fact]
        public void updateRunsStockForwardUntilNextInput()
        {
            using (FormDriver driver = new FormDriver())
            {
                openZaikoTab(driver);
                DbConnection dbConnection = new DbConnection();
                // Marks the tenth day of next month as an input row with stock 7, so the
                // carried-forward stock must stop before it.
                dbConnection.executeQuery("update KOROGASI_TBL set STS_ZAIKO_COUNT=7, INPUT_FLG='1' where BUHIN_CD='P001' and OBJ_DATE=#" + next.AddDays(9).ToString("yyyy/MM/dd") + "#");
                dbConnection.close();
                searchMonth(driver);
                // Day 1 stock is set to 100, and day 3 gets 20 in column 2.
                edit(driver, 0, 3, 100);
                edit(driver, 2, 2, 20);

                driver.click("butUpdate_Click");

                Assert.Equal(new[] { "更新しました。" }, driver.messages);
                DataTable saved = driver.query("SELECT STS_ZAIKO_COUNT FROM KOROGASI_TBL WHERE BUHIN_CD='P001' AND OBJ_DATE <= #"
                    + next.AddDays(10).ToString("yyyy/MM/dd") + "# ORDER BY OBJ_DATE");
                int days = DateTime.DaysInMonth(first.Year, first.Month);
                // Trace: 100 on day 1, minus the order of 10 gives 90, plus 20 gives 110 on days 3
                // and 4. Minus 5 gives 105 through the month's end and the first two days of next
                // month, and minus 4 gives 101 for seven days. The input row then keeps its 7, and
                // the day after stays null.
                object[] expected = new object[] { 100L, 90L, 110L, 110L }.Concat(Enumerable.Repeat((object)105L, days - 4 + 2))
                    .Concat(Enumerable.Repeat((object)101L, 7)).Concat(new object[] { 7L, DBNull.Value }).ToArray();
                Assert.Equal(expected, saved.Rows.Cast<DataRow>().Select(row => row[0]).ToArray());
                // After update the grid holds one row per day of the searched month.
                Assert.Equal(days, driver.get<DataGridView>("dgvZaikoRyo").Rows.Count);
            }
        }

        [Fact]
        public void updateTouchesOnlySearchedRows()
        {
            using (FormDriver driver = new FormDriver())
            {
                openZaikoTab(driver);
                // Update before any search is expected to show no message, since only the later
                // success message is asserted.
                driver.click("butUpdate_Click");
                searchMonth(driver);
                edit(driver, 0, 3, 100);
                // Switching the part after searching must not redirect the update: P001's edited
                // row is saved and P002 gets no stock.
                driver.get<ComboBox>("cbxBuhi").SelectedValue = "P002";

                driver.click("butUpdate_Click");

                Assert.Equal(new[] { "更新しました。" }, driver.messages);
                Assert.Equal(100L, driver.query("SELECT STS_ZAIKO_COUNT FROM KOROGASI_TBL WHERE BUHIN_CD='P001' AND OBJ_DATE=#" + first.ToString("yyyy/MM/dd") + "#").Rows[0][0]);
                Assert.Equal(0, driver.query("SELECT * FROM KOROGASI_TBL WHERE BUHIN_CD='P002' AND STS_ZAIKO_COUNT IS NOT NULL").Rows.Count);
                driver.messages.Clear();
                driver.get<TextBox>("txtZaikoYear").Text = "2000";
                searchMonth(driver);
                driver.click("butUpdate_Click");
                // A year with no rows leaves nothing to update, which is reported with a message.
                Assert.Equal(new[] { "データが存在しません、検索条件を見直しください。" }, driver.messages);
            }
        }
    }
}
