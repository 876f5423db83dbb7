/*
 * Builds a chart for six months of sample sales and trend values, with a backdrop, a y axis, month
 * labels, bars, a trend line with circle nodes, two legends and a three-slice pie, by passing one
 * ChartList and several PlotLists to PlotGraph calls. It then draws everything onto a bitmap and
 * writes it out as a PNG. Positions passed here, such as the legend points and the pie rectangle,
 * are chart units, where (0,0)-(1,1) is the whole chart.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Library;

// ------------------------------------------------------------------------
//
// Lays one chart out with PlotGraph and draws it to an 800x600 PNG, at the
// path given as the first argument, or chart.png
//

class Example
{
	static void Main(string[] args)
	{
		string file = (args.Length > 0) ? args[0] : "chart.png";
		string[] months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun" };
		float[] sales = { 0.35F, 0.6F, 0.45F, 0.8F, 0.55F, 0.7F };
		float[] trend = { 0.3F, 0.4F, 0.5F, 0.6F, 0.7F, 0.8F };
		// The ratio must match the 800x600 bitmap, because Measure divides text width by
		// 1000*Ratio while drawing scales fonts by the height, so only Ratio = 800/600 makes
		// measured boxes match drawn text.
		ChartList chart = new ChartList(800F/600F);

		PlotGraph.Backdrop(chart, Color.WhiteSmoke);

		PlotList values = new PlotList();
		values.TheColor = Color.DimGray;
		for(int loop = 0; loop <= 4; loop++) values.Add(new PlotData(loop/4F, (loop*25).ToString()));
		PlotGraph.YAxis(chart, values);

		PlotList axis = new PlotList();
		PlotList bars = new PlotList();
		PlotList line = new PlotList();
		axis.TheColor = Color.DimGray;
		bars.TheColor = Color.SteelBlue;
		line.TheColor = Color.Orange;
		for(int loop = 0; loop < months.Length; loop++)
		{
			PlotData point = new PlotData(trend[loop], (trend[loop]*100).ToString());
			point.Option = PlotData.OptColorPath;
			point.TheColor = Color.DarkRed;
			axis.Add(new PlotData(months[loop]));
			bars.Add(new PlotData(sales[loop]));
			line.Add(point);
		}
		PlotGraph.XAxis(chart, axis);
		PlotGraph.Bar(chart, bars);
		PlotGraph.Line(chart, line, 0.015F, PlotNode.Circle);
		PlotGraph.Legend(chart, bars, "Sales", Color.Black, new PointF(0.25F, 0.1F));
		PlotGraph.Legend(chart, line, "Trend", Color.Black, new PointF(0.45F, 0.1F));

		PlotList pie = new PlotList();
		Color[] colors = { Color.SteelBlue, Color.Orange, Color.SeaGreen };
		// Each slice runs from one boundary to the next: 0 to 0.5, 0.5 to 0.8 and 0.8 to 1 for the
		// three colors.
		float[] shares = { 0, 0.5F, 0.8F, 1 };
		for(int loop = 0; loop < colors.Length; loop++)
		{
			PlotData slice = new PlotData(shares[loop], shares[loop+1]);
			slice.Option = PlotData.OptColorPath;
			slice.TheColor = colors[loop];
			pie.Add(slice);
		}
		PlotGraph.Pie(chart, pie, new RectangleF(0.83F, 0.05F, 0.15F, 0.2F));

		using(Bitmap bitmap = new Bitmap(800, 600))
		using(Graphics g = Graphics.FromImage(bitmap))
		{
			// The rectangle covers the whole bitmap, so chart unit 1 is 800 pixels across and 600
			// down.
			chart.Draw(g, new RectangleF(0, 0, 800, 600));
			bitmap.Save(file, ImageFormat.Png);
		}
		Console.WriteLine(file);
	}
}
