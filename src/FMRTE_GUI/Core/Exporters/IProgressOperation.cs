using System;

namespace FMRTE_GUI.Core.Exporters
{
    /// <summary>
    /// A long operation run on a worker thread that reports its progress to a progress dialog.
    /// </summary>
    public interface IProgressOperation
    {
        bool Indeterminate { get; }
        string Title { get; }
        int Total { get; }
        string CurrentText { get; }
        int Current { get; }

        event EventHandler ProgressChanged;
        event EventHandler ProgressTotalChanged;
        event EventHandler ProgressIndeterminateChanged;
        event EventHandler Complete;

        void Start();
        void CancelAsync();
    }
}
