/*
 * A Windows Forms stock-management screen for parts, organised as three tabs that share one
 * database helper and a few form fields. The import tab reads a requirements CSV into
 * CUSTOMER_ORDER and rebuilds KOROGASI_TBL with one row per part per day, from the file's base
 * date through the end of the month three months later. The stock tab searches one part's daily
 * rows into a grid and lets recent arrival and stock cells be edited. It then recomputes a running
 * stock count forward through the database and writes it back. The export tab copies an Excel
 * template per part on a background thread and fills five monthly blocks from KOROGASI_TBL.
 */
namespace zaiko {
using System;
using System.Drawing;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

using System.Data.OleDb;
   using System.Collections.Generic;
   using System.Text;
   
   using System.Linq;
   using System.Threading;
   using System.ComponentModel;
   using System.Windows.Forms;
   using zaiko.Object;
   
    /// <summary>
    /// Holds the search criteria, the grid's loaded and edited tables, and the part lists for
    /// export. A search must run before an update, because the update and its helper queries use
    /// the part code stored by the last successful search.
    /// </summary>
    public class zaikoKanri : Form
    {
        
        /// <summary>
        /// Rows of the current search, bound to the grid. Columns are in the order OBJ_DATE,
        /// FOB_CHINA, STS_ARRIVAL, STS_ZAIKO_COUNT, JALVELIA_ORDER_COUNT, INPUT_FLG, and the update
        /// code reads them by position 0 to 5, so the SELECT column order must stay the same.
        /// </summary>
        private DataTable gridData;
        
        /// <summary>
        /// Snapshot copied right after the grid is bound, so that the end-of-edit handler can
        /// compare an edited stock cell with the value loaded from the database.
        /// </summary>
        private DataTable saveData;
        
        /// <summary>
        /// Distinct parts from KOROGASI_TBL, filled when the export tab is opened or when "all"
        /// output is chosen. The "all" export iterates this table.
        /// </summary>
        private DataTable lisBuhinData;
        /// <summary>
        /// The user's chosen subset for custom export. It has the same two columns as the part
        /// list, because it starts as a schema-only Clone of it.
        /// </summary>
        private DataTable outputBuhinData;
        
        /// <summary>
        /// Worker thread of the last export run. The cancel button checks it, and it stays null
        /// until an export is started.
        /// </summary>
        private Thread outPutThread;

        public zaikoKanri()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Doubles every single quote so that a value can sit inside a '...' SQL literal; for
        /// example a'b becomes a''b. A null value becomes an empty string, so the literal becomes
        /// ''.
        /// </summary>
        private static string escapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Loads data for the tab being entered: index 1 is the stock-edit tab and index 2 is the
        /// export tab. Index 0 needs no loading.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl _tabMain = (TabControl)sender;
            if (_tabMain.SelectedIndex == 1)
            {
                DbConnection dbConnection = new DbConnection();

                string sqlBuhinSearch = "SELECT BUHIN_CD, BUHIN_NAME  FROM KOROGASI_TBL GROUP BY BUHIN_CD, BUHIN_NAME ORDER BY BUHIN_CD";
                // Distinct part codes and names are taken from KOROGASI_TBL itself, so only parts
                // that already have daily rows can be searched.
                DataTable buhiData = dbConnection.getDataTable(sqlBuhinSearch);
                //データバインド
                cbxBuhi.DataSource = buhiData;
                cbxBuhi.DisplayMember = "BUHIN_NAME";
                cbxBuhi.ValueMember = "BUHIN_CD";

                // The stored part code stays null until the first successful search. On the first
                // visit the first part is preselected; later visits restore the part that was last
                // searched.
                if (this.search_buhi_cd == null)
                {
                    cbxBuhi.SelectedIndex = 0;
                }
                else
                {
                    cbxBuhi.SelectedValue = this.search_buhi_cd;
                }

                DateTime dt = DateTime.Now;

                // Each date field is filled with today's value only while no search has been
                // stored. After a search, coming back to the tab keeps whatever the user last
                // typed.
                if (this.search_year == null)
                {
                    this.txtZaikoYear.Text = dt.Year.ToString();
                }
                if (this.search_month == null)
                {
                    cbxMonth.Text = dt.Month.ToString().PadLeft(2, '0');
                }
                if (this.search_day == null)
                {
                    cbxDay.Text = dt.Day.ToString().PadLeft(2, '0');
                }
            }
             if (_tabMain.SelectedIndex == 2)
            {
                DbConnection dbConnection = new DbConnection();

                string sqlBuhinSearch = "SELECT BUHIN_CD, BUHIN_NAME  FROM KOROGASI_TBL GROUP BY BUHIN_CD, BUHIN_NAME ORDER BY BUHIN_CD";
                // The table is kept in a field as well as bound, because the add button and the
                // "all" export read rows from it by index.
                this.lisBuhinData = dbConnection.getDataTable(sqlBuhinSearch);
                //データバインド
                lisBuhin.DataSource = this.lisBuhinData;
                lisBuhin.DisplayMember = "BUHIN_NAME";
                lisBuhin.ValueMember = "BUHIN_CD";

                // Clone copies only the columns, so the output list starts empty every time the
                // export tab is entered.
                outputBuhinData = this.lisBuhinData.Clone();
                lisOutputBuhin.DataSource = outputBuhinData;
                lisOutputBuhin.DisplayMember = "BUHIN_NAME";
                lisOutputBuhin.ValueMember = "BUHIN_CD";

                DateTime dt = DateTime.Now;
                // The base year and month are defaulted only when they are empty, so values the
                // user typed survive switching tabs.
                if (string.IsNullOrEmpty(this.cbxKorogasiMonth.Text))
                {
                    this.cbxKorogasiMonth.Text = dt.Month.ToString().PadLeft(2, '0');
                }
                if (string.IsNullOrEmpty(this.txtKorogasiYear.Text))
                {
                    this.txtKorogasiYear.Text = dt.Year.ToString();
                }
                
                // Enables the selection list and the add and delete buttons only in custom mode,
                // to match the radio button's current state.
                if (this.radAllOutput.Checked)
                {
                    this.lisBuhin.Enabled = false;
                    this.lisOutputBuhin.Enabled = false;
                    this.butAdd.Enabled = false;
                    this.butDelete.Enabled = false;
                }
                else
                {

                    this.lisBuhin.Enabled = true;
                    this.lisOutputBuhin.Enabled = true;
                    this.butAdd.Enabled = true;
                    this.butDelete.Enabled = true;
                }

            }
        }

        /// <summary>
        /// Validates the criteria, then copies them into the search fields before querying.
        /// searchAgain, updateData and searchZaikoData read those fields, not the controls.
        /// </summary>
        private void butSearch_Click(object sender, EventArgs e)
        {
            bool checkFlg = this.inputSearchConditionCheck();
            if (checkFlg)
            {
                this.search_year = txtZaikoYear.Text;
                this.search_month = cbxMonth.Text;
                this.search_day = cbxDay.Text;
                // inputSearchConditionCheck has already rejected a null selection, so whenever
                // this point is reached the part code is taken.
                if (cbxBuhi.SelectedValue != null)
                {
                    this.search_buhi_cd = cbxBuhi.SelectedValue.ToString();
                }
                DbConnection dbConnection = new DbConnection();
                this.searchAgain(dbConnection);
                dbConnection.close();
            }
        }

