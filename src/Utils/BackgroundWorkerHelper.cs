/*
 * Runs a work delegate on a BackgroundWorker and routes its outcome to optional callbacks. The
 * delegate receives this helper, so it can call ReportProgress, plus the DoWorkEventArgs, whose
 * Result it may set. Thrown exceptions are carried in Result, and completion sends any Exception
 * result to the error callback and other results to the completed callback.
 */
using System;
using System.ComponentModel;

namespace TypePal.Utils
{
    internal class BackgroundWorkerHelper
    {
        private readonly Action<BackgroundWorkerHelper, DoWorkEventArgs> _doWorkAction;
        private readonly Action<object> _completedAction;
        private readonly Action<int> _progressAction;
        private BackgroundWorker _worker;
        private readonly Action<Exception> _errorAction;

        public BackgroundWorkerHelper(
            Action<BackgroundWorkerHelper, DoWorkEventArgs> doWorkAction,
            Action<object> completedAction = null,
            Action<int> progressAction = null,
            Action<Exception> errorAction = null)
        {
            _doWorkAction = doWorkAction;
            _completedAction = completedAction;
            _progressAction = progressAction;
            _errorAction = errorAction;
            // Progress reporting is enabled only when a progress callback exists, which keeps the
            // ProgressChanged handler below from invoking a null delegate.
            _worker = new BackgroundWorker { WorkerReportsProgress = progressAction != null };
            _worker.DoWork += (sender, e) => DoWork(sender, e);
            _worker.ProgressChanged += (sender, e) => _progressAction(e.ProgressPercentage);
            _worker.RunWorkerCompleted += (sender, e) => RunWorkerCompleted(sender, e);
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _doWorkAction(this, e);
            }
            catch (Exception ex)
            {
                // Storing the exception as the result lets RunWorkerCompleted tell failure from
                // success, so a delegate that sets Result to an Exception itself also counts as
                // failure.
                e.Result = ex;
            }
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var err = e.Result as Exception;
            if (err != null)
            {
                _errorAction?.Invoke(err);
                return;
            }
            _completedAction?.Invoke(e.Result);
        }

        public void Start()
        {
            // A Start call while work is running is ignored, since RunWorkerAsync throws when the
            // worker is busy.
            if (!_worker.IsBusy)
            {
                _worker.RunWorkerAsync();
            }
        }

        public void ReportProgress(int progress)
        {
            if (_worker.WorkerReportsProgress)
            {
                _worker.ReportProgress(progress);
            }
        }
    }
}
