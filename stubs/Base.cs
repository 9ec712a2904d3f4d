// A stand-in for the Micropolis control library, written for this program from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Micropolis.UICore.Base.Gauge
{
  public enum NeedleColorType { Gray, Red, Green, Blue, Yellow }

  public enum NeedleType { Advance, Simple }

  public class SimpleGauge : Widget
  {
    public float Value { get => Get(0f); set => Set(value); }
    public Color ArcColor { get => Get(Color.SteelBlue); set => Set(value); }
    public int ArcRadius { get => Get(106); set => Set(value); }
    public int ArcAngle { get => Get(135); set => Set(value); }
    public int ArcWidth { get => Get(4); set => Set(value); }
    public int ArcSweep { get => Get(270); set => Set(value); }
    public Color LinesMajorColor { get => Get(Color.Black); set => Set(value); }
    public int LinesMajorOuterRadius { get => Get(100); set => Set(value); }
    public int LinesMajorInnerRadius { get => Get(85); set => Set(value); }
    public int LinesMajorWidth { get => Get(3); set => Set(value); }
    public int LinesMajorStep { get => Get(10); set => Set(value); }
    public Color LinesMinorColor { get => Get(Color.DimGray); set => Set(value); }
    public int LinesMinorOuterRadius { get => Get(100); set => Set(value); }
    public int LinesMinorInnerRadius { get => Get(94); set => Set(value); }
    public int LinesMinorWidth { get => Get(1); set => Set(value); }
    public int LinesMinorTicks { get => Get(4); set => Set(value); }
    public Color LinesInterColor { get => Get(Color.DarkOrange); set => Set(value); }
    public int LinesInterOuterRadius { get => Get(100); set => Set(value); }
    public int LinesInterInnerRadius { get => Get(90); set => Set(value); }
    public int LinesInterWidth { get => Get(2); set => Set(value); }
    public NeedleColorType NeedleColor1 { get => Get(NeedleColorType.Gray); set => Set(value); }
    public Color NeedleColor2 { get => Get(Color.Black); set => Set(value); }
    public int NeedleRadius { get => Get(80); set => Set(value); }
    public NeedleType NeedleType { get => Get(NeedleType.Advance); set => Set(value); }
    public Color NumbersColor { get => Get(Color.Navy); set => Set(value); }
    public int NumbersRadius { get => Get(70); set => Set(value); }
    public bool NumbersRotation { get => Get(false); set => Set(value); }
    public string NumbersFormat { get => Get(""); set => Set(value); }
    public string BackgroundImageFile { get => Get(""); set => Set(value); }

    float Angle(float value) => ArcAngle + ArcSweep * value / 100f;

    void Line(Graphics g, float value, Color color, int outer, int inner, int width)
    {
      if (value <= 100)
      {
        Stroke(color, width, p => g.DrawLine(p, Polar(Centre, Angle(value), inner), Polar(Centre, Angle(value), outer)));
      }
    }

    protected override void Draw(Graphics g, Rectangle face)
    {
      PointF c = Centre;
      float r = ArcRadius;
      Stroke(ArcColor, r > 0 ? ArcWidth : 0, p => g.DrawArc(p, c.X - r, c.Y - r, 2 * r, 2 * r, ArcAngle, ArcSweep));
      for (int v = 0, step = LinesMajorStep; step > 0 && v <= 100; v += step)
      {
        for (int i = 1; i <= LinesMinorTicks; i++)
        {
          Line(g, v + step * i / (LinesMinorTicks + 1f), LinesMinorColor, LinesMinorOuterRadius, LinesMinorInnerRadius, LinesMinorWidth);
        }
        Line(g, v + step / 2f, LinesInterColor, LinesInterOuterRadius, LinesInterInnerRadius, LinesInterWidth);
        Line(g, v, LinesMajorColor, LinesMajorOuterRadius, LinesMajorInnerRadius, LinesMajorWidth);
        PointF at = Polar(c, Angle(v), NumbersRadius);
        g.TranslateTransform(at.X, at.Y);
        g.RotateTransform(NumbersRotation ? Angle(v) + 90 : 0);
        Write(g, v + Lines(NumbersFormat), 12, NumbersColor, PointF.Empty);
        g.ResetTransform();
      }
      float a = Angle(Pct(Value)), w = NeedleType == NeedleType.Simple ? 2 : 6;
      PointF[] shape = { Polar(c, a, NeedleRadius), Polar(c, a + 90, w), Polar(c, a + 180, 2 * w + 2), Polar(c, a - 90, w) };
      Fill(Color.FromName(NeedleColor1.ToString()), b => g.FillPolygon(b, shape));
      Stroke(NeedleColor2, w > 2 ? 1 : 0, p => g.DrawPolygon(p, shape));
      Fill(NeedleColor2, b => g.FillEllipse(b, c.X - w - 3, c.Y - w - 3, 2 * w + 6, 2 * w + 6));
    }
  }

  public class CircularProgressBar : Widget
  {
    public enum ProgressStyleType { Flat, Round }

    public float Value { get => Get(0f); set => Set(value); }
    public Color InnerColor { get => Get(Color.Gray); set => Set(value); }
    public Color OuterColor { get => Get(Color.LightSteelBlue); set => Set(value); }
    public int InnerMargin { get => Get(40); set => Set(value); }
    public int InnerWidth { get => Get(2); set => Set(value); }
    public int OuterMargin { get => Get(12); set => Set(value); }
    public int OuterWidth { get => Get(20); set => Set(value); }
    public Color ProgressColor { get => Get(Color.RoyalBlue); set => Set(value); }
    public int ProgressAngle { get => Get(270); set => Set(value); }
    public int ProgressWidth { get => Get(14); set => Set(value); }
    public ProgressStyleType ProgressStyle { get => Get(ProgressStyleType.Flat); set => Set(value); }
    public Color ValueColor { get => Get(Color.Black); set => Set(value); }
    public bool ShowValue { get => Get(true); set => Set(value); }
    public string ValueFormat { get => Get("%"); set => Set(value); }

    RectangleF Ring(int margin, int width)
    {
      float side = Math.Max(1, Math.Min(Width, Height) - 2 * margin - width);
      return new RectangleF(Centre.X - side / 2, Centre.Y - side / 2, side, side);
    }

    protected override void Draw(Graphics g, Rectangle face)
    {
      Stroke(OuterColor, OuterWidth, p => g.DrawEllipse(p, Ring(OuterMargin, OuterWidth)));
      Stroke(InnerColor, InnerWidth, p => g.DrawEllipse(p, Ring(InnerMargin, InnerWidth)));
      Stroke(ProgressColor, Value > 0 ? ProgressWidth : 0, p =>
      {
        p.StartCap = p.EndCap = ProgressStyle == ProgressStyleType.Round ? LineCap.Round : LineCap.Flat;
        g.DrawArc(p, Ring(OuterMargin, OuterWidth), ProgressAngle, 3.6f * Pct(Value));
      });
      if (ShowValue)
      {
        Write(g, ValueText(Value, ValueFormat), Math.Min(Width, Height) / 7f, ValueColor, Centre);
      }
    }
  }

  public class Scale : Widget
  {
    public float Value { get => Get(0f); set => Set(value); }
    public Color BackgroundColor { get => Get(Color.LightYellow); set => Set(value); }
    public bool ShadowVisible { get => Get(true); set => Set(value); }
    public Color ShadowColor { get => Get(Color.DarkGray); set => Set(value); }
    public Color MajorLineColor { get => Get(Color.Black); set => Set(value); }
    public int MajorLineLength { get => Get(20); set => Set(value); }
    public int MajorLineWidth { get => Get(2); set => Set(value); }
    public Color MinorLineColor { get => Get(Color.DimGray); set => Set(value); }
    public int MinorLineLength { get => Get(10); set => Set(value); }
    public int MinorLineWidth { get => Get(1); set => Set(value); }
    public Color NeedleColor { get => Get(Color.Red); set => Set(value); }
    public int NeedleWidth { get => Get(3); set => Set(value); }
    public Color ValueColor { get => Get(Color.Black); set => Set(value); }
    public string ValueFormat { get => Get("%"); set => Set(value); }

    protected override void Draw(Graphics g, Rectangle face)
    {
      RectangleF band = new RectangleF(face.X + 6, Centre.Y - 40, face.Width - 18, 50);
      if (ShadowVisible)
      {
        Fill(ShadowColor, b => g.FillRectangle(b, band.X + 6, band.Y + 6, band.Width, band.Height));
      }
      Fill(BackgroundColor, b => g.FillRectangle(b, band));
      for (int v = 0; v <= 100; v += 2)
      {
        bool major = v % 10 == 0;
        float x = band.X + 14 + (band.Width - 28) * v / 100;
        Stroke(major ? MajorLineColor : MinorLineColor, major ? MajorLineWidth : MinorLineWidth,
          p => g.DrawLine(p, x, band.Y, x, band.Y + (major ? MajorLineLength : MinorLineLength)));
      }
      float n = band.X + 14 + (band.Width - 28) * Pct(Value) / 100;
      Stroke(NeedleColor, NeedleWidth, p => g.DrawLine(p, n, band.Y - 8, n, band.Bottom - 6));
      Write(g, ValueText(Value, ValueFormat), 22, ValueColor, new PointF(Centre.X, band.Bottom + 40));
    }
  }
}

