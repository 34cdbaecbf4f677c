using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using ZalsaTia.GameObjects;

namespace FMRTE_GUI.Core.Exporters
{

    /// <summary>
    /// Exports each player in the list to its own XML file under one folder on a BackgroundWorker
    /// thread. It raises progress events while it runs and Complete when the worker finishes.
    /// </summary>
    internal class PlayerXMLExporter : IProgressOperation
    {
        private bool _indeterminate = false;
        private int _total;
        private int _current;
        private string _currentText;
        private string _title;
        bool _isCancelationPending = false;
        private List<Player> listPlayers;
        private string folderPath;
        /// <summary>
        /// Indicates that the progress operation has no target state
        /// </summary>
        public bool Indeterminate
        {
            get { return _indeterminate; }
            private set
            {
                _indeterminate = value;
                OnProgressChanged(EventArgs.Empty);
            }
        }

        public string Title
        {
            get { return _title; }
            private set { _title = value; }
        }

        /// <summary>
        /// Total determine how many items should we compute
        /// </summary>
        public int Total
        {
            get { return _total; }
            private set
            {
                _total = value;
                OnProgressTotalChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// CurrentText is displayed on the progress dialog to indicate the current
        /// item that is being processed
        /// </summary>
        public string CurrentText
        {
            get { return _currentText; }
            private set
            {
                _currentText = value;
                OnProgressChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// current is incremented each time item is processed
        /// </summary>
        public int Current
        {
            get
            {
                return _current;
            }
            private set
            {
                _current = value;
                OnProgressChanged(EventArgs.Empty);
            }
        }

        public event EventHandler ProgressChanged;
        public event EventHandler ProgressTotalChanged;
        public event EventHandler ProgressIndeterminateChanged;
        public event EventHandler Complete;

        public PlayerXMLExporter(List<Player> players, string folder, string WindowTitle)
        {
            // Title is fixed at construction. Its setter is private and raises no event.
            this._title = WindowTitle;
            this._total = 0;
            this._current = 0;
            this._isCancelationPending = false;
            this.listPlayers = players;
            this.folderPath = folder;
        }

        /// <summary>
        /// worker_DoWork is called when RunWorkerAsync is invoked, this is where
        /// all long computations should be done synchronously in the WorkerThread
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Total is set on the worker thread before any player is processed. An empty list
            // gives Total 0 and skips the loop, so only Complete is raised.
            Total = listPlayers.Count;
            Exception exp = null;

            foreach (Player c in listPlayers)
            {
                var name = c.DisplayedName;
                // Builds the full file name from the player's displayed name. For example, folder
                // "C:\out" and name "Smith" give "C:\out\Smith_XML.xml", so two players with the
                // same name write the same file.
                c.ExportToXML(folderPath + System.IO.Path.DirectorySeparatorChar + name + "_XML.xml", out exp);
                // Cancellation is checked only after a player's export, so the player in progress
                // when CancelAsync is called is still written. Current is not advanced for that
                // player.
                if (this._isCancelationPending)
                    return;

                // This and the next line raise ProgressChanged on the worker thread, so handlers
                // that touch UI must marshal to the UI thread themselves.
                this.CurrentText = "Processing " + name + "\nCompleted " + name + " export";
                Current += 1;
            }
        }
        /// <summary>
        /// worker_RunWorkerCompleted is called when the worker is done with its long computation
        /// synchronously, this is where any additional tasks should be invoked
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork returns, whether it finished, was cancelled or threw, so Complete
            // is raised in every case.
            OnComplete(EventArgs.Empty);
        }

        protected virtual void OnProgressChanged(EventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, e);
        }

        protected virtual void OnProgressTotalChanged(EventArgs e)
        {
            if (ProgressTotalChanged != null)
                ProgressTotalChanged(this, e);
        }

        protected virtual void OnComplete(EventArgs e)
        {
            if (Complete != null)
                Complete(this, e);
        }

        protected virtual void OnProgressIndeterminateChanged(EventArgs e)
        {
            if (ProgressIndeterminateChanged != null)
                ProgressIndeterminateChanged(this, e);
        }

        /// <summary>
        /// Each call creates a new worker, so calling Start twice runs two exports over the same
        /// list and counters.
        /// </summary>
        public void Start()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        public void CancelAsync()
        {
            // Only sets a flag that the loop reads between players. An export that is already
            // running is never interrupted.
            this._isCancelationPending = true;
        }
    }
}
