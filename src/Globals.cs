namespace HTPCInfoGaugeImageCreator
{
  static class Globals
  {
    /// <summary>
    /// The settings read at start and written on close.
    /// </summary>
    internal static HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings Settings;

    internal enum TabPageType { None, SimpleGauge, CircularProgressBar, FlatPieChart, Scale, SlideBar, DigitalComponents, SystemUsageClocks }

    internal enum TextBoxNumberValueFormatType { Clock, GrayNumber, RedNumber }
  }
}
