/*
 * Builds small charts and checks label boxes in chart units, or pixels drawn by
 * PlotGraphTests.Draw.
 */
using System.Drawing;
using Library;
using Xunit;

public class ChartListTests
{
	[Fact]
	public void TextIntegrityKeepsALabelAtTheEdgeInsideTheChart()
	{
		ChartList chart = new ChartList(1);
		PlotList plot = new PlotList();
		plot.FSize = 0.1F;
		plot.Add(new PlotData(0.5F));
		plot.Add(new PlotData(1, "A long label"));
		PlotGraph.Bar(chart, plot, new RectangleF(0, 0, 1, 1));

		// The expected box of the last label touches the chart's top and right edges, which is
		// where TextIntegrity's shifts leave a box that ran past them.
		Assert.Equal(0, plot[1].Rect.Y, 3);
		Assert.Equal(1, plot[1].Rect.Right, 3);
	}

	[Fact]
	public void PathWithRenderDrawOutlines()
	{
		ChartList chart = new ChartList(1);
		ChartPath path = new ChartPath();
		path.TheColor = Color.Red;
		path.Render = ChartRender.Draw;
		path.Wide = 0.02F;
		path.Path.AddRectangle(new RectangleF(0.25F, 0.25F, 0.5F, 0.5F));
		chart.Add(path);

		Bitmap bitmap = PlotGraphTests.Draw(chart);
		// Pixel x 50 is the rectangle's left edge, 0.25 of 200; the center stays white because the
		// path is only outlined.
		Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(50, 100).ToArgb());
		Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
	}

	[Fact]
	public void ItemColorTakesAlphaGammaAndShadow()
	{
		ChartList chart = new ChartList(1);
		ChartPath path = new ChartPath();
		path.TheColor = Color.FromArgb(64, 0, 255);
		path.Alpha = 0.5F;
		path.Gamma = 2;
		path.Shadow = true;
		path.Path.AddRectangle(new RectangleF(0.25F, 0.25F, 0.5F, 0.5F));
		chart.Add(path);

		// alpha 128 of (128,0,255) over white, above the shadow; below and right, the shadow alone, dark
		Bitmap bitmap = PlotGraphTests.Draw(chart);
		// Gamma 2 maps red 64 to 255*(64/255)^0.5, about 128; the shadow starts 2 pixels (1% of
		// 200) down and right, so (51,51) misses it.
		Color inside = bitmap.GetPixel(51, 51), shadow = bitmap.GetPixel(151, 151);
		Assert.InRange(inside.R, 190, 193);
		Assert.InRange(inside.G, 126, 129);
		Assert.Equal(255, inside.B);
		Assert.True(shadow.R < 255 && shadow.R == shadow.G && shadow.G == shadow.B);
	}
}
