/*
 * Runs test classes found by reflection on a background worker and shows their progress on a test
 * form. start opens the form, wires Run and a progress handler to the shared worker, then starts
 * it. Run reports each test as WAIT, then invokes each test's static Action and reports
 * PROGRESSING, then PASS or ERROR. Every report goes to UpdateListViewItem, which finds rows by
 * project name and recolors them by status. testForm is shared static state, so Show must run
 * before any update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using TypePal.Test.UI;
using System.Reflection;
using System.Linq;

using TypePal.Test.Unit;

namespace TypePal.Test
{
	class TestMain
	{
		private static BackgroundWorker worker = new BackgroundWorker();
		static TestForm testForm;

		internal static void start() {
			Show();

			// The handlers and WorkerReportsProgress are set before RunWorkerAsync, because
			// ReportProgress throws when progress reporting is off.
			worker.DoWork += new DoWorkEventHandler(Run);
			worker.WorkerReportsProgress = true;
			// The BackgroundWorker raises ProgressChanged through the context captured by
			// RunWorkerAsync, so when start is called from the UI thread this handler may touch
			// the list view.
			worker.ProgressChanged +=
				(sender, e) =>
				{
					// Run reports every update with percentage 0, so this filter lets all of them
					// through.
					if (e.ProgressPercentage == 0) {
						UpdateListViewItem((TestItem)e.UserState);
					}
				};
			worker.RunWorkerAsync();
		}

		internal static void Show() {
			testForm = new TestForm();
			testForm.Show();
			TypePal.Services.Kernel.mainForm.Focus();
		}


		/// <summary>
		/// Fields left null mean "leave unchanged" to UpdateListViewItem.
		/// </summary>
		public struct TestItem{
			public string Status { get; set; }
			public string Project { get; set; }
			public string StartTime { get; set; }
			public string Duration { get; set; }
			public string Remind { get; set; }
		}
		public struct TestResult {
			public string Project;
			public string expected;
			public string actual;
		}

		private static void Run(object sender, DoWorkEventArgs e)
		{
			// Namespaces must match exactly, so types in deeper child namespaces are not picked
			// up.
			string[] targetNamespaces = new string[] { "TypePal.Test.Unit", "TypePal.Test.Unit.View" };

			List<Type> types = new List<Type>();

			foreach (var targetNamespace in targetNamespaces)
			{
				types.AddRange(System.Reflection.Assembly.GetExecutingAssembly()
					.GetTypes()
					.Where(t => t.Namespace == targetNamespace)
					.ToList());
			}

			// This first pass adds a WAIT row for every test before any test runs, so the whole
			// list shows up front.
			foreach (var unittest in types) {
				FieldInfo field = unittest.GetField("testName", BindingFlags.Static | BindingFlags.Public);
				if (field != null) {
					var data = new TestItem()
					{
						Status = "WAIT",
						Project = field.GetValue(null).ToString()
					};

					worker.ReportProgress(0, data);
				}
			}

			TestResult testResult = new TestResult();
			foreach (var unittest in types)
			{
				FieldInfo field = unittest.GetField("testName", BindingFlags.Static | BindingFlags.Public);

				worker.ReportProgress(0, new TestItem(){
					Project = field.GetValue(null).ToString(),
					Status = "PROGRESSING",
					StartTime =  DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
				});

				// A type with no public static Action keeps its PROGRESSING status, since nothing
				// more is reported for it.
				MethodInfo testAction = unittest.
					GetMethod("Action", BindingFlags.Public | BindingFlags.Static);
				if (testAction != null)
				{
					Stopwatch sw = new Stopwatch();
					sw.Start();
					// The null target and arguments call the static Action, and its boxed result
					// is unboxed to TestResult.
					testResult = (TestResult)testAction.Invoke(null, null);
					// Null and empty values get different placeholders, so an expected null
					// against an actual "" still compares unequal and gives ERROR.
					testResult.expected = testResult.expected == null ? "【空】" : testResult.expected;
					testResult.actual = testResult.actual == null ? "【空】" : testResult.actual;
					testResult.expected = testResult.expected == "" ? "【空字符串】" : testResult.expected;
					testResult.actual = testResult.actual == "" ? "【空字符串】" : testResult.actual;
					sw.Stop();

					// This row is keyed by the Project the test returned, so a different name adds
					// a new row and does not update the PROGRESSING one.
					worker.ReportProgress(0, new TestItem(){
							Project =  testResult.Project,
							Status = testResult.expected == testResult.actual ? "PASS" : "ERROR",
							Remind = testResult.expected == testResult.actual ?
								"结果正常。" : ("对" + testResult.Project + "期待结果是：" + testResult.expected + "\n\n" +
								"返回结果是：" + testResult.actual),
							Duration =  sw.ElapsedMilliseconds.ToString() + "ms"
						});
				}
			}
		}

        /// <summary>
        /// This calls UpdateListViewItem directly, not through the worker, so it must run on the UI
        /// thread, and it sets only the status.
        /// </summary>
        internal static void CheckResult(string project, string expected, string actual) {
            UpdateListViewItem(new TestItem()
            {
                Project = project,
                Status = expected != actual ? "ERROR" : "PASS"
            });
        }

		/// <summary>
		/// Rows are keyed by project name; only non-null fields overwrite, so a later update keeps
		/// the start time. Remind is shown as the row's tooltip.
		/// </summary>
		internal static void UpdateListViewItem(TestItem data) {
			ListViewItem lvi = FindListViewItemByProject(data.Project);
			if (lvi != null) {
				if (data.Status != null) {
					//更新测试状态
					lvi.SubItems[0].Text = data.Status;
				}
				if (data.StartTime != null) {
					//更新开始时间
					lvi.SubItems[2].Text = data.StartTime;
				}
				if (data.Duration != null) {
					//更新耗时
					lvi.SubItems[3].Text = data.Duration;
				}
				if (data.Remind != null) {
					//更新提示
					lvi.ToolTipText = data.Remind;
				}
			} else {
				//将测试结果项添加到listView中
				ListViewItem item = new ListViewItem(data.Status);
				item.SubItems.Add(data.Project);
				item.SubItems.Add(data.StartTime);
				item.SubItems.Add(data.Duration);
				testForm.listView.Items.Add(item);
			}
			ChangeListViewItemColor(data.Project);
		}

		private static void ChangeListViewItemColor(string project) {
			ListViewItem lvi = FindListViewItemByProject(project);

			if (lvi == null) { return; }

			// A status text outside these four leaves the row's colors unchanged.
			switch (lvi.SubItems[0].Text)
			{
				case "WAIT":
					lvi.BackColor = Color.White;
					lvi.ForeColor = Color.Black;
					break;
				case "ERROR":
					lvi.BackColor = Color.DarkRed;
					lvi.ForeColor = Color.White;
					break;
				case "PASS":
					lvi.BackColor = Color.White;
					lvi.ForeColor = Color.Green;
					break;
				case "PROGRESSING":
					lvi.BackColor = Color.CadetBlue;
					lvi.ForeColor = Color.Black;
					break;
				default:
					//无设置
					break;
			}
		}

		/// <summary>
		/// This is a linear scan that returns the first match, so with duplicate project names only
		/// the first row is updated.
		/// </summary>
		private static ListViewItem FindListViewItemByProject(string project) {
			//寻找是否已经添加此测试
			foreach (ListViewItem item in testForm.listView.Items)
			{
				if (item.SubItems[1].Text == project)
				{
					return item;
				}
			}
			return null;
		}
	}
}