        /// <summary>
        /// Recomputes the running stock for the displayed rows and then for later database rows.
        /// Rows with INPUT_FLG "1" are anchors: their entered stock is kept and restarts the count.
        /// Every other row gets previous count + arrival − order. For example, an anchor of 100
        /// followed by rows with arrival 20 and order 30, then an empty arrival and order 10, gives
        /// 90 and then 80.
        /// </summary>
        private void butUpdate_Click(object sender, EventArgs e)
        {
            // Nothing to recompute before a search has produced rows.
            if (this.gridData == null || this.gridData.Rows.Count == 0)
            {
                return;
            }
            int dataCount = this.gridData.Rows.Count;
            int zaikoCount = 0;
            DbConnection dbConnection = new DbConnection();
            int updateResult = 0;
            string fobChina = null;
            string stsArrival = null;
            int stsZaikoCount = 0;
            for (int i = 0; i < dataCount; i++)
            {
                fobChina = this.gridData.Rows[i][1].ToString();
                // An empty arrival cell is passed on as the text "null", which updateData writes
                // as SQL NULL rather than as a quoted value.
                if (string.IsNullOrEmpty(this.gridData.Rows[i][2].ToString()))
                {
                    stsArrival = "null";
                }
                else
                {
                    stsArrival = this.gridData.Rows[i][2].ToString();
                }
                
                // Anchor row: the stock typed by the user becomes both the stored value and the
                // carried count.
                if (this.gridData.Rows[i][5].ToString() == "1")
                {
                    stsZaikoCount = int.Parse(this.gridData.Rows[i][3].ToString());
                    zaikoCount = int.Parse(this.gridData.Rows[i][3].ToString());
                }
                else
                {
                    // The first grid row is not an anchor, so an opening count is needed. The
                    // query returns the part's rows on or after the previous day, and the earliest
                    // of them is used as that day's balance when it has a stock value.
                    if (i == 0)
                    {
                        string oldDate = this.gridData.Rows[i][0].ToString();
                        string oldChangeDate = this.getNextDate(oldDate, -1);
                        DataTable oldZaikoData = this.searchZaikoData(oldChangeDate, dbConnection);
                        if (oldZaikoData.Rows.Count > 0 && !string.IsNullOrEmpty(oldZaikoData.Rows[0][3].ToString()))
                        {
                            zaikoCount = int.Parse(oldZaikoData.Rows[0][3].ToString());
                        }
                        else
                        {


                            // Without a usable earlier balance, the opening count is worked
                            // backwards from the row itself (stock + order − arrival), so the
                            // forward step below reproduces its stored stock. For example, stock
                            // 50, order 10 and arrival 20 give an opening count of 40, and 40 + 20
                            // − 10 = 50.
                            zaikoCount = (string.IsNullOrEmpty(this.gridData.Rows[i][3].ToString()) ? 0 : int.Parse(this.gridData.Rows[i][3].ToString()))
                                + (string.IsNullOrEmpty(this.gridData.Rows[i][4].ToString()) ? 0 : int.Parse(this.gridData.Rows[i][4].ToString()))
                                - (string.IsNullOrEmpty(this.gridData.Rows[i][2].ToString()) ? 0 : int.Parse(this.gridData.Rows[i][2].ToString()));
                        }
                    }
                    // Forward step for a non-anchor row: the carried count plus this day's
                    // arrival, minus this day's order. An empty cell counts as 0.
                    int preZaikoCount = zaikoCount + (string.IsNullOrEmpty(this.gridData.Rows[i][2].ToString()) ? 0 : int.Parse(this.gridData.Rows[i][2].ToString()))
                               - (string.IsNullOrEmpty(this.gridData.Rows[i][4].ToString()) ? 0 : int.Parse(this.gridData.Rows[i][4].ToString()));
                    zaikoCount = preZaikoCount;
                    stsZaikoCount = preZaikoCount;
                }
                // Each row is written with its own OBJ_DATE and the part code from the last
                // search. A negative result from executeQuery ends the loop.
                updateResult = updateData(fobChina, stsArrival, stsZaikoCount, this.gridData.Rows[i][5].ToString(), this.gridData.Rows[i][0].ToString(), dbConnection);
                if (updateResult < 0)
                {
                    break;
                }
            }
            // Continues the running count past the last displayed date, so that rows outside the
            // search range stay consistent with the edited ones.
            string lastDate = this.gridData.Rows[this.gridData.Rows.Count - 1][0].ToString();
            while (true)
            {
                // getNextDate returns the date wrapped in #, and the # marks are stripped because
                // searchZaikoData adds its own delimiters.
                string afterDate = this.getNextDate(lastDate, 1);
                lastDate = afterDate.Replace("#", "");
                DataTable afterZaikoData = this.searchZaikoData(lastDate, dbConnection);

                // Stops when there are no later rows, or when the next row is an anchor whose
                // entered stock must not be overwritten.
                if (afterZaikoData.Rows.Count == 0 || afterZaikoData.Rows[0][5].ToString() == "1")
                {
                    break;
                }
                int preZaikoCount = zaikoCount + (string.IsNullOrEmpty(afterZaikoData.Rows[0][2].ToString()) ? 0 : int.Parse(afterZaikoData.Rows[0][2].ToString()))
                            - (string.IsNullOrEmpty(afterZaikoData.Rows[0][4].ToString()) ? 0 : int.Parse(afterZaikoData.Rows[0][4].ToString()));
                zaikoCount = preZaikoCount;
                // Passes the row's own arrival text back. An empty arrival is written as NULL by
                // updateData.
                updateResult = updateData(afterZaikoData.Rows[0][1].ToString(), afterZaikoData.Rows[0][2].ToString(), preZaikoCount, afterZaikoData.Rows[0][5].ToString(), afterZaikoData.Rows[0][0].ToString(), dbConnection);
                if (updateResult < 0)
                {
                    break;
                }
            }
            // The message reflects only the result of the last update statement that ran.
            if (updateResult > 0)
            {
                MessageBox.Show("更新しました。");
            }
            else
            {
                MessageBox.Show("更新失敗しました");
            }
            // Reloads the grid so that it, and the snapshot used for change detection, show the
            // recalculated values.
            this.searchAgain(dbConnection);
            dbConnection.close();
        }

        private void dgvZaikoRyo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Negative indexes mean header cells, which hold no user input.
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridView dataView = (DataGridView)sender;

                dataView.Rows[e.RowIndex].ErrorText = "";


