using System;
using System.Windows.Forms;

namespace HTPCInfoGaugeImageCreator
{
  static class Program
  {
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for common dialogs and the clipboard.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.Run(new HTPCInfoGaugeImageCreatorMainForm());
    }
  }
}
