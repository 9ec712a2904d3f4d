using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HTPCInfoGaugeImageCreator;
using Micropolis.UICore;
using Micropolis.UICore.Base.Gauge;
using Micropolis.UICore.Base.TextBox;
using Xunit;
using Settings = HTPCInfoGaugeImageCreator.HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HTPCInfoGaugeImageCreator.Tests
{
  /// <summary>
  /// Drives the form as the program starts it: shown, with its controls joined to their handlers.
  /// </summary>
  public sealed class MainFormTests : IDisposable
  {
    const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string folder = Path.Combine(Path.GetTempPath(), "Gauge Out " + Guid.NewGuid().ToString("N"));
    readonly HTPCInfoGaugeImageCreatorMainForm form;

    public MainFormTests()
    {
      Directory.CreateDirectory(folder);
      File.Delete(Settings.GetSettingsFilePath());
      Settings.gaugeCreatorDefaultSettings.ImagePath = string.Empty;
      form = new HTPCInfoGaugeImageCreatorMainForm();
      form.Show();
    }

    public void Dispose()
    {
      form.Dispose();
      Directory.Delete(folder, true);
      File.Delete(Settings.GetSettingsFilePath());
    }

    T Get<T>(string name)
    {
      return (T)typeof(HTPCInfoGaugeImageCreatorMainForm).GetField(name, Members).GetValue(form);
    }

    object Call(string name, params object[] args)
    {
      return typeof(HTPCInfoGaugeImageCreatorMainForm).GetMethod(name, Members, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(form, args);
    }

    /// <summary>
    /// Chooses the folder as a user does: types it and leaves the box.
    /// </summary>
    void ChooseFolder(string path)
    {
      form.ActiveControl = Get<TextBox>("pathTextBox");
      form.ActiveControl.Text = path;
      form.ActiveControl = Get<Button>("browseButton");
    }

    /// <summary>
    /// Runs the action, clicking in order the named button of each message box that it shows; a
    /// box without that button is closed and fails the test.
    /// </summary>
    void Answer(Action action, params string[] buttons)
    {
      Queue<string> answers = new Queue<string>(buttons);
      using (Timer timer = new Timer { Interval = 100 })
      {
        timer.Tick += (sender, e) =>
        {
          Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && f.Controls.OfType<Button>().Any());
          Button button = box?.Controls.OfType<Button>().FirstOrDefault(b => answers.Count > 0 && b.Text.Replace("&", "") == answers.Peek());
          if (button != null)
          {
            answers.Dequeue();
            button.PerformClick();
          }
          else if (box != null)
          {
            answers.Enqueue("a box without the expected button");
            box.Close();
          }
        };
        timer.Start();
        action();
      }
      Assert.Empty(answers);
    }

    static bool Differ(Bitmap a, Bitmap b)
    {
      for (int x = 0; x < a.Width; x++)
        for (int y = 0; y < a.Height; y++)
          if (a.GetPixel(x, y) != b.GetPixel(x, y)) return true;
      return false;
    }

    [Fact]
    public void StartOpensTheWindowWithItsMenuRowsAndEightTabs()
    {
      Assert.Equal("HTPC Info Gauge Image Creator", form.Text);
      Assert.Equal(new[] { "Gauge", "Progress bar", "Circular progress bar", "Digital components", "Used memory", "System usage clocks", "Scale", "About" },
        Get<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
      Assert.Equal(new[] { "&Open folder...", "&Save image", "", "E&xit" }, Get<ToolStripMenuItem>("menuFile").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
      Assert.Contains("HTPCInfoGaugeImageCreator", Get<RichTextLabel>("richTextLabelCopyright").Text);
    }

    [Fact]
    public void CreateIsOnExactlyWhenTheChosenFolderExists()
    {
      ChooseFolder(folder + "Missing");
      Assert.False(Get<Button>("createButton").Enabled);
      ChooseFolder(folder);
      Assert.Equal(folder, Globals.Settings.ImagePath);
      Assert.True(Get<Button>("createButton").Enabled);
      Assert.True(Get<ToolStripMenuItem>("menuFileGage").Enabled);
    }

    [Theory]
    [InlineData("gaugeTabPage", "angleNumericUpDown", "GetGaugeImage")]
    [InlineData("progressBarTabPage", "progressBarBorderColorPicker", "GetProgressBarImage")]
    [InlineData("circularProgressBarTabPage", "circularProgressColorPicker", "GetCircularImage")]
    [InlineData("digitalComponentsTabPage", "digitalComponentsLabelColorPicker", "GetDigitalNumberLabelImage")]
    [InlineData("usedMemoryTabPage", "usedColorPicker", "GetPieChartImage")]
    [InlineData("systemUsageClocksTabPage", "systemUsageClocksFillStyleComboBox", "GetDigitalTextLabelImage")]
    [InlineData("scaleTabPage", "scaleNeedleWidthNumericUpDown", "GetScaleImage")]
    public void EachEditorChangesItsTabsPreviewAndFrames(string page, string editor, string getImage)
    {
      Get<TabControl>("tabControl").SelectedTab = Get<TabPage>(page);
      Func<int, Bitmap> frame = value => (Bitmap)Call(getImage, value);
      Bitmap before = frame(50);
      Assert.True(Differ(frame(20), frame(90)));
      object control = Get<object>(editor);
      if (control is ColorPicker) ((ColorPicker)control).Color = Color.Magenta;
      else if (control is NumericUpDown) ((NumericUpDown)control).Value += 20;
      else ((ComboBox)control).SelectedIndex = 1 - ((ComboBox)control).SelectedIndex % 2;
      Assert.True(Differ(before, frame(50)));
    }

    [Fact]
    public void TheBackgroundImageIsDrawnBehindTheGaugeUntilTheBoxIsEmptied()
    {
      string file = Path.Combine(folder, "Back.png");
      using (Bitmap image = new Bitmap(4, 4)) image.Save(file);
      TextBox box = Get<TextBox>("backgroundGaugeImageTextBox");
      box.Text = file;
      Assert.NotNull(Get<SimpleGauge>("testGauge").BackgroundImage);
      box.Text = string.Empty;
      Assert.Null(Get<SimpleGauge>("testGauge").BackgroundImage);
    }

    [Fact]
    public void TheValueSliderMovesThePreviewAndTheClockShowsItsZeroFirst()
    {
      Get<TabControl>("tabControl").SelectedTab = Get<TabPage>("systemUsageClocksTabPage");
      Get<ComboBox>("systemUsageClocksValueFormatComboBox").SelectedIndex = (int)Globals.TextBoxNumberValueFormatType.Clock;
      Get<SlideBar>("systemUsageClocksValueSlideBar").Value = 7;
      Assert.Equal("07", Get<DigitalTextLabel>("digitalTextLabel").Value);
      Get<SlideBar>("gaugeValueSlideBar").Value = 10;
      Assert.Equal(10f, Get<SimpleGauge>("testGauge").Value);
    }

    [Theory]
    [InlineData("Yes", 101)]
    [InlineData("No", 21)]
    [InlineData("Cancel", 0)]
    public void CreateWritesOneImagePerLevelAsAnswered(string answer, int count)
    {
      ChooseFolder(folder);
      Answer(Get<Button>("createButton").PerformClick, count == 0 ? new[] { answer } : new[] { answer, "OK" });
      Assert.Equal(count, Directory.GetFiles(folder, "*.png").Length);
      Assert.Equal(count > 0, File.Exists(Path.Combine(folder, "100.png")));
      Assert.Equal(HorizontalProgressBar.StateType.Normal, Get<HorizontalProgressBar>("testProgress").State);
    }

    [Fact]
    public void CreateIntoAVanishedFolderSaysSoAndShowsTheError()
    {
      Directory.CreateDirectory(folder + "Gone");
      ChooseFolder(folder + "Gone");
      Directory.Delete(folder + "Gone");
      Answer(Get<Button>("createButton").PerformClick, "No", "OK");
      Assert.Equal(HorizontalProgressBar.StateType.Error, Get<HorizontalProgressBar>("testProgress").State);
    }

    [Fact]
    public void TheAboutTabGivesNothingToGenerate()
    {
      ChooseFolder(folder);
      Get<TabControl>("tabControl").SelectedTab = Get<TabPage>("aboutTabPage");
      Answer(Get<ToolStripMenuItem>("menuFileGage").PerformClick, "OK");
      Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void FramesAreKeyedOutGivenTheEffectAndResizedOnlyByTheirOptions()
    {
      Bitmap plain = form.GetGaugeImage(40);
      Assert.Equal(0, plain.GetPixel(1, 1).A);
      Get<CheckBox>("gaugeBgColorCheckBox").Checked = false;
      Assert.Equal(Color.White.ToArgb(), form.GetGaugeImage(40).GetPixel(1, 1).ToArgb());
      Get<CheckBox>("gaugeBgColorCheckBox").Checked = true;
      Get<ComboBox>("gaugeBgColorTypeComboBox").SelectedIndex = 1;
      Get<ColorPicker>("gaugeBgColorPicker").Color = Color.Blue;
      Assert.Equal(Color.Blue.ToArgb(), form.GetGaugeImage(40).GetPixel(1, 1).ToArgb());

      Get<ComboBox>("gaugeResizeComboBox").SelectedIndex = 2;
      Assert.Equal(Color.Blue.ToArgb(), form.GetGaugeImage(40).GetPixel(1, 1).ToArgb());
      Get<CheckBox>("gaugeResizeCheckBox").Checked = true;
      Assert.Equal(Color.Yellow.ToArgb(), form.GetGaugeImage(40).GetPixel(1, 1).ToArgb());

      Get<SizeBox>("gaugeSizeBox").SetFieldValue(0, 64);
      Assert.Equal(new Size(250, 250), form.GetGaugeImage(40).Size);
      Get<CheckBox>("gaugeSizeCheckBox").Checked = true;
      Assert.Equal(new Size(64, Globals.Settings.ResizeHeight), form.GetGaugeImage(40).Size);
    }

    [Fact]
    public void TheScaleTakesItsBackgroundColourLikeTheOtherTabs()
    {
      Get<TabControl>("tabControl").SelectedTab = Get<TabPage>("scaleTabPage");
      Get<ComboBox>("scaleBgColorTypeComboBox").SelectedIndex = 1;
      Get<ColorPicker>("scaleBgColorPicker").Color = Color.Blue;
      Assert.Equal(Color.Blue.ToArgb(), form.GetScaleImage(40).GetPixel(1, 1).ToArgb());
    }

    [Fact]
    public void ClosingWritesTheSettingsAndTheNextStartReadsThemBack()
    {
      ChooseFolder(folder);
      Get<ToolStripMenuItem>("menuExit").PerformClick();
      Assert.True(form.IsDisposed || !form.Visible);
      Settings.gaugeCreatorDefaultSettings.ImagePath = string.Empty;
      using (HTPCInfoGaugeImageCreatorMainForm next = new HTPCInfoGaugeImageCreatorMainForm())
      {
        Assert.Equal(folder, ((TextBox)typeof(HTPCInfoGaugeImageCreatorMainForm).GetField("pathTextBox", Members).GetValue(next)).Text);
      }
    }

    [Theory]
    [InlineData((int)Globals.TextBoxNumberValueFormatType.Clock, 7, "07")]
    [InlineData((int)Globals.TextBoxNumberValueFormatType.Clock, 42, "42")]
    [InlineData((int)Globals.TextBoxNumberValueFormatType.GrayNumber, 7, "007")]
    [InlineData((int)Globals.TextBoxNumberValueFormatType.RedNumber, 7, "007⁽ᵏᵇ⁾")]
    [InlineData(9, 7, "")]
    public void GetVisibleTextFormatsTheValue(int format, int value, string text)
    {
      Assert.Equal(text, Call("GetVisibleText", value, (Globals.TextBoxNumberValueFormatType)format));
    }
  }

  public sealed class GaugeCreatorSettingsTests
  {
    [Theory]
    [InlineData(0, 250)]
    [InlineData(4097, 250)]
    [InlineData(4096, 4096)]
    public void TheResizeSizeIsClampedTo1To4096(int size, int expected)
    {
      Settings settings = new Settings { ResizeWidth = size, ResizeHeight = size };
      Assert.Equal(expected, settings.ResizeWidth);
      Assert.Equal(expected, settings.ResizeHeight);
    }

    [Theory]
    [InlineData(-1, 75)]
    [InlineData(101, 75)]
    [InlineData(0, 0)]
    public void TheGaugeValueIsClampedTo0To100(int value, int expected)
    {
      Assert.Equal(expected, new Settings { GaugeValue = value }.GaugeValue);
    }

    [Fact]
    public void TheSettingsMakeARoundTripThroughTheFile()
    {
      new Settings { ResizeWidth = 64, ResizeHeight = 32, GaugeValue = 12, GaugeValueFormat = "%", ImagePath = "/tmp/Out" }.SaveSettings();
      Settings read = Settings.LoadSettings();
      Assert.Equal(new object[] { 64, 32, 12, "%", "/tmp/Out" }, new object[] { read.ResizeWidth, read.ResizeHeight, read.GaugeValue, read.GaugeValueFormat, read.ImagePath });
    }

    [Fact]
    public void AMissingOrBrokenFileGivesTheDefaults()
    {
      File.Delete(Settings.GetSettingsFilePath());
      Assert.Same(Settings.gaugeCreatorDefaultSettings, Settings.LoadSettings());
      File.WriteAllText(Settings.GetSettingsFilePath(), "<broken");
      Assert.Same(Settings.gaugeCreatorDefaultSettings, Settings.LoadSettings());
      Assert.Equal("<br/>", Settings.LoadSettings().GaugeValueFormat);
    }
  }
}
