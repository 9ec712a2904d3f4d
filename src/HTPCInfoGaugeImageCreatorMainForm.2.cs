using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Micropolis.OSCore;
using Micropolis.UICore;
using Micropolis.UICore.Base.PieChart;

namespace HTPCInfoGaugeImageCreator
{
	public sealed partial class HTPCInfoGaugeImageCreatorMainForm : Form
	{
		#region File Content

		/// <summary>
		/// Runs GenerateAll only when a file name was actually chosen. An empty or null result
		/// means the dialog was dismissed, and the current view is left unchanged.
		/// </summary>
		internal void OpenFile(object sender, EventArgs e)
		{
			string fileName = UpdateFile(AppResources.OpenFileProperty);
			if(!String.IsNullOrEmpty(fileName))
			{
				fileTextBox.Text = fileName;
				GenerateAll();
			}
		}
		
		internal void ExitApp(object sender, EventArgs e)
		{
			Close();
		}
		
		#endregion

		#region Help Options

		internal void Instructions(object sender, EventArgs e)
		{
			Form frmInstructions = new InstructionsForm();
			frmInstructions.ShowDialog();
		}
		
		#endregion

		#region General Options

		/// <summary>
		/// Whatever the user typed is stored as the output folder on leaving the box. The text is
		/// not checked for being an existing path.
		/// </summary>
		private void OnSourceTextBoxLeave(object sender, EventArgs e)
		{
			AppSettings.ImagePath = sourceTextBox.Text;
		}
		
		internal void OnSourceButtonClick(object sender, EventArgs e)
		{
			// An empty or null result from GetFolder leaves the stored path and the text box
			// unchanged.
			string path = GetFolder();
			if(!String.IsNullOrEmpty(path))
			{
				AppSettings.ImagePath = path;
				sourceTextBox.Text = AppSettings.ImagePath;
			}
		}

		#endregion

		#region Button Options

		internal void OnSaveFilesButtonClick(object sender, EventArgs e)
		{
			SaveAllFiles();
		}

		private void OnSaveFilesFormClick(object sender, EventArgs e)
		{
			SaveAllFiles();
		}

		#endregion

		#region Form Options
		
		/// <summary>
		/// Settings are saved on every close, whatever the close reason, and the close is never
		/// cancelled.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			Save();
		}
		
		/// <summary>
		/// LoadSettings runs first so that GetSettings applies the reloaded values for the current
		/// image type.
		/// </summary>
		private void OnSettingsIconClick(object sender, EventArgs e)
		{
			LoadSettings();
			GetSettings(ImageType());
		}
		
		#endregion

		#region Getting and Setting Control Values
		
		internal void SetCircularValues()
		{
			circularImageSize.Enabled = circularResultsCheckBox.Checked;
			circularEffectType.Enabled = circularEffectCheckBox.Checked;
			circularFieldStyle.Enabled = circularEnabled.Checked;
			circularBackgroundColor.Enabled = circularEnabled.Checked && circularFieldStyle.SelectedIndex == 1;
			// The back colour is Transparent unless the field is enabled and style 1 is chosen.
			// The Get*Image method keys out pixel (1, 1) in exactly the style-0 case, so these two
			// conditions must stay in step.
			circularGauge.BackColor = ((!circularEnabled.Checked) || (circularEnabled.Checked && circularFieldStyle.SelectedIndex == 0) ? Color.Transparent : circularBackgroundColor.Color);
			// The control's Inner properties are fed from the "Outer" editors and its Outer
			// properties from the "Inner" editors. GetCircularValues uses the same swap, so the
			// round trip stays consistent. Changing one side alone would mirror the rings.
			circularGauge.InnerColor = circularOuterColor.Color;
			circularGauge.InnerMargin = (int)circularOuterMargin.Value;
			circularGauge.InnerWidth = (int)circularOuterWidth.Value;
			circularGauge.OuterColor = circularInnerColor.Color;
			circularGauge.OuterMargin = (int)circularInnerMargin.Value;
			circularGauge.OuterWidth = (int)circularInnerWidth.Value;
			circularGauge.ProgressColor = circularProgressColor.Color;
			// Combo box indices are cast directly to enum values. The list order in each combo box
			// must match the enum's declaration order.
			circularGauge.ProgressStyle = (CircularProgressBar.ProgressStyleType)circularProgressType.SelectedIndex;
			circularGauge.ProgressAngle = (int)circularProgressAngle.Value;
			circularGauge.ProgressWidth = (int)circularProgressWidth.Value;
			circularGauge.ValueColor = circularValueColor.Color;
			circularGauge.ShowValue = (circularShowWhat.SelectedIndex == 0);
			circularGauge.ValueFormat = circularValueFormat.Text;
		}

