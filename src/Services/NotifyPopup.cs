/*
 * Shows a short borderless, top-most toast with bold white text on black, centred along the top
 * edge of the primary screen. When the form loads it fades in while sliding down, waits 1.2 s, and
 * then asks to close. The first close is cancelled while the form is still visible, and a faster
 * fade-out that slides it back up runs instead. The form is really closed only once its opacity
 * reaches zero.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TypePal.Services {
    class NotifyPopup : Form {
        private Label label;
        public NotifyPopup() {
            InitializeCustomComponents();
        }

        private void InitializeCustomComponents() {
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            this.BackColor = Color.Black;
            this.ShowInTaskbar = false;

            this.label = new Label {
                ForeColor = Color.White,
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = true
            };
            this.label.Font = new Font(this.label.Font, FontStyle.Bold);
            this.Controls.Add(this.label);
            this.MinimumSize = new Size(10, 10);
            // For example, a label 15 px high gives a form 40 px high.
            this.Height = this.label.Height * 2 + 10; // 调整窗口高度
            ApplyFadeInFadeOutEffect(this);
        }

        // 使用静默异步显示
        internal static void Show(string msg) {
            // The initializer sets the text after the constructor has built the label, so the
            // auto-sized label has its final width before RenderWindow reads it.
            NotifyPopup p = new NotifyPopup { label = { Text = msg } };
            RenderWindow(p);
            p.Show();
            // Focus goes back to the main form so the popup does not take it.
            Kernel.mainForm.Focus();
        }

        internal static void RenderWindow(NotifyPopup form) {
            // The form is 25 px wider than its label, and the label is centred inside it.
            form.Width = form.label.Width + 25;
            form.label.Location = new Point((form.Width - form.label.Width) / 2, (form.Height - form.label.Height) / 2);

            int s_width = Screen.PrimaryScreen.Bounds.Width;

            // For example, a 1920 px screen and a 125 px form give x = 897, with y = 0 at the top
            // edge.
            int window_x = (s_width - form.Width) / 2;
            int window_y = 0;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(window_x, window_y);
        }

        private static void ApplyFadeInFadeOutEffect(Form form) {
            Timer fadeInTimer = new Timer {
                Interval = 10 // 设置渐入计时器间隔
            };
            fadeInTimer.Tick += (sender, e) => {
                // Steps of 0.05 every 10 ms give about 20 ticks, moving the popup down about 20
                // px. One more tick, 1.2 s later, closes it without blocking the UI thread.
                if (form.Opacity < 1.0) {
                    form.Opacity += 0.05;
                    form.Top += 1;
                } else if (fadeInTimer.Interval != 1200) {
                    fadeInTimer.Interval = 1200;
                } else {
                    fadeInTimer.Stop();
                    form.Close();
                }
            };

            Timer fadeOutTimer = new Timer {
                Interval = 5 // 设置渐隐计时器间隔
            };
            fadeOutTimer.Tick += (sender, e) => {
                // Opacity drops by 0.05 every 5 ms while the form moves up 2 px per tick, about 20
                // ticks in all.
                if (form.Opacity > 0) {
                    form.Opacity -= 0.05;
                    form.Top -= 2;
                } else {
                    fadeOutTimer.Stop();
                    form.Close();
                }
            };

            form.Load += (sender, e) => {
                // Opacity is set to zero before the first paint, so the popup starts invisible.
                form.Opacity = 0; // 初始透明度为0
                fadeInTimer.Start(); // 开始渐入效果
            };

            form.FormClosing += (sender, e) => {
                // While the form is visible the close is cancelled and the fade-out starts. The
                // fade-out's own Close at zero opacity is the one that goes through.
                if (form.Opacity > 0) {
                    fadeOutTimer.Start(); // 开始渐隐效果
                    e.Cancel = true;
                }
            };
        }
    }

}
