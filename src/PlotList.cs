using System.Drawing;
using System.Collections;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// List of chart data. Each element in the list determines position, color,
	// and value for its corresponding plot marking
	//

	public class PlotList
	{
		// Option flags
		public static int OptLeadIn = 0x0001; // Forces previous plot to retain foreground 
		public static int OptLeadOut = 0x0002; // Forces following plot to retain foreground

		public static int OptZeroValid = 0x0010; // Forces zero-length plots to be drawn

		public object Tag;

		public ArrayList List;

		public Color TheColor;
		public float Alpha;
		public float Gamma;
		public bool Shadow;

		public ChartXAlign XAlign;
		public ChartYAlign YAlign;

		public string FName;
		public FontStyle FStyle;
		public float FSize;

		public int Option;

		public PlotList()
		{
			Tag = null;

			List = new ArrayList();

			TheColor = Color.Empty;
			Alpha = 1;
			Gamma = 1;
			Shadow = false;

			XAlign = ChartXAlign.Center;
			YAlign = ChartYAlign.Bottom;

			FName = "Microsoft Sans Serif";
			FStyle = FontStyle.Regular;
			FSize = 0.05F;

			Option = 0;
		}

		public int Count { get { return List.Count; } }

		public PlotData this[int i]
		{
			get
			{
				return (PlotData)List[i];
			}
		}

		public void Clear() { List.Clear(); }

		public int Add(PlotData data) { return (List.Add(data)); }

		public PlotList Clone()
		{
			PlotList data = new PlotList();

			foreach(PlotData src in List)
			{
				data.List.Add(src.Clone());
			}

			data.TheColor = TheColor;
			data.Alpha = Alpha;
			data.Gamma = Gamma;
			data.Shadow = Shadow;

			data.XAlign = XAlign;
			data.YAlign = YAlign;

			data.FName = string.Copy(FName);
			data.FStyle = FStyle;
			data.FSize = FSize;

			data.Option = Option;

			return (data);
		}
	}
}
