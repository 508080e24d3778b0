/*
 * Cell that binds its image and two labels to the ImageUrl, Name and Title properties of whatever
 * item becomes its binding context.
 */
using Xamarin.Forms;
using System.Diagnostics.CodeAnalysis;

namespace BrideLor
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class EmployeeContactInfo : ViewCell
    {
        public EmployeeContactInfo()
        {
            InitializeComponent();
                        
            // These bindings must come after InitializeComponent, which creates the named
            // controls.
            EmployeeImage.SetBinding(Image.SourceProperty, "ImageUrl");
            EmployeeName.SetBinding(Label.TextProperty, "Name");
            EmployeeTitle.SetBinding(Label.TextProperty, "Title");
        }

    }
}
