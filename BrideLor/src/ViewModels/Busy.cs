using System;

namespace BrideLor.ViewModels
{
    /// <summary>
    /// Marks a view model busy for the length of a using block: IsBusy is true on creation and
    /// false again on Dispose.
    /// </summary>
    public class Busy : IDisposable
    {
        readonly ViewModelBase _viewModel;

        public Busy(ViewModelBase viewModel)
        {
            _viewModel = viewModel;
            _viewModel.IsBusy = true;
        }

        public void Dispose()
        {
            _viewModel.IsBusy = false;
        }
    }
}
