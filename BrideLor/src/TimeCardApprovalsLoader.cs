using System;
using BrideLor.Models.ManagerDashboard;

namespace BrideLor
{
    /// <summary>
    /// The class responsible for loading the "Pay Period Review" for a given pay period.
    /// </summary>
    public class TimeCardApprovalsLoader : IObserver<PayPeriodReviewModel>
    {
        #region Properties

        /// <summary>
        /// Each notification is passed straight to this tile.
        /// </summary>
        private readonly HomeTileViewModel _tileViewModel;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="TimeCardApprovalsLoader"/> class.
        /// </summary>
        /// <param name="tileViewModel">Requesting tile view model.</param>
        public TimeCardApprovalsLoader(HomeTileViewModel tileViewModel)
        {
            // A null tile is rejected here, so the observer callbacks can call it without checks.
            _tileViewModel = tileViewModel ?? throw new ArgumentNullException(nameof(tileViewModel));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Invoked when <see cref="TimeCardApprovalsLoader"/> is done receiving <see cref="PayPeriodReviewModel"/> information.
        /// </summary>
        public void OnCompleted()
        {
            // done, do nothing
        }

        /// <summary>
        /// Invoked when catching an issue with <see cref="TimeCardApprovalsLoader"/>.
        /// </summary>
        /// <param name="error">Any type of error the observable might throw.</param>
        public void OnError(Exception error)
        {
            // Under the IObserver contract no further OnNext follows an OnError, so the tile keeps
            // whatever it last loaded.
            _tileViewModel.HandleError(error);
        }

        /// <summary>
        /// Processes <see cref="PayPeriodReviewModel"/> values from <see cref="TimeCardApprovalsLoader"/>.
        /// </summary>
        /// <param name="value">An instance of <see cref="PayPeriodReviewModel"/> to process.</param>
        public void OnNext(PayPeriodReviewModel value)
        {
            // Each pushed value reaches the tile as it arrives. Nothing is buffered here.
            _tileViewModel.LoadTimeCardApprovals(value);
        }

        #endregion Methods
    }
}
