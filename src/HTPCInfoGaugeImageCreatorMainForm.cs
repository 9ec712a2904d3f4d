/*
 * A Windows Forms editor that shows one live preview control per tab (a gauge, a circular progress
 * bar, a pie chart, a scale, a horizontal progress bar and two digital labels) and lets the user
 * tune each preview through editor controls. Startup first loads the shared Globals.Settings, then
 * fills the editors from the settings and from the previews' own properties, and only then pushes
 * the editors back into every preview. After startup, editor changes go through OnEditorChanged to
 * GetSelectedTab and UpdateControls(tab). That call first copies every value slider into its
 * preview and then applies the selected tab's editors. The create button and its menu item are
 * enabled only when the saved image folder exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Micropolis.OSCore;
using Micropolis.UICore;
using Micropolis.UICore.Base.Gauge;
using Micropolis.UICore.Base.PieChart;
using Micropolis.UICore.Base.TextBox;

namespace HTPCInfoGaugeImageCreator
{
  public sealed partial class HTPCInfoGaugeImageCreatorMainForm : Form
  {
    #region fields...

    private IContainer components;
    private TabControl tabControl;
    private TabPage gaugeTabPage;
    private TabPage progressBarTabPage;
    private MenuStrip menuStrip;
    private ToolStripMenuItem menuFile;
    private ToolStripMenuItem menuOpenFolder;
    private ToolStripMenuItem menuSaveImage;
    private ToolStripMenuItem menuExit;
    private Label label1;
    private TextBox pathTextBox;
    private Button browseButton;
    private HorizontalProgressBar testProgress;
    private Label dotsTestLabel;
    private Button createButton;
    private SimpleGauge testGauge;
    private Label label2;
    private ColorPicker arcColorComboBox;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;
    private Label label8;
    private Label label9;
    private ColorPicker numbersColorComboBox;
    private ColorPicker linesInterColorComboBox;
    private ColorPicker linesMinorColorComboBox;
    private ColorPicker linesMajorColorComboBox;
    private ColorPicker needleColor2ComboBox;
    private ComboBox needleColor1ComboBox;
    private NumericUpDown radiusGaugeNumericUpDown;
    private Label label10;
    private NumericUpDown sweepNumericUpDown;
    private NumericUpDown widthGaugeNumericUpDown;
    private NumericUpDown angleNumericUpDown;
    private Label label11;
    private Label label12;
    private Label label13;
    private NumericUpDown linesMajorOuterRadiusNumericUpDown;
    private NumericUpDown linesMajorInnerRadiusNumericUpDown;
    private Label label14;
    private Label label15;
    private NumericUpDown linesMajorStepNumericUpDown;
    private NumericUpDown linesMajorWidthNumericUpDown;
    private Label label16;
    private Label label17;
    private NumericUpDown linesMinorOuterRadiusNumericUpDown;
    private NumericUpDown linesMinorTicksNumericUpDown;
    private NumericUpDown linesMinorWidthNumericUpDown;
    private NumericUpDown linesMinorInnerRadiusNumericUpDown;
    private Label label18;
    private Label label19;
    private Label label20;
    private Label label21;
    private Label label22;
    private Label label23;
    private Label label24;
    private Label label25;
    private Label label26;
    private Label label27;
    private NumericUpDown radiusNeedleNumericUpDown;
    private ComboBox needleTypeComboBox;
    private Label label28;
    private Label label29;
    private NumericUpDown linesInterOuterRadiusNumericUpDown;
    private NumericUpDown linesInterWidthNumericUpDown;
    private NumericUpDown linesInterInnerRadiusNumericUpDown;
    private Label label30;
    private Label label31;
    private Label label32;
    private TextBox numberFormatTextBox;
    private NumericUpDown numbersRadiusNumericUpDown;
    private ComboBox numbersRotationComboBox;
    private Label label33;
    private Label label34;
    private Label label35;
    private TextBox backgroundGaugeImageTextBox;
    private Button backgroundGaugeImageButton;
    private Label label3;
    private TabPage circularProgressBarTabPage;
    private CircularProgressBar circularProgressBar;
    private CheckBox circularProgressSizeCheckBox;
    private SizeBox circularProgressSizeBox;
    private NumericUpDown circularInnerMarginNumericUpDown;
    private NumericUpDown circularInnerWidthNumericUpDown;
    private Label label36;
    private Label label37;
    private Label label38;
    private Label label39;
    private ColorPicker circularInnerColorPicker;
    private NumericUpDown circularOuterMarginNumericUpDown;
    private NumericUpDown circularOuterWidthNumericUpDown;
    private Label label40;
    private Label label41;
    private Label label42;
    private Label label43;
    private ColorPicker circularOuterColorPicker;
    private NumericUpDown circularProgressAngleNumericUpDown;
    private NumericUpDown circularProgressWidthNumericUpDown;
    private Label label44;
    private Label label45;
    private Label label46;
    private Label label47;
    private ColorPicker circularProgressColorPicker;
    private Label label48;
    private ColorPicker circularValueColorPicker;
    private TabPage digitalComponentsTabPage;
    private DigitalNumberLabel digitalNumberLabel;
    private ComboBox digitalComponentsLabelStyleComboBox;
    private Label label49;
    private Label label50;
    private Label label51;
    private Label label52;
    private ColorPicker digitalComponentsLabelColorPicker;
    private ColorPicker digitalComponentsDimmedColorPicker;
    private HorizontalProgressBar horizontalProgressBar;
    private ComboBox progressBarColorComboBox;
    private Label label53;
    private Label label54;
    private ComboBox progressBarBackgroundComboBox;
    private Label label55;
    private Label label56;
    private Label label57;
    private ColorPicker progressBarBorderColorPicker;
    private NumericUpDown progressBarBorderWidthNumericUpDown;
    private Label label58;
    private Label label59;
    private ColorPicker progressBarValueColorPicker;
    private ComboBox progressBarStyleComboBox;
    private Label label60;
    private Label label61;
    private TextBox progressBarValueFormatTextBox;
    private Label label62;
    private TextBox systemUsageClocksTextBox;
    private Label label63;
    private ComboBox progressBarShowValueComboBox;
    private Label label64;
    private ToolStripMenuItem menuFileGage;
    private ToolStripSeparator toolStripMenuItem2;
    private TabPage usedMemoryTabPage;
    private FlatPieChart usedMemoryPieChart;
    private Label label65;
    private Label label66;
    private Label label67;
    private ColorPicker freeColorPicker;
    private ColorPicker usedColorPicker;
    private NumericUpDown freeOffsetNumericUpDown;
    private NumericUpDown usedOffsetNumericUpDown;
    private Label label68;
    private Label label69;
    private Label label70;
    private ComboBox pieChartShadowStyleComboBox;
    private Label label71;
    private NumericUpDown pieChartDepthNumericUpDown;
    private Label label72;
    private Label label73;
    private ComboBox valueFormatDecimalPlacesComboBox;
    private Label label74;
    private ColorPicker pieChartTextColorPicker;
    private NumericUpDown pieChartAngleNumericUpDown;
    private Label label75;
    private TextBox pieChartValueFormatTextBox;
    private Label label76;
    private Label label77;
    private ComboBox pieChartAllowTextComboBox;
    private Label label78;
    private NumericUpDown pieChartAlphaNumericUpDown;
    private Label label79;
    private SlideBar circularProgressValueSlideBar;
    private ComboBox circularProgressStyleComboBox;
    private Label label80;
    private TabPage systemUsageClocksTabPage;
    private DigitalTextLabel digitalTextLabel;
    private ComboBox systemUsageClocksLabelStyleComboBox;
    private Label label81;
    private ComboBox systemUsageClocksFillStyleComboBox;
    private Label label82;
    private Label label83;
    private Label label84;
    private Label label85;
    private ColorPicker systemUsageClocksLabelColorPicker;
    private ColorPicker systemUsageClocksDimmedColorPicker;
    private Label label86;
    private ComboBox digitalComponentsValueFormatComboBox;
    private Label label87;
    private ComboBox systemUsageClocksValueFormatComboBox;
    private ColorPicker circularProgressBgColorPicker;
    private ComboBox circularProgressBgColorTypeComboBox;
    private CheckBox circularProgressBgColorCheckBox;
    private ComboBox gaugeBgColorTypeComboBox;
    private Label label88;
    private CheckBox gaugeBgColorCheckBox;
    private CheckBox gaugeSizeCheckBox;
    private ColorPicker gaugeBgColorPicker;
    private SlideBar gaugeValueSlideBar;
    private SizeBox gaugeSizeBox;
    private ComboBox pieChartBgColorTypeComboBox;
    private Label label89;
    private CheckBox pieChartBgColorCheckBox;
    private CheckBox pieChartSizeCheckBox;
    private ColorPicker pieChartBgColorPicker;
    private SlideBar pieChartValueSlideBar;
    private SizeBox pieChartSizeBox;
    private ComboBox progressBarBgColorTypeComboBox;
    private Label label90;
    private CheckBox progressBarBgColorCheckBox;
    private CheckBox progressBarSizeCheckBox;
    private ColorPicker progressBarBgColorPicker;
    private SlideBar progressBarValueSlideBar;
    private SizeBox progressBarSizeBox;
    private ComboBox digitalComponentsBgColorTypeComboBox;
    private Label label91;
    private CheckBox digitalComponentsBgColorCheckBox;
    private CheckBox digitalComponentsSizeCheckBox;
    private ColorPicker digitalComponentsBgColorPicker;
    private SlideBar digitalComponentsValueSlideBar;
    private SizeBox digitalComponentsSizeBox;
    private ComboBox systemUsageClocksBgColorTypeComboBox;
    private Label label92;
    private CheckBox systemUsageClocksBgColorCheckBox;
    private CheckBox systemUsageClocksSizeCheckBox;
    private ColorPicker systemUsageClocksBgColorPicker;
    private SlideBar systemUsageClocksValueSlideBar;
    private SizeBox systemUsageClocksSizeBox;
    private TabPage aboutTabPage;
    private RichTextLabel richTextLabelCopyright;
    private TabPage scaleTabPage;
    private ComboBox scaleBgColorTypeComboBox;
    private Label label93;
    private CheckBox scaleBgColorCheckBox;
    private CheckBox scaleSizeCheckBox;
    private ColorPicker scaleBgColorPicker;
    private SlideBar scaleValueSlideBar;
    private SizeBox scaleSizeBox;
    private Scale scaleGauge;
    private ComboBox scaleShadowVisibleComboBox;
    private Label label94;
    private Label label95;
    private Label label96;
    private Label label97;
    private ColorPicker scaleBackgroundColorPicker;
    private ColorPicker scaleShadowColorPicker;
    private NumericUpDown scaleMajorLineLengthNumericUpDown;
    private NumericUpDown scaleMajorLineWidthNumericUpDown;
    private Label label98;
    private Label label99;
    private Label label100;
    private Label label101;
    private Label label102;
    private Label label103;
    private ColorPicker scaleMajorLineColorPicker;
    private ColorPicker scaleMinorLineColorPicker;
    private NumericUpDown scaleMinorLineLengthNumericUpDown;
    private Label label104;
    private Label label105;
    private Label label106;
    private ColorPicker scaleNeedleColorPicker;
    private NumericUpDown scaleMinorLineWidthNumericUpDown;
    private NumericUpDown scaleNeedleWidthNumericUpDown;
    private Label label107;
    private Label label108;
    private Label label109;
    private Label label110;
    private ColorPicker scaleValueColorPicker;
    private TextBox scaleValueFormatTextBox;
    private Label label111;
    private ComboBox gaugeResizeComboBox;
    private CheckBox gaugeResizeCheckBox;
    private ComboBox circularProgressResizeComboBox;
    private CheckBox circularProgressResizeCheckBox;
    private ComboBox pieChartResizeComboBox;
    private CheckBox pieChartResizeCheckBox;
    private ComboBox scaleResizeComboBox;
    private CheckBox scaleResizeCheckBox;
    private ComboBox progressBarResizeComboBox;
    private CheckBox progressBarResizeCheckBox;
    private ComboBox digitalComponentsResizeComboBox;
    private CheckBox digitalComponentsResizeCheckBox;
    private ComboBox systemUsageClocksResizeComboBox;
    private CheckBox systemUsageClocksResizeCheckBox;
    #endregion


    #region ctors...

    /// <summary>
    /// Ctor
    /// </summary>
    public HTPCInfoGaugeImageCreatorMainForm()
    {
      // InitializeComponent must run first because every later step reads or writes the
      // designer-created fields. InitializeSettings must come before InitializeControls, which
      // reads Globals.Settings.
      InitializeComponent();
      InitializeSettings();
      InitializeTitle();
      InitializeControls();
      InitializeCommands();

      // For the gauge tab, InitGaugeControls copies the preview's current properties into the
      // editors. Because this runs before the UpdateControls calls below, pushing the editors back
      // leaves the gauge at its own defaults rather than at the editors' designer values.
      InitGaugeControls();
      InitCircularProgressBarControls();
      InitFlatPieChartControls();
      InitScaleControls();
      InitSlideBarControls();
      InitDigitalComponentsControls();
      InitSystemUsageClocksControls();

      // OnEditorChanged does nothing before the form is created, so each tab is refreshed
      // explicitly here. Each call repeats UpdateValues and then applies that tab's editors, so
      // all seven previews start in step, not just the visible one.
      UpdateControls(Globals.TabPageType.SimpleGauge);
      UpdateControls(Globals.TabPageType.CircularProgressBar);
      UpdateControls(Globals.TabPageType.FlatPieChart);
      UpdateControls(Globals.TabPageType.Scale);
      UpdateControls(Globals.TabPageType.SlideBar);
      UpdateControls(Globals.TabPageType.DigitalComponents);
      UpdateControls(Globals.TabPageType.SystemUsageClocks);

      // Sets the enabled state of the create button and its menu item from the stored folder
      // before the form is shown.
      UpdateControls();
      UpdateValues();

      // This runs last, so the caption ends as AppResources.ProductTitle and replaces the text set
      // in InitializeTitle.
      UpdateTitle(this);
    }
    #endregion


    #region methods...

    #region...init...

    /// <summary>
    /// Inits the title and the copyright text.
    /// </summary>
    void InitializeTitle()
    {
      // This caption is temporary, because the constructor's final UpdateTitle call overwrites it.
      this.Text = "HTPC Info Gauge Image Creator";

      // The doubled braces are string.Format escapes, so the result is a minimal RTF group holding
      // the assembly's simple name with its blanks removed by SystemHandler.RemoveBlanks.
      string text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
      richTextLabelCopyright.RichTextAssembly = string.Format(@"{{\rtf1\ansi  {0}}} //[06/11/2016]", SystemHandler.RemoveBlanks(text));
    }
    //void InitializeTitle()

    /// <summary>
    /// Shows the product title in the form's caption.
    /// </summary>
    static void UpdateTitle(Form form)
    {
      // The method is static and takes the form as a parameter, so it only touches the form it is
      // given.
      form.Text = AppResources.ProductTitle;
    }

    /// <summary>
    /// Inits the controls.
    /// </summary>
    void InitializeControls()
    {
      // Shows the stored output folder. UpdateControls() checks Globals.Settings.ImagePath, not
      // this text box.
      pathTextBox.Text = Globals.Settings.ImagePath;

      //SimpleGauge.
      gaugeValueSlideBar.Value = Globals.Settings.GaugeValue;
      // Field 0 of a size box holds the width and field 1 the height. Every tab copies the same
      // shared ResizeWidth and ResizeHeight settings and the same GaugeValue, so all tabs start
      // alike and can then diverge.
      gaugeSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      gaugeSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      // Starting unchecked means UpdateGaugeControls disables the resize-mode combo until the user
      // opts in.
      gaugeResizeCheckBox.Checked = false;
      gaugeResizeComboBox.SelectedIndex = 0;
      // Checked with type index 0 gives a white preview background in UpdateGaugeControls, and the
      // colour picker stays disabled.
      gaugeBgColorCheckBox.Checked = true;
      gaugeBgColorTypeComboBox.SelectedIndex = 0;

      //CircularProgressBar.
      circularProgressValueSlideBar.Value = Globals.Settings.GaugeValue;
      // Same starting state as the gauge tab, but held in this tab's own controls, so changing one
      // tab leaves the others alone.
      circularProgressSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      circularProgressSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      circularProgressResizeCheckBox.Checked = false;
      circularProgressResizeComboBox.SelectedIndex = 0;
      circularProgressBgColorCheckBox.Checked = true;
      circularProgressBgColorTypeComboBox.SelectedIndex = 0;

      //FlatPieChart.
      pieChartValueSlideBar.Value = Globals.Settings.GaugeValue;
      pieChartSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      pieChartSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      pieChartResizeCheckBox.Checked = false;
      pieChartResizeComboBox.SelectedIndex = 0;
      pieChartBgColorCheckBox.Checked = true;
      pieChartBgColorTypeComboBox.SelectedIndex = 0;

      //Scale.
      scaleValueSlideBar.Value = Globals.Settings.GaugeValue;
      scaleSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      scaleSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      scaleResizeCheckBox.Checked = false;
      scaleResizeComboBox.SelectedIndex = 0;
      scaleBgColorCheckBox.Checked = true;
      scaleBgColorTypeComboBox.SelectedIndex = 0;

      //HorizontalProgressBar.
      progressBarValueSlideBar.Value = Globals.Settings.GaugeValue;
      progressBarSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      progressBarSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      progressBarResizeCheckBox.Checked = false;
      progressBarResizeComboBox.SelectedIndex = 0;
      progressBarBgColorCheckBox.Checked = true;
      progressBarBgColorTypeComboBox.SelectedIndex = 0;

      //DigitalComponents.
      digitalComponentsValueSlideBar.Value = Globals.Settings.GaugeValue;
      digitalComponentsSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      digitalComponentsSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      digitalComponentsResizeCheckBox.Checked = false;
      digitalComponentsResizeComboBox.SelectedIndex = 0;
      digitalComponentsBgColorCheckBox.Checked = true;
      digitalComponentsBgColorTypeComboBox.SelectedIndex = 0;

      //SystemUsageClocks.
      systemUsageClocksValueSlideBar.Value = Globals.Settings.GaugeValue;
      systemUsageClocksSizeBox.SetFieldValue(0, Globals.Settings.ResizeWidth);
      systemUsageClocksSizeBox.SetFieldValue(1, Globals.Settings.ResizeHeight);
      systemUsageClocksResizeCheckBox.Checked = false;
      systemUsageClocksResizeComboBox.SelectedIndex = 0;
      systemUsageClocksBgColorCheckBox.Checked = true;
      systemUsageClocksBgColorTypeComboBox.SelectedIndex = 0;

      // Every preview that exposes a value format takes the single shared GaugeValueFormat
      // setting.
      testGauge.NumbersFormat = Globals.Settings.GaugeValueFormat;
      // With Stretch, a loaded background image is scaled to the gauge's client area.
      testGauge.BackgroundImageLayout = ImageLayout.Stretch;
      // An empty file name matters here. InitGaugeControls copies it into the background text box,
      // and UpdateGaugeControls then finds nothing to load, so the gauge starts with no image.
      testGauge.BackgroundImageFile = string.Empty;
      testGauge.BackgroundImage = null;

      circularProgressBar.ValueFormat = Globals.Settings.GaugeValueFormat;

      // The chart is rebuilt with exactly two slices: index 0 is the free share (100 − value,
      // silver) and index 1 is the used share (value, green). UpdateValues writes the slices by
      // these indexes, so their order must hold. For example, GaugeValue 30 gives slices of 70 and
      // 30.
      usedMemoryPieChart.Slices.Clear();
      usedMemoryPieChart.Slices.Add(new Slice(100 - Globals.Settings.GaugeValue, Color.Silver, 0, true, Globals.Settings.GaugeValueFormat));
      usedMemoryPieChart.Slices.Add(new Slice(Globals.Settings.GaugeValue, Color.Green, 0, true, Globals.Settings.GaugeValueFormat));

      scaleGauge.ValueFormat = Globals.Settings.GaugeValueFormat;
      horizontalProgressBar.ValueFormat = Globals.Settings.GaugeValueFormat;

      // UpdateValues casts this index directly to Globals.TextBoxNumberValueFormatType, so combo
      // item N must match the enum member whose numeric value is N.
      digitalComponentsValueFormatComboBox.SelectedIndex = 1; //!!!
      systemUsageClocksValueFormatComboBox.SelectedIndex = 1; //!!!
    }
    //void InitializeControls()

    /// <summary>
    /// Inits the commands.
    /// </summary>
    void InitializeCommands()
    {
      // Starts the progress indicator empty and in its normal state.
      testProgress.Value = 0;
      testProgress.State = HorizontalProgressBar.StateType.Normal;
    }
    //void InitializeCommands()
    #endregion


    #region...dialogs...

    /// <summary>
    /// Examines the file.
    /// </summary>
    /// <param name="dialogFilter">The dialog filter.</param>
    /// <returns></returns>
    string ExamineFile(string dialogFilter)
    {
      // Returns the chosen file name as chosen, or an empty string if the dialog is cancelled.
      // Callers treat an empty result as "nothing chosen".
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        // The filter string is passed to the dialog unchanged, and the using block disposes the
        // dialog on both return paths.
        openFileDialog.Filter = dialogFilter;
        if (openFileDialog.ShowDialog() != DialogResult.OK)
        {
          return string.Empty;
        }

        return openFileDialog.FileName;
      }
    }
    //string ExamineFile(string dialogFilter)

    /// <summary>
    /// Examines the path.
    /// </summary>
    /// <returns></returns>
    string ExaminePath()
    {
      // Browsing starts at the computer root. Like ExamineFile, this returns the path as
      // chosen, or an empty string on cancel.
      using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
      {
        // Any result other than OK, such as closing the dialog, counts as a cancel.
        folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
        if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
        {
          return string.Empty;
        }

        return folderBrowserDialog.SelectedPath;
      }
    }
    #endregion


    /// <summary>
    /// Formats a slider value for the digital labels. Clock pads to at least two digits (7 → "07",
    /// 12 → "12"). GrayNumber pads to three digits (7 → "007"). RedNumber does the same and adds a
    /// superscript suffix (42 → "042⁽ᵏᵇ⁾"). Any other value, such as the cast of a SelectedIndex of
    /// -1, gives an empty string.
    /// </summary>
    string GetVisibleText(int value, Globals.TextBoxNumberValueFormatType tbNumberValueFormatType)
    {
      switch (tbNumberValueFormatType)
      {
        case Globals.TextBoxNumberValueFormatType.Clock:
          return (value < 10 ? "0" : string.Empty) + value.ToString(CultureInfo.InvariantCulture);
        case Globals.TextBoxNumberValueFormatType.GrayNumber:
          return string.Format(@"{0:D3}", value);
        case Globals.TextBoxNumberValueFormatType.RedNumber:
          return string.Format(@"{0:D3}⁽ᵏᵇ⁾", value);
        default:
          return string.Empty;
      }
    }
    //string GetVisibleText(int value, TextBoxNumberValueFormatType tbNumberValueFormatType) 

    #region...settings...

    /// <summary>
    /// Inits the settings.
    /// </summary>
    void InitializeSettings()
    {
      // Replaces the shared static Globals.Settings that every later step in the constructor and
      // the update methods reads.
      Globals.Settings = GaugeCreatorSettings.LoadSettings();
    }
    //void InitializeSettings()

    /// <summary>
    /// Writes the settings to disk.
    /// </summary>
    void WriteSettings()
    {
      // Saves the shared Globals.Settings instance, including any changes made to it since
      // loading.
      Globals.Settings.SaveSettings();
    }
    //void WriteSettings() 
    #endregion


    #region...SelectedTab...

    Globals.TabPageType GetSelectedTab()
    {
      // The tests compare page references in order. The progress bar page reports SlideBar, which
      // UpdateControls sends to UpdateSlideBarControls and UpdateValues uses for
      // horizontalProgressBar.
      if (this.tabControl.SelectedTab == this.gaugeTabPage) return Globals.TabPageType.SimpleGauge;
      if (this.tabControl.SelectedTab == this.circularProgressBarTabPage) return Globals.TabPageType.CircularProgressBar;
      if (this.tabControl.SelectedTab == this.usedMemoryTabPage) return Globals.TabPageType.FlatPieChart;
      if (this.tabControl.SelectedTab == this.scaleTabPage) return Globals.TabPageType.Scale;
      if (this.tabControl.SelectedTab == this.progressBarTabPage) return Globals.TabPageType.SlideBar;
      if (this.tabControl.SelectedTab == this.digitalComponentsTabPage) return Globals.TabPageType.DigitalComponents;
      if (this.tabControl.SelectedTab == this.systemUsageClocksTabPage) return Globals.TabPageType.SystemUsageClocks;

      // Returned when no listed page is selected, for example the about page. UpdateControls then
      // refreshes the values but applies no editors.
      return Globals.TabPageType.None;
    }
    #endregion


    /// <summary>
    /// Updates the controls.
    /// </summary>
    void UpdateControls()
    {
      // Both tests must pass, so an empty path or a folder that no longer exists disables
      // creating. Directory.Exists also returns false when the folder can't be accessed.
      bool isPath = !string.IsNullOrEmpty(Globals.Settings.ImagePath) && Directory.Exists(Globals.Settings.ImagePath);
      createButton.Enabled = isPath;
      menuFileGage.Enabled = isPath;
    }
    //void UpdateControls()

    /// <summary>
    /// Updates the values.
    /// </summary>
    void UpdateValues()
    {
      #region...SimpleGauge...
      // Each preview takes its value from the slider on its own tab, whichever tab is selected, so
      // every preview stays current.
      testGauge.Value = gaugeValueSlideBar.Value;
      #endregion
      
      #region...CircularProgressBar...
      circularProgressBar.Value = circularProgressValueSlideBar.Value;
      #endregion
      
      #region...FlatPieChart...
      // Keeps the two slices summing to 100; for example, a slider at 25 gives 75 free and 25
      // used. This relies on the two slices added in InitializeControls.
      usedMemoryPieChart.Slices[0].Value = 100 - pieChartValueSlideBar.Value;
      usedMemoryPieChart.Slices[1].Value = pieChartValueSlideBar.Value;
      #endregion
      
      #region...Scale...
      scaleGauge.Value = scaleValueSlideBar.Value;
      #endregion
      
      #region...SlideBar...
      horizontalProgressBar.Value = progressBarValueSlideBar.Value;
      #endregion

      #region...DigitalComponents...
      // The combo index is cast to the format enum. With no selection (-1), GetVisibleText returns
      // an empty string and the label is blanked.
      digitalNumberLabel.Value = GetVisibleText(digitalComponentsValueSlideBar.Value, (Globals.TextBoxNumberValueFormatType)digitalComponentsValueFormatComboBox.SelectedIndex);
      #endregion

      #region...SystemUsageClocks...
      digitalTextLabel.Value = GetVisibleText(systemUsageClocksValueSlideBar.Value, (Globals.TextBoxNumberValueFormatType)systemUsageClocksValueFormatComboBox.SelectedIndex);
      #endregion
    }
    //void UpdateValues()

    /// <summary>
    /// Shows the selected pageTab's controls.
    /// </summary>
    void UpdateControls(Globals.TabPageType tabPageType)
    {
      // Values are refreshed before the switch, so even None, which returns early, still updates
      // every preview's value.
      UpdateValues();

      switch (tabPageType)
      {
        // A C# switch matches case labels without regard to their order, so putting default first
        // only handles None and unknown tab types.
        default:
          return;

        #region...TabPageType.SimpleGauge...
        case Globals.TabPageType.SimpleGauge:
          UpdateGaugeControls();
          break;
        #endregion

        #region...TabPageType.CircularProgressBar...
        case Globals.TabPageType.CircularProgressBar:
          UpdateCircularProgressBarControls();
          break;
        #endregion

        #region...TabPageType.FlatPieChart...
        case Globals.TabPageType.FlatPieChart:
          UpdateFlatPieChartControls();
          break;
        #endregion

        #region...TabPageType.Scale...
        case Globals.TabPageType.Scale:
          UpdateScaleControls();
          break;
        #endregion

        #region...TabPageType.SlideBar...
        case Globals.TabPageType.SlideBar:
          UpdateSlideBarControls();
          break;
        #endregion

        #region...TabPageType.DigitalComponents...
        case Globals.TabPageType.DigitalComponents:
          UpdateDigitalComponentsControls();
          break;
        #endregion

        #region...TabPageType.SystemUsageClocks...
        case Globals.TabPageType.SystemUsageClocks:
          UpdateSystemUsageClocksControls();
          break;
        #endregion
      }
    }
    //void UpdateControls(TabPageType tabPageType)

    #region...UpdateGaugeControls...
    void UpdateGaugeControls()
    {
      // Each resize editor is enabled only while its checkbox is checked. This affects only
      // editing, not the preview.
      gaugeSizeBox.Enabled = gaugeSizeCheckBox.Checked;
      gaugeResizeComboBox.Enabled = gaugeResizeCheckBox.Checked;   
   
      gaugeBgColorTypeComboBox.Enabled = gaugeBgColorCheckBox.Checked;
      // The custom colour can only be picked when a background is enabled and type index 1 is
      // selected.
      gaugeBgColorPicker.Enabled =
        (gaugeBgColorCheckBox.Checked && gaugeBgColorTypeComboBox.SelectedIndex == 1);
      // The preview is white when the background checkbox is off or type 0 is selected. Otherwise,
      // for example when checked with index 1, it uses the picker's colour. An index other than 0
      // while checked also falls to the picker colour.
      testGauge.BackColor = (!gaugeBgColorCheckBox.Checked ||
        ((gaugeBgColorCheckBox.Checked && gaugeBgColorTypeComboBox.SelectedIndex == 0))) ? Color.White : gaugeBgColorPicker.Color;

      testGauge.ArcColor = arcColorComboBox.Color;
      testGauge.ArcRadius = (int)radiusGaugeNumericUpDown.Value;
      testGauge.ArcAngle = (int)angleNumericUpDown.Value;
      testGauge.ArcWidth = (int)widthGaugeNumericUpDown.Value;
      testGauge.ArcSweep = (int)sweepNumericUpDown.Value;

      testGauge.LinesMajorColor = linesMajorColorComboBox.Color;
      testGauge.LinesMajorOuterRadius = (int)linesMajorOuterRadiusNumericUpDown.Value;
      testGauge.LinesMajorInnerRadius = (int)linesMajorInnerRadiusNumericUpDown.Value;
      testGauge.LinesMajorWidth = (int)linesMajorWidthNumericUpDown.Value;
      testGauge.LinesMajorStep = (int)linesMajorStepNumericUpDown.Value;

      testGauge.LinesMinorColor = linesMinorColorComboBox.Color;
      testGauge.LinesMinorOuterRadius = (int)linesMinorOuterRadiusNumericUpDown.Value;
      testGauge.LinesMinorInnerRadius = (int)linesMinorInnerRadiusNumericUpDown.Value;
      testGauge.LinesMinorWidth = (int)linesMinorWidthNumericUpDown.Value;
      testGauge.LinesMinorTicks = (int)linesMinorTicksNumericUpDown.Value;

      testGauge.LinesInterColor = linesInterColorComboBox.Color;
      testGauge.LinesInterOuterRadius = (int)linesInterOuterRadiusNumericUpDown.Value;
      testGauge.LinesInterInnerRadius = (int)linesInterInnerRadiusNumericUpDown.Value;
      testGauge.LinesInterWidth = (int)linesInterWidthNumericUpDown.Value;

      // Combo indexes are cast straight to the needle enums. Item order must match the enum
      // values, mirroring the reverse casts in InitGaugeControls.
      testGauge.NeedleColor1 = (NeedleColorType)needleColor1ComboBox.SelectedIndex;
      testGauge.NeedleColor2 = needleColor2ComboBox.Color;
      testGauge.NeedleRadius = (int)radiusNeedleNumericUpDown.Value;
      testGauge.NeedleType = (NeedleType)needleTypeComboBox.SelectedIndex;

      testGauge.NumbersColor = numbersColorComboBox.Color;
      testGauge.NumbersRadius = (int)numbersRadiusNumericUpDown.Value;
      // Index 0 means rotated numbers. InitGaugeControls maps true to 0 and false to 1, so the two
      // mappings must change together.
      testGauge.NumbersRotation = (numbersRotationComboBox.SelectedIndex == 0);
      testGauge.NumbersFormat = numberFormatTextBox.Text;

      // The image is reloaded only for a non-empty path that differs from the current file name
      // and exists. Repeated updates with the same path therefore don't reread the file. A path to
      // a missing file matches neither branch and leaves the current image in place.
      if (!string.IsNullOrEmpty(backgroundGaugeImageTextBox.Text)
        && testGauge.BackgroundImageFile != backgroundGaugeImageTextBox.Text
        && File.Exists(backgroundGaugeImageTextBox.Text))
      {
        testGauge.BackgroundImageFile = backgroundGaugeImageTextBox.Text;
        // The new image is assigned before the old one is disposed, so the gauge never holds a
        // disposed image. Disposing also releases the lock that Image.FromFile keeps on its file.
        Image previousImage = testGauge.BackgroundImage;
        testGauge.BackgroundImage = Image.FromFile(backgroundGaugeImageTextBox.Text);
        previousImage?.Dispose();
      }
      else if (string.IsNullOrEmpty(backgroundGaugeImageTextBox.Text)
        && !string.IsNullOrEmpty(testGauge.BackgroundImageFile))
      {
        // Clearing the text box removes the image only if one was loaded, and resets the file name
        // so the same path can be loaded again later.
        testGauge.BackgroundImageFile = string.Empty;
        testGauge.BackgroundImage?.Dispose();
        testGauge.BackgroundImage = null;
      }
    }
    //void UpdateGaugeControls()
    #endregion

    #region...InitGaugeControls...
    void InitGaugeControls()
    {
      // The reverse of UpdateGaugeControls: it reads the preview's properties into the editors.
      // Assigning NumericUpDown.Value throws ArgumentOutOfRangeException when the value is outside
      // the control's Minimum and Maximum, so the designer ranges must cover the gauge defaults.
      gaugeBgColorPicker.Color = testGauge.BackColor;
      arcColorComboBox.Color = testGauge.ArcColor;
      radiusGaugeNumericUpDown.Value = testGauge.ArcRadius;
      angleNumericUpDown.Value = testGauge.ArcAngle;
      widthGaugeNumericUpDown.Value = testGauge.ArcWidth;
      sweepNumericUpDown.Value = testGauge.ArcSweep;

      linesMajorColorComboBox.Color = testGauge.LinesMajorColor;
      linesMajorOuterRadiusNumericUpDown.Value = testGauge.LinesMajorOuterRadius;
      linesMajorInnerRadiusNumericUpDown.Value = testGauge.LinesMajorInnerRadius;
      linesMajorWidthNumericUpDown.Value = testGauge.LinesMajorWidth;
      linesMajorStepNumericUpDown.Value = testGauge.LinesMajorStep;

      linesMinorColorComboBox.Color = testGauge.LinesMinorColor;
      linesMinorOuterRadiusNumericUpDown.Value = testGauge.LinesMinorOuterRadius;
      linesMinorInnerRadiusNumericUpDown.Value = testGauge.LinesMinorInnerRadius;
      linesMinorWidthNumericUpDown.Value = testGauge.LinesMinorWidth;
      linesMinorTicksNumericUpDown.Value = testGauge.LinesMinorTicks;

      linesInterColorComboBox.Color = testGauge.LinesInterColor;
      linesInterOuterRadiusNumericUpDown.Value = testGauge.LinesInterOuterRadius;
      linesInterInnerRadiusNumericUpDown.Value = testGauge.LinesInterInnerRadius;
      linesInterWidthNumericUpDown.Value = testGauge.LinesInterWidth;

      // The enum value becomes the item index, which requires the combo items to be in enum order.
      needleColor1ComboBox.SelectedIndex = (int)testGauge.NeedleColor1;
      needleColor2ComboBox.Color = testGauge.NeedleColor2;
      radiusNeedleNumericUpDown.Value = testGauge.NeedleRadius;
      needleTypeComboBox.SelectedIndex = (int)testGauge.NeedleType;

      numbersColorComboBox.Color = testGauge.NumbersColor;
      numbersRadiusNumericUpDown.Value = testGauge.NumbersRadius;
      numbersRotationComboBox.SelectedIndex = testGauge.NumbersRotation ? 0 : 1;
      numberFormatTextBox.Text = testGauge.NumbersFormat;

      // Empty at startup because InitializeControls cleared the gauge's file name.
      backgroundGaugeImageTextBox.Text = testGauge.BackgroundImageFile;
    }
    //void InitGaugeControls()
    #endregion

    #endregion


    #region events...

    /// <summary>
    /// Refreshes the selected tab's preview when one of its editors or its value slider changes.
    /// Until the form is created, the constructor fills the editors from the previews, which must
    /// not be pushed back.
    /// </summary>
    void OnEditorChanged(object sender, EventArgs e)
    {
      // Once the form exists, only the selected tab's editors are applied. If GetSelectedTab
      // returns None, the previews still take their slider values.
      if (Created)
      {
        UpdateControls(GetSelectedTab());
      }
    }
    #endregion
  }
}
