/*
 * Tests for the report tab, which writes one .xls workbook per part into a chosen folder on a
 * background thread. openReportTab imports three parts with orders on the month's second, third
 * and fourth days, switches to the report tab, clears the import message and sets a fresh output
 * folder. Each test then clicks the output handler and, where a thread starts, waits with
 * waitOutput before checking messages and files. The tests cover the sheet layout, cancelling
 * mid-run, every input check that must stop output before the thread starts, and custom part
 * lists.
 */
namespace zaiko.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// 転がし表出力
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// First day of the current month, so imported orders fall in the month the report tab
        /// offers; the checks test treats the following month as not yet allowed.
        /// </summary>
        private static readonly DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        private static string openReportTab(FormDriver driver, params string[] moreOrders)
        {
            // xunit のテスト用 AppDomain では ApplicationBase の末尾に "/" が無いため、
            // 画面（reportOutput）が探す "<ApplicationBase>template/korokasi.xls" にもひな形を置く
            string applicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // Copies only when ApplicationBase lacks a trailing separator; otherwise plain path
            // concatenation already lands in the template folder.
            if (!applicationBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                Directory.CreateDirectory(applicationBase + "template");
                File.Copy(Path.Combine(applicationBase, "template", "korokasi.xls"), applicationBase + "template/korokasi.xls", true);
            }
            driver.importCsv(first, new[] { "P001,部品A,10," + first.AddDays(1).ToString("yyyy/MM/dd"),
                "P002,部品B,7," + first.AddDays(2).ToString("yyyy/MM/dd"),
                "P003,部品C,3," + first.AddDays(3).ToString("yyyy/MM/dd") }.Concat(moreOrders).ToArray());
            driver.selectTab(2);
            // Drops the import's own message so each test sees only what output reports.
            driver.messages.Clear();
            string output = Path.Combine(driver.folder, "out");
            Directory.CreateDirectory(output);
            driver.get<TextBox>("txtFolderPath").Text = output;
            return output;
        }

        private static string[] writtenFiles(string output)
        {
            return Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void reportWritesEveryPartWithImportedCounts()
        {
            using (FormDriver driver = new FormDriver())
            {
                string output = openReportTab(driver);

                driver.click("butDataOutput_Click");
                driver.waitOutput();

                Assert.Equal(new[] { "ファイルを出力しました" }, driver.messages);
                Assert.Equal(new[] { "P001.xls", "P002.xls", "P003.xls" }, writtenFiles(output));
                HSSFWorkbook workbook;
                using (FileStream file = File.OpenRead(Path.Combine(output, "P001.xls")))
                {
                    workbook = new HSSFWorkbook(file);
                }
                ISheet sheet = workbook.GetSheetAt(0);
                Assert.Equal("部品A", sheet.SheetName);
                // Cell D1 holds the part code and the name, separated by a space.
                Assert.Equal("P001 部品A", sheet.GetRow(0).GetCell(3).StringCellValue);
                // 当月は 9 行目からのブロック
                Assert.Equal(first.Month + "月度", sheet.GetRow(9).GetCell(2).StringCellValue);
                // Indexed by DayOfWeek, which counts Sunday as 0, so the array starts with Sunday.
                string[] week = { "（日）", "（月）", "（火）", "（水）", "（木）", "（金）", "（土）" };
                for (int d = 0; d < DateTime.DaysInMonth(first.Year, first.Month); d++)
                {
                    // Day numbers fill row 11 from column 2 onward, one column per day, with
                    // weekday labels on the row beneath.
                    Assert.Equal(d + 1, sheet.GetRow(11).GetCell(d + 2).NumericCellValue);
                    Assert.Equal(week[(int)first.AddDays(d).DayOfWeek], sheet.GetRow(12).GetCell(d + 2).StringCellValue);
                    // Order counts are text cells on row 16. P001's only order, 10, falls on the
                    // month's second day (d == 1), so every other day holds an empty string.
                    Assert.Equal(d == 1 ? "10" : "", sheet.GetRow(16).GetCell(d + 2).StringCellValue);
                }
            }
        }

        [Fact]
        public void cancelStopsRunningOutput()
        {
            using (FormDriver driver = new FormDriver())
            {
                // Adds 40 parts, P004 to P043, so the run has 43 workbooks to write and the cancel
                // can arrive before all of them are written.
                string[] moreOrders = Enumerable.Range(4, 40).Select(i => "P" + i.ToString("000") + ",部品" + i + ",1," + first.ToString("yyyy/MM/dd")).ToArray();
                string output = openReportTab(driver, moreOrders);

                driver.click("butDataOutput_Click");
                // Cancel is clicked right after starting, while the output thread is expected to
                // still be running.
                driver.click("butCancel_Click");
                driver.waitOutput();

                Assert.Equal(new[] { "データ展開がキャンセルされました。" }, driver.messages);
                // Fewer than 43 files shows that the run stopped early.
                Assert.True(writtenFiles(output).Length < 3 + moreOrders.Length);
            }
        }

        [Fact]
        public void reportChecksStopOutput()
        {
            using (FormDriver driver = new FormDriver())
            {
                string output = openReportTab(driver);
                DateTime nextMonth = first.AddMonths(1);
                // Each case gives the folder, year and month, then the message expected; each case
                // must stop output before the output thread is created.
                string[][] cases =
                {
                    new[] { "", first.ToString("yyyy"), first.ToString("MM"), "出力フォルダを選択ください。" },
                    new[] { Path.Combine(output, "missing"), first.ToString("yyyy"), first.ToString("MM"), "選択したフォルダパスが間違います" },
                    new[] { output, nextMonth.ToString("yyyy"), nextMonth.ToString("MM"), "以前の年月を入力ください。" },
                    new[] { output, first.ToString("yyyy"), first.ToString("MM"), "出力部品種別を選択ください。" },
                    new[] { output, first.ToString("yyyy").Substring(0, 3), first.ToString("MM"), "年に四桁の数字を入力ください。" },
                    new[] { output, first.AddYears(-1).ToString("yyyy"), "1", "01から12まで選択ください" },
                };
                foreach (string[] condition in cases)
                {
                    driver.messages.Clear();
                    // Only the fourth case turns on custom output, with no parts listed, to reach
                    // the parts check; the other cases keep all-parts output.
                    driver.get<RadioButton>("radCustomOutput").Checked = condition == cases[3];
                    driver.get<TextBox>("txtFolderPath").Text = condition[0];
                    driver.get<TextBox>("txtKorogasiYear").Text = condition[1];
                    driver.get<ComboBox>("cbxKorogasiMonth").Text = condition[2];
                    driver.click("butDataOutput_Click");

                    Assert.Equal(new[] { condition[3] }, driver.messages);
                    Assert.Null(driver.get<Thread>("outPutThread"));
                    Assert.Empty(writtenFiles(output));
                }
            }
        }

        [Fact]
        public void customOutputWritesOnlyListedParts()
        {
            using (FormDriver driver = new FormDriver())
            {
                string output = openReportTab(driver);
                ListBox parts = driver.get<ListBox>("lisBuhin");
                ListBox outputParts = driver.get<ListBox>("lisOutputBuhin");
                // The part lists stay disabled until custom output is chosen, and they are
                // disabled again when all-parts output is chosen.
                Assert.False(parts.Enabled);
                driver.get<RadioButton>("radCustomOutput").Checked = true;
                Assert.True(parts.Enabled && outputParts.Enabled);

                parts.SetSelected(0, true);
                parts.SetSelected(2, true);
                driver.click("butAdd_Click");
                parts.ClearSelected();
                parts.SetSelected(1, true);
                driver.click("butAdd_Click");
                // Add appends the selected parts in list order after those already added: A and C
                // first, then B.
                Assert.Equal(new[] { "部品A", "部品C", "部品B" }, outputParts.Items.Cast<object>().Select(outputParts.GetItemText));
                outputParts.ClearSelected();
                outputParts.SetSelected(0, true);
                outputParts.SetSelected(2, true);
                driver.click("butDelete_Click");
                // Delete removes every selected entry, here the first and third, leaving only C.
                Assert.Equal(new[] { "部品C" }, outputParts.Items.Cast<object>().Select(outputParts.GetItemText));

                driver.click("butDataOutput_Click");
                driver.waitOutput();

                Assert.Equal(new[] { "ファイルを出力しました" }, driver.messages);
                Assert.Equal(new[] { "P003.xls" }, writtenFiles(output));
                driver.get<RadioButton>("radAllOutput").Checked = true;
                Assert.False(parts.Enabled || outputParts.Enabled);
            }
        }
    }
}
