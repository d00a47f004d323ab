/*
 * A centred self-test window whose one detail-view list fills it, with four columns for each test
 * row.
 */
using System.Windows.Forms;

namespace TypePal.Test.UI {
    /// <summary>
    /// The self-test window that TestMain fills: one row a test.
    /// </summary>
    internal class TestForm : Form {
        internal ListView listView;

        public TestForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.listView = new ListView();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.ShowItemToolTips = true;
            this.listView.View = View.Details;
            this.listView.Columns.Add("状态", 100);
            this.listView.Columns.Add("项目", 160);
            this.listView.Columns.Add("开始时间", 150);
            this.listView.Columns.Add("耗时", 80);
            // 
            // TestForm
            // 
            this.ClientSize = new System.Drawing.Size(520, 240);
            this.Controls.Add(this.listView);
            this.Name = "TestForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自检";
            this.ResumeLayout(false);
        }
    }
}
