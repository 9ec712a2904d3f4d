using System;
using System.Drawing;
using System.Windows.Forms;
using Micropolis.OSCore;
using Micropolis.UICore;
using Micropolis.UICore.Base.Gauge;
using Micropolis.UICore.Base.PieChart;
using Micropolis.UICore.Base.TextBox;

namespace HTPCInfoGaugeImageCreator
{
    sealed partial class HTPCInfoGaugeImageCreatorMainForm
    {
        /// <summary>
        /// Creates the window: the File menu, the image-folder and create rows, and the tabs, each
        /// with its preview, its value slider, its output options and its captioned editors.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.menuFile = new ToolStripMenuItem("&File");
            this.menuFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.menuOpenFolder = new ToolStripMenuItem("&Open folder...", null, this.OnBrowseButtonClick),
                this.menuSaveImage = new ToolStripMenuItem("&Save image", null,
                    this.menuFileGage = new ToolStripMenuItem("&Create images...", null, this.OnSaveFilesMenuClick)),
                this.toolStripMenuItem2 = new ToolStripSeparator(),
                this.menuExit = new ToolStripMenuItem("E&xit", null, this.ExitApp)
            });
            this.menuStrip = new MenuStrip();
            this.menuStrip.Items.Add(this.menuFile);

            this.label1 = new Label { Text = "Image folder:", Location = new Point(8, 35), AutoSize = true };
            this.pathTextBox = new TextBox { Location = new Point(100, 32), Width = 600 };
            this.pathTextBox.Leave += this.OnPathTextBoxLeave;
            this.browseButton = new Button { Text = "...", Location = new Point(708, 31), Width = 40 };
            this.browseButton.Click += this.OnBrowseButtonClick;
            this.createButton = new Button { Text = "Create", Location = new Point(8, 62), Width = 84 };
            this.createButton.Click += this.OnSaveFilesButtonClick;
            this.testProgress = new HorizontalProgressBar { Location = new Point(100, 62), Size = new Size(600, 24) };
            this.dotsTestLabel = new Label { Text = "...", Location = new Point(708, 66), AutoSize = true };

            this.tabControl = new TabControl { Location = new Point(8, 96), Size = new Size(844, 490) };
            this.gaugeTabPage = AddTabPage("Gauge", this.testGauge = new SimpleGauge { Size = new Size(250, 250) }, this.gaugeValueSlideBar = new SlideBar(),
                Options(out this.gaugeSizeCheckBox, out this.gaugeSizeBox, out this.gaugeResizeCheckBox, out this.gaugeResizeComboBox,
                    out this.gaugeBgColorCheckBox, out this.gaugeBgColorTypeComboBox, out this.label88, out this.gaugeBgColorPicker),
                this.label2 = Caption("Arc colour"), this.arcColorComboBox = new ColorPicker(),
                this.label4 = Caption("Arc radius"), this.radiusGaugeNumericUpDown = new NumericUpDown(),
                this.label5 = Caption("Arc angle"), this.angleNumericUpDown = new NumericUpDown(),
                this.label6 = Caption("Arc width"), this.widthGaugeNumericUpDown = new NumericUpDown(),
                this.label7 = Caption("Arc sweep"), this.sweepNumericUpDown = new NumericUpDown(),
                this.label8 = Caption("Major lines colour"), this.linesMajorColorComboBox = new ColorPicker(),
                this.label9 = Caption("Major lines outer radius"), this.linesMajorOuterRadiusNumericUpDown = new NumericUpDown(),
                this.label10 = Caption("Major lines inner radius"), this.linesMajorInnerRadiusNumericUpDown = new NumericUpDown(),
                this.label11 = Caption("Major lines width"), this.linesMajorWidthNumericUpDown = new NumericUpDown(),
                this.label12 = Caption("Major lines step"), this.linesMajorStepNumericUpDown = new NumericUpDown(),
                this.label13 = Caption("Minor lines colour"), this.linesMinorColorComboBox = new ColorPicker(),
                this.label14 = Caption("Minor lines outer radius"), this.linesMinorOuterRadiusNumericUpDown = new NumericUpDown(),
                this.label15 = Caption("Minor lines inner radius"), this.linesMinorInnerRadiusNumericUpDown = new NumericUpDown(),
                this.label16 = Caption("Minor lines width"), this.linesMinorWidthNumericUpDown = new NumericUpDown(),
                this.label17 = Caption("Minor ticks"), this.linesMinorTicksNumericUpDown = new NumericUpDown(),
                this.label18 = Caption("Inter lines colour"), this.linesInterColorComboBox = new ColorPicker(),
                this.label19 = Caption("Inter lines outer radius"), this.linesInterOuterRadiusNumericUpDown = new NumericUpDown(),
                this.label20 = Caption("Inter lines inner radius"), this.linesInterInnerRadiusNumericUpDown = new NumericUpDown(),
                this.label21 = Caption("Inter lines width"), this.linesInterWidthNumericUpDown = new NumericUpDown(),
                this.label22 = Caption("Needle colour"), this.needleColor1ComboBox = List(Enum.GetNames(typeof(NeedleColorType))),
                this.label23 = Caption("Needle hub colour"), this.needleColor2ComboBox = new ColorPicker(),
                this.label24 = Caption("Needle radius"), this.radiusNeedleNumericUpDown = new NumericUpDown(),
                this.label25 = Caption("Needle type"), this.needleTypeComboBox = List(Enum.GetNames(typeof(NeedleType))),
                this.label26 = Caption("Numbers colour"), this.numbersColorComboBox = new ColorPicker(),
                this.label27 = Caption("Numbers radius"), this.numbersRadiusNumericUpDown = new NumericUpDown(),
                this.label28 = Caption("Numbers rotation"), this.numbersRotationComboBox = List("Yes", "No"),
                this.label29 = Caption("Numbers format"), this.numberFormatTextBox = new TextBox(),
                this.label3 = Caption("Background image"), this.backgroundGaugeImageTextBox = new TextBox(),
                this.backgroundGaugeImageButton = new Button { Text = "..." });
            this.backgroundGaugeImageButton.Click += this.OpenFile;
            this.progressBarTabPage = AddTabPage("Progress bar", this.horizontalProgressBar = new HorizontalProgressBar { Size = new Size(250, 40) }, this.progressBarValueSlideBar = new SlideBar(),
                Options(out this.progressBarSizeCheckBox, out this.progressBarSizeBox, out this.progressBarResizeCheckBox, out this.progressBarResizeComboBox,
                    out this.progressBarBgColorCheckBox, out this.progressBarBgColorTypeComboBox, out this.label90, out this.progressBarBgColorPicker),
                this.label53 = Caption("Progress colour"), this.progressBarColorComboBox = List(Enum.GetNames(typeof(HorizontalProgressBar.ForegroundColorType))),
                this.label54 = Caption("Bar background"), this.progressBarBackgroundComboBox = List(Enum.GetNames(typeof(HorizontalProgressBar.BackgroundColorType))),
                this.label55 = Caption("Style"), this.progressBarStyleComboBox = List(Enum.GetNames(typeof(HorizontalProgressBar.StyleType))),
                this.label56 = Caption("Border colour"), this.progressBarBorderColorPicker = new ColorPicker(),
                this.label57 = Caption("Border width"), this.progressBarBorderWidthNumericUpDown = new NumericUpDown(),
                this.label58 = Caption("Value colour"), this.progressBarValueColorPicker = new ColorPicker(),
                this.label59 = Caption("Show value"), this.progressBarShowValueComboBox = List("Yes", "No"),
                this.label60 = Caption("Value format"), this.progressBarValueFormatTextBox = new TextBox());
            this.circularProgressBarTabPage = AddTabPage("Circular progress bar", this.circularProgressBar = new CircularProgressBar { Size = new Size(250, 250) }, this.circularProgressValueSlideBar = new SlideBar(),
                Options(out this.circularProgressSizeCheckBox, out this.circularProgressSizeBox, out this.circularProgressResizeCheckBox, out this.circularProgressResizeComboBox,
                    out this.circularProgressBgColorCheckBox, out this.circularProgressBgColorTypeComboBox, out this.label47, out this.circularProgressBgColorPicker),
                this.label36 = Caption("Inner colour"), this.circularInnerColorPicker = new ColorPicker(),
                this.label37 = Caption("Inner margin"), this.circularInnerMarginNumericUpDown = new NumericUpDown(),
                this.label38 = Caption("Inner width"), this.circularInnerWidthNumericUpDown = new NumericUpDown(),
                this.label39 = Caption("Outer colour"), this.circularOuterColorPicker = new ColorPicker(),
                this.label40 = Caption("Outer margin"), this.circularOuterMarginNumericUpDown = new NumericUpDown(),
                this.label41 = Caption("Outer width"), this.circularOuterWidthNumericUpDown = new NumericUpDown(),
                this.label42 = Caption("Progress colour"), this.circularProgressColorPicker = new ColorPicker(),
                this.label43 = Caption("Progress angle"), this.circularProgressAngleNumericUpDown = new NumericUpDown(),
                this.label44 = Caption("Progress width"), this.circularProgressWidthNumericUpDown = new NumericUpDown(),
                this.label45 = Caption("Progress style"), this.circularProgressStyleComboBox = List(Enum.GetNames(typeof(CircularProgressBar.ProgressStyleType))),
                this.label46 = Caption("Value colour"), this.circularValueColorPicker = new ColorPicker());
            this.digitalComponentsTabPage = AddTabPage("Digital components", this.digitalNumberLabel = new DigitalNumberLabel { Size = new Size(250, 80) }, this.digitalComponentsValueSlideBar = new SlideBar(),
                Options(out this.digitalComponentsSizeCheckBox, out this.digitalComponentsSizeBox, out this.digitalComponentsResizeCheckBox, out this.digitalComponentsResizeComboBox,
                    out this.digitalComponentsBgColorCheckBox, out this.digitalComponentsBgColorTypeComboBox, out this.label91, out this.digitalComponentsBgColorPicker),
                this.label49 = Caption("Label style"), this.digitalComponentsLabelStyleComboBox = List(Enum.GetNames(typeof(DigitalNumberLabel.LabelStyleType))),
                this.label50 = Caption("Label colour"), this.digitalComponentsLabelColorPicker = new ColorPicker(),
                this.label51 = Caption("Dimmed colour"), this.digitalComponentsDimmedColorPicker = new ColorPicker(),
                this.label52 = Caption("Value format"), this.digitalComponentsValueFormatComboBox = List(Enum.GetNames(typeof(Globals.TextBoxNumberValueFormatType))));
            this.usedMemoryTabPage = AddTabPage("Used memory", this.usedMemoryPieChart = new FlatPieChart { Size = new Size(250, 250) }, this.pieChartValueSlideBar = new SlideBar(),
                Options(out this.pieChartSizeCheckBox, out this.pieChartSizeBox, out this.pieChartResizeCheckBox, out this.pieChartResizeComboBox,
                    out this.pieChartBgColorCheckBox, out this.pieChartBgColorTypeComboBox, out this.label89, out this.pieChartBgColorPicker),
                this.label65 = Caption("Free colour"), this.freeColorPicker = new ColorPicker(),
                this.label66 = Caption("Free offset"), this.freeOffsetNumericUpDown = new NumericUpDown(),
                this.label67 = Caption("Used colour"), this.usedColorPicker = new ColorPicker(),
                this.label68 = Caption("Used offset"), this.usedOffsetNumericUpDown = new NumericUpDown(),
                this.label69 = Caption("Depth"), this.pieChartDepthNumericUpDown = new NumericUpDown(),
                this.label70 = Caption("Angle"), this.pieChartAngleNumericUpDown = new NumericUpDown(),
                this.label71 = Caption("Colour alpha"), this.pieChartAlphaNumericUpDown = new NumericUpDown(),
                this.label72 = Caption("Shadow"), this.pieChartShadowStyleComboBox = List(Enum.GetNames(typeof(ShadowStyleType))),
                this.label73 = Caption("Show text"), this.pieChartAllowTextComboBox = List("Yes", "No"),
                this.label74 = Caption("Text colour"), this.pieChartTextColorPicker = new ColorPicker(),
                this.label75 = Caption("Value format"), this.pieChartValueFormatTextBox = new TextBox());
            this.systemUsageClocksTabPage = AddTabPage("System usage clocks", this.digitalTextLabel = new DigitalTextLabel { Size = new Size(250, 80) }, this.systemUsageClocksValueSlideBar = new SlideBar(),
                Options(out this.systemUsageClocksSizeCheckBox, out this.systemUsageClocksSizeBox, out this.systemUsageClocksResizeCheckBox, out this.systemUsageClocksResizeComboBox,
                    out this.systemUsageClocksBgColorCheckBox, out this.systemUsageClocksBgColorTypeComboBox, out this.label92, out this.systemUsageClocksBgColorPicker),
                this.label81 = Caption("Label style"), this.systemUsageClocksLabelStyleComboBox = List(Enum.GetNames(typeof(DigitalTextLabel.LabelStyleType))),
                this.label82 = Caption("Fill style"), this.systemUsageClocksFillStyleComboBox = List(Enum.GetNames(typeof(DigitalTextLabel.FillStyleType))),
                this.label83 = Caption("Label colour"), this.systemUsageClocksLabelColorPicker = new ColorPicker(),
                this.label84 = Caption("Dimmed colour"), this.systemUsageClocksDimmedColorPicker = new ColorPicker(),
                this.label87 = Caption("Value format"), this.systemUsageClocksValueFormatComboBox = List(Enum.GetNames(typeof(Globals.TextBoxNumberValueFormatType))));
            this.scaleTabPage = AddTabPage("Scale", this.scaleGauge = new Scale { Size = new Size(250, 250) }, this.scaleValueSlideBar = new SlideBar(),
                Options(out this.scaleSizeCheckBox, out this.scaleSizeBox, out this.scaleResizeCheckBox, out this.scaleResizeComboBox,
                    out this.scaleBgColorCheckBox, out this.scaleBgColorTypeComboBox, out this.label93, out this.scaleBgColorPicker),
                this.label94 = Caption("Scale colour"), this.scaleBackgroundColorPicker = new ColorPicker(),
                this.label95 = Caption("Shadow"), this.scaleShadowVisibleComboBox = List("Yes", "No"),
                this.label96 = Caption("Shadow colour"), this.scaleShadowColorPicker = new ColorPicker(),
                this.label97 = Caption("Major lines colour"), this.scaleMajorLineColorPicker = new ColorPicker(),
                this.label98 = Caption("Major lines length"), this.scaleMajorLineLengthNumericUpDown = new NumericUpDown(),
                this.label99 = Caption("Major lines width"), this.scaleMajorLineWidthNumericUpDown = new NumericUpDown(),
                this.label100 = Caption("Minor lines colour"), this.scaleMinorLineColorPicker = new ColorPicker(),
                this.label101 = Caption("Minor lines length"), this.scaleMinorLineLengthNumericUpDown = new NumericUpDown(),
                this.label102 = Caption("Minor lines width"), this.scaleMinorLineWidthNumericUpDown = new NumericUpDown(),
                this.label103 = Caption("Needle colour"), this.scaleNeedleColorPicker = new ColorPicker(),
                this.label104 = Caption("Needle width"), this.scaleNeedleWidthNumericUpDown = new NumericUpDown(),
                this.label105 = Caption("Value colour"), this.scaleValueColorPicker = new ColorPicker(),
                this.label106 = Caption("Value format"), this.scaleValueFormatTextBox = new TextBox());
            this.aboutTabPage = new TabPage("About");
            this.aboutTabPage.Controls.Add(this.richTextLabelCopyright = new RichTextLabel { Dock = DockStyle.Fill });
            this.tabControl.TabPages.Add(this.aboutTabPage);

            this.ClientSize = new Size(860, 594);
            this.MainMenuStrip = this.menuStrip;
            this.Controls.AddRange(new Control[] { this.tabControl, this.label1, this.pathTextBox, this.browseButton, this.createButton, this.testProgress, this.dotsTestLabel, this.menuStrip });
            this.FormClosing += this.OnFormClosing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds a tab: the preview with its value slider and output options below it, the editors
        /// in caption and editor pairs to its right.
        /// </summary>
        private TabPage AddTabPage(string text, Control preview, SlideBar valueSlideBar, TableLayoutPanel options, params Control[] editors)
        {
            TabPage tabPage = new TabPage(text);
            preview.Location = new Point(8, 8);
            valueSlideBar.SetBounds(8, preview.Bottom + 8, 250, 45);
            valueSlideBar.ValueChanged += this.OnEditorChanged;
            options.Location = new Point(8, valueSlideBar.Bottom + 8);
            TableLayoutPanel table = Table(4, editors);
            table.Location = new Point(270, 8);
            tabPage.Controls.AddRange(new Control[] { preview, valueSlideBar, options, table });
            this.tabControl.TabPages.Add(tabPage);
            return tabPage;
        }

        /// <summary>
        /// The output options of a tab: size, effect and background.
        /// </summary>
        private TableLayoutPanel Options(out CheckBox sizeCheckBox, out SizeBox sizeBox, out CheckBox resizeCheckBox, out ComboBox resizeComboBox,
            out CheckBox bgColorCheckBox, out ComboBox bgColorTypeComboBox, out Label bgColorLabel, out ColorPicker bgColorPicker)
        {
            return Table(2, sizeCheckBox = new CheckBox { Text = "Size" }, sizeBox = new SizeBox(),
                resizeCheckBox = new CheckBox { Text = "Effect" }, resizeComboBox = List(Enum.GetNames(typeof(SystemHandler.ImageEffectType))),
                bgColorCheckBox = new CheckBox { Text = "Background" }, bgColorTypeComboBox = List("Transparent", "Colour"),
                bgColorLabel = Caption("Colour"), bgColorPicker = new ColorPicker());
        }

        /// <summary>
        /// Lays the cells out in rows and joins every editor among them to OnEditorChanged.
        /// </summary>
        private TableLayoutPanel Table(int columnCount, params Control[] cells)
        {
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = columnCount, AutoSize = true };
            foreach (Control cell in cells)
            {
                cell.Anchor = AnchorStyles.Left;
                table.Controls.Add(cell);
                switch (cell)
                {
                    case ComboBox comboBox: comboBox.SelectedIndexChanged += this.OnEditorChanged; break;
                    case NumericUpDown numericUpDown: numericUpDown.Maximum = 1000; numericUpDown.ValueChanged += this.OnEditorChanged; break;
                    case CheckBox checkBox: checkBox.CheckedChanged += this.OnEditorChanged; break;
                    case TextBox textBox: textBox.TextChanged += this.OnEditorChanged; break;
                }
            }
            return table;
        }

        private static Label Caption(string text)
        {
            return new Label { Text = text, AutoSize = true };
        }

        private static ComboBox List(params string[] items)
        {
            ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox.Items.AddRange(items);
            return comboBox;
        }

        [global::System.Serializable]
        public class GaugeCreatorSettings
        {
            internal static readonly HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings gaugeCreatorDefaultSettings = new HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings()
                                                                                                                     {
                                                                                                                         ResizeWidth = 250,
                                                                                                                         ResizeHeight = 250,
                                                                                                                         GaugeValue = 75,
                                                                                                                         GaugeValueFormat = "<br/>",
                                                                                                                         GaugeEffect = false,
                                                                                                                         GaugeTransparency = true,
                                                                                                                         ImagePath = string.Empty
                                                                                                                     };

            internal int resizeWidth;

            public GaugeCreatorSettings()
            {
            }

            public int ResizeWidth
            {
                get
                {
                    if (resizeWidth <= 0 || resizeWidth > 4096)
                    {
                        return 250;
                    }
                    return resizeWidth;
                }
                set { resizeWidth = value; }
            }

            internal int resizeHeight;

            public int ResizeHeight
            {
                get
                {
                    if (resizeHeight <= 0 || resizeHeight > 4096)
                    {
                        return 250;
                    }
                    return resizeHeight;
                }
                set { resizeHeight = value; }
            }

            internal int gaugeValue;

            public int GaugeValue
            {
                get
                {
                    if (gaugeValue < 0 || gaugeValue > 100)
                    {
                        return 75;
                    }
                    return gaugeValue;
                }
                set { gaugeValue = value; }
            }

            public string GaugeValueFormat { get; set; }

            public bool GaugeEffect { get; set; }

            public bool GaugeTransparency { get; set; }

            public string ImagePath { get; set; }

            internal static string GetSettingsFilePath()
            {
                System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();

                return global::System.String.Format("{0}\\{1}.xml", System.IO.Path.GetDirectoryName(entryAssembly.Location), entryAssembly.GetName().Name);
            }

            internal static HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings LoadSettings()
            {
                try
                {
                    global::System.Xml.Serialization.XmlSerializer deserializer = new global::System.Xml.Serialization.XmlSerializer(typeof(HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings));

                    using (global::System.IO.FileStream fs = new global::System.IO.FileStream(GetSettingsFilePath(), global::System.IO.FileMode.Open))
                    {
                        global::System.Xml.XmlReader reader = global::System.Xml.XmlReader.Create(fs, new global::System.Xml.XmlReaderSettings { DtdProcessing = global::System.Xml.DtdProcessing.Prohibit, XmlResolver = null });
                        HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings deserialized = (HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings)deserializer.Deserialize(reader);
                        fs.Close();

                        return deserialized;
                    }
                }
                catch
                {
                    return HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings.gaugeCreatorDefaultSettings;
                }
            }

            internal void SaveSettings()
            {
                try
                {
                    global::System.Xml.Serialization.XmlSerializer serializer = new global::System.Xml.Serialization.XmlSerializer(typeof(HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings));

                    using (global::System.IO.StreamWriter writer = new System.IO.StreamWriter(GetSettingsFilePath()))
                    {
                        serializer.Serialize(writer, this);
                        writer.Close();
                    }
                }
                catch
                {
                }
            }
        }
    }
}
