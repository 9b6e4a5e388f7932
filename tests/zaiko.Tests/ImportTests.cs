/*
 * Tests for importing requirement CSV files through FormDriver. They check that the import fills
 * KOROGASI_TBL with one row per part per day and puts each order's count on its day. They also
 * check that a later file replaces orders only from its own date onward, and that importing with
 * no path only shows a prompt.
 */
namespace zaiko.Tests
{
    using System;
    using System.Data;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// データ取り込み：所要量CSV
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void importFillsKorogasiForEveryPartAndDay()
        {
            using (FormDriver driver = new FormDriver())
            {
                driver.importCsv(new DateTime(2026, 11, 1),
                    "P001,部品A,10,2026/11/05", "P002,部品B,7,2026/12/01", "P001,部品A,4,2027/02/28");

                Assert.Equal(new[] { "success" }, driver.messages);
                DataTable korogasi = driver.query("SELECT OBJ_DATE, BUHIN_CD, BUHIN_NAME, JALVELIA_ORDER_COUNT FROM KOROGASI_TBL ORDER BY BUHIN_CD, OBJ_DATE");
                // Both parts get a row for every day from the file date through the last order day
                // inclusive: 30 + 31 + 31 + 28 = 120 days, so 240 rows.
                int days = (new DateTime(2027, 2, 28) - new DateTime(2026, 11, 1)).Days + 1;
                Assert.Equal(2 * days, korogasi.Rows.Count);
                Assert.Equal(new DateTime(2026, 11, 1), korogasi.Rows[0]["OBJ_DATE"]);
                Assert.Equal(new DateTime(2027, 2, 28), korogasi.Rows[days - 1]["OBJ_DATE"]);
                // Rows are sorted by part code and then by date, so index days is the first row of
                // the second part, P002.
                Assert.Equal("部品B", korogasi.Rows[days]["BUHIN_NAME"]);
                string[] counted = korogasi.Rows.Cast<DataRow>().Where(row => row["JALVELIA_ORDER_COUNT"] != DBNull.Value)
                    .Select(row => row["BUHIN_CD"] + " " + ((DateTime)row["OBJ_DATE"]).ToString("yyyy-MM-dd") + " " + row["JALVELIA_ORDER_COUNT"]).ToArray();
                Assert.Equal(new[] { "P001 2026-11-05 10", "P001 2027-02-28 4", "P002 2026-12-01 7" }, counted);
            }
        }

        [Fact]
        public void laterImportReplacesOrdersFromItsDateOnly()
        {
            using (FormDriver driver = new FormDriver())
            {
                driver.importCsv(new DateTime(2026, 11, 1), "P001,部品A,10,2026/11/05", "P001,部品A,8,2026/12/10");
                // The second file's date falls inside the first file's range. The order dated
                // before it is kept, while the order dated after it is replaced by the new file's
                // order.
                driver.importCsv(new DateTime(2026, 12, 1), "P001,部品A,3,2026/12/20");

                DataTable orders = driver.query("SELECT ORDER_OBJ_DATE, ORDER_COUNT FROM CUSTOMER_ORDER ORDER BY ORDER_OBJ_DATE");
                Assert.Equal(new[] { "2026-11-05 10", "2026-12-20 3" },
                    orders.Rows.Cast<DataRow>().Select(row => ((DateTime)row[0]).ToString("yyyy-MM-dd") + " " + row[1]));
                DataTable korogasi = driver.query("SELECT OBJ_DATE, JALVELIA_ORDER_COUNT FROM KOROGASI_TBL WHERE JALVELIA_ORDER_COUNT IS NOT NULL ORDER BY OBJ_DATE");
                Assert.Equal(new[] { "2026-11-05 10", "2026-12-20 3" },
                    korogasi.Rows.Cast<DataRow>().Select(row => ((DateTime)row[0]).ToString("yyyy-MM-dd") + " " + row[1]));
                // The day table is expected to reach the end of the third month after the later
                // file's month, beyond its last order.
                Assert.Equal(new DateTime(2027, 3, 31), driver.query("SELECT OBJ_DATE FROM KOROGASI_TBL ORDER BY OBJ_DATE DESC").Rows[0][0]);
            }
        }

        [Fact]
        public void importWithoutPathAsksForCsv()
        {
            using (FormDriver driver = new FormDriver())
            {
                driver.click("butCsvRead_Click");

                Assert.Equal(new[] { "CSVファイルを選択ください。" }, driver.messages);
                // No rows: the missing-path check stops the import before anything is written.
                Assert.Equal(0, driver.query("SELECT BUHIN_CD FROM CUSTOMER_ORDER").Rows.Count);
            }
        }
    }
}
