/*
 * Partial application class where a static timer callback advances a cached server clock and
 * pushes the current time to two optional listeners. OnStart checks the session unless either the
 * MFA or metadata flag is set. Three builders return footer or page-content templates, two of them
 * below a one-unit gray bar.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class BrideLorMainApp : Application
    {
        /// <summary>
        /// Each call keeps ServerTime's date, hour and minute, replaces its seconds with the local
        /// clock's second, then adds one minute, whatever time has really passed; e.g. a ServerTime
        /// of 10:05:30 with a local second of 12 becomes 10:06:12.
        /// </summary>
        private static System.Threading.TimerCallback _timercallback = delegate
        {
            var now = DateTime.Now;
            if (Util.Instance.ServerTime != DateTime.MinValue)
            {
                Util.Instance.ServerTime = new DateTime(Util.Instance.ServerTime.Year, Util.Instance.ServerTime.Month, Util.Instance.ServerTime.Day, Util.Instance.ServerTime.Hour, Util.Instance.ServerTime.Minute, now.Second).AddMinutes(1);

            }

            // Both handlers get ServerTime once it is set, otherwise local DateTime.Now; the null
            // checks let either handler be absent.
            if (Instance.TriggerTimeChange != null)
            {
                Instance.TriggerTimeChange(Util.Instance.ServerTime != DateTime.MinValue ? Util.Instance.ServerTime : DateTime.Now);
            }
            if (Instance.PunchclockTriggerTimeChange != null)
            {
                Instance.PunchclockTriggerTimeChange(Util.Instance.ServerTime != DateTime.MinValue ? Util.Instance.ServerTime : DateTime.Now);
            }

        };

        protected async override void OnStart()
        {
            try
            {
                // Session validation is skipped while either flag is set; exceptions are only
                // logged, because an async void method cannot pass them to a caller.
                if (!OnMFA && !OnMetadata)
                {
                    Util.Instance.HasValidSession(false);
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
        }

        //Footer below a thin gray bar
        View CreateFooterTemplate()
        {
            var grid = new Grid { RowSpacing = 0 };
            // Row 0 is fixed at one unit for the gray bar; row 1 takes all remaining height.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var grayBar = new BoxView
            {
                AutomationId = "bvGrayBar",
                HeightRequest = 1,
                BackgroundColor = AppConstants.ColorGray4
            };
            Grid.SetRow(grayBar, 0);
            grid.Children.Add(grayBar);

            var footer = new Footer { AutomationId = "footerTemplate" };
            Grid.SetRow(footer, 1);
            grid.Children.Add(footer);

            return grid;
        }

        //Footer alone
        View CreateFooterTemplateNoBar()
        {
            // Same Footer as the barred template, but with no separator row above it.
            return new Footer { AutomationId = "footerTemplateNoBar" };
        }

        //Page content below a thin gray bar, without footer
        View CreateMainPageTemplateNoFooter()
        {
            var grid = new Grid
            {
                AutomationId = "gridMainPageTemplateNoFooter",
                RowSpacing = 0
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var grayBar = new BoxView
            {
                AutomationId = "bvGrayBarNoFooter",
                HeightRequest = 1,
                BackgroundColor = AppConstants.ColorGray4
            };
            Grid.SetRow(grayBar, 0);
            grid.Children.Add(grayBar);

            // The presenter fills row 1 with the content of whatever page this template is applied
            // to.
            var pageContent = new ContentPresenter { AutomationId = "pageContentNoFooter" };
            Grid.SetRow(pageContent, 1);
            grid.Children.Add(pageContent);

            return grid;
        }
    }
}
