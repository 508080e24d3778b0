/*
 * Handles taps on the calendar list and its tab. When TapEnabled is true, a tapped item first
 * triggers tapLock, then is dispatched by type: a single event detail, or a group holding one
 * event, is marked selected and handed to the navigation service, while a group with several
 * events goes to the view model's grouped-details command.
 */
using System;
using HtmlLabelPlugin;
using Humanizer;
using BrideLor.Adapters;
using BrideLor.Controls;
using BrideLor.Exceptions;
using BrideLor.Helpers;
using BrideLor.Identifiers;
using BrideLor.Services;
using BrideLor.Services.Interfaces;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BrideLor.EventTypes;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : ContentPage, ITapLock
    {
        #region Event Handlers
        private async void ShowDetails(object sender, ItemTappedEventArgs e)
        {
            if (TapEnabled)
            {
                // tapLock runs before any await, so it takes effect ahead of navigation.
                tapLock();
                switch (e.Item)
                {
                    case EmpEventDetail d:
                        // Items with null Details or a blank EventId are ignored, with no
                        // selection and no navigation.
                        if (!string.IsNullOrWhiteSpace(d.Details?.EventId))
                        {
                            d.IsSelected = true;
                            await EmpEventDetailNavigationService.NavigateToEvent(d);
                        }
                        break;
                    // A one-event group whose first entry lacks an EventId matches no case and
                    // does nothing.
                    case GroupedEmpEventDetail d1
                        when d1.HasMultipleEvents == false && !string.IsNullOrWhiteSpace(d1[0].Details?.EventId):
                        d1[0].IsSelected = true;
                        await EmpEventDetailNavigationService.NavigateToEvent(d1[0].Details);
                        break;
                    case GroupedEmpEventDetail d2 when d2.HasMultipleEvents:
                        await (BindingContext as EmpCalendarViewModel)?.ShowGroupedDetailsCommand
                            .Execute(d2);
                        break;
                }
            }
        }
        private void ListTab_OnTapped(object sender, EventArgs _)
        {
            ListTab.Opacity = 100;
        }
        #endregion Event Handlers
    }
}
