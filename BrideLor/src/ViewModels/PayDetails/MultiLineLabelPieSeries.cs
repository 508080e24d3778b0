using OxyPlot.Series;

namespace BrideLor.ViewModels.PayDetails
{
    /// <summary>
    /// The pay stub's donut chart: a pie series whose outside labels span two lines, the slice
    /// name over its amount (OutsideLabelFormat "{1} \r\n ${0:N}").
    /// </summary>
    public class MultiLineLabelPieSeries : PieSeries
    {
    }
}