                // Only the arrival and stock columns are checked. An empty cell is accepted, and
                // the update step reads an empty cell as 0.
                if (dataView.Columns[e.ColumnIndex].Name == "ColSts" || dataView.Columns[e.ColumnIndex].Name == "ColStsZaiko")
                {
                    int inputTemp = 0;
                    if (!string.IsNullOrEmpty(e.FormattedValue.ToString()) && !int.TryParse(e.FormattedValue.ToString(), out inputTemp))
                    {
                        // Cancelling keeps focus in the cell until the text is empty or parses as
                        // an int.
                        e.Cancel = true;
                        dataView.Rows[e.RowIndex].ErrorText = "Please enter a int number!";

                        MessageBox.Show("the value is not nubmer , Pleaser enter a int number !");
                    }
                    else
                    {
                    }
                }
                else
                {

                }
            }

        }


   
        // this will be called  after user enter the grid cell  and this  leave the  grid cell.
        private void dgvZaikoRyo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells are skipped. Grid row and column indexes are used directly as DataTable
            // indexes; this holds because the columns are bound in table order, sorting is off,
            // and users cannot add or delete rows.
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridView dataView = (DataGridView)sender;

                dataView.Rows[e.RowIndex].ErrorText = "";


                if (dataView.Columns[e.ColumnIndex].Name == "ColSts" || dataView.Columns[e.ColumnIndex].Name == "ColStsZaiko")
                {
                        // A stock value that differs from the loaded snapshot marks the row as an
                        // anchor ("1") for butUpdate. Typing the original value back restores the
                        // flag that was loaded, so an unchanged row is not treated as user input.
                        if (dataView.Columns[e.ColumnIndex].Name == "ColStsZaiko")
                        {
                            string oldValue = this.saveData.Rows[e.RowIndex][e.ColumnIndex].ToString();
                            if (oldValue != null && !(oldValue.Equals(gridData.Rows[e.RowIndex][e.ColumnIndex].ToString())))
                            {
                                this.gridData.Rows[e.RowIndex][5] = "1";
                            }
                            else
                            {
                                this.gridData.Rows[e.RowIndex][5] = this.saveData.Rows[e.RowIndex][5].ToString();
                            }
                        }



                }
                else
                {

                }
            }

        }

        // check  serach conditions
        private bool inputSearchConditionCheck()
        {
            // チェック
            // Year
            if (!string.IsNullOrEmpty(txtZaikoYear.Text))
            {
                // The year is optional, but when given it must parse as an int and be exactly four
                // characters. A two-digit year is rejected.
                string zaikoYear = txtZaikoYear.Text;
                int yearInt;
                if (!int.TryParse(zaikoYear, out yearInt))
                {
                    MessageBox.Show("年に四桁の数字を入力ください。");
                    return false;
                }
                else
                {
                    if (zaikoYear.Length != 4)
                    {
                        MessageBox.Show("年に四桁の数字を入力ください。");
                        return false;
                    }
                }
            }
            // Month
            if (!string.IsNullOrEmpty(cbxMonth.Text))
            {
                // A month must be numeric and exactly two characters, matching the zero-padded
                // items in the combo box, because searchAgain pastes the text straight into the
                // date range.
                string zaikoMonth = cbxMonth.Text;
                int monthInt;
                if (!int.TryParse(zaikoMonth, out monthInt))
                {
                    MessageBox.Show("01から12まで選択ください");
                    return false;
                }
                else
                {
                    if (zaikoMonth.Length != 2)
                    {
                        MessageBox.Show("01から12まで選択ください");
                        return false;
                    }
                }
                // A month without a year is rejected, because the date range in searchAgain is
                // only built when a year is present.
                if (string.IsNullOrEmpty(txtZaikoYear.Text))
                {
                    MessageBox.Show("年を入力ください");
                    return false;
                }
            }
            // Day
            if (!string.IsNullOrEmpty(cbxDay.Text))
            {
                string zaikoDay = cbxDay.Text;
                int dayInt;
                if (!int.TryParse(zaikoDay, out dayInt))
                {
                    MessageBox.Show("正確な日を入力ください");
                    return false;
                }
                else
                {
                    if (zaikoDay.Length != 2)
                    {
                        MessageBox.Show("正確な日を入力ください");
                        return false;
                    }
                }
                // A day needs both a year and a month, so a day-only search can never reach the
                // query.
                if (string.IsNullOrEmpty(txtZaikoYear.Text))
                {
                    MessageBox.Show("年を入力ください");
                    return false;
                }
                if (string.IsNullOrEmpty(cbxMonth.Text))
                {
                    MessageBox.Show("月を入力ください");
                    return false;
                }
            }
            // buhinCode
            if (cbxBuhi.SelectedValue == null)
            {
                // A part is required, because every query on the stock tab filters by BUHIN_CD.
                MessageBox.Show("正確な部品を選択ください");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds and runs one UPDATE on the KOROGASI_TBL row for the searched part and the given
        /// date. Text values are quoted and escaped, the stock number is quoted as well, and the
        /// date is inserted between # marks. The executeQuery result is returned, and butUpdate
        /// stops on a negative value.
        /// </summary>
        private int updateData(string fobChina, string stsArrival, int stsZaikoCount, string inputFlg, string objDate
                , DbConnection dbConnection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("update KOROGASI_TBL set FOB_CHINA='");
            sb.Append(escapeSql(fobChina));
            sb.Append("', STS_ARRIVAL=");
            // Both an empty string and the text "null" produce SQL NULL, so callers can pass
            // either a raw empty cell or the "null" marker.
            if (string.IsNullOrEmpty(stsArrival) || stsArrival =="null")
            {
                sb.Append("null");
                sb.Append(",");
            }
            else
            {
                sb.Append("'");
                sb.Append(escapeSql(stsArrival)); 
                sb.Append("',");
                
            }
            sb.Append(" STS_ZAIKO_COUNT='");
            sb.Append(stsZaikoCount);
            sb.Append("', INPUT_FLG='");
            sb.Append(escapeSql(inputFlg));
            sb.Append("' where BUHIN_CD=");
            sb.Append("'");
            // Uses the part from the last search rather than the combo box, so the grid and the
            // rows updated always refer to the same part even if the combo was changed afterwards.
            sb.Append(escapeSql(this.search_buhi_cd));
            sb.Append("'");
            sb.Append(" AND ");
            sb.Append(" OBJ_DATE = #");
            sb.Append(objDate);
            sb.Append("#");
            int result = dbConnection.executeQuery(sb.ToString());
            return result;
        }

        /// <summary>
        /// Shifts a date by the given number of days and returns it as #yyyy/MM/dd#. Two input
        /// forms are accepted: slash-separated text, optionally followed by a time, and eight-digit
        /// yyyyMMdd. AddDays handles month and year rollover, so the last day of a month plus 1
        /// gives the 01 of the next month.
        /// </summary>
        private string getNextDate(string nowDate, int day)
        {
            int year;
            int month;
            int dat;
            if (nowDate.Contains("/"))
            {
                string[] nowDateAry = null;
                // Drops any time part (the text after the first space) that comes from a DateTime
                // converted to string.
                nowDate = nowDate.Split(' ')[0];
                nowDateAry = nowDate.Split('/');
                year = int.Parse(nowDateAry[0]);
                month = int.Parse(nowDateAry[1]);
                dat = int.Parse(nowDateAry[2]);
            }
            else
            {
                year = int.Parse(nowDate.Substring(0, 4));
                month = int.Parse(nowDate.Substring(4, 2));
                dat = int.Parse(nowDate.Substring(6, 2));
            }
            DateTime dt = new DateTime(year, month, dat);
            dt = dt.AddDays(day);
            // Month and day are zero-padded, so the result works as a # date literal and compares
            // correctly as text after the # marks are removed.
            string newDate = '#' + dt.Year.ToString() + '/' + dt.Month.ToString().PadLeft(2, '0') + '/' + dt.Day.ToString().PadLeft(2, '0') + '#';
            return newDate;
        }

        /// <summary>
        /// Steps back by the numeric DayOfWeek (Sunday is 0) to the most recent Sunday, which is
        /// today when today is Sunday. The result is returned as yyyyMMdd text for comparison in
        /// searchAgain.
        /// </summary>
        private string getBeforeLastDay()
        {
            DateTime dt = DateTime.Now;
                int dayOfWeek = (int)dt.DayOfWeek;
                dt = dt.AddDays(dayOfWeek * -1);
                string newDate = dt.Year.ToString()+ dt.Month.ToString().PadLeft(2, '0') + dt.Day.ToString().PadLeft(2, '0');
            return newDate;
        }

        /// <summary>
        /// search  ZAIKO data
        /// </summary>
        /// <param name="newDate">検索開始日</param>
        /// <param name="dbConnection">DB接続</param>
        private DataTable searchZaikoData(string newDate, DbConnection dbConnection)
        {

            // Returns every row of the searched part on or after the given date in date order.
            // Callers read Rows[0] as the nearest existing date at or after it.
            newDate = newDate.Replace("#", "");
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT OBJ_DATE, FOB_CHINA, STS_ARRIVAL, STS_ZAIKO_COUNT, JALVELIA_ORDER_COUNT, INPUT_FLG  FROM KOROGASI_TBL");
            sb.Append(" WHERE ");
            sb.Append(" BUHIN_CD = ");
            sb.Append("'");
            sb.Append(escapeSql(this.search_buhi_cd));
            sb.Append("'");
            sb.Append(" AND ");
            sb.Append(" OBJ_DATE >= #");
            sb.Append(newDate);
            sb.Append("#");

            sb.Append(" order by OBJ_DATE");
            DataTable zaikoData = dbConnection.getDataTable(sb.ToString());
            return zaikoData;
        }

        /// <summary>
        /// Loads the searched part's rows into the grid and takes the snapshot. Without a year, all
        /// of the part's dates are selected. With a year only, the range is the whole year; with a
        /// month, the whole month; with a day, that single day.
        /// </summary>
        private void searchAgain(DbConnection dbConnection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT OBJ_DATE, FOB_CHINA, STS_ARRIVAL, STS_ZAIKO_COUNT, JALVELIA_ORDER_COUNT, INPUT_FLG  FROM KOROGASI_TBL");
            sb.Append(" WHERE ");
            sb.Append(" BUHIN_CD = ");
            sb.Append("'");
            sb.Append(escapeSql(this.search_buhi_cd));
            sb.Append("'");

            if (!string.IsNullOrEmpty(this.search_year))
            {
                string dateStart = this.search_year ;
                dateStart +="-";
                // A missing month starts the range in month 01 and a missing day starts it on day
                // 01, so a year-only search begins at the year's first day.
                dateStart += string.IsNullOrEmpty(this.search_month)?"01" : this.search_month;
                dateStart += "-";
                dateStart += string.IsNullOrEmpty(this.search_day)? "01": this.search_day;
                string dateEnd = this.search_year;
                dateEnd += "-";
                dateEnd += string.IsNullOrEmpty(this.search_month)? "12" : this.search_month;
                dateEnd += "-";
                int newYear = int.Parse(this.search_year);
                int newMonth = int.Parse(string.IsNullOrEmpty(this.search_month) ? "12" : this.search_month);
                int lastDay = System.DateTime.DaysInMonth(newYear, newMonth);
                // A missing day ends the range on the month's last day, found with DaysInMonth.
                // With no month, December is used, giving 31; month 02 in a leap year gives 29.
                dateEnd += string.IsNullOrEmpty(this.search_day)? lastDay.ToString() : this.search_day;
                sb.Append(" AND ");
                sb.Append(" OBJ_DATE >= ");
                sb.Append("#");
                sb.Append(dateStart);
                sb.Append("#");
                sb.Append(" AND ");
                sb.Append(" OBJ_DATE <= ");
                sb.Append("#");
                sb.Append(dateEnd);
                sb.Append("#");
                sb.Append(" order by OBJ_DATE");
            }
           
            string query = sb.ToString();
            gridData = dbConnection.getDataTable(query);
            if (gridData == null || gridData.Rows.Count == 0)
            {
                MessageBox.Show("データが存在しません、検索条件を見直しください。");
            }
            // Binds grid columns by position to the query columns. This order must match the
            // indexes used by butUpdate and the end-of-edit handler.
            this.dgvZaikoRyo.Columns[0].DataPropertyName = "OBJ_DATE";
            this.dgvZaikoRyo.Columns[1].DataPropertyName = "FOB_CHINA";
            this.dgvZaikoRyo.Columns[2].DataPropertyName = "STS_ARRIVAL";
            this.dgvZaikoRyo.Columns[3].DataPropertyName = "STS_ZAIKO_COUNT";
            this.dgvZaikoRyo.Columns[4].DataPropertyName = "JALVELIA_ORDER_COUNT";
            this.dgvZaikoRyo.Columns[5].DataPropertyName = "INPUT_FLG";
            this.dgvZaikoRyo.DataSource = this.gridData;
            // Copy taken after binding, so it holds the values exactly as loaded, before any edit.
            saveData = this.gridData.Copy();
            string beforeLastDay = this.getBeforeLastDay();
            int dataCount = this.dgvZaikoRyo.Rows.Count;
            for (int i = 0; i < dataCount; i++)
            {
                string rowDate = this.dgvZaikoRyo.Rows[i].Cells[0].Value.ToString();
                rowDate = rowDate.Replace("/", "");
                // The comparison is on text with slashes removed. Rows whose date sorts after the
                // most recent Sunday's yyyyMMdd stay editable, and older rows become read-only.
                if(rowDate.CompareTo(beforeLastDay) > 0)
                {
                    this.dgvZaikoRyo.Rows[i].ReadOnly = false;
                }
                else
                {
                    this.dgvZaikoRyo.Rows[i].ReadOnly = true;
                }
             
            }
        }

        private void butCsvRefer_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string extension = System.IO.Path.GetExtension(openFileDialog1.FileName);
                // Only a lowercase ".csv" extension is accepted, because Equals compares
                // case-sensitively.
                if (!(extension.Equals(".csv")))
                {
                    MessageBox.Show("CSVファイルしか選択できない");
                }
                else
                {
                    this.txtCsvPath.Text = openFileDialog1.FileName;
                }
            } 
        }

        private void butZaikoRef_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                    // Any file is accepted here. The path is only displayed, and the matching
                    // import button just shows a message.
                    this.txtZaikoPath.Text = openFileDialog1.FileName;
                
            } 
        }

        /// <summary>
        /// Import pipeline, run in this order: parse the CSV; delete and re-insert CUSTOMER_ORDER
        /// from the base date; rebuild the part list in BUHIN_CD_TEM; fill OBJ_DATE_TEM with every
        /// day up to the end of the month three months ahead; replace KOROGASI_TBL from the base
        /// date with a part × date cross join. Rows of KOROGASI_TBL from the base date on,
        /// including edited stock values, are rebuilt by this import.
        /// </summary>
        private void butCsvRead_Click(object sender, EventArgs e)
        {           
            if(string.IsNullOrEmpty(this.txtCsvPath.Text))
            {
                MessageBox.Show("CSVファイルを選択ください。");
            }
            else
            {

                FileInfo fileInfo = new FileInfo(this.txtCsvPath.Text);
                DataTable table = this.OpenCSV(fileInfo.FullName);
                // delte data
                string objDate = fileInfo.Name.Substring(0, 8);
                objDate = objDate.Insert(4,"/");
                objDate = objDate.Insert(7,"/");
                DbConnection dbConnection1 = new DbConnection();
            
                string sql = "delete from  CUSTOMER_ORDER where ORDER_OBJ_DATE >=#" + objDate +"#";
                int result = dbConnection1.executeQuery(sql);
            int count = 0;
            foreach (DataRow dr in table.Rows)
            {
             
                // With count starting at 0, the connection is closed and reopened before the first
                // insert and after every 500 inserts, that is at 0, 500, 1000 and so on.
                if (count % 500 == 0)
                {
                    dbConnection1.close();
                    dbConnection1.open();
                }
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT INTO CUSTOMER_ORDER (");
                    sb.Append("BUHIN_CD,");
                    sb.Append("BUHIN_NAME,");
                    sb.Append("ORDER_COUNT,");
                    sb.Append("ORDER_OBJ_DATE)");
                    sb.Append("VALUES('");
                    sb.Append(escapeSql(dr[0]));
                    sb.Append("','");
                    sb.Append(escapeSql(dr[1]));
                    sb.Append("','");
                    // Column 3 of the parsed table holds the CSV quantity and is stored as
                    // ORDER_COUNT. Column 2 is the date, already in yyyy/MM/dd form, and goes
                    // between # marks unescaped.
                    sb.Append(escapeSql(dr[3]));
                    sb.Append("',#");
                    sb.Append(dr[2].ToString());
                    sb.Append("#)");
                    result = dbConnection1.executeQuery(sb.ToString());
                count++;
            }
                dbConnection1.close();

                int year = int.Parse(objDate.Substring(0, 4));
                int month = int.Parse(objDate.Substring(5, 2));
                int dat = int.Parse(objDate.Substring(8, 2));
                DateTime dt = new DateTime(year, month, dat);
                // The end bound is the year and month three months after the base month. For
                // example, base month 11 gives month 02 of the next year.
                DateTime dtPlus3Months = dt.AddMonths(3);
                // 末尾
                string lastDate = dtPlus3Months.Year.ToString() + "/" + dtPlus3Months.Month.ToString().PadLeft(2, '0');

                DbConnection dbConnection2 = new DbConnection();
                string deleteSql1 = "DELETE FROM " + "BUHIN_CD_TEM ";
                dbConnection2.executeQuery(deleteSql1);

                // Only parts that have orders on or after the base date are placed in
                // BUHIN_CD_TEM, so parts without recent orders get no new daily rows.
                DataTable customerDataBuhinCds = this.getCustomerDataBuhicd(objDate, dbConnection2);
                string insertSql = null;
            foreach (DataRow dr in customerDataBuhinCds.Rows)
                    {
                        insertSql = "insert into BUHIN_CD_TEM ( BUHIN_CD, BUHIN_NAME ) values( '" + escapeSql(dr[0]) + "','" + escapeSql(dr[1]) + "')";
                        dbConnection2.executeQuery(insertSql);
                    }

                 dbConnection2.close();

              
                DbConnection dbConnection3 = new DbConnection();
                string deleteSql2 = "DELETE FROM " + "OBJ_DATE_TEM ";
                dbConnection3.executeQuery(deleteSql2);
                string tempDate = objDate;
                string tempYM = tempDate.Substring(0, 7);
                string objTempInsertsql = null;
                // Compares "yyyy/MM" prefixes as text, so dates are inserted through the last day
                // of the end month, one day at a time starting from the base date.
                while (tempYM.CompareTo(lastDate) <= 0)
                {
                    objTempInsertsql = "insert into OBJ_DATE_TEM " + "( OBJ_DATE ) values( " + "#" + tempDate + "#)";
                    dbConnection3.executeQuery(objTempInsertsql);
                    tempDate = this.getNextDate(tempDate, 1).Replace("#", "");
                    tempYM = tempDate.Substring(0,7).Replace("-", "/");
                }
                dbConnection3.close();
                DbConnection dbConnection = new DbConnection();
                // Removes the old daily rows from the base date so the insert below does not add a
                // second row for a date and part.
                string deleteSql3 = "DELETE FROM " + " KOROGASI_TBL where OBJ_DATE >=#" + objDate + "#";
                dbConnection.executeQuery(deleteSql3);
                // The cross join gives one row per date per part. The LEFT JOIN leaves
                // JALVELIA_ORDER_COUNT null on days without an order, and the other columns are
                // not set by this insert.
                string korogasiInsertSql = "insert into KOROGASI_TBL (OBJ_DATE, BUHIN_CD,BUHIN_NAME, JALVELIA_ORDER_COUNT) select m.OBJ_DATE, m.BUHIN_CD, m.BUHIN_NAME, n.ORDER_COUNT from (select OBJ_DATE, BUHIN_CD,BUHIN_NAME   from OBJ_DATE_TEM , BUHIN_CD_TEM) m LEFT JOIN CUSTOMER_ORDER n ON m.BUHIN_CD = n.BUHIN_CD and m.OBJ_DATE = n.ORDER_OBJ_DATE";
                    dbConnection.executeQuery(korogasiInsertSql);
               
                dbConnection.close();
                MessageBox.Show("success");
            }
        }

        private void butZaikoInput_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("未だ確定しません。");
        }

        private DataTable getKorogasiData (string buhinCode, string newDate)
        {
            // Single-day KOROGASI_TBL row for one part. It opens its own connection instead of
            // taking one from the caller.
            DbConnection dbConnection = new DbConnection();
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BUHIN_CD, BUHIN_NAME, OBJ_DATE, JALVELIA_ORDER_COUNT  FROM KOROGASI_TBL");
            sb.Append(" WHERE ");
            sb.Append(" OBJ_DATE = #");
            sb.Append(newDate);
            sb.Append("# and BUHIN_CD ='");
            sb.Append(escapeSql(buhinCode));
            sb.Append("'");

            DataTable korogasiData = dbConnection.getDataTable(sb.ToString());
            return korogasiData;
        }

        /// <summary>
        /// Distinct parts that have orders on or after the date, grouped so that each code and name
        /// pair appears once.
        /// </summary>
        private DataTable getCustomerDataBuhicd(string newDate, DbConnection dbConnection)
        {
           
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BUHIN_CD, BUHIN_NAME FROM CUSTOMER_ORDER");
            sb.Append(" WHERE ");
            sb.Append(" ORDER_OBJ_DATE >= #");
            sb.Append(newDate);
            sb.Append("#");
            sb.Append(" GROUP BY BUHIN_CD, BUHIN_NAME");
            DataTable customerData = dbConnection.getDataTable(sb.ToString());
            return customerData;
        }

        /// <summary>
        /// Orders of one part on exactly one date, matched through the ORDER_OBJ_DATE literal.
        /// </summary>
        private DataTable getCustomerData(string newDate, string buhincd, DbConnection dbConnection)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT BUHIN_CD, BUHIN_NAME, ORDER_COUNT, ORDER_OBJ_DATE  FROM CUSTOMER_ORDER");
            sb.Append(" WHERE ");
            sb.Append(" ORDER_OBJ_DATE = #");
            sb.Append(newDate);
            sb.Append("#");
            sb.Append(" AND ");
            sb.Append(" BUHIN_CD = '");
            sb.Append(escapeSql(buhincd));
            sb.Append("'");
            DataTable customerData = dbConnection.getDataTable(sb.ToString());
            return customerData;
        }
        /// <summary>
        /// CSVファイルを読み込む
        /// </summary>
        /// <param name="filePath"> ファイルのパス</param>
        /// <returns>csv ファイルの内容</returns>
        public DataTable OpenCSV(string filePath)
        {
            // Detects the encoding from the first two bytes before the text reader is created, so
            // that UTF-8 or UTF-16 files with a byte-order mark decode correctly.
            Encoding encoding = GetFileEncodeType(filePath);

            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn("BUHIN_CD");
            dt.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn("BUHIN_NAME");
            dt.Columns.Add(dc2);
            DataColumn dc3 = new DataColumn("OBJ_DATE");
            dt.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn("JALVELIA_ORDER_COUNT");
            dt.Columns.Add(dc4);
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, encoding);

            string strLine = "";
            string[] aryLine = null;
            while ((strLine = sr.ReadLine()) != null)
            {
                // Lines are split on every comma with no quote handling. Fields 6, 8, 9 and 11 are
                // used, so each line, including the first, needs at least 12 fields.
                aryLine = strLine.Split(new char[] { ',' });
                DataRow dr = dt.NewRow();
                dr[0] = aryLine[6];
                dr[1] = aryLine[8];
                // The date field is read as six-digit yyMMdd. Prefixing "20" and inserting two
                // slashes gives 20yy/MM/dd.
                string objDate = "20" + aryLine[11];
                dr[2] = objDate.Insert(4, "/").Insert(7, "/");
                dr[3] = aryLine[9];
                dt.Rows.Add(dr);
            }
            if (aryLine != null && aryLine.Length > 0)
            {
                // Sorting the DefaultView does not reorder Rows, and the import iterates Rows, so
                // records are inserted in file order.
                dt.DefaultView.Sort = "BUHIN_CD" + " " + "asc";
            }

            sr.Close();
            fs.Close();
            return dt;
        }
        /// <summary>
        /// 給定文件的路径，读取文件的二进制数据，判断文件的编码类型
        /// </summary>
        /// <param name="filename">文件路径</param>
        /// <returns>文件的编码类型</returns>
        public System.Text.Encoding GetFileEncodeType(string filename)
        {
            // Reads only the first two bytes and compares them with the UTF-8, UTF-16 big-endian
            // and UTF-16 little-endian byte-order marks. Any other file, or one shorter than two
            // bytes, gets Encoding.Default.
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
            Byte[] buffer = br.ReadBytes(2);
            br.Close();
            if (buffer.Length < 2)
            {
                return Encoding.Default;
            }
            // All three recognised marks begin with a byte of 0xEF or higher, so lower first bytes
            // go straight to the default.
            if (buffer[0] >= 0xEF)
            {
                if (buffer[0] == 0xEF && buffer[1] == 0xBB)
                {
                    return Encoding.UTF8;
                }
                else if (buffer[0] == 0xFE && buffer[1] == 0xFF)
                {
                    return Encoding.BigEndianUnicode;
                }
                else if (buffer[0] == 0xFF && buffer[1] == 0xFE)
                {
                    return Encoding.Unicode;
                }
                else
                {
                    return Encoding.Default;
                }
            }
            else
            {
                return Encoding.Default;
            }
        }


     
        private void radAllOutput_CheckedChanged(object sender, EventArgs e)
        {

            // Switching to "all" reloads the part list and resets the output list to an empty
            // clone, so a custom selection does not carry over. Switching to custom only enables
            // the controls.
            if (this.radAllOutput.Checked)
            {
                    this.lisBuhin.Enabled = false;
                    this.lisOutputBuhin.Enabled = false;
                    this.butAdd.Enabled = false;
                    this.butDelete.Enabled = false;
                
                    DbConnection dbConnection = new DbConnection();

                string sqlBuhinSearch = "SELECT BUHIN_CD, BUHIN_NAME  FROM KOROGASI_TBL GROUP BY BUHIN_CD, BUHIN_NAME ORDER BY BUHIN_CD";
                this.lisBuhinData = dbConnection.getDataTable(sqlBuhinSearch);
                //データバインド
                lisBuhin.DataSource = this.lisBuhinData;
                lisBuhin.DisplayMember = "BUHIN_NAME";
                lisBuhin.ValueMember = "BUHIN_CD";

                outputBuhinData = this.lisBuhinData.Clone();
                lisOutputBuhin.DataSource = outputBuhinData;
                lisOutputBuhin.DisplayMember = "BUHIN_NAME";
                lisOutputBuhin.ValueMember = "BUHIN_CD";
                
            }
            else
            {

                this.lisBuhin.Enabled = true;
                this.lisOutputBuhin.Enabled = true;
                this.butAdd.Enabled = true;
                this.butDelete.Enabled = true;
            }

        }

        /// <summary>
        /// Copies the selected part rows, by index into the bound part table, into the output
        /// table. ToTable with distinct set to true then removes duplicates, so adding a part twice
        /// keeps one entry.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {
            if (this.lisBuhin.SelectedItems.Count > 0)
            {
                foreach (int index in lisBuhin.SelectedIndices)
                {

                    DataRow newRow = this.outputBuhinData.NewRow();
                    newRow[0] = this.lisBuhinData.Rows[index][0];
                    newRow[1] = this.lisBuhinData.Rows[index][1];
                    this.outputBuhinData.Rows.Add(newRow);
                }

                DataView dv = new DataView(this.outputBuhinData);
                // ToTable creates a new table instance, so the field is replaced and the list box
                // is rebound below to show it.
                outputBuhinData = dv.ToTable(true, new string[]{ "BUHIN_CD", "BUHIN_NAME" });
                
                lisOutputBuhin.DataSource = outputBuhinData;
                lisOutputBuhin.DisplayMember = "BUHIN_NAME";
                lisOutputBuhin.ValueMember = "BUHIN_CD";
            }
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            if (this.lisOutputBuhin.SelectedItems.Count > 0)
            {
                List<int> deleteNo = new List<int>();
                foreach (int i in lisOutputBuhin.SelectedIndices)
                {
                    deleteNo.Add(i);
                }
                // 追加した行は Delete で即時に消え、後ろの行がずれるため、後ろから削除する
                deleteNo.Reverse();
                foreach (int i in deleteNo)
                {
                    outputBuhinData.Rows[i].Delete();
                }
                
                // Commits pending deletions, so any row still marked Deleted is removed before the
                // list is rebound.
                outputBuhinData.AcceptChanges();
                lisOutputBuhin.DataSource = this.outputBuhinData;
                lisOutputBuhin.DisplayMember = "BUHIN_NAME";
                lisOutputBuhin.ValueMember = "BUHIN_CD";
            }
            
        }

        private void butOutputRefer_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog openDialog = new FolderBrowserDialog();

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the chosen path is stored. The export button checks that the folder exists.
                this.txtFolderPath.Text = openDialog.SelectedPath;


         
            }
        }

        /// <summary>
        /// Validates the base year and month, the output folder and, in custom mode, that the
        /// output list is not empty. It then starts the export with the base date yyyyMM01. Each
        /// check runs only if the earlier ones passed, so at most one message is shown.
        /// </summary>
        private void butDataOutput_Click(object sender, EventArgs e)
        {
            bool checkFlg = true;
            if (string.IsNullOrEmpty(this.txtKorogasiYear.Text))
            {
                MessageBox.Show("転がし表基準年を入力ください。");
              checkFlg = false;
            }
            if (checkFlg && string.IsNullOrEmpty(this.cbxKorogasiMonth.Text))
            {
                MessageBox.Show("転がし表基準月を入力ください。");
                checkFlg = false;
            }
            int korogasiYear;
            if (checkFlg && (!int.TryParse(this.txtKorogasiYear.Text, out korogasiYear) || this.txtKorogasiYear.Text.Length != 4))
            {
                MessageBox.Show("年に四桁の数字を入力ください。");
                checkFlg = false;
            }
            int korogasiMonth;
            // The month must be two characters and between 1 and 12, so "1" or "13" is rejected.
            if (checkFlg && (!int.TryParse(this.cbxKorogasiMonth.Text, out korogasiMonth) || this.cbxKorogasiMonth.Text.Length != 2 || korogasiMonth < 1 || korogasiMonth > 12))
            {
                MessageBox.Show("01から12まで選択ください");
                checkFlg = false;
            }
            string newMonth = System.DateTime.Now.Month.ToString().PadLeft(2, '0');
            string newYear = System.DateTime.Now.Year.ToString();
            string datestr = newYear + newMonth;
            string korogasiyearMonth = this.txtKorogasiYear.Text + this.cbxKorogasiMonth.Text;

            // Both strings are six-digit yyyyMM, so text comparison orders them like dates. A base
            // month after the current month is rejected.
            if (checkFlg && korogasiyearMonth.CompareTo(datestr) > 0)
            {
                MessageBox.Show("以前の年月を入力ください。");
                checkFlg = false;
            }
            string fileTakePath = this.txtFolderPath.Text;
            if (checkFlg)
            {
                if (!string.IsNullOrEmpty(fileTakePath))
                {
                    DirectoryInfo dir = new DirectoryInfo(fileTakePath);
                    if (!dir.Exists)
                    {
                        MessageBox.Show("選択したフォルダパスが間違います");
                   checkFlg = false;
                    }

                }
                else
                {
                    MessageBox.Show("出力フォルダを選択ください。");
                   checkFlg = false;
                }
            }
            if (checkFlg && this.radCustomOutput.Checked)
            {

                if (this.lisOutputBuhin.Items.Count == 0)
                {
                    MessageBox.Show("出力部品種別を選択ください。");
                   checkFlg = false;
                }

            }
            if (checkFlg)
               {
                // データ展開開始
                string standardDate = this.txtKorogasiYear.Text + this.cbxKorogasiMonth.Text + "01";
                bool allOutput = this.radAllOutput.Checked;
                // The values are read into locals on the UI thread and captured by the lambda, so
                // the worker does not read the text box or the radio button.
                outPutThread = new Thread(() => this.reportOutput(standardDate, fileTakePath, allOutput));
                outPutThread.Start();

            }

        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // キャンセルする
            if (outPutThread != null)
            {

                if (outPutThread.IsAlive)
                {
                    // Waits up to 5 ms for the worker to end on its own. If it is still running
                    // after that, it is aborted and a cancellation message is shown.
                    if (!outPutThread.Join(5))
                    {
                        outPutThread.Abort();

                        MessageBox.Show("データ展開がキャンセルされました。");
                    }

                }
            }
        }

        /// <summary>
        /// report data outout
        /// </summary>
        /// <param name="standardDate">転がし表基準年月</param>
        /// <param name="fileTakePath">出力フォルダ（画面のスレッドで読んだもの）</param>
        /// <param name="allOutput">全て出力か（画面のスレッドで読んだもの）</param>
        private void reportOutput(string standardDate, string fileTakePath, bool allOutput)
        {
            // The template is taken from the template folder under the application base directory.
            // Each part is written to <BUHIN_CD>.xls in the chosen folder, and File.Copy
            // overwrites any existing file of that name.
            string applicationPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string filePath = applicationPath + "template";
            filePath += "/korokasi.xls";
            string outPutFilePath = fileTakePath + "/";
            // "All" mode iterates every loaded part and custom mode iterates the chosen list. Both
            // read the form's DataTable fields directly.
            if (allOutput)
            {
                int dataCount = this.lisBuhinData.Rows.Count;
                for (int i = 0; i < dataCount; i++)
                {
                    string fileName = this.lisBuhinData.Rows[i]["BUHIN_CD"].ToString() + ".xls";
                    string realOutPutPath = outPutFilePath + fileName;
                    File.Copy(filePath, realOutPutPath, true);
                    string buhinCode = this.lisBuhinData.Rows[i]["BUHIN_CD"].ToString();
                    string buhiName = this.lisBuhinData.Rows[i]["BUHIN_NAME"].ToString();
                    this.reportRealOutput(standardDate, realOutPutPath, buhinCode, buhiName);
                }
            }
            if (!allOutput)
            {
                int dataCount = this.outputBuhinData.Rows.Count;
                for (int i = 0; i < dataCount; i++)
                {
                    string fileName = this.outputBuhinData.Rows[i]["BUHIN_CD"].ToString() + ".xls";
                    string realOutPutPath = outPutFilePath + fileName;
                    File.Copy(filePath, realOutPutPath, true);
                    string buhinCode = this.outputBuhinData.Rows[i]["BUHIN_CD"].ToString();
                    string buhiName = this.outputBuhinData.Rows[i]["BUHIN_NAME"].ToString();
                    this.reportRealOutput(standardDate, realOutPutPath, buhinCode, buhiName);
                }
            }
            MessageBox.Show("ファイルを出力しました");
        }

        private void reportRealOutput(string standardDate, string filePath, string buhinCode, string buhiName)
        {

            // The whole workbook is loaded into memory and the read stream is closed before the
            // same path is opened again for writing.
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            HSSFWorkbook wk = new HSSFWorkbook(fileStream);
            fileStream.Close();
            HSSFSheet sheet = (HSSFSheet)wk.GetSheetAt(0);
            // The first sheet is renamed to the part name, and the part code and name are written
            // into cell 3 of row 0 as the title.
            wk.SetSheetName(0, buhiName);
            sheet.GetRow(0).Cells[3].SetCellValue(buhinCode + " " + buhiName);

            // Five monthly blocks cover one month before the base month through three months after
            // it. They start at rows 1, 9, 17, 25 and 34, positions that must match the template's
            // layout.
            string startDay = this.getMonthFirstday(standardDate, -1);
            string endDay = this.getMonthLastDay(standardDate, -1);
            
            this.setExcelData(1, startDay, endDay, buhinCode, sheet);

            startDay = this.getMonthFirstday(standardDate, 0);
            endDay = this.getMonthLastDay(standardDate, 0);
            this.setExcelData(9, startDay, endDay, buhinCode, sheet);

            startDay = this.getMonthFirstday(standardDate, 1);
            endDay = this.getMonthLastDay(standardDate, 1);
            this.setExcelData(17, startDay, endDay, buhinCode, sheet);

            startDay = this.getMonthFirstday(standardDate, 2);
            endDay = this.getMonthLastDay(standardDate, 2);
            this.setExcelData(25, startDay, endDay, buhinCode, sheet);

            startDay = this.getMonthFirstday(standardDate, 3);
            endDay = this.getMonthLastDay(standardDate, 3);
            this.setExcelData(34, startDay, endDay, buhinCode, sheet);
            // 保存
            FileStream fileStreamOut = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        
            wk.Write(fileStreamOut);
            fileStreamOut.Close();
        }
        
        private string getMonthFirstday(string standardDate, int monthAdd)
        {
            string dateResult = null;
            // Parses yyyyMMdd, shifts it by whole months and returns the first day of that month.
            // For example, month 01 with −1 gives month 12 of the previous year, day 01.
            DateTime dt = new DateTime(int.Parse(standardDate.Substring(0, 4)), int.Parse(standardDate.Substring(4, 2)), int.Parse(standardDate.Substring(6, 2)));
            dt = dt.AddMonths(monthAdd);
            dateResult = dt.Year.ToString() + dt.Month.ToString().PadLeft(2, '0') + "01";
            return dateResult;
        }

        private string getMonthLastDay(string standardDate, int monthAdd)
        {
            string dateResult = null;
            DateTime dt = new DateTime(int.Parse(standardDate.Substring(0, 4)), int.Parse(standardDate.Substring(4, 2)), int.Parse(standardDate.Substring(6, 2)));
            dt = dt.AddMonths(monthAdd);
            // DaysInMonth is always 28 to 31, so the unpadded day still gives an eight-character
            // yyyyMMdd string.
            dateResult = dt.Year.ToString() + dt.Month.ToString().PadLeft(2, '0') + System.DateTime.DaysInMonth(dt.Year, dt.Month);
            return dateResult;
        }
        private List<string> getWeekJpName(string startDay)
        {
            // The labels are ordered Sunday first, to match the numeric DayOfWeek values 0 to 6
            // used as indexes.
            string[] jpDayOfWeek = { "（日）", "（月）", "（火）", "（水）", "（木）", "（金）", "（土）" };
            // a month workday info
            List<string> monthDayInfo = new List<string>();
            DateTime dt = new DateTime(int.Parse(startDay.Substring(0, 4)), int.Parse(startDay.Substring(4, 2)), 1);
            int monthFirstDayOfWeek = (int)dt.DayOfWeek;
            for (int i = 0; i < System.DateTime.DaysInMonth(dt.Year, dt.Month); i++)
            {
                // Weekdays are counted forward from the weekday of the 1st. For example, a month
                // starting on Wednesday (3) has day 5 at (3 + 4) % 7 = 0, which is Sunday.
                int dayOfWeek = (monthFirstDayOfWeek + i) % 7;
                monthDayInfo.Add(jpDayOfWeek[dayOfWeek]);
            }
            return monthDayInfo;
        }
        
        /// <summary>
        /// Returns one part's rows from startDay to endDay inclusive, in date order. The yyyyMMdd
        /// strings are turned into yyyy/MM/dd # literals, and the method opens and closes its own
        /// connection.
        /// </summary>
        private DataTable getKorogasiData(string startDay, string endDay, string buhinCd)
        {
            DbConnection dbConnection = new DbConnection();
            DataTable korogasiData = null;

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT OBJ_DATE, FOB_CHINA, STS_ARRIVAL, STS_ZAIKO_COUNT, JALVELIA_ORDER_COUNT, INPUT_FLG  FROM KOROGASI_TBL");
            sb.Append(" WHERE ");
            sb.Append(" BUHIN_CD = ");
            sb.Append("'");
            sb.Append(escapeSql(buhinCd));
            sb.Append("'");
            sb.Append(" AND ");
            sb.Append(" OBJ_DATE >= ");
            sb.Append("#");
            sb.Append(startDay.Substring(0, 4));
            sb.Append("/");
            sb.Append(startDay.Substring(4, 2));
            sb.Append("/");
            sb.Append(startDay.Substring(6, 2));
            sb.Append("#");
            sb.Append(" AND ");
            sb.Append(" OBJ_DATE <= ");
            sb.Append("#");

            sb.Append(endDay.Substring(0, 4));
            sb.Append("/");
            sb.Append(endDay.Substring(4, 2));
            sb.Append("/");
            sb.Append(endDay.Substring(6, 2));
            sb.Append("#");

            sb.Append(" order by OBJ_DATE");
            string query = sb.ToString();
            korogasiData = dbConnection.getDataTable(query);
            dbConnection.close();
       
            return korogasiData;
        }
        
        /// <summary>
        /// Fills one month block. The block's first row gets the month label, the second row a
        /// second label, the third day numbers, and the fourth weekday names. The next four rows
        /// take FOB, arrival, stock and order values. Day d goes in cell d + 1, and the template
        /// must already contain these rows and cells.
        /// </summary>
        private void setExcelData(int startRow, string startDay, string endDay, string buhinCode, HSSFSheet sheet)
        {
            // TrimStart drops a leading zero, so month "03" is shown as 3.
            sheet.GetRow(startRow).Cells[2].SetCellValue(startDay.Substring(4, 2).TrimStart('0') + "月度");
            sheet.GetRow(startRow + 1).Cells[0].SetCellValue(startDay.Substring(4, 2).TrimStart('0') + "月");
            DataTable korogasiData = this.getKorogasiData(startDay, endDay, buhinCode);

                // Cursor into the date-ordered query result. It moves forward only when a row's
                // day is written, so days without a row leave their data cells untouched.
                int korogasiDataRow = 0;
                List<string> dayJpName = this.getWeekJpName(startDay);
                for (int j = 0; j < dayJpName.Count; j++)
                {

                    sheet.GetRow(startRow + 2).Cells[j + 2].SetCellValue(j + 1);
                    sheet.GetRow(startRow + 3).Cells[j + 2].SetCellValue(dayJpName[j]);

                    if (dayJpName[j].Equals("（土）") || dayJpName[j].Equals("（日）"))
                    {
                        // A new style is cloned from the cell's current style for each weekend
                        // cell, so other cells that share the template style keep their original
                        // fill.
                        HSSFCellStyle otherstyle = (HSSFCellStyle)sheet.Workbook.CreateCellStyle();
                        otherstyle.CloneStyleFrom(sheet.GetRow(startRow+3).Cells[j + 2].CellStyle);
                        otherstyle.FillPattern = FillPattern.FineDots;
                        otherstyle.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Yellow.Index;
                        otherstyle.FillBackgroundColor = NPOI.HSSF.Util.HSSFColor.Yellow.Index;
                        sheet.GetRow(startRow + 3).Cells[j + 2].CellStyle = otherstyle;

                    }
                

                    if (korogasiData != null && korogasiDataRow < korogasiData.Rows.Count)
                    {
                        string datestr = korogasiData.Rows[korogasiDataRow]["OBJ_DATE"].ToString();
                        Console.WriteLine(datestr);
                        if (!string.IsNullOrEmpty(datestr))
                        {
                            // OBJ_DATE text such as "yyyy/M/d H:mm:ss" is cut to its day number.
                            // Text without slashes is parsed whole.
                            string[] strs = datestr.Split(' ');
                            string newstr = strs[0];
                            string[] newstrs = newstr.Split('/');
                            if (newstrs.Length > 2)
                                datestr = newstrs[2];
                        }
                        int day = int.Parse(datestr);
                        // A row is written only in the column whose day matches it, and that is
                        // what keeps values under the correct weekday.
                        if (day == (j + 1))
                        {
                            sheet.GetRow(startRow + 4).Cells[j + 2].SetCellValue(korogasiData.Rows[korogasiDataRow]["FOB_CHINA"].ToString());
                            sheet.GetRow(startRow + 5).Cells[j + 2].SetCellValue(korogasiData.Rows[korogasiDataRow]["STS_ARRIVAL"].ToString());
                            sheet.GetRow(startRow + 6).Cells[j + 2].SetCellValue(korogasiData.Rows[korogasiDataRow]["STS_ZAIKO_COUNT"].ToString());
                            sheet.GetRow(startRow + 7).Cells[j + 2].SetCellValue(korogasiData.Rows[korogasiDataRow]["JALVELIA_ORDER_COUNT"].ToString());
                            korogasiDataRow++;
                        }
                    }
                }
            
        }
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only when called from Dispose(), not from a
            // finalizer, then lets the base Form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtZaikoPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.butZaikoInput = new System.Windows.Forms.Button();
            this.butZaikoRef = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtCsvPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butCsvRead = new System.Windows.Forms.Button();
            this.butCsvRefer = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butUpdate = new System.Windows.Forms.Button();
            this.butSearch = new System.Windows.Forms.Button();
            this.cbxDay = new System.Windows.Forms.ComboBox();
            this.cbxBuhi = new System.Windows.Forms.ComboBox();
            this.cbxMonth = new System.Windows.Forms.ComboBox();
            this.txtZaikoYear = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dgvZaikoRyo = new System.Windows.Forms.DataGridView();
            this.ColHituke = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFob = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStsZaiko = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColJalvelia = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColHidden = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.butDelete = new System.Windows.Forms.Button();
            this.butAdd = new System.Windows.Forms.Button();
            this.lisBuhin = new System.Windows.Forms.ListBox();
            this.lisOutputBuhin = new System.Windows.Forms.ListBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radCustomOutput = new System.Windows.Forms.RadioButton();
            this.radAllOutput = new System.Windows.Forms.RadioButton();
            this.cbxKorogasiMonth = new System.Windows.Forms.ComboBox();
            this.txtKorogasiYear = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butDataOutput = new System.Windows.Forms.Button();
            this.butOutputRefer = new System.Windows.Forms.Button();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZaikoRyo)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabPage1);
            this.tabMain.Controls.Add(this.tabPage2);
            this.tabMain.Controls.Add(this.tabPage3);
            this.tabMain.Location = new System.Drawing.Point(1, 2);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(672, 416);
            this.tabMain.TabIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(664, 390);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "データ取り込み";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Controls.Add(this.txtZaikoPath);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.butZaikoInput);
            this.panel3.Controls.Add(this.butZaikoRef);
            this.panel3.Location = new System.Drawing.Point(7, 72);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(650, 74);
            this.panel3.TabIndex = 5;
            // 
            // txtZaikoPath
            // 
            this.txtZaikoPath.Location = new System.Drawing.Point(180, 28);
            this.txtZaikoPath.Name = "txtZaikoPath";
            this.txtZaikoPath.Size = new System.Drawing.Size(244, 21);
            this.txtZaikoPath.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(43, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "棚卸ファイルパス";
            // 
            // butZaikoInput
            // 
            this.butZaikoInput.Location = new System.Drawing.Point(542, 27);
            this.butZaikoInput.Name = "butZaikoInput";
            this.butZaikoInput.Size = new System.Drawing.Size(75, 23);
            this.butZaikoInput.TabIndex = 3;
            this.butZaikoInput.Text = "取り込み";
            this.butZaikoInput.UseVisualStyleBackColor = true;
            this.butZaikoInput.Click += new System.EventHandler(this.butZaikoInput_Click);
            // 
            // butZaikoRef
            // 
            this.butZaikoRef.Location = new System.Drawing.Point(440, 27);
            this.butZaikoRef.Name = "butZaikoRef";
            this.butZaikoRef.Size = new System.Drawing.Size(75, 23);
            this.butZaikoRef.TabIndex = 2;
            this.butZaikoRef.Text = "参照";
            this.butZaikoRef.UseVisualStyleBackColor = true;
            this.butZaikoRef.Click += new System.EventHandler(this.butZaikoRef_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Controls.Add(this.txtCsvPath);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.butCsvRead);
            this.panel2.Controls.Add(this.butCsvRefer);
            this.panel2.Location = new System.Drawing.Point(7, 6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(650, 60);
            this.panel2.TabIndex = 4;
            // 
            // txtCsvPath
            // 
            this.txtCsvPath.Location = new System.Drawing.Point(180, 18);
            this.txtCsvPath.Name = "txtCsvPath";
            this.txtCsvPath.Size = new System.Drawing.Size(244, 21);
            this.txtCsvPath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(43, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "所要量csvファイルパス";
            // 
            // butCsvRead
            // 
            this.butCsvRead.Location = new System.Drawing.Point(542, 17);
            this.butCsvRead.Name = "butCsvRead";
            this.butCsvRead.Size = new System.Drawing.Size(75, 23);
            this.butCsvRead.TabIndex = 3;
            this.butCsvRead.Text = "取り込み";
            this.butCsvRead.UseVisualStyleBackColor = true;
            this.butCsvRead.Click += new System.EventHandler(this.butCsvRead_Click);
            // 
            // butCsvRefer
            // 
            this.butCsvRefer.Location = new System.Drawing.Point(440, 17);
            this.butCsvRefer.Name = "butCsvRefer";
            this.butCsvRefer.Size = new System.Drawing.Size(75, 23);
            this.butCsvRefer.TabIndex = 2;
            this.butCsvRefer.Text = "参照";
            this.butCsvRefer.UseVisualStyleBackColor = true;
            this.butCsvRefer.Click += new System.EventHandler(this.butCsvRefer_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.dgvZaikoRyo);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(664, 390);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "在庫量変更";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Controls.Add(this.butUpdate);
            this.panel1.Controls.Add(this.butSearch);
            this.panel1.Controls.Add(this.cbxDay);
            this.panel1.Controls.Add(this.cbxBuhi);
            this.panel1.Controls.Add(this.cbxMonth);
            this.panel1.Controls.Add(this.txtZaikoYear);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(7, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(650, 81);
            this.panel1.TabIndex = 1;
            // 
            // butUpdate
            // 
            this.butUpdate.Location = new System.Drawing.Point(559, 45);
            this.butUpdate.Name = "butUpdate";
            this.butUpdate.Size = new System.Drawing.Size(75, 23);
            this.butUpdate.TabIndex = 3;
            this.butUpdate.Text = "更新";
            this.butUpdate.UseVisualStyleBackColor = true;
            this.butUpdate.Click += new System.EventHandler(this.butUpdate_Click);
            // 
            // butSearch
            // 
            this.butSearch.Location = new System.Drawing.Point(478, 45);
            this.butSearch.Name = "butSearch";
            this.butSearch.Size = new System.Drawing.Size(75, 23);
            this.butSearch.TabIndex = 3;
            this.butSearch.Text = "検索";
            this.butSearch.UseVisualStyleBackColor = true;
            this.butSearch.Click += new System.EventHandler(this.butSearch_Click);
            // 
            // cbxDay
            // 
            this.cbxDay.FormattingEnabled = true;
            this.cbxDay.Items.AddRange(new object[] {
            "",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.cbxDay.Location = new System.Drawing.Point(266, 25);
            this.cbxDay.Name = "cbxDay";
            this.cbxDay.Size = new System.Drawing.Size(36, 20);
            this.cbxDay.TabIndex = 2;
            // 
            // cbxBuhi
            // 
            this.cbxBuhi.FormattingEnabled = true;
            this.cbxBuhi.Location = new System.Drawing.Point(119, 52);
            this.cbxBuhi.Name = "cbxBuhi";
            this.cbxBuhi.Size = new System.Drawing.Size(229, 20);
            this.cbxBuhi.TabIndex = 2;
            // 
            // cbxMonth
            // 
            this.cbxMonth.FormattingEnabled = true;
            this.cbxMonth.Items.AddRange(new object[] {
            "",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.cbxMonth.Location = new System.Drawing.Point(201, 25);
            this.cbxMonth.Name = "cbxMonth";
            this.cbxMonth.Size = new System.Drawing.Size(36, 20);
            this.cbxMonth.TabIndex = 2;
            // 
            // txtZaikoYear
            // 
            this.txtZaikoYear.Location = new System.Drawing.Point(119, 25);
            this.txtZaikoYear.Name = "txtZaikoYear";
            this.txtZaikoYear.Size = new System.Drawing.Size(54, 21);
            this.txtZaikoYear.TabIndex = 1;
            this.txtZaikoYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(39, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 0;
            this.label12.Text = "部品種類";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(39, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "在庫量年月日";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(308, 29);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "日";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(243, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "月";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(179, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "年";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "検索条件";
            // 
            // dgvZaikoRyo
            // 
            this.dgvZaikoRyo.AllowUserToAddRows = false;
            this.dgvZaikoRyo.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvZaikoRyo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvZaikoRyo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvZaikoRyo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColHituke,
            this.ColFob,
            this.ColSts,
            this.ColStsZaiko,
            this.ColJalvelia,
            this.ColHidden});
            this.dgvZaikoRyo.Location = new System.Drawing.Point(6, 93);
            this.dgvZaikoRyo.Name = "dgvZaikoRyo";
            this.dgvZaikoRyo.RowHeadersVisible = false;
            this.dgvZaikoRyo.RowTemplate.Height = 23;
            this.dgvZaikoRyo.Size = new System.Drawing.Size(650, 277);
            this.dgvZaikoRyo.TabIndex = 0;
            this.dgvZaikoRyo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvZaikoRyo_CellEndEdit);
            this.dgvZaikoRyo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvZaikoRyo_CellValidating);
            // 
            // ColHituke
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColHituke.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColHituke.HeaderText = "日付";
            this.ColHituke.Name = "ColHituke";
            this.ColHituke.ReadOnly = true;
            this.ColHituke.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColFob
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColFob.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColFob.HeaderText = "FOB中国";
            this.ColFob.Name = "ColFob";
            this.ColFob.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColFob.Width = 225;
            // 
            // ColSts
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColSts.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColSts.HeaderText = "ＳＴＳ着";
            this.ColSts.Name = "ColSts";
            this.ColSts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColStsZaiko
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColStsZaiko.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColStsZaiko.HeaderText = "STS棚卸在庫";
            this.ColStsZaiko.Name = "ColStsZaiko";
            this.ColStsZaiko.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColJalvelia
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColJalvelia.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColJalvelia.HeaderText = "ﾐﾅﾄ所要量計画";
            this.ColJalvelia.Name = "ColJalvelia";
            this.ColJalvelia.ReadOnly = true;
            this.ColJalvelia.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColHidden
            // 
            this.ColHidden.HeaderText = "入力フラグ";
            this.ColHidden.Name = "ColHidden";
            this.ColHidden.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColHidden.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel5);
            this.tabPage3.Controls.Add(this.panel4);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(664, 390);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "転がし表出力";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Controls.Add(this.label14);
            this.panel5.Controls.Add(this.label13);
            this.panel5.Controls.Add(this.butDelete);
            this.panel5.Controls.Add(this.butAdd);
            this.panel5.Controls.Add(this.lisBuhin);
            this.panel5.Controls.Add(this.lisOutputBuhin);
            this.panel5.Location = new System.Drawing.Point(8, 123);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(649, 251);
            this.panel5.TabIndex = 11;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(366, 10);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 12);
            this.label14.TabIndex = 12;
            this.label14.Text = "出力部品種類";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(4, 10);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 12;
            this.label13.Text = "部品種類";
            // 
            // butDelete
            // 
            this.butDelete.Location = new System.Drawing.Point(287, 108);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(75, 23);
            this.butDelete.TabIndex = 11;
            this.butDelete.Text = "削除";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(287, 56);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 11;
            this.butAdd.Text = "追加";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // lisBuhin
            // 
            this.lisBuhin.FormattingEnabled = true;
            this.lisBuhin.ItemHeight = 12;
            this.lisBuhin.Location = new System.Drawing.Point(3, 27);
            this.lisBuhin.Name = "lisBuhin";
            this.lisBuhin.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lisBuhin.Size = new System.Drawing.Size(281, 220);
            this.lisBuhin.TabIndex = 10;
            // 
            // lisOutputBuhin
            // 
            this.lisOutputBuhin.FormattingEnabled = true;
            this.lisOutputBuhin.ItemHeight = 12;
            this.lisOutputBuhin.Location = new System.Drawing.Point(365, 27);
            this.lisOutputBuhin.Name = "lisOutputBuhin";
            this.lisOutputBuhin.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lisOutputBuhin.Size = new System.Drawing.Size(281, 220);
            this.lisOutputBuhin.TabIndex = 10;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Controls.Add(this.radCustomOutput);
            this.panel4.Controls.Add(this.radAllOutput);
            this.panel4.Controls.Add(this.cbxKorogasiMonth);
            this.panel4.Controls.Add(this.txtKorogasiYear);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.butCancel);
            this.panel4.Controls.Add(this.butDataOutput);
            this.panel4.Controls.Add(this.butOutputRefer);
            this.panel4.Controls.Add(this.txtFolderPath);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Location = new System.Drawing.Point(7, 6);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(650, 111);
            this.panel4.TabIndex = 9;
            // 
            // radCustomOutput
            // 
            this.radCustomOutput.AutoSize = true;
            this.radCustomOutput.Location = new System.Drawing.Point(288, 76);
            this.radCustomOutput.Name = "radCustomOutput";
            this.radCustomOutput.Size = new System.Drawing.Size(95, 16);
            this.radCustomOutput.TabIndex = 9;
            this.radCustomOutput.Text = "カスタマイズ";
            this.radCustomOutput.UseVisualStyleBackColor = true;
            // 
            // radAllOutput
            // 
            this.radAllOutput.AutoSize = true;
            this.radAllOutput.Checked = true;
            this.radAllOutput.Location = new System.Drawing.Point(176, 76);
            this.radAllOutput.Name = "radAllOutput";
            this.radAllOutput.Size = new System.Drawing.Size(71, 16);
            this.radAllOutput.TabIndex = 9;
            this.radAllOutput.TabStop = true;
            this.radAllOutput.Text = "全て出力";
            this.radAllOutput.UseVisualStyleBackColor = true;
            this.radAllOutput.CheckedChanged += new System.EventHandler(this.radAllOutput_CheckedChanged);
            // 
            // cbxKorogasiMonth
            // 
            this.cbxKorogasiMonth.FormattingEnabled = true;
            this.cbxKorogasiMonth.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.cbxKorogasiMonth.Location = new System.Drawing.Point(264, 17);
            this.cbxKorogasiMonth.Name = "cbxKorogasiMonth";
            this.cbxKorogasiMonth.Size = new System.Drawing.Size(36, 20);
            this.cbxKorogasiMonth.TabIndex = 8;
            // 
            // txtKorogasiYear
            // 
            this.txtKorogasiYear.Location = new System.Drawing.Point(176, 17);
            this.txtKorogasiYear.Name = "txtKorogasiYear";
            this.txtKorogasiYear.Size = new System.Drawing.Size(58, 21);
            this.txtKorogasiYear.TabIndex = 7;
            this.txtKorogasiYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(306, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "月";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(240, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "年";
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(549, 73);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "キャンセル";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butDataOutput
            // 
            this.butDataOutput.Location = new System.Drawing.Point(417, 73);
            this.butDataOutput.Name = "butDataOutput";
            this.butDataOutput.Size = new System.Drawing.Size(119, 23);
            this.butDataOutput.TabIndex = 4;
            this.butDataOutput.Text = "データ展開開始";
            this.butDataOutput.UseVisualStyleBackColor = true;
            this.butDataOutput.Click += new System.EventHandler(this.butDataOutput_Click);
            // 
            // butOutputRefer
            // 
            this.butOutputRefer.Location = new System.Drawing.Point(549, 43);
            this.butOutputRefer.Name = "butOutputRefer";
            this.butOutputRefer.Size = new System.Drawing.Size(75, 23);
            this.butOutputRefer.TabIndex = 4;
            this.butOutputRefer.Text = "参照";
            this.butOutputRefer.UseVisualStyleBackColor = true;
            this.butOutputRefer.Click += new System.EventHandler(this.butOutputRefer_Click);
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Location = new System.Drawing.Point(176, 44);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(360, 21);
            this.txtFolderPath.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(30, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 12);
            this.label10.TabIndex = 1;
            this.label10.Text = "保存先フォルダ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(30, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "転がし表基準年月";
            // 
            // zaikoKanri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 421);
            this.Controls.Add(this.tabMain);
            this.MaximizeBox = false;
            this.Name = "zaikoKanri";
            this.Text = "在庫管理";
            this.tabMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZaikoRyo)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtCsvPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button butZaikoInput;
        private System.Windows.Forms.Button butCsvRead;
        private System.Windows.Forms.Button butZaikoRef;
        private System.Windows.Forms.Button butCsvRefer;
        private System.Windows.Forms.TextBox txtZaikoPath;
        private System.Windows.Forms.DataGridView dgvZaikoRyo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxMonth;
        private System.Windows.Forms.TextBox txtZaikoYear;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbxKorogasiMonth;
        private System.Windows.Forms.TextBox txtKorogasiYear;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butDataOutput;
        private System.Windows.Forms.Button butOutputRefer;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button butSearch;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbxDay;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button butUpdate;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox cbxBuhi;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColHituke;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFob;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSts;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStsZaiko;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColJalvelia;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColHidden;


        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The search criteria saved by the search button. They stay null until the first
        /// successful search, and the tab handler uses null to decide whether to fill in defaults.
        /// The part code also serves as the key for every update and recalculation query on the
        /// stock tab.
        /// </summary>
        private string search_year = null;

        private string search_month = null;

        private string search_day = null;

        private string search_buhi_cd = null;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.ListBox lisBuhin;
        private System.Windows.Forms.ListBox lisOutputBuhin;
        private System.Windows.Forms.RadioButton radCustomOutput;
        private System.Windows.Forms.RadioButton radAllOutput;

    }
}
