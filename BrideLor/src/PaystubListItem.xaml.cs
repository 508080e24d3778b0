/*
 * A Xamarin.Forms list cell that shows a paystub's date by binding its label to the FormattedDate
 * text of its binding context, such as PaystubListItemModel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaystubListItem : ViewCell
    {
        public PaystubListItem()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates lblPaystubDate from the XAML.
            this.lblPaystubDate.SetBinding(Label.TextProperty, "FormattedDate");
        }
    }

    public class PaystubListItemModel
    {
        public DateTime CheckDate { get; set; }
        /// <summary>
        /// The only property the cell displays; nothing here derives it from CheckDate.
        /// </summary>
        public string FormattedDate { get; set; }
        public string Year { get; set; }
    }

}
