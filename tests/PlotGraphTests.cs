/*
 * Runs PlotGraph routines on small PlotList data and checks either pixels of the rendered chart or
 * the boxes and counts of items added to the ChartList. Draw renders onto a white bitmap 200
 * pixels high and 200 times Ratio wide, Pixel samples it at a point in chart units, and Plot
 * builds a one-colored PlotList. Pixel checks compare whole ARGB values, so sampled points must
 * lie fully inside a shape or fully outside it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Library;
using Xunit;

public class PlotGraphTests
{
	static RectangleF Whole = new RectangleF(0, 0, 1, 1);

	// Draws the chart on white, 200 pixels high
	internal static Bitmap Draw(ChartList chart)
	{
		// Ratio 2 gives 400 by 200, the size the pie test's pixel numbers assume.
		Bitmap bitmap = new Bitmap((int)(200*chart.Ratio), 200);
		using(Graphics g = Graphics.FromImage(bitmap))
		{
			g.Clear(Color.White);
			chart.Draw(g, new RectangleF(0, 0, bitmap.Width, bitmap.Height));
		}
		return (bitmap);
	}

	// The pixel at a point in chart units
	static int Pixel(Bitmap bitmap, float x, float y)
	{
		// The cast truncates, so 0.99 reads pixel 198 of 200; 1 would read pixel 200, past the
		// last column.
		return (bitmap.GetPixel((int)(x*bitmap.Width), (int)(y*bitmap.Height)).ToArgb());
	}

	static PlotList Plot(Color color, params PlotData[] data)
	{
		PlotList plot = new PlotList();
		plot.TheColor = color;
		foreach(PlotData item in data) plot.Add(item);
		return (plot);
	}

	/// <summary>
	/// Compared as ARGB integers, since Color equality also compares known-color names.
	/// </summary>
	static int Red = Color.Red.ToArgb();
	static int White = Color.White.ToArgb();

	[Fact]
	public void BackdropFillsTheChart()
	{
		ChartList chart = new ChartList(1);
		PlotGraph.Backdrop(chart, Color.Red);
		Bitmap bitmap = Draw(chart);
		Assert.Equal(Red, Pixel(bitmap, 0, 0));
		Assert.Equal(Red, Pixel(bitmap, 0.99F, 0.99F));
	}

	[Fact]
	public void BarDrawsNonzeroSpansWithTheirLabelsAbove()
	{
		ChartList chart = new ChartList(1);
		// The middle datum runs from 0.3 to 0.3, a zero span, so two bars are expected.
		PlotList plot = Plot(Color.Red, new PlotData(0.5F, "A"), new PlotData(0.3F, 0.3F), new PlotData(1));
		PlotGraph.Bar(chart, plot);

		// slots 0.2 wide from x 0.2, bars 0.85 of a slot, from y 0.85 up
		Bitmap bitmap = Draw(chart);
		// A bar is 0.85 of a 0.2 slot, 0.17, so the first spans x 0.2 to 0.37; 0.39 lies in the
		// gap.
		Assert.Equal(Red, Pixel(bitmap, 0.28F, 0.7F));
		Assert.Equal(White, Pixel(bitmap, 0.28F, 0.5F));
		Assert.Equal(White, Pixel(bitmap, 0.39F, 0.7F));
		Assert.Equal(2, chart.List.OfType<ChartPath>().Count());

		RectangleF label = plot[0].Rect;
		// 0.285 is 0.2 plus half of 0.17.
		Assert.Equal(0.285F, label.X+label.Width/2, 3);
		Assert.Equal(0.55F, label.Bottom, 3);
	}

	[Fact]
	public void LineJoinsValuesAndBreaksAtZeroSpansByItsOptions()
	{
		PlotList plot = Plot(Color.Red, new PlotData(0.2F), new PlotData(0.4F), new PlotData(), new PlotData(), new PlotData(0.6F), new PlotData(0.8F));
		ChartList chart = new ChartList(1);
		PlotGraph.Line(chart, plot, 0.02F, DashStyle.Solid, LineCap.Flat, LineCap.Flat, PlotNode.None, Whole);
		Bitmap bitmap = Draw(chart);

		// points at slot centers 1/6 apart; the zero spans at x 5/12 and 7/12 break the line
		Assert.Equal(Red, Pixel(bitmap, 1F/6, 0.7F));
		Assert.Equal(White, Pixel(bitmap, 0.5F, 0.5F));

		// Each call sets plot.Option first, so every count reflects that option alone.
		int[] Lines(int option)
		{
			ChartList work = new ChartList(1);
			plot.Option = option;
			PlotGraph.Line(work, plot, 0.02F);
			return (work.List.OfType<ChartLine>().Select(line => line.List.Count).ToArray());
		}
		// By these counts OptLeadIn adds the zero point before a run to it, OptLeadOut the one
		// after, and OptZeroValid keeps all six in one line.
		Assert.Equal(new[] { 2, 2 }, Lines(0));
		Assert.Equal(new[] { 6 }, Lines(PlotList.OptZeroValid));
		Assert.Equal(new[] { 2, 3 }, Lines(PlotList.OptLeadIn));
		Assert.Equal(new[] { 3, 2 }, Lines(PlotList.OptLeadOut));
	}

	[Fact]
	public void LineDrawsNodesAtItsPoints()
	{
		ChartList chart = new ChartList(1);
		PlotGraph.Line(chart, Plot(Color.Red, new PlotData(), new PlotData(0.5F), new PlotData()), 0.04F, DashStyle.Solid, LineCap.Flat, LineCap.Flat, PlotNode.Square, Whole);

		// a line of one point draws nothing, its node does
		Bitmap bitmap = Draw(chart);
		// One nonzero datum leaves a single point at slot center 0.5; x 0.55 is outside its node.
		Assert.Equal(Red, Pixel(bitmap, 0.51F, 0.51F));
		Assert.Equal(White, Pixel(bitmap, 0.55F, 0.5F));
	}

	[Fact]
	public void AreaFillsBetweenFromAndToSplitAtZeroSpans()
	{
		ChartList chart = new ChartList(1);
		PlotData area = new PlotData(0.2F, 0.6F);
		// Slots center on 0.1, 0.3, 0.5, 0.7 and 0.9; the zero span in the middle splits the fill
		// in two.
		PlotGraph.Area(chart, Plot(Color.Red, area, area, new PlotData(0.4F, 0.4F), area, area), Whole);

		Bitmap bitmap = Draw(chart);
		// x 0.2 and 0.8 lie between slot centers on each side of the split, 0.5 on it.
		Assert.Equal(Red, Pixel(bitmap, 0.2F, 0.6F));
		Assert.Equal(White, Pixel(bitmap, 0.2F, 0.3F));
		Assert.Equal(White, Pixel(bitmap, 0.2F, 0.9F));
		Assert.Equal(White, Pixel(bitmap, 0.5F, 0.6F));
		Assert.Equal(Red, Pixel(bitmap, 0.8F, 0.6F));
	}

	[Fact]
	public void PieStaysRoundAndMovesBreakoutSlicesOut()
	{
		ChartList chart = new ChartList(2);
		PlotData breakout = new PlotData(0.75F, 1);
		breakout.Option = PlotData.OptBreakout;
		PlotGraph.Pie(chart, Plot(Color.Red, new PlotData(0, 0.75F), breakout), Whole);

		// 400x200 pixels: a circle of radius 100 about (200,100)
		Bitmap bitmap = Draw(chart);
		// (120,100) is 80 pixels from the center, inside; (80,100) is 120 and (100,10) about 134,
		// outside the radius 100.
		Assert.Equal(Red, bitmap.GetPixel(120, 100).ToArgb());
		Assert.Equal(White, bitmap.GetPixel(80, 100).ToArgb());
		Assert.Equal(White, bitmap.GetPixel(100, 10).ToArgb());
		// 105 pixels out at 315 degrees: outside the circle, inside the slice moved out
		Assert.Equal(Red, bitmap.GetPixel(274, 26).ToArgb());
	}

	[Fact]
	public void ElementsFlaggedOptColorPathTakeTheirOwnColor()
	{
		ChartList chart = new ChartList(1);
		PlotData own = new PlotData(0.5F, 1);
		own.Option = PlotData.OptColorPath;
		own.TheColor = Color.Blue;
		PlotGraph.Pie(chart, Plot(Color.Red, new PlotData(0, 0.5F), own), Whole);

		// the first half of the pie lies below its center, the second above
		Bitmap bitmap = Draw(chart);
		Assert.Equal(Red, Pixel(bitmap, 0.5F, 0.75F));
		Assert.Equal(Color.Blue.ToArgb(), Pixel(bitmap, 0.5F, 0.25F));
	}

	[Fact]
	public void XAxisCentersLabelsUnderSlotsAndStepsEveryOther()
	{
		ChartList chart = new ChartList(1);
		PlotList plot = Plot(Color.Black, new PlotData("A"), new PlotData("B"), new PlotData("C"), new PlotData(0.9F, 0, "D"));
		PlotGraph.XAxis(chart, plot, true, true);

		// The second label is one FSize below the first, the every-other step.
		Assert.Equal(0.275F, plot[0].Rect.X+plot[0].Rect.Width/2, 3);
		Assert.Equal(0.8625F, plot[0].Rect.Y, 3);
		Assert.Equal(0.8625F+plot.FSize, plot[1].Rect.Y, 3);
		Assert.Equal(0.74F, plot[3].Rect.X+plot[3].Rect.Width/2, 3);
	}

	[Fact]
	public void YAxisSortsPushesApartAndPlacesLabelsBySideAndJustify()
	{
		ChartList chart = new ChartList(1);
		PlotList plot = Plot(Color.Black, new PlotData(0.5F, "50"), new PlotData(0, "0"), new PlotData(0.52F, "52"));
		PlotGraph.YAxis(chart, plot, PlotSide.Right, true, true, PlotJustify.Left);

		ChartText[] texts = chart.List.OfType<ChartText>().ToArray();
		Assert.Equal(new[] { "0", "50", "52" }, texts.Select(text => text.Text));
		RectangleF r50 = texts[1].GetRect(chart), r52 = texts[2].GetRect(chart);
		// 50 and 52 would nearly overlap, so 52's middle must rise above 50's top.
		Assert.True(r52.Y+r52.Height/2 < r50.Y);
		Assert.All(texts, text => Assert.Equal(0.825F, text.GetRect(chart).X, 3));
		// the axis and a grid line for each value but zero, at a quarter alpha
		Assert.Equal(new[] { 1, 0.25F, 0.25F }, chart.List.OfType<ChartLine>().Select(line => line.Alpha));

		chart = new ChartList(1);
		PlotGraph.YAxis(chart, plot);
		// The default arguments put right edges at 0.175, the mirror of 0.825 about x 0.5.
		Assert.All(chart.List.OfType<ChartText>(), text => Assert.Equal(0.175F, text.GetRect(chart).Right, 3));
	}

	[Fact]
	public void LegendPutsABoxInThePlotColorLeftOfItsText()
	{
		ChartList chart = new ChartList(1);
		PlotGraph.Legend(chart, Plot(Color.Red), "Bars", Color.Black, new PointF(0.5F, 0.5F));

		Bitmap bitmap = Draw(chart);
		// The box lies left of the text's start at 0.5.
		Assert.Equal(Red, Pixel(bitmap, 0.47F, 0.53F));
		Assert.Equal(0.5F, chart.List.OfType<ChartText>().Single().GetRect(chart).X, 3);
	}

	[Fact]
	public void ClipPlotLimitsDrawingToItsArea()
	{
		ChartList chart = new ChartList(1);
		PlotGraph.Bar(chart, Plot(Color.Red, new PlotData(1), new PlotData(1)), Whole, Plot(Color.Black, new PlotData(0.5F), new PlotData(0.5F)));

		// the clip area runs from slot center to slot center, x 0.25 to 0.75, below y 0.5
		Bitmap bitmap = Draw(chart);
		// x 0.1 is left of the clip's 0.25 and y 0.3 above its 0.5, so both stay white.
		Assert.Equal(Red, Pixel(bitmap, 0.3F, 0.7F));
		Assert.Equal(White, Pixel(bitmap, 0.3F, 0.3F));
		Assert.Equal(White, Pixel(bitmap, 0.1F, 0.7F));
	}
}