namespace Micropolis.UICore.Base.PieChart
{
  public enum ShadowStyleType { None, Soft, Hard }

  public class Slice
  {
    public Slice(decimal value, Color color, int offset, bool shown, string valueFormat)
    {
      Value = value;
      Color = color;
      Offset = offset;
      Shown = shown;
      ValueFormat = valueFormat;
    }

    public decimal Value { get; set; }
    public Color Color { get; set; }
    public int Offset { get; set; }
    public bool Shown { get; set; }
    public string ValueFormat { get; set; }
  }

  public class FlatPieChart : Widget
  {
    readonly List<Slice> slices = new List<Slice>();

    // Callers change slices through this getter, so it repaints.
    public List<Slice> Slices { get { Invalidate(); return slices; } }

    public int Depth { get => Get(12); set => Set(value); }
    public float Angle { get => Get(0f); set => Set(value); }
    public int ColorAlpha { get => Get(255); set => Set(value); }
    public ShadowStyleType ShadowStyle { get => Get(ShadowStyleType.None); set => Set(value); }
    public Color TextColor { get => Get(Color.Black); set => Set(value); }
    public bool AllowText { get => Get(true); set => Set(value); }

    protected override void Draw(Graphics g, Rectangle face)
    {
      List<Slice> shown = slices.Where(s => s.Shown && s.Value > 0).ToList();
      decimal total = shown.Sum(s => s.Value);
      int depth = Math.Max(0, Math.Min(Depth, 60)), alpha = Math.Max(0, Math.Min(255, ColorAlpha));
      float side = Math.Min(face.Width, face.Height - depth) - 12 - 2 * shown.Select(s => Math.Max(0, s.Offset)).DefaultIfEmpty().Max();
      if (total <= 0 || side <= 0)
      {
        return;
      }
      PointF c = new PointF(Centre.X, Centre.Y - depth / 2f);
      if (ShadowStyle != ShadowStyleType.None)
      {
        int shift = ShadowStyle == ShadowStyleType.Soft ? 8 : 4;
        Fill(Color.FromArgb(shift == 8 ? 60 : 150, Color.Black), b => g.FillEllipse(b, c.X - side / 2 + shift, c.Y - side / 2 + depth + shift, side, side));
      }
      for (int d = depth; d >= 0; d--)
      {
        float start = Angle;
        foreach (Slice s in shown)
        {
          float sweep = (float)(360 * s.Value / total);
          PointF at = Polar(new PointF(c.X, c.Y + d), start + sweep / 2, Math.Max(0, s.Offset));
          Fill(Color.FromArgb(alpha, d == 0 ? s.Color : ControlPaint.Dark(s.Color)), b => g.FillPie(b, at.X - side / 2, at.Y - side / 2, side, side, start, sweep));
          if (d == 0 && AllowText)
          {
            Write(g, (int)s.Value + Lines(s.ValueFormat), side / 10, TextColor, Polar(at, start + sweep / 2, side * 0.3f));
          }
          start += sweep;
        }
      }
    }
  }
}

