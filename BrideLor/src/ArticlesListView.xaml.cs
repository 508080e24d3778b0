/*
 * Shows a page listing company news articles, backed by a view model that loads its data each time
 * the page appears. When the view model raises its navigate event with a chosen article, the page
 * passes the tap lock, a null check, network reachability and session validity in turn before
 * pushing a details page. On iOS the page title is taken from the view model.
 */
#region using

using System;
using System.Collections.Generic;
using BrideLor.Models.CompanyNews;
using BrideLor.ViewModels.CompanyNews;
using BrideLor.Views.CompanyNews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticlesListView : ContentPage, ITapLock
    {
        #region Properties

        private ArticlesListViewModel _vm;

        TapLockVars ITapLock.TapLockVars { get; set; }

        #endregion

        #region Methods

        public ArticlesListView(List<Article> articles)
        {
            InitializeComponent();

            _vm = new ArticlesListViewModel();
            BindingContext = _vm;

            _vm.NavigateToArticleDetails += NavigateToDetails;

            // Runs after BindingContext is assigned, because the iOS title is computed from it.
            LoadUIControls();
        }

        /// <summary>
        /// Navigates to the article details screen.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="selectedArticle">Selected article.</param>
        private async void NavigateToDetails(object sender, Article selectedArticle)
        {
            // Tested before the other checks, so every tap goes through the lock, even one
            // carrying no article.
            if (!this.AcquireTapLock())
            {
                return;
            }

            if (selectedArticle == null)
            {
                return;
            }

            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            // Logged only once every check above has passed.
            Logger.TrackEvent("User Accessed Company News Article");
            await Navigation.PushAsync(new ArticleDetailsView(selectedArticle), false);
        }

        /// <summary>
        /// Setups the UI controls.
        /// </summary>
        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                vwArticleList.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }

            NavigationPage.SetHasBackButton(this, false);
        }

        protected override async void OnAppearing()
        {
            // Runs on every appearance, including a return from the details page, so the list is
            // loaded again each time.
            Console.WriteLine(await _vm.LoadData());
        }

        #endregion
    }
}
