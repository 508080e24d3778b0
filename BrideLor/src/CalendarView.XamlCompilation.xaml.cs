using System;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using BrideLor.Views.Schedule;
using RadCalendar = Telerik.XamarinForms.Input.Calendar.RadCalendar;
using Telerik.XamarinForms.Input.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EventArgs = System.EventArgs;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : ContentPage, ITapLock
    {
    }
}
