/*
 * Test helper that opens the zaikoKanri form the way Program does, drives its private handlers and
 * fields through reflection, and records each message box's text before closing the box. Each
 * driver makes its own temp folder and points the AppDomain's DataDirectory at it. That setting
 * and Application.OpenForms are shared by the whole process, so the assembly attribute turns off
 * parallel test runs. The import helpers write CSV files into the folder, query reads results back
 * through a fresh DbConnection, and Dispose stops the timer, closes the form and deletes the
 * folder.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace zaiko.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using zaiko.Object;

    /// <summary>
    /// Program と同じように画面を開き、ハンドラを呼び、メッセージボックスの文言を記録して閉じる。
    /// テストごとに自分のデータベース（一時フォルダ）を使う。
    /// </summary>
    public sealed class FormDriver : IDisposable
    {
        private const BindingFlags members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop. It therefore still fires
        /// while a modal message box runs its own loop, which lets closeMessageBoxes dismiss boxes
        /// the handlers open instead of leaving the test blocked.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public readonly List<string> messages = new List<string>();
        public readonly string folder = Path.Combine(Path.GetTempPath(), "zaiko-test-" + Guid.NewGuid().ToString("N"));
        public readonly zaikoKanri form;

        public FormDriver()
        {
            Directory.CreateDirectory(this.folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", this.folder);
            this.timer.Interval = 50;
            this.timer.Tick += (sender, e) => this.closeMessageBoxes();
            this.timer.Start();
            this.form = new zaikoKanri();
            this.form.Show();
        }

        private void closeMessageBoxes()
        {
            // ToList takes a snapshot of the matching forms first, because closing a box changes
            // Application.OpenForms while the loop runs.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                this.messages.Add((string)box.GetType().GetField("msgbox_text", members).GetValue(box));
                box.Close();
            }
        }

        public T get<T>(string field)
        {
            return (T)typeof(zaikoKanri).GetField(field, members).GetValue(this.form);
        }

        public object call(string method, params object[] args)
        {
            // GetMethod looks the method up by name alone, so the named handler must not be
            // overloaded.
            return typeof(zaikoKanri).GetMethod(method, members).Invoke(this.form, args);
        }

        public void click(string handler)
        {
            this.call(handler, this.form, EventArgs.Empty);
        }

        public void selectTab(int index)
        {
            this.get<TabControl>("tabMain").SelectedIndex = index;
        }

        /// <summary>
        /// 所要量CSV（yyyyMMdd_order.csv）を書き、データ取り込みタブで取り込む。
        /// 行は「部品コード,部品名,所要量,日付」。
        /// </summary>
        public void importCsv(DateTime fileDate, params string[] orders)
        {
            string path = Path.Combine(this.folder, fileDate.ToString("yyyyMMdd") + "_order.csv");
            File.WriteAllLines(path, orders.Select(order => toCsvLine(order.Split(','))), Encoding.UTF8);
            this.get<TextBox>("txtCsvPath").Text = path;
            this.click("butCsvRead_Click");
        }

        private static string toCsvLine(string[] order)
        {
            DateTime date = DateTime.Parse(order[3]);
            // Builds a 13-column line padded with filler letters. The part code goes at index 6,
            // the name at 8, the count at 9, and the date, reformatted as six-digit yyMMdd, at 11.
            return string.Join(",", "A", "B", "C", "D", "E", "F", order[0], "H", order[1], order[2], "K", date.ToString("yyMMdd"), "M");
        }

        public DataTable query(string sql)
        {
            DbConnection dbConnection = new DbConnection();
            DataTable table = dbConnection.getDataTable(sql);
            dbConnection.close();
            return table;
        }

        /// <summary>
        /// 出力スレッドの終わりを待つ（その間メッセージを処理する）
        /// </summary>
        public void waitOutput()
        {
            Thread thread = this.get<Thread>("outPutThread");
            DateTime limit = DateTime.Now.AddMinutes(1);
            // Polls for at most one minute. DoEvents keeps the form's message loop running so the
            // timer can close the message box that output reports with while the test waits.
            while (thread.IsAlive && DateTime.Now < limit)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            this.timer.Stop();
            this.form.Close();
            this.form.Dispose();
            Directory.Delete(this.folder, true);
        }
    }
}
