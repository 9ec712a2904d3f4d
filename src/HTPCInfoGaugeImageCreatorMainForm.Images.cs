/*
 * Turns the preview controls on this form into level images and keeps the editor controls and the
 * preview controls in step. Each Update*Controls method copies editor values into one preview
 * control and enables or disables its dependent editors. Each matching Init*Controls method copies
 * that control's properties back into the editors. Each Get*Image method sets one control to a
 * level and draws it into an ARGB bitmap, then may key out the background, apply an effect and
 * resize. SaveAllFiles picks one of those renderers from the selected tab for each level, writes
 * PNG files to Globals.Settings.ImagePath, and then syncs the editors again from the controls.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Micropolis.OSCore;
using Micropolis.UICore;
using Micropolis.UICore.Base.Gauge;
using Micropolis.UICore.Base.PieChart;
using Micropolis.UICore.Base.TextBox;

namespace HTPCInfoGaugeImageCreator
{
	public sealed partial class HTPCInfoGaugeImageCreatorMainForm : Form
	{
		#region File Content

		/// <summary>
		/// Runs UpdateGaugeControls only when a file name was actually chosen. An empty or null result
		/// means the dialog was dismissed, and the current view is left unchanged.
		/// </summary>
		internal void OpenFile(object sender, EventArgs e)
		{
			// ExamineFile receives AppResources.OpenFileProperty and returns the chosen name; only
			// that return value is used here.
			string fileName = ExamineFile(AppResources.OpenFileProperty);
			if(!String.IsNullOrEmpty(fileName))
			{
				// The text box is filled before UpdateGaugeControls runs, so anything that call
				// reads from the box already sees the new name.
				backgroundGaugeImageTextBox.Text = fileName;
				UpdateGaugeControls();
			}
		}
		
		/// <summary>
		/// Closes the form through its normal closing sequence instead of ending the process
		/// directly.
		/// </summary>
		internal void ExitApp(object sender, EventArgs e)
		{
			Close();
		}
		
		#endregion

		#region General Options

		private void OnPathTextBoxLeave(object sender, EventArgs e)
		{
			// The text is stored as typed, with no check that the folder exists, so an empty box
			// stores an empty path; UpdateControls then runs against the new value.
			Globals.Settings.ImagePath = pathTextBox.Text;
			UpdateControls();
		}
		
		internal void OnBrowseButtonClick(object sender, EventArgs e)
		{
			// An empty or null result from ExaminePath leaves the stored path and the text box
			// unchanged.
			string path = ExaminePath();
			if(!String.IsNullOrEmpty(path))
			{
				Globals.Settings.ImagePath = path;
				// The box is refilled from the stored setting, not from the local variable, so it
				// shows exactly what Globals.Settings now holds.
				pathTextBox.Text = Globals.Settings.ImagePath;
				UpdateControls();
			}
		}

		#endregion

		#region Button Options

		/// <summary>
		/// The button handler and the menu handler below both call SaveAllFiles, so the two entry
		/// points behave the same way.
		/// </summary>
		internal void OnSaveFilesButtonClick(object sender, EventArgs e)
		{
			SaveAllFiles();
		}

		private void OnSaveFilesMenuClick(object sender, EventArgs e)
		{
			SaveAllFiles();
		}

		#endregion

		#region Form Options
		
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings are written whenever this handler runs, including the ImagePath values set
			// by the path handlers above; e is not inspected, so the close itself is never
			// cancelled here.
			WriteSettings();
		}
		
		#endregion

		#region Getting and Setting Control Values
		
		/// <summary>
		/// Pushes editor values into circularProgressBar and updates which editors are enabled;
		/// every other Update*Controls method follows the same pattern for its own control.
		/// </summary>
		internal void UpdateCircularProgressBarControls()
		{
			circularProgressSizeBox.Enabled = circularProgressSizeCheckBox.Checked;
			circularProgressResizeComboBox.Enabled = circularProgressResizeCheckBox.Checked;
			circularProgressBgColorTypeComboBox.Enabled = circularProgressBgColorCheckBox.Checked;
			// The colour picker is enabled only when the background box is checked and the type
			// combo is at index 1.
			circularProgressBgColorPicker.Enabled = circularProgressBgColorCheckBox.Checked && circularProgressBgColorTypeComboBox.SelectedIndex == 1;
			// This reduces to: Transparent when the box is unchecked or the type index is 0,
			// otherwise the picker colour. For example, checked with index 1 gives the picker
			// colour, while checked with index 0 gives Transparent, which GetCircularImage then
			// keys out.
			circularProgressBar.BackColor = ((!circularProgressBgColorCheckBox.Checked) || (circularProgressBgColorCheckBox.Checked && circularProgressBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : circularProgressBgColorPicker.Color);
			circularProgressBar.InnerColor = circularInnerColorPicker.Color;
			// Casting the NumericUpDown decimal to int truncates toward zero, so 2.7 becomes 2.
			circularProgressBar.InnerMargin = (int)circularInnerMarginNumericUpDown.Value;
			circularProgressBar.InnerWidth = (int)circularInnerWidthNumericUpDown.Value;
			circularProgressBar.OuterColor = circularOuterColorPicker.Color;
			circularProgressBar.OuterMargin = (int)circularOuterMarginNumericUpDown.Value;
			circularProgressBar.OuterWidth = (int)circularOuterWidthNumericUpDown.Value;
			circularProgressBar.ProgressColor = circularProgressColorPicker.Color;
			// This cast relies on the combo items being in the same order as the enum values, so
			// index n maps to the member whose value is n.
			circularProgressBar.ProgressStyle = (CircularProgressBar.ProgressStyleType)circularProgressStyleComboBox.SelectedIndex;
			circularProgressBar.ProgressAngle = (int)circularProgressAngleNumericUpDown.Value;
			circularProgressBar.ProgressWidth = (int)circularProgressWidthNumericUpDown.Value;
			circularProgressBar.ValueColor = circularValueColorPicker.Color;
		}

		/// <summary>
		/// Reverse of UpdateCircularProgressBarControls, but the check boxes, the background type,
		/// resize and size editors are not touched, so they keep their current state.
		/// </summary>
		internal void InitCircularProgressBarControls()
		{
			// The picker receives BackColor as it stands, which is Color.Transparent whenever the
			// update step chose transparency.
			circularProgressBgColorPicker.Color = circularProgressBar.BackColor;
			circularInnerColorPicker.Color = circularProgressBar.InnerColor;
			circularInnerMarginNumericUpDown.Value = circularProgressBar.InnerMargin;
			circularInnerWidthNumericUpDown.Value = circularProgressBar.InnerWidth;
			circularOuterColorPicker.Color = circularProgressBar.OuterColor;
			circularOuterMarginNumericUpDown.Value = circularProgressBar.OuterMargin;
			circularOuterWidthNumericUpDown.Value = circularProgressBar.OuterWidth;
			circularProgressColorPicker.Color = circularProgressBar.ProgressColor;
			circularProgressStyleComboBox.SelectedIndex = (int)circularProgressBar.ProgressStyle;
			circularProgressAngleNumericUpDown.Value = circularProgressBar.ProgressAngle;
			circularProgressWidthNumericUpDown.Value = circularProgressBar.ProgressWidth;
			circularValueColorPicker.Color = circularProgressBar.ValueColor;
		}

		/// <summary>
		/// Pie chart version of the update pattern; one format text box feeds the ValueFormat of
		/// both slices.
		/// </summary>
		internal void UpdateFlatPieChartControls()
		{
			pieChartSizeBox.Enabled = pieChartSizeCheckBox.Checked;
			pieChartResizeComboBox.Enabled = pieChartResizeCheckBox.Checked;
			pieChartBgColorTypeComboBox.Enabled = pieChartBgColorCheckBox.Checked;
			pieChartBgColorPicker.Enabled = pieChartBgColorCheckBox.Checked && pieChartBgColorTypeComboBox.SelectedIndex == 1;
			usedMemoryPieChart.BackColor = ((!pieChartBgColorCheckBox.Checked) || (pieChartBgColorCheckBox.Checked && pieChartBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : pieChartBgColorPicker.Color);
			// Slice 0 takes the free colour and slice 1 the used colour, in the same order that
			// GetPieChartImage fills with 100 minus the level and the level.
			usedMemoryPieChart.Slices[0].Color = freeColorPicker.Color;
			usedMemoryPieChart.Slices[0].Offset = (int)freeOffsetNumericUpDown.Value;
			usedMemoryPieChart.Slices[0].ValueFormat = pieChartValueFormatTextBox.Text;
			usedMemoryPieChart.Depth = (int)pieChartDepthNumericUpDown.Value;
			// The angle is truncated to a whole number before it becomes a float.
			// InitFlatPieChartControls truncates the same way, so any fractional angle is lost on a round
			// trip.
			usedMemoryPieChart.Angle = (int)pieChartAngleNumericUpDown.Value;
			usedMemoryPieChart.ColorAlpha = (int)pieChartAlphaNumericUpDown.Value;
			usedMemoryPieChart.ShadowStyle = (ShadowStyleType)pieChartShadowStyleComboBox.SelectedIndex;
			usedMemoryPieChart.Slices[1].Color = usedColorPicker.Color;
			usedMemoryPieChart.Slices[1].Offset = (int)usedOffsetNumericUpDown.Value;
			usedMemoryPieChart.Slices[1].ValueFormat = pieChartValueFormatTextBox.Text;
			usedMemoryPieChart.TextColor = pieChartTextColorPicker.Color;
			// Text is allowed only at combo index 0, and Init maps true back to 0 and false to 1,
			// so a two-item combo round-trips.
			usedMemoryPieChart.AllowText = (pieChartAllowTextComboBox.SelectedIndex == 0);
		}

		/// <summary>
		/// Reads the pie chart back into its editors; as with the other Init methods, check boxes
		/// and type combos are left as they are.
		/// </summary>
		internal void InitFlatPieChartControls()
		{
			pieChartBgColorPicker.Color = usedMemoryPieChart.BackColor;
			freeColorPicker.Color = usedMemoryPieChart.Slices[0].Color;
			freeOffsetNumericUpDown.Value = usedMemoryPieChart.Slices[0].Offset;
			pieChartDepthNumericUpDown.Value = usedMemoryPieChart.Depth;
			pieChartAngleNumericUpDown.Value = (int)usedMemoryPieChart.Angle;
			pieChartAlphaNumericUpDown.Value = usedMemoryPieChart.ColorAlpha;
			pieChartShadowStyleComboBox.SelectedIndex = (int)usedMemoryPieChart.ShadowStyle;
			// The format box is assigned here and again from slice 1 at the end, and the second
			// assignment is the one that remains; because the update step writes the same text to
			// both slices, the two agree after an update.
			pieChartValueFormatTextBox.Text = usedMemoryPieChart.Slices[0].ValueFormat;
			usedColorPicker.Color = usedMemoryPieChart.Slices[1].Color;
			usedOffsetNumericUpDown.Value = usedMemoryPieChart.Slices[1].Offset;
			pieChartTextColorPicker.Color = usedMemoryPieChart.TextColor;
			pieChartAllowTextComboBox.SelectedIndex = (usedMemoryPieChart.AllowText ? 0 : 1);
			pieChartValueFormatTextBox.Text = usedMemoryPieChart.Slices[1].ValueFormat;
		}

		/// <summary>
		/// Scale gauge version of the update pattern, copying colours, line sizes, needle settings
		/// and the value format.
		/// </summary>
		internal void UpdateScaleControls()
		{
			scaleSizeBox.Enabled = scaleSizeCheckBox.Checked;
			scaleResizeComboBox.Enabled = scaleResizeCheckBox.Checked;
			scaleBgColorTypeComboBox.Enabled = scaleBgColorCheckBox.Checked;
			scaleBgColorPicker.Enabled = scaleBgColorCheckBox.Checked && scaleBgColorTypeComboBox.SelectedIndex == 1;
			scaleGauge.BackColor = ((!scaleBgColorCheckBox.Checked) || (scaleBgColorCheckBox.Checked && scaleBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : scaleBgColorPicker.Color);
			scaleGauge.BackgroundColor = scaleBackgroundColorPicker.Color;
			// The shadow is visible only at index 0; InitScaleControls maps the bool back the same
			// way.
			scaleGauge.ShadowVisible = (scaleShadowVisibleComboBox.SelectedIndex == 0);
			scaleGauge.ShadowColor = scaleShadowColorPicker.Color;
			scaleGauge.MajorLineColor = scaleMajorLineColorPicker.Color;
			scaleGauge.MajorLineLength = (int)scaleMajorLineLengthNumericUpDown.Value;
			scaleGauge.MajorLineWidth = (int)scaleMajorLineWidthNumericUpDown.Value;
			scaleGauge.MinorLineColor = scaleMinorLineColorPicker.Color;
			scaleGauge.MinorLineLength = (int)scaleMinorLineLengthNumericUpDown.Value;
			scaleGauge.MinorLineWidth = (int)scaleMinorLineWidthNumericUpDown.Value;
			scaleGauge.NeedleColor = scaleNeedleColorPicker.Color;
			scaleGauge.NeedleWidth = (int)scaleNeedleWidthNumericUpDown.Value;
			scaleGauge.ValueColor = scaleValueColorPicker.Color;
			scaleGauge.ValueFormat = scaleValueFormatTextBox.Text;
		}

		/// <summary>
		/// Reads the scale gauge back into its editors.
		/// </summary>
		internal void InitScaleControls()
		{
			scaleBackgroundColorPicker.Color = scaleGauge.BackgroundColor;
			scaleShadowVisibleComboBox.SelectedIndex = (scaleGauge.ShadowVisible ? 0 : 1);
			scaleShadowColorPicker.Color = scaleGauge.ShadowColor;
			scaleMajorLineColorPicker.Color = scaleGauge.MajorLineColor;
			scaleMajorLineLengthNumericUpDown.Value = scaleGauge.MajorLineLength;
			scaleMajorLineWidthNumericUpDown.Value = scaleGauge.MajorLineWidth;
			scaleMinorLineColorPicker.Color = scaleGauge.MinorLineColor;
			scaleMinorLineLengthNumericUpDown.Value = scaleGauge.MinorLineLength;
			scaleMinorLineWidthNumericUpDown.Value = scaleGauge.MinorLineWidth;
			scaleNeedleColorPicker.Color = scaleGauge.NeedleColor;
			scaleNeedleWidthNumericUpDown.Value = scaleGauge.NeedleWidth;
			scaleValueColorPicker.Color = scaleGauge.ValueColor;
			scaleValueFormatTextBox.Text = scaleGauge.ValueFormat;
		}

		/// <summary>
		/// Slide bar version of the update pattern; its three style combos are cast to nested enums
		/// of HorizontalProgressBar by index.
		/// </summary>
		internal void UpdateSlideBarControls()
		{
			progressBarSizeBox.Enabled = progressBarSizeCheckBox.Checked;
			progressBarResizeComboBox.Enabled = progressBarResizeCheckBox.Checked;
			progressBarBgColorTypeComboBox.Enabled = progressBarBgColorCheckBox.Checked;
			progressBarBgColorPicker.Enabled = progressBarBgColorCheckBox.Checked && progressBarBgColorTypeComboBox.SelectedIndex == 1;
			horizontalProgressBar.BackColor = ((!progressBarBgColorCheckBox.Checked) || (progressBarBgColorCheckBox.Checked && progressBarBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : progressBarBgColorPicker.Color);
			horizontalProgressBar.ProgressColor = (HorizontalProgressBar.ForegroundColorType)progressBarColorComboBox.SelectedIndex;
			horizontalProgressBar.BackgroundColor = (HorizontalProgressBar.BackgroundColorType)progressBarBackgroundComboBox.SelectedIndex;
			horizontalProgressBar.Style = (HorizontalProgressBar.StyleType)progressBarStyleComboBox.SelectedIndex;
			horizontalProgressBar.BorderColor = progressBarBorderColorPicker.Color;
			horizontalProgressBar.BorderWidth = (int)progressBarBorderWidthNumericUpDown.Value;
			horizontalProgressBar.ValueColor = progressBarValueColorPicker.Color;
			// The value is shown only at index 0, matching the reverse mapping in
			// InitSlideBarControls.
			horizontalProgressBar.ShowValue = (progressBarShowValueComboBox.SelectedIndex == 0);
			horizontalProgressBar.ValueFormat = progressBarValueFormatTextBox.Text;
		}

		/// <summary>
		/// Reads the slide bar back into its editors, turning each enum back into a combo index.
		/// </summary>
		internal void InitSlideBarControls()
		{
			progressBarBgColorPicker.Color = horizontalProgressBar.BackColor;
			progressBarColorComboBox.SelectedIndex = (int)horizontalProgressBar.ProgressColor;
			progressBarBackgroundComboBox.SelectedIndex = (int)horizontalProgressBar.BackgroundColor;
			progressBarStyleComboBox.SelectedIndex = (int)horizontalProgressBar.Style;
			progressBarBorderColorPicker.Color = horizontalProgressBar.BorderColor;
			progressBarBorderWidthNumericUpDown.Value = horizontalProgressBar.BorderWidth;
			progressBarValueColorPicker.Color = horizontalProgressBar.ValueColor;
			progressBarShowValueComboBox.SelectedIndex = (horizontalProgressBar.ShowValue ? 0 : 1);
			progressBarValueFormatTextBox.Text = horizontalProgressBar.ValueFormat;
		}

		/// <summary>
		/// Digital number label version of the update pattern; the value-format combo is not read
		/// here, only at render time in GetDigitalNumberLabelImage.
		/// </summary>
		internal void UpdateDigitalComponentsControls()
		{
			digitalComponentsSizeBox.Enabled = digitalComponentsSizeCheckBox.Checked;
			digitalComponentsResizeComboBox.Enabled = digitalComponentsResizeCheckBox.Checked;
			digitalComponentsBgColorTypeComboBox.Enabled = digitalComponentsBgColorCheckBox.Checked;
			digitalComponentsBgColorPicker.Enabled = digitalComponentsBgColorCheckBox.Checked && digitalComponentsBgColorTypeComboBox.SelectedIndex == 1;
			digitalNumberLabel.BackColor = ((!digitalComponentsBgColorCheckBox.Checked) || (digitalComponentsBgColorCheckBox.Checked && digitalComponentsBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : digitalComponentsBgColorPicker.Color);
			digitalNumberLabel.LabelColor = digitalComponentsLabelColorPicker.Color;
			digitalNumberLabel.LabelDimmedColor = digitalComponentsDimmedColorPicker.Color;
			digitalNumberLabel.LabelStyle = (DigitalNumberLabel.LabelStyleType)digitalComponentsLabelStyleComboBox.SelectedIndex;
		}

		/// <summary>
		/// Reads the digital number label back into its editors.
		/// </summary>
		internal void InitDigitalComponentsControls()
		{
			digitalComponentsBgColorPicker.Color = digitalNumberLabel.BackColor;
			digitalComponentsLabelColorPicker.Color = digitalNumberLabel.LabelColor;
			digitalComponentsDimmedColorPicker.Color = digitalNumberLabel.LabelDimmedColor;
			digitalComponentsLabelStyleComboBox.SelectedIndex = (int)digitalNumberLabel.LabelStyle;
		}

		/// <summary>
		/// Digital text label version of the update pattern, adding a fill-style combo cast to
		/// DigitalTextLabel.FillStyleType.
		/// </summary>
		internal void UpdateSystemUsageClocksControls()
		{
			systemUsageClocksSizeBox.Enabled = systemUsageClocksSizeCheckBox.Checked;
			systemUsageClocksResizeComboBox.Enabled = systemUsageClocksResizeCheckBox.Checked;
			systemUsageClocksBgColorTypeComboBox.Enabled = systemUsageClocksBgColorCheckBox.Checked;
			systemUsageClocksBgColorPicker.Enabled = systemUsageClocksBgColorCheckBox.Checked && systemUsageClocksBgColorTypeComboBox.SelectedIndex == 1;
			digitalTextLabel.BackColor = ((!systemUsageClocksBgColorCheckBox.Checked) || (systemUsageClocksBgColorCheckBox.Checked && systemUsageClocksBgColorTypeComboBox.SelectedIndex == 0) ? Color.Transparent : systemUsageClocksBgColorPicker.Color);
			digitalTextLabel.LabelColor = systemUsageClocksLabelColorPicker.Color;
			digitalTextLabel.LabelDimmedColor = systemUsageClocksDimmedColorPicker.Color;
			digitalTextLabel.LabelStyle = (DigitalTextLabel.LabelStyleType)systemUsageClocksLabelStyleComboBox.SelectedIndex;
			digitalTextLabel.LabelFillStyle = (DigitalTextLabel.FillStyleType)systemUsageClocksFillStyleComboBox.SelectedIndex;
		}

		/// <summary>
		/// Reads the digital text label back into its editors, including the fill style.
		/// </summary>
		internal void InitSystemUsageClocksControls()
		{
			systemUsageClocksBgColorPicker.Color = digitalTextLabel.BackColor;
			systemUsageClocksLabelColorPicker.Color = digitalTextLabel.LabelColor;
			systemUsageClocksDimmedColorPicker.Color = digitalTextLabel.LabelDimmedColor;
			systemUsageClocksLabelStyleComboBox.SelectedIndex = (int)digitalTextLabel.LabelStyle;
			systemUsageClocksFillStyleComboBox.SelectedIndex = (int)digitalTextLabel.LabelFillStyle;
		}

		#endregion

		#region Generating Events

		/// <summary>
		/// Renders testGauge at one level; the other Get*Image methods repeat these steps with
		/// their own control and editors.
		/// </summary>
		internal Bitmap GetGaugeImage(int gaugeValue)
		{
			testGauge.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, testGauge.Width, testGauge.Height);
			// The bitmap has the control's current width and height and keeps an alpha channel for
			// the transparency step below.
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			testGauge.DrawToBitmap(bitmap, rectangle);
			if(gaugeBgColorCheckBox.Checked && gaugeBgColorTypeComboBox.SelectedIndex == 0)
			{
				// MakeTransparent clears every pixel that matches the colour at (1, 1), not only
				// the border, so any part of the gauge drawn in that exact colour also becomes
				// transparent.
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			// Transparency is applied to the drawn pixels before the optional effect and resize
			// steps run, and the effect always runs before the resize.
			if(gaugeResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)gaugeResizeComboBox.SelectedIndex, 1f);
			}
			if(gaugeSizeCheckBox.Checked)
			{
				// Fields 0 and 1 of the size box are passed as the two size arguments, so the
				// output size then comes from the box instead of from the control.
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, gaugeSizeBox.GetFieldValue(0), gaugeSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetDigitalNumberLabelImage(int gaugeValue)
		{
			// The level is mapped through GetVisibleText using the chosen Globals.TextBoxNumberValueFormatType before
			// display. The label therefore need not show the raw 0 to 100 level.
			digitalNumberLabel.Value = GetVisibleText(gaugeValue, (Globals.TextBoxNumberValueFormatType)digitalComponentsValueFormatComboBox.SelectedIndex);
			Rectangle rectangle = new Rectangle(0, 0, digitalNumberLabel.Width, digitalNumberLabel.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			digitalNumberLabel.DrawToBitmap(bitmap, rectangle);
			// The background is keyed out only when the field is enabled and style 0 is selected.
			// This matches UpdateDigitalComponentsControls, where that combination sets the back
			// colour to Transparent, so pixel (1, 1) holds the form's drawn background.
			if(digitalComponentsBgColorCheckBox.Checked && digitalComponentsBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(digitalComponentsResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)digitalComponentsResizeComboBox.SelectedIndex, 1f);
			}
			if(digitalComponentsSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, digitalComponentsSizeBox.GetFieldValue(0), digitalComponentsSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetDigitalTextLabelImage(int gaugeValue)
		{
			// The formatted level is followed by AppResources.KilowattsProperty, so the label
			// shows the mapped text with that suffix attached.
			digitalTextLabel.Value = GetVisibleText(gaugeValue, (Globals.TextBoxNumberValueFormatType)systemUsageClocksValueFormatComboBox.SelectedIndex) + AppResources.KilowattsProperty;
			Rectangle rectangle = new Rectangle(0, 0, digitalTextLabel.Width, digitalTextLabel.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			digitalTextLabel.DrawToBitmap(bitmap, rectangle);
			if(systemUsageClocksBgColorCheckBox.Checked && systemUsageClocksBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(systemUsageClocksResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)systemUsageClocksResizeComboBox.SelectedIndex, 1f);
			}
			if(systemUsageClocksSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, systemUsageClocksSizeBox.GetFieldValue(0), systemUsageClocksSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetPieChartImage(int gaugeValue)
		{
			// For example, level 30 gives the free slice 70 and the used slice 30; the two add up
			// to 100 only for levels from 0 to 100, which is the range SaveAllFiles passes.
			usedMemoryPieChart.Slices[0].Value = 100 - gaugeValue;
			usedMemoryPieChart.Slices[1].Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, usedMemoryPieChart.Width, usedMemoryPieChart.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			usedMemoryPieChart.DrawToBitmap(bitmap, rectangle);
			if(pieChartBgColorCheckBox.Checked && pieChartBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(pieChartResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)pieChartResizeComboBox.SelectedIndex, 1f);
			}
			if(pieChartSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, pieChartSizeBox.GetFieldValue(0), pieChartSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetScaleImage(int gaugeValue)
		{
			// Same render steps as GetGaugeImage, applied to scaleGauge and the scale editors.
			scaleGauge.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, scaleGauge.Width, scaleGauge.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			scaleGauge.DrawToBitmap(bitmap, rectangle);
			if(scaleBgColorCheckBox.Checked && scaleBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(scaleResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)scaleResizeComboBox.SelectedIndex, 1f);
			}
			if(scaleSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, scaleSizeBox.GetFieldValue(0), scaleSizeBox.GetFieldValue(1));
			}
			return bitmap;
		} 

		internal Bitmap GetProgressBarImage(int gaugeValue)
		{
			// Same render steps as GetGaugeImage, applied to horizontalProgressBar and the slide
			// bar editors.
			horizontalProgressBar.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, horizontalProgressBar.Width, horizontalProgressBar.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			horizontalProgressBar.DrawToBitmap(bitmap, rectangle);
			if(progressBarBgColorCheckBox.Checked && progressBarBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(progressBarResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)progressBarResizeComboBox.SelectedIndex, 1f);
			}
			if(progressBarSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, progressBarSizeBox.GetFieldValue(0), progressBarSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetCircularImage(int gaugeValue)
		{
			// Same render steps as GetGaugeImage, applied to circularProgressBar and its editors.
			circularProgressBar.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, circularProgressBar.Width, circularProgressBar.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			circularProgressBar.DrawToBitmap(bitmap, rectangle);
			if(circularProgressBgColorCheckBox.Checked && circularProgressBgColorTypeComboBox.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(circularProgressResizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)circularProgressResizeComboBox.SelectedIndex, 1f);
			}
			if(circularProgressSizeCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, circularProgressSizeBox.GetFieldValue(0), circularProgressSizeBox.GetFieldValue(1));
			}
			return bitmap;
		}
		
		#endregion

		#region Main Right Click Menu

		/// <summary>
		/// Writes one PNG per level from 0 to 100 into Globals.Settings.ImagePath. Yes steps by 1,
		/// giving 101 files. No steps by 5, giving 21 files (0, 5, ..., 100). Cancel writes
		/// nothing. When GetSelectedTab is None, nothing is rendered and an error message is shown
		/// instead.
		/// </summary>
		internal void SaveAllFiles()
		{
			// This check decides only whether to prompt at all; the loop below reads the tab again
			// on each pass.
			if(GetSelectedTab() != Globals.TabPageType.None)
			{
				DialogResult action = MessageBox.Show(AppResources.AllImagesOrJustOneImageProperty, AppResources.ProductTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(action != DialogResult.Cancel)
				{
					// The wait cursor is set back to Arrow after the loop on both paths, because
					// the catch below swallows the exception instead of rethrowing it.
					Cursor = Cursors.WaitCursor;
					// Placeholder so that image is never unassigned before the switch. If
					// GetSelectedTab matches no case, this same 1x1 bitmap is saved for that level.
					Bitmap image = new Bitmap(1, 1);
					bool errorOccured = false;
					
					// Yes gives a step of 1; No, the only other answer left after Cancel is
					// excluded, gives a step of 5.
					int step = ((action == DialogResult.Yes) ? 1 : 5);
					try
					{
						// With step 5, i takes 0, 5, 10 and so on up to 100, and 100 is included
						// because the test is <=.
						for(int i = 0; i <= 100; i = i + step)
						{
							// testProgress mirrors the current level, and Refresh repaints it at
							// once, because this loop runs on the UI thread and no paint messages
							// are handled until it ends.
							testProgress.Value = i;
							testProgress.Refresh();
							// GetSelectedTab() is re-read on every pass instead of being cached. It
							// must not change during the loop, or the saved files will mix gauge
							// kinds.
							Bitmap previous = image;
							switch(GetSelectedTab())
							{
								case Globals.TabPageType.SimpleGauge:
									image = GetGaugeImage(i);
									break;
								case Globals.TabPageType.CircularProgressBar:
									image = GetCircularImage(i);
									break;
								case Globals.TabPageType.FlatPieChart:
									image = GetPieChartImage(i);
									break;
								case Globals.TabPageType.Scale:
									image = GetScaleImage(i);
									break;
								case Globals.TabPageType.SlideBar:
									image = GetProgressBarImage(i);
									break;
								case Globals.TabPageType.DigitalComponents:
									image = GetDigitalNumberLabelImage(i);
									break;
								case Globals.TabPageType.SystemUsageClocks:
									image = GetDigitalTextLabelImage(i);
									break;
							}
							// Each matched case returns a new bitmap, so the one from the previous
							// pass is released as soon as it is replaced; when no case matches,
							// image is unchanged and is not disposed.
							if(image != previous)
							{
								previous.Dispose();
							}
							if(image != null)
							{
								// The path comes from AppResources.ImageLevelProperty with the
								// image folder as argument 0 and the level as argument 1; the PNG
								// format keeps the alpha channel set by MakeTransparent.
								image.Save(String.Format(AppResources.ImageLevelProperty, Globals.Settings.ImagePath, i), System.Drawing.Imaging.ImageFormat.Png);
							}
						}
					}
					catch
					{
						// The try wraps the whole loop, so the first exception stops every
						// remaining level, while files already written stay on disk; the progress
						// bar switches to its error state.
						testProgress.State = HorizontalProgressBar.StateType.Error;
						errorOccured = true;
					}
					// Disposes whichever bitmap was assigned last, which is the placeholder if no
					// pass replaced it.
					image.Dispose();
					Cursor = Cursors.Arrow;
					// Success is reported only when no exception was caught during any pass.
					if(!errorOccured)
					{
						MessageBox.Show(AppResources.ImagesCreatedProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						MessageBox.Show(AppResources.ImagesNotCreatedProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
					// Setting gauge values and rendering changes the live controls. This block
					// refreshes the create commands and reads every gauge back into its editor controls so
					// that the form shows the stored state again. Order matters: UpdateControls runs
					// before the Init*Controls calls.
					UpdateControls();
					InitGaugeControls();
					InitCircularProgressBarControls();
					InitFlatPieChartControls();
					InitScaleControls();
					InitSlideBarControls();
					InitDigitalComponentsControls();
					InitSystemUsageClocksControls();
					UpdateValues();
				}
			}
			else
			{
				// GetSelectedTab returned None, so no dialog is shown and no files are written.
				MessageBox.Show(AppResources.NothingToGenerateProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		#endregion

		/// <summary>
		/// Designer components are released only when disposing is true, and components can be null
		/// when the designer created none; the base call runs on both paths so the form's own
		/// resources are freed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