		internal void GetCircularValues()
		{
			circularBackgroundColor.Color = circularGauge.BackColor;
			// Mirrors the swap in SetCircularValues: InnerColor is written back into the
			// outer-colour editor.
			circularOuterColor.Color = circularGauge.InnerColor;
			circularOuterMargin.Value = (decimal)circularGauge.InnerMargin;
			circularOuterWidth.Value = (decimal)circularGauge.InnerWidth;
			circularInnerColor.Color = circularGauge.OuterColor;
			circularInnerMargin.Value = (decimal)circularGauge.OuterMargin;
			circularInnerWidth.Value = (decimal)circularGauge.OuterWidth;
			circularProgressColor.Color = circularGauge.ProgressColor;
			circularProgressType.SelectedIndex = (int)circularGauge.ProgressStyle;
			circularProgressAngle.Value = (decimal)circularGauge.ProgressAngle;
			circularProgressWidth.Value = (decimal)circularGauge.ProgressWidth;
			circularValueColor.Color = circularGauge.ValueColor;
			circularShowWhat.SelectedIndex = (circularGauge.ShowValue ? 0 : 1);
			circularValueFormat.Text = circularGauge.ValueFormat;
		}

		internal void SetPieChartValues()
		{
			pieChartImageSize.Enabled = pieChartResultsCheckBox.Checked;
			pieChartEffectType.Enabled = pieChartEffectCheckBox.Checked;
			pieChartFieldStyle.Enabled = pieChartEnabled.Checked;
			pieChartBackgroundColor.Enabled = pieChartEnabled.Checked && pieChartFieldStyle.SelectedIndex == 1;
			pieChartGauge.BackColor = ((!pieChartEnabled.Checked) || (pieChartEnabled.Checked && pieChartFieldStyle.SelectedIndex == 0) ? Color.Transparent : pieChartBackgroundColor.Color);
			pieChartGauge.Slices[0].Color = pieChartPowerColor.Color;
			pieChartGauge.Slices[0].Offset = (int)pieChartPowerOffset.Value;
			// Both slices take the same format text. On read-back, slice 1's format is written
			// last and wins.
			pieChartGauge.Slices[0].ValueFormat = pieChartValueFormat.Text;
			pieChartGauge.Depth = (int)pieChartDepth.Value;
			// The angle is truncated to a whole number before it becomes a float.
			// GetPieChartValues truncates the same way, so any fractional angle is lost on a round
			// trip.
			pieChartGauge.Angle = (float)(int)pieChartAngle.Value;
			pieChartGauge.ColorAlpha = (int)pieChartAlpha.Value;
			pieChartGauge.ShadowStyle = (ShadowStyleType)pieChartShadowStyle.SelectedIndex;
			pieChartGauge.Slices[1].Color = pieChartUsageColor.Color;
			pieChartGauge.Slices[1].Offset = (int)pieChartUsageOffset.Value;
			pieChartGauge.Slices[1].ValueFormat = pieChartValueFormat.Text;
			pieChartGauge.TextColor = pieChartColor.Color;
			pieChartGauge.AllowText = (pieChartColorType.SelectedIndex == 0);
		}

		internal void GetPieChartValues()
		{
			pieChartBackgroundColor.Color = pieChartGauge.BackColor;
			pieChartPowerColor.Color = pieChartGauge.Slices[0].Color;
			pieChartPowerOffset.Value = (decimal)pieChartGauge.Slices[0].Offset;
			pieChartDepth.Value = (decimal)pieChartGauge.Depth;
			pieChartAngle.Value = (decimal)(int)pieChartGauge.Angle;
			pieChartAlpha.Value = (decimal)pieChartGauge.ColorAlpha;
			pieChartShadowStyle.SelectedIndex = (int)pieChartGauge.ShadowStyle;
			// Overwritten by slice 1's format a few lines below. Only the final assignment reaches
			// the editor.
			pieChartValueFormat.Text = pieChartGauge.Slices[0].ValueFormat;
			pieChartUsageColor.Color = pieChartGauge.Slices[1].Color;
			pieChartUsageOffset.Value = (decimal)pieChartGauge.Slices[1].Offset;
			pieChartColor.Color = pieChartGauge.TextColor;
			pieChartColorType.SelectedIndex = (pieChartGauge.AllowText ? 0 : 1);
			pieChartValueFormat.Text = pieChartGauge.Slices[1].ValueFormat;
		}

