using System.Windows.Forms;

namespace TypePal.Test.UI {
    /// <summary>
    /// The self-test window that TestMain fills: one row a test.
    /// </summary>
    internal class TestForm : Form {
        internal ListView listView1;

        public TestForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.listView1 = new ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.ShowItemToolTips = true;
            this.listView1.View = View.Details;
            this.listView1.Columns.Add("状态", 100);
            this.listView1.Columns.Add("项目", 160);
            this.listView1.Columns.Add("开始时间", 150);
            this.listView1.Columns.Add("耗时", 80);
            // 
            // TestForm
            // 
            this.ClientSize = new System.Drawing.Size(520, 240);
            this.Controls.Add(this.listView1);
            this.Name = "TestForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自检";
            this.ResumeLayout(false);
        }
    }
}