namespace Micropolis.UICore.Base.TextBox
{
  public class DigitalNumberLabel : Widget
  {
    public enum LabelStyleType { Normal, Bold, Italic }

    public string Value { get => Get(""); set => Set(value); }
    public Color LabelColor { get => Get(Color.DarkGreen); set => Set(value); }
    public Color LabelDimmedColor { get => Get(Color.PaleGreen); set => Set(value); }
    public LabelStyleType LabelStyle { get => Get(LabelStyleType.Normal); set => Set(value); }

    protected virtual void Back(Graphics g, Rectangle face)
    {
    }

    protected override void Draw(Graphics g, Rectangle face)
    {
      Back(g, face);
      string text = Value ?? "";
      string dimmed = text.Length == 0 ? "888" : new string(text.Select(c => char.IsWhiteSpace(c) ? c : '8').ToArray());
      FontStyle style = (FontStyle)((int)LabelStyle & 3);
      float size = Math.Min(face.Height * 0.8f, face.Width / (0.62f * dimmed.Length));
      Write(g, dimmed, size, LabelDimmedColor, Centre, style, FontFamily.GenericMonospace);
      Write(g, text, size, LabelColor, Centre, style, FontFamily.GenericMonospace);
    }
  }

  public class DigitalTextLabel : DigitalNumberLabel
  {
    public enum FillStyleType { None, Solid, Hatch }

    public FillStyleType LabelFillStyle { get => Get(FillStyleType.None); set => Set(value); }

    protected override void Back(Graphics g, Rectangle face)
    {
      Color fore = LabelFillStyle == FillStyleType.None ? Color.Transparent : LabelDimmedColor;
      using (HatchBrush brush = new HatchBrush(HatchStyle.LightUpwardDiagonal, fore, LabelFillStyle == FillStyleType.Solid ? fore : Color.Transparent))
      {
        g.FillRectangle(brush, face);
      }
    }
  }
}