		internal void SetScaleValues()
		{
			scaleImageSize.Enabled = scaleResultsCheckBox.Checked;
			scaleEffectType.Enabled = scaleEffectCheckBox.Checked;
			scaleFieldStyle.Enabled = scaleEnabled.Checked;
			scaleBackgroundColor.Enabled = scaleEnabled.Checked && scaleFieldStyle.SelectedIndex == 1;
			// Unlike the other gauges, the scale never sets BackColor from the field style. Only
			// its own BackgroundColor comes from the editor, while GetScaleImage still keys out
			// pixel (1, 1) for style 0.
			scaleMeter.BackgroundColor = scaleGaugeBackgroundColor.Color;
			scaleMeter.ShadowVisible = (scaleGaugeShadowVisible.SelectedIndex == 0);
			scaleMeter.ShadowColor = scaleGaugeShadowColor.Color;
			scaleMeter.MajorLineColor = scaleNumerousColor.Color;
			scaleMeter.MajorLineLength = (int)scaleNumerousLength.Value;
			scaleMeter.MajorLineWidth = (int)scaleNumerousWidth.Value;
			scaleMeter.MinorLineColor = scaleStandardColor.Color;
			scaleMeter.MinorLineLength = (int)scaleStandardLength.Value;
			scaleMeter.MinorLineWidth = (int)scaleStandardWidth.Value;
			scaleMeter.NeedleColor = scaleNeedleColor.Color;
			scaleMeter.NeedleWidth = (int)scaleNeedleWidth.Value;
			scaleMeter.ValueColor = scaleValueColor.Color;
			scaleMeter.ValueFormat = scaleValueFormat.Text;
		}

		internal void GetScaleValues()
		{
			scaleGaugeBackgroundColor.Color = scaleMeter.BackgroundColor;
			scaleGaugeShadowVisible.SelectedIndex = (scaleMeter.ShadowVisible ? 0 : 1);
			scaleGaugeShadowColor.Color = scaleMeter.ShadowColor;
			scaleNumerousColor.Color = scaleMeter.MajorLineColor;
			scaleNumerousLength.Value = (decimal)scaleMeter.MajorLineLength;
			scaleNumerousWidth.Value = (decimal)scaleMeter.MajorLineWidth;
			scaleStandardColor.Color = scaleMeter.MinorLineColor;
			scaleStandardLength.Value = (decimal)scaleMeter.MinorLineLength;
			scaleStandardWidth.Value = (decimal)scaleMeter.MinorLineWidth;
			scaleNeedleColor.Color = scaleMeter.NeedleColor;
			scaleNeedleWidth.Value = (decimal)scaleMeter.NeedleWidth;
			scaleValueColor.Color = scaleMeter.ValueColor;
			scaleValueFormat.Text = scaleMeter.ValueFormat;
		}

		internal void SetProgressBarValues()
		{
			progressBarImageSize.Enabled = progressBarResultsCheckBox.Checked;
			progressBarEffectType.Enabled = progressBarEffectCheckBox.Checked;
			progressBarFieldStyle.Enabled = progressBarEnabled.Checked;
			progressBarBackgroundColor.Enabled = progressBarEnabled.Checked && progressBarFieldStyle.SelectedIndex == 1;
			progressBarGauge.BackColor = ((!progressBarEnabled.Checked) || (progressBarEnabled.Checked && progressBarFieldStyle.SelectedIndex == 0) ? Color.Transparent : progressBarBackgroundColor.Color);
			progressBarGauge.ProgressColor = (HorizontalProgressBar.ForegroundColorType)progressBarColor.SelectedIndex;
			progressBarGauge.BackgroundColor = (HorizontalProgressBar.BackgroundColorType)progressBarStockType.SelectedIndex;
			progressBarGauge.Style = (HorizontalProgressBar.StyleType)progressBarType.SelectedIndex;
			progressBarGauge.BorderColor = progressBarOutlineColor.Color;
			progressBarGauge.BorderWidth = (int)progressBarWidth.Value;
			progressBarGauge.ValueColor = progressBarValueColor.Color;
			progressBarGauge.ShowValue = (progressBarHowShow.SelectedIndex == 0);
			progressBarGauge.ValueFormat = progressBarValueFormat.Text;
		}

		internal void GetProgressBarValues()
		{
			progressBarBackgroundColor.Color = progressBarGauge.BackColor;
			progressBarColor.SelectedIndex = (int)progressBarGauge.ProgressColor;
			progressBarStockType.SelectedIndex = (int)progressBarGauge.BackgroundColor;
			progressBarType.SelectedIndex = (int)progressBarGauge.Style;
			progressBarOutlineColor.Color = progressBarGauge.BorderColor;
			progressBarWidth.Value = (decimal)progressBarGauge.BorderWidth;
			progressBarValueColor.Color = progressBarGauge.ValueColor;
			progressBarHowShow.SelectedIndex = (progressBarGauge.ShowValue ? 0 : 1);
			progressBarValueFormat.Text = progressBarGauge.ValueFormat;
		}

		internal void SetDigitalNumberLabelValues()
		{
			digitalNumberLabelImageSize.Enabled = digitalNumberLabelResultsCheckBox.Checked;
			digitalNumberLabelEffectType.Enabled = digitalNumberLabelEffectCheckBox.Checked;
			digitalNumberLabelFieldStyle.Enabled = digitalNumberLabelEnabled.Checked;
			digitalNumberLabelBackgroundColor.Enabled = digitalNumberLabelEnabled.Checked && digitalNumberLabelFieldStyle.SelectedIndex == 1;
			digitalNumberLabel.BackColor = ((!digitalNumberLabelEnabled.Checked) || (digitalNumberLabelEnabled.Checked && digitalNumberLabelFieldStyle.SelectedIndex == 0) ? Color.Transparent : digitalNumberLabelBackgroundColor.Color);
			digitalNumberLabel.LabelColor = digitalNumberLabelTextColor.Color;
			digitalNumberLabel.LabelDimmedColor = digitalNumberLabelOutlineColor.Color;
			digitalNumberLabel.LabelStyle = (DigitalNumberLabel.LabelStyleType)digitalNumberLabelFontStyle.SelectedIndex;
		}

		internal void GetDigitalNumberLabelValues()
		{
			digitalNumberLabelBackgroundColor.Color = digitalNumberLabel.BackColor;
			digitalNumberLabelTextColor.Color = digitalNumberLabel.LabelColor;
			digitalNumberLabelOutlineColor.Color = digitalNumberLabel.LabelDimmedColor;
			digitalNumberLabelFontStyle.SelectedIndex = (int)digitalNumberLabel.LabelStyle;
		}

		internal void SetDigitalTextLabelValues()
		{
			textLabelImageSize.Enabled = textLabelResultsCheckBox.Checked;
			textLabelEffectType.Enabled = textLabelEffectCheckBox.Checked;
			textLabelFieldStyle.Enabled = textLabelEnabled.Checked;
			textLabelBackgroundColor.Enabled = textLabelEnabled.Checked && textLabelFieldStyle.SelectedIndex == 1;
			textLabel.BackColor = ((!textLabelEnabled.Checked) || (textLabelEnabled.Checked && textLabelFieldStyle.SelectedIndex == 0) ? Color.Transparent : textLabelBackgroundColor.Color);
			textLabel.LabelColor = textLabelTextColor.Color;
			textLabel.LabelDimmedColor = textLabelOutlineColor.Color;
			textLabel.LabelStyle = (DigitalTextLabel.LabelStyleType)textLabelFontStyle.SelectedIndex;
			textLabel.LabelFillStyle = (DigitalTextLabel.FillStyleType)textLabelScreenStyle.SelectedIndex;
		}

		internal void GetDigitalTextLabelValues()
		{
			textLabelBackgroundColor.Color = textLabel.BackColor;
			textLabelTextColor.Color = textLabel.LabelColor;
			textLabelOutlineColor.Color = textLabel.LabelDimmedColor;
			textLabelFontStyle.SelectedIndex = (int)textLabel.LabelStyle;
			textLabelScreenStyle.SelectedIndex = (int)textLabel.LabelFillStyle;
		}

		#endregion

		#region Generating Events

		/// <summary>
		/// Renders one frame of the generic gauge at gaugeValue. Steps run in a fixed order: draw,
		/// key out the background, apply the effect, then resize. The transparency key is read from
		/// the unscaled, unfiltered bitmap so that it still matches the drawn background colour.
		/// </summary>
		internal Bitmap GetGaugeImage(int gaugeValue)
		{
			gauge.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, gauge.Width, gauge.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			gauge.DrawToBitmap(bitmap, rectangle);
			if(transparencyCheckBox.Checked && transparencyStyle.SelectedIndex == 0)
			{
				// The pixel at (1, 1) stands in for the background colour. Every pixel of that
				// exact colour becomes transparent, including any inside the gauge itself. The
				// bitmap must be at least 2 by 2 pixels or GetPixel throws.
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(effectCheckBox.Checked)
			{
				// AddImageEffect and ResizeImage may return a new image, so the result replaces
				// the local reference. The earlier bitmap is not disposed here.
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)effectType.SelectedIndex, 1f);
			}
			if(resultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, imageSize.GetFieldValue(0), imageSize.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetDigitalNumberLabelImage(int gaugeValue)
		{
			// The level is mapped through GetOffsetValue using the chosen OffsetType before
			// display. The label therefore need not show the raw 0 to 100 level.
			digitalNumberLabel.Value = GetOffsetValue(gaugeValue, (OffsetType)digitalNumberLabelOffsetType.SelectedIndex);
			Rectangle rectangle = new Rectangle(0, 0, digitalNumberLabel.Width, digitalNumberLabel.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			digitalNumberLabel.DrawToBitmap(bitmap, rectangle);
			// The background is keyed out only when the field is enabled and style 0 is selected.
			// This matches SetDigitalNumberLabelValues, where that combination sets the back
			// colour to Transparent, so pixel (1, 1) holds the form's drawn background.
			if(digitalNumberLabelEnabled.Checked && digitalNumberLabelFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(digitalNumberLabelEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)digitalNumberLabelEffectType.SelectedIndex, 1f);
			}
			if(digitalNumberLabelResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, digitalNumberLabelImageSize.GetFieldValue(0), digitalNumberLabelImageSize.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetDigitalTextLabelImage(int gaugeValue)
		{
			// The displayed text is the offset value followed by the KilowattsProperty suffix, so
			// the unit is part of every rendered frame.
			textLabel.Value = GetOffsetValue(gaugeValue, (OffsetType)textLabelOffsetType.SelectedIndex) + AppResources.KilowattsProperty;
			Rectangle rectangle = new Rectangle(0, 0, textLabel.Width, textLabel.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			textLabel.DrawToBitmap(bitmap, rectangle);
			if(textLabelEnabled.Checked && textLabelFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(textLabelEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)textLabelEffectType.SelectedIndex, 1f);
			}
			if(textLabelResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, textLabelImageSize.GetFieldValue(0), textLabelImageSize.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetPieChartImage(int gaugeValue)
		{
			// The pie holds two slices that always sum to 100. For example, gaugeValue 30 gives
			// slice 0 a value of 70 and slice 1 a value of 30.
			pieChartGauge.Slices[0].Value = 100 - gaugeValue;
			pieChartGauge.Slices[1].Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, pieChartGauge.Width, pieChartGauge.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			pieChartGauge.DrawToBitmap(bitmap, rectangle);
			if(pieChartEnabled.Checked && pieChartFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(pieChartEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)pieChartEffectType.SelectedIndex, 1f);
			}
			if(pieChartResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, pieChartImageSize.GetFieldValue(0), pieChartImageSize.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetScaleImage(int gaugeValue)
		{
			scaleMeter.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, scaleMeter.Width, scaleMeter.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			scaleMeter.DrawToBitmap(bitmap, rectangle);
			if(scaleEnabled.Checked && scaleFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(scaleEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)scaleEffectType.SelectedIndex, 1f);
			}
			if(scaleResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, scaleImageSize.GetFieldValue(0), scaleImageSize.GetFieldValue(1));
			}
			return bitmap;
		} 

		internal Bitmap GetProgressBarImage(int gaugeValue)
		{
			progressBarGauge.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, progressBarGauge.Width, progressBarGauge.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			progressBarGauge.DrawToBitmap(bitmap, rectangle);
			if(progressBarEnabled.Checked && progressBarFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(progressBarEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)progressBarEffectType.SelectedIndex, 1f);
			}
			if(progressBarResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, progressBarImageSize.GetFieldValue(0), progressBarImageSize.GetFieldValue(1));
			}
			return bitmap;
		}

		internal Bitmap GetCircularImage(int gaugeValue)
		{
			circularGauge.Value = gaugeValue;
			Rectangle rectangle = new Rectangle(0, 0, circularGauge.Width, circularGauge.Height);
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			circularGauge.DrawToBitmap(bitmap, rectangle);
			if(circularEnabled.Checked && circularFieldStyle.SelectedIndex == 0)
			{
				bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			}
			if(circularEffectCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.AddImageEffect(bitmap, (SystemHandler.ImageEffectType)circularEffectType.SelectedIndex, 1f);
			}
			if(circularResultsCheckBox.Checked)
			{
				bitmap = (Bitmap)SystemHandler.ResizeImage(bitmap, circularImageSize.GetFieldValue(0), circularImageSize.GetFieldValue(1));
			}
			return bitmap;
		}
		
		#endregion

		#region Main Right Click Menu

		/// <summary>
		/// Writes one PNG per level from 0 to 100 into AppSettings.ImagePath. Yes steps by 1,
		/// giving 101 files. No steps by 5, giving 21 files (0, 5, ..., 100). Cancel writes
		/// nothing. When ImageType is Composite, nothing is rendered and an error message is shown
		/// instead.
		/// </summary>
		internal void SaveAllFiles()
		{
			if(ImageType() != ImageTypeType.Composite)
			{
				DialogResult action = MessageBox.Show(AppResources.AllImagesOrJustOneImageProperty, AppResources.ProductTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(action != DialogResult.Cancel)
				{
					Cursor = Cursors.WaitCursor;
					// Placeholder so that image is never unassigned before the switch. If
					// ImageType matches no case, this same 1x1 bitmap is saved for that level.
					Bitmap image = new Bitmap(1, 1);
					bool errorOccured = false;
					
					int step = ((action == DialogResult.Yes) ? 1 : 5);
					try
					{
						// The upper bound is inclusive, so level 100 is always produced. 100 is a
						// multiple of both steps, so it is never skipped.
						for(int i = 0; i <= 100; i = i + step)
						{
							// The progress bar is refreshed inside the loop because the long run
							// blocks the UI thread. Without Refresh, no repaint happens until the
							// loop ends.
							imageProgressBar.Value = i;
							imageProgressBar.Refresh();
							// ImageType() is re-read on every pass instead of being cached. It
							// must not change during the loop, or the saved files will mix gauge
							// kinds.
							switch(ImageType())
							{
								case ImageTypeType.Gauge:
									image = GetGaugeImage(i);
									break;
								case ImageTypeType.Circular:
									image = GetCircularImage(i);
									break;
								case ImageTypeType.PieChart:
									image = GetPieChartImage(i);
									break;
								case ImageTypeType.Scale:
									image = GetScaleImage(i);
									break;
								case ImageTypeType.ProgressBar:
									image = GetProgressBarImage(i);
									break;
								case ImageTypeType.DigitalNumberLabel:
									image = GetDigitalNumberLabelImage(i);
									break;
								case ImageTypeType.DigitalTextLabel:
									image = GetDigitalTextLabelImage(i);
									break;
							}
							if(image != null)
							{
								// ImageLevelProperty is a format string. Argument 0 is the folder
								// and argument 1 is the level, so each level writes its own file
								// name and overwrites any earlier file with that name.
								image.Save(String.Format(AppResources.ImageLevelProperty, AppSettings.ImagePath, i), System.Drawing.Imaging.ImageFormat.Png);
							}
						}
					}
					catch
					{
						imageProgressBar.State = HorizontalProgressBar.StateType.Error;
						errorOccured = true;
					}
					Cursor = Cursors.Arrow;
					if(!errorOccured)
					{
						MessageBox.Show(AppResources.ImagesCreatedProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						MessageBox.Show(AppResources.ImagesNotCreatedProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
					// Setting gauge values and rendering changes the live controls. This block
					// reloads the settings and reads every gauge back into its editor controls so
					// that the form shows the stored state again. Order matters: GetSettings runs
					// before the Get*Values calls.
					GetSettings();
					Transparency();
					GetCircularValues();
					GetPieChartValues();
					GetScaleValues();
					GetProgressBarValues();
					GetDigitalNumberLabelValues();
					GetDigitalTextLabelValues();
					UpdateText();
				}
			}
			else
			{
				MessageBox.Show(AppResources.NothingToGenerateProperty, AppResources.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		#endregion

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
