/*
 * Draws chart elements into a ChartList: a backdrop, X and Y axes with labels, bar, line, area and
 * pie series from a PlotList of PlotData entries, and legend entries. Positions are unit chart
 * coordinates with y growing downward, so a fraction v maps to rect bottom minus rect height times
 * v, and horizontal gaps are divided by chart.Ratio to match vertical ones. The axis and series
 * methods add ChartPath, ChartLine and ChartText items to the chart and write each label's
 * measured bounds back into its PlotData.Rect. Bar, Line, Area and Pie can take a second PlotList
 * whose shape, built by GetClippingRegion, is cloned onto every element as its clip. The shorter
 * overloads only fill in defaults and pass them on to the full form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Library
{
	public class PlotGraph {
		/// <summary>
		/// Default plot area in unit coordinates, x from 0.20 to 0.80 and y from 0.25 to 0.85;
		/// every overload that omits rect uses it, so assigning this public static field changes
		/// all later calls.
		/// </summary>
		static public RectangleF PlotRect = new RectangleF(0.20f,0.25f,0.60f,0.60f);

		/// <summary>
		/// Fills the whole 0..1 chart square with one rectangle of the given colour; only the
		/// colour is set, so alpha, gamma and shadow keep the ChartPath values.
		/// </summary>
		static public void Backdrop(ChartList chart,Color the_color) {
			ChartPath path = new ChartPath();
			path.TheColor = the_color;
			path.Path.StartFigure();
			path.Path.AddRectangle(new RectangleF(0,0,1,1));
			path.Path.CloseFigure();
			chart.Add(path);
			return;
		}

		/// <summary>
		/// The XAxis overloads default to axis line on, no label staggering and PlotRect.
		/// </summary>
		static public void XAxis(ChartList chart,PlotList plot) {
			XAxis(chart,plot,true);
			return;
		}
		static public void XAxis(ChartList chart,PlotList plot,bool axis) {
			XAxis(chart,plot,axis,false);
			return;
		}
		static public void XAxis(ChartList chart,PlotList plot,bool axis,bool step) {
			XAxis(chart,plot,axis,step,PlotRect);
			return;
		}
		/// <summary>
		/// Adds a horizontal axis line just below rect and one top-aligned, centred label for each
		/// entry with a non-empty label.
		/// </summary>
		static public void XAxis(ChartList chart,PlotList plot,bool axis,bool step,RectangleF rect) {
			RectangleF range;
			ChartLine line;
			ChartText text;
			float xx,yy;
			int loop,size;
			PlotData data;

			range = rect;
			// The margin is 0.0125 vertically and 0.0125/Ratio horizontally so it appears equal
			// both ways; the axis line and the label tops sit on the inflated bottom edge, 0.0125
			// below rect.
			range.Inflate(0.0125f/chart.Ratio,0.0125f);

			if(axis) {
				line = new ChartLine();
				line.TheColor = plot.TheColor;
				line.Alpha    = plot.Alpha;
				line.Gamma    = plot.Gamma;
				line.Shadow   = plot.Shadow;
				line.Add(new PointF(range.X,range.Y+range.Height));
				line.Add(new PointF(range.X+range.Width,range.Y+range.Height));
				chart.Add(line);
			}
			size = plot.Count;
			if(size > 0) {
				for(loop=0;loop<size;loop++) {
					data = plot[loop];
					// Skipped entries still use up their slot, because positions come from the
					// loop index rather than a count of drawn labels.
					if(data != null && data.Label.Length > 0) {
						// A From of 0 selects slot placement: rect is split into size equal slots
						// and the label goes at the slot centre, e.g. X 0.2, width 0.6, size 4,
						// loop 1 gives 0.2+0.15+0.075 = 0.425. Any other From is a fraction of the
						// width, so From 0.5 gives 0.5; an entry meant to sit exactly at 0
						// therefore lands on its slot centre instead.
						if(data.From == 0) {
							xx = rect.X+(rect.Width/size)*loop+(rect.Width/size)*0.5f;
						} else {
							xx = rect.X+rect.Width*data.From;
						}
						yy = range.Y+range.Height;
						// With step set, odd-indexed labels drop one font size lower, so
						// neighbouring labels alternate between two rows.
						if(step && loop%2 == 1) yy += plot.FSize;
						text = new ChartText();
						text.Tag    = data;
						// Labels use the plot colour unless the entry's OptColorLabel bit is set,
						// in which case they take the entry's own colour.
						text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
						text.Alpha   = plot.Alpha;
						text.Gamma   = plot.Gamma;
						text.Shadow  = plot.Shadow;
						text.FName   = plot.FName;
						text.FStyle  = plot.FStyle;
						text.FSize   = plot.FSize;
						text.Text  = data.Label;
						text.ThePoint = new PointF(xx+data.Offset.X,yy+data.Offset.Y);
						text.XAlign = ChartXAlign.Center;
						text.YAlign = ChartYAlign.Top;
						text.Rank = data.To;
						chart.Add(text);
						// The label's measured bounds are stored on the entry so callers can find
						// where it landed.
						data.Rect = text.GetRect(chart);
					}
				}
			}
			return;
		}

		/// <summary>
		/// The YAxis overloads default to the left side, axis line on, gridlines on,
		/// right-justified labels and PlotRect.
		/// </summary>
		static public void YAxis(ChartList chart,PlotList plot) {
			YAxis(chart,plot,PlotSide.Left);
			return;
		}
		static public void YAxis(ChartList chart,PlotList plot,PlotSide side) {
			YAxis(chart,plot,side,true);
			return;
		}
		static public void YAxis(ChartList chart,PlotList plot,PlotSide side,bool axis) {
			YAxis(chart,plot,side,axis,true);
			return;
		}
		static public void YAxis(ChartList chart,PlotList plot,PlotSide side,bool axis,bool grid) {
			YAxis(chart,plot,side,axis,grid,PlotJustify.Right);
			return;
		}
		static public void YAxis(ChartList chart,PlotList plot,PlotSide side,bool axis,bool grid,PlotJustify justify) {
			YAxis(chart,plot,side,axis,grid,justify,PlotRect);
			return;
		}
		/// <summary>
		/// Adds a vertical axis line on one side of rect, one label per labelled entry at height
		/// To, and optional faint gridlines. Labels are stacked bottom to top so that none overlaps
		/// the one below it.
		/// </summary>
		static public void YAxis(ChartList chart,PlotList plot
		,PlotSide side,bool axis,bool grid
		,PlotJustify justify,RectangleF rect) {
			PlotList work;
			int index,size;
			int loop;
			PlotData data,data1,data2;
			RectangleF range;
			RectangleF area;
			float wide;
			SizeF space;
			SizeF measure;
			float xx,limit;
			float yy,top;
			ChartXAlign align = ChartXAlign.Left;
			ChartLine line;
			ChartText text;

			// The clone is filtered and sorted; plot itself still supplies colour, alpha and font
			// for everything drawn.
			work = plot.Clone();
			// Walks backward so RemoveAt never shifts an entry that has not been checked yet.
			for(index=work.List.Count;index>0;index--) {
				data = (PlotData)work.List[index-1];
				if(data == null || data.Label.Length == 0) work.List.RemoveAt(index-1);
			}
			// Bubble sort by To, ascending; only strictly greater values swap, so entries with
			// equal To keep their order. The label loop below therefore runs from the lowest value
			// to the highest, which the overlap clamp depends on.
			if(work.List.Count > 0) {
				index = work.List.Count-1;
				for(;index>0;index--) {
					for(loop=0;loop<index;loop++) {
						data1 = (PlotData)work.List[loop];
						data2 = (PlotData)work.List[loop+1];
						if(data1.To > data2.To) {
							work.List[loop  ] = data2;
							work.List[loop+1] = data1;
						}
					}
				}
			}

			range  = rect;
			range.Inflate(0.0125f/chart.Ratio,0.0125f);
			// Horizontal gap between the axis line and the label column, scaled by Ratio like the
			// margin.
			wide  = 0.0125f/chart.Ratio;
			space = SizeF.Empty;

			// Finds the widest label, measured in the clone's font, so that left-justified labels
			// can form an aligned column.
			size = work.Count;
			if(size > 0) {
				for(loop=0;loop<size;loop++) {
					data = work[loop];
					if(data != null && data.Label.Length > 0) {
						measure = chart.Measure(work.FName
						,work.FStyle
						,work.FSize,data.Label);
						if(space.Width  < measure.Width ) space.Width  = measure.Width;
						if(space.Height < measure.Height) space.Height = measure.Height;
					}
				}
			}

			xx = 0;
			switch(side) {
				case PlotSide.Left:  xx = range.X;              break;
				case PlotSide.Right: xx = range.X+range.Width;  break;
			}

			// limit is the x anchor for every label. On the left side, Right justify anchors
			// right-aligned text at range.X-wide so labels end just short of the axis; Left
			// justify moves the anchor further left by the widest label and aligns left, e.g.
			// range.X 0.19, wide 0.01 and widest 0.08 give 0.10. The right side mirrors this.
			limit = 0;
			switch(side) {
				case PlotSide.Left:
					switch(justify) {
						case PlotJustify.Left:    
							limit = range.X-wide-space.Width; 
							align = ChartXAlign.Left;  
							break;
						case PlotJustify.Right:
							limit = range.X-wide;             
							align = ChartXAlign.Right; 
							break;
					}
					break;
				case PlotSide.Right:
					switch(justify) {
						case PlotJustify.Left:
							limit = range.X+range.Width+wide; 
							align = ChartXAlign.Left;  
							break;
						case PlotJustify.Right:
							limit = range.X+range.Width+wide+space.Width; 
							align = ChartXAlign.Right; 
							break;
					}
					break;
			}

			if(axis) {
				line = new ChartLine();
				line.TheColor = plot.TheColor;
				line.Alpha = plot.Alpha;
				line.Gamma = plot.Gamma;
				line.Shadow = plot.Shadow;
				line.Add(new PointF(xx,range.Y+range.Height));
				line.Add(new PointF(xx,range.Y));
				chart.Add(line);
			}

			if(size > 0) {
				area = rect;
				// top holds the upper edge of the last placed label. It starts half a font size
				// below the rect bottom, so the first label's centre is clamped to at most the
				// rect bottom.
				top = area.Y+area.Height+plot.FSize*0.5f;
				for(loop=0;loop<size;loop++) {
					data = work[loop];
					if(data != null && data.Label.Length > 0) {
						xx = limit;
						// Rect Y 0.25, height 0.6 and To 0.5 give yy = 0.85-0.3 = 0.55.
						yy = area.Y+area.Height-area.Height*data.To;
						// Gridlines span the inflated width at a quarter of the plot alpha; To 0
						// gets none because it falls on the bottom edge.
						if(grid && data.To != 0) {
							line = new ChartLine();
							line.TheColor = plot.TheColor;
							line.Alpha = plot.Alpha*0.25f;
							line.Gamma = plot.Gamma;
							line.Shadow = plot.Shadow;
							line.Add(new PointF(range.X,yy));
							line.Add(new PointF(range.X+range.Width,yy));
							chart.Add(line);
						}
						text = new ChartText();
						text.Tag    = data;
						text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
						text.Alpha   = plot.Alpha;
						text.Gamma   = plot.Gamma;
						text.Shadow  = plot.Shadow;
						text.FName   = plot.FName;
						text.FStyle  = plot.FStyle;
						text.FSize   = plot.FSize;
						text.Text  = data.Label;
						// The centre may be no lower than half a font size above the previous
						// label's top, so a label that would overlap the one below is pushed up.
						// For example, previous top 0.50, FSize 0.03 and yy 0.49 give 0.485.
						// Offset is added after the clamp.
						text.ThePoint = new PointF(xx+data.Offset.X,Math.Min(yy,top-plot.FSize*0.5f)+data.Offset.Y);
						text.XAlign = align;
						text.YAlign = ChartYAlign.Center;
						text.Rank = data.To;
						chart.Add(text);
						data.Rect = text.GetRect(chart);
						// Taking top from the measured rectangle makes the next clamp use the
						// label's real height.
						top = data.Rect.Y;
					}
				}
			}
			return;
		}

		/// <summary>
		/// The Bar overloads default to PlotRect and no clip list.
		/// </summary>
		static public void Bar(ChartList chart,PlotList plot) {
			Bar(chart,plot,PlotRect);
			return;
		}
		static public void Bar(ChartList chart,PlotList plot,RectangleF rect) {
			Bar(chart,plot,rect,null);
			return;
		}
		/// <summary>
		/// Draws one bar per slot, hanging down from To by Span, with an optional label at its top.
		/// </summary>
		static public void Bar(ChartList chart,PlotList plot,RectangleF rect,PlotList clip) {
			Region region = null;

			// The clip region is built only for a non-empty list. Each element gets its own clone,
			// and the original is disposed at the end.
			if(clip != null && clip.Count > 0) region = GetClippingRegion(clip,rect);

			int size = plot.Count;
			if(size > 0) {
				RectangleF range = rect;
				for(int loop=0;loop<size;loop++) {
					PlotData data = plot[loop];
					if(data != null) {
						// A Span of 0 draws neither a bar nor a label, leaving the slot empty.
						if(data.Span != 0) {
							float xx,yy,wide,high;
							ChartPath path;
							// Each bar starts at its slot's left edge, fills 85% of the slot and
							// runs from To down to To-Span. With rect (0.2,0.25,0.6,0.6), size 4,
							// loop 2, To 0.5 and Span 0.3, this gives xx 0.5, yy 0.55, wide
							// 0.1275, high 0.18, so the bottom is 0.73.
							xx   = range.X+(range.Width/size)*loop;
							yy   = range.Y+range.Height-range.Height*data.To;
							wide = (range.Width/size)*0.85f;
							high = range.Height*data.Span;
							path = new ChartPath();
							path.TheColor = ((data.Option&PlotData.OptColorPath) == 0) ? plot.TheColor : data.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							if(region != null) path.TheClip = region.Clone();
							path.Path.StartFigure();
							path.Path.AddLine(xx     ,yy     ,xx+wide,yy     );
							path.Path.AddLine(xx+wide,yy     ,xx+wide,yy+high);
							path.Path.AddLine(xx+wide,yy+high,xx     ,yy+high);
							path.Path.CloseFigure();
							chart.Add(path);
							// The label is anchored at the top centre of the bar and uses the
							// plot's alignment; TextIntegrity runs on it before it is added, as in
							// the other series.
							if(data.Label.Length > 0) {
								ChartText text = new ChartText();
								text.Tag      = data;
								text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
								text.Alpha    = plot.Alpha;
								text.Gamma    = plot.Gamma;
								text.Shadow   = plot.Shadow;
								if(region != null) text.TheClip = region.Clone();
								text.FName   = plot.FName;
								text.FStyle  = plot.FStyle;
								text.FSize   = plot.FSize;
								text.Text    = data.Label;
								text.ThePoint = new PointF(xx+wide/2+data.Offset.X,yy+data.Offset.Y);
								text.XAlign  = plot.XAlign;
								text.YAlign  = plot.YAlign;
								text.Rank    = data.To;
								chart.TextIntegrity(text);
								chart.Add(text);
								data.Rect = text.GetRect(chart);
							}
						}
					}
				}
			}

			// All elements hold clones, so the original region can be released here.
			if(region != null) region.Dispose();
			return;
		}

		/// <summary>
		/// The Line overloads default to a solid dash, flat caps, no node markers, PlotRect and no
		/// clip list.
		/// </summary>
		static public void Line(ChartList chart,PlotList plot,float wide) {
			Line(chart,plot,wide,DashStyle.Solid
			,LineCap.Flat,LineCap.Flat
			,PlotNode.None);
			return;
		}
		static public void Line(ChartList chart,PlotList plot,float wide,DashStyle dash) {
			Line(chart,plot,wide,dash
			,LineCap.Flat,LineCap.Flat
			,PlotNode.None);
			return;
		}
		static public void Line(ChartList chart,PlotList plot,float wide
		,LineCap cap_start,LineCap cap_stop) {
			Line(chart,plot,wide,DashStyle.Solid
			,cap_start,cap_stop
			,PlotNode.None);
			return;
		}
		static public void Line(ChartList chart,PlotList plot,float wide
		,PlotNode node) {
			Line(chart,plot,wide,DashStyle.Solid
			,LineCap.Flat,LineCap.Flat
			,node);
			return;
		}
		static public void Line(ChartList chart,PlotList plot,float wide
		,DashStyle dash,LineCap cap_start,LineCap cap_stop
		,PlotNode node) {
			Line(chart,plot,wide,dash,cap_start,cap_stop,node,PlotRect);
			return;
		}
		static public void Line(ChartList chart,PlotList plot,float wide
		,DashStyle dash,LineCap cap_start,LineCap cap_stop
		,PlotNode node,RectangleF rect) {
			Line(chart,plot,wide,dash,cap_start,cap_stop,node,rect,null);
			return;
		}
		/// <summary>
		/// Draws a polyline through the slot centres at height To. A null entry ends the line, and
		/// zero-Span entries become gaps unless OptZeroValid, OptLeadIn or OptLeadOut say
		/// otherwise.
		/// </summary>
		static public void Line(ChartList chart,PlotList plot,float wide
		,DashStyle dash,LineCap cap_start,LineCap cap_stop
		,PlotNode node,RectangleF rect,PlotList clip) {
			Region region = null;

			if(clip != null && clip.Count > 0) region = GetClippingRegion(clip,rect);

			int size = plot.Count;
			if(size > 0) {
				RectangleF range = rect;
				// Markers and labels are collected and added only after the loop, so in the
				// chart's list they follow every line.
				ArrayList nodes   = new ArrayList();
				ArrayList labels  = new ArrayList();
				ChartLine line = null;
				for(int loop=0;loop<size;loop++) {
					PlotData data = plot[loop];
					if(data != null) {
						bool entry = false;
						// With OptZeroValid clear, an entry whose Span is 0 is a gap by default.
						// The lead options can still make it a point where the line ends or
						// begins.
						if(data.Span == 0 && (plot.Option&PlotList.OptZeroValid) == 0) {
							if(line != null) {
								// A line can be open here only if the previous entry was non-null,
								// because a null entry closes the line.
								PlotData prev = plot[loop-1];
								// If the previous entry was also zero, it was a lead-in or
								// lead-out point, so two zeros in a row close the line without
								// this point.
								if(prev.Span == 0) {
									chart.Add(line);
									line = null;
								} else {
									// After a real value, OptLeadOut carries the line down to this
									// zero point and leaves it open; without OptLeadOut the line
									// closes before the point.
									if((plot.Option&PlotList.OptLeadOut) != 0) {
										entry = true;
									} else {
										chart.Add(line);
										line = null;
									}
								}
							}
							// When no line is open, OptLeadIn starts one at this zero point if the
							// next entry has a value, so the line rises from zero. The last entry
							// can never be a lead-in.
							if(line == null && loop+1 < size) {
								PlotData next = plot[loop+1];
								if(next != null) {
									if(next.Span != 0 && (plot.Option&PlotList.OptLeadIn) != 0) {
										entry = true;
									}
								}
							}
						} else {
							entry = true;
						}
						if(entry) {
							float xx,yy;
							if(line == null) {
								line = new ChartLine();
								line.TheColor = plot.TheColor;
								line.Alpha = plot.Alpha;
								line.Gamma = plot.Gamma;
								line.Shadow = plot.Shadow;
								if(region != null) line.TheClip = region.Clone();
								line.Dash = dash;
								line.CapStart = cap_start;
								line.CapStop  = cap_stop;
								line.Wide = wide;
							}
							// The x is the slot centre and the y comes from To, not from Span.
							xx = range.X+(range.Width/size)*loop+(range.Width/size)*0.5f;
							yy = range.Y+range.Height-range.Height*data.To;
							// OptFlatUpper adds a point one slot to the left at the same height,
							// giving a flat step before the value. The first slot uses 0.4 of a
							// slot so the point stays inside rect, e.g. slot 0.15 puts it at
							// 0.275-0.06 = 0.215.
							if((data.Option&PlotData.OptFlatUpper) != 0) {
								float wide1;
								wide1 = range.Width/size;
								if(loop == 0) wide1 = wide1*0.4f;
								line.Add(new PointF(xx-wide1,yy));
							}
							line.Add(new PointF(xx,yy));
							if(node != PlotNode.None) {
								ChartPath path = new ChartPath();
								float w,h;
								path.TheColor = ((data.Option&PlotData.OptColorPath) == 0) ? plot.TheColor : data.TheColor;
								path.Alpha = plot.Alpha;
								path.Gamma = plot.Gamma;
								path.Shadow = plot.Shadow;
								if(region != null) path.TheClip = region.Clone();
								// Markers are wide tall and wide/Ratio across, so their sides
								// appear equal.
								w = wide/chart.Ratio;
								h = wide;
								path.AutoNode(node,xx,yy,w,h);
								nodes.Add(path);
							}
							if(data.Label.Length > 0) {
								ChartText text = new ChartText();
								float xx1,yy1;
								text.Tag = data;
								text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								if(region != null) text.TheClip = region.Clone();
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;
								text.Text = data.Label;
								// The label moves one line width away from the point on the side
								// toward which its alignment extends the text; centred alignment
								// leaves it in place.
								xx1 = 0;
								if(plot.XAlign == ChartXAlign.Left ) xx1 =  wide;
								if(plot.XAlign == ChartXAlign.Right) xx1 = -wide;
								yy1 = 0;
								if(plot.YAlign == ChartYAlign.Top   ) yy1 =  wide;
								if(plot.YAlign == ChartYAlign.Bottom) yy1 = -wide;
								text.ThePoint = new PointF(xx+xx1+data.Offset.X,yy+yy1+data.Offset.Y);
								text.XAlign = plot.XAlign;
								text.YAlign = plot.YAlign;
								text.Rank = data.To;
								labels.Add(text);
							}
						}
					} else {
						// A null entry closes the current line; the next value starts a new one.
						if(line != null) {
							chart.Add(line);
							line = null;
						}
					}
				}
				if(line != null) chart.Add(line);
				if(nodes.Count > 0) {
					foreach(ChartPath node1 in nodes) chart.Add(node1);
				}
				if(labels.Count > 0) {
					// Tag carries the entry so that each label's measured bounds can be written
					// back to it.
					foreach(ChartText text in labels) {
						chart.TextIntegrity(text);
						chart.Add(text);
						((PlotData)text.Tag).Rect = text.GetRect(chart);
					}
				}
			}

			if(region != null) region.Dispose();
			return;
		}

		/// <summary>
		/// The Area overloads default to PlotRect and no clip list.
		/// </summary>
		static public void Area(ChartList chart,PlotList plot) {
			Area(chart,plot,PlotRect);
			return;
		}
		static public void Area(ChartList chart,PlotList plot,RectangleF rect) {
			Area(chart,plot,rect,null);
			return;
		}
		/// <summary>
		/// Fills a band between the From and To heights, with one polygon per unbroken run of
		/// entries. Unlike Line, colour always comes from the plot, and OptZeroValid here acts like
		/// OptLeadIn and OptLeadOut together instead of making zeros ordinary points.
		/// </summary>
		static public void Area(ChartList chart,PlotList plot,RectangleF rect,PlotList clip) {
			Region region = null;

			if(clip != null && clip.Count > 0) region = GetClippingRegion(clip,rect);

			int size = plot.Count;
			if(size > 0) {
				RectangleF range = rect;
				ArrayList area    = new ArrayList();
				ArrayList labels  = new ArrayList();
				for(int loop=0;loop<size;loop++) {
					PlotData data = plot[loop];
					if(data != null) {
						bool entry = false;
						// A zero entry after another zero closes the open polygon without adding
						// this point, so a run of zeros always splits the band.
						if(data.Span == 0) {
							if(area.Count > 0) {
								PlotData prev = plot[loop-1];
								if(prev.Span == 0) {
									ChartPath path = new ChartPath();
									path.TheColor = plot.TheColor;
									path.Alpha = plot.Alpha;
									path.Gamma = plot.Gamma;
									path.Shadow = plot.Shadow;
									if(region != null) path.TheClip = region.Clone();
									// Fewer than four points means the run held a single entry:
									// two points, or three with one flat point. It is replaced
									// with a rectangle 0.4 of a slot wide running left from the
									// first (base) and last (top) points, e.g. 0.06 for a 0.15
									// slot, so a lone value still shows.
									if(area.Count < 4) {
										PointF first = (PointF)area[0];
										PointF last  = (PointF)area[area.Count-1];
										float wide;
										wide = range.Width/size*0.4f;
										area.Clear();
										area.Add(new PointF(first.X,first.Y));
										area.Add(new PointF(first.X-wide,first.Y));
										area.Add(new PointF(last.X-wide,last.Y));
										area.Add(new PointF(last.X,last.Y));
									}
									path.Path.StartFigure();
									path.Path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
									path.Path.CloseFigure();
									chart.Add(path);
									area.Clear();
								} else {
									// After a real value, OptLeadOut or OptZeroValid carries the
									// band down to this zero; otherwise the polygon closes before
									// it.
									if((plot.Option&PlotList.OptLeadOut) != 0 || (plot.Option&PlotList.OptZeroValid) != 0) {
										entry = true;
									} else {
										ChartPath path = new ChartPath();
										path.TheColor = plot.TheColor;
										path.Alpha = plot.Alpha;
										path.Gamma = plot.Gamma;
										path.Shadow = plot.Shadow;
										if(region != null) path.TheClip = region.Clone();
										if(area.Count < 4) {
											PointF first = (PointF)area[0];
											PointF last  = (PointF)area[area.Count-1];
											float wide;
											wide = range.Width/size*0.4f;
											area.Clear();
											area.Add(new PointF(first.X,first.Y));
											area.Add(new PointF(first.X-wide,first.Y));
											area.Add(new PointF(last.X-wide,last.Y));
											area.Add(new PointF(last.X,last.Y));
										}
										path.Path.StartFigure();
										path.Path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
										path.Path.CloseFigure();
										chart.Add(path);
										area.Clear();
									}
								}
							}
							// OptLeadIn or OptZeroValid starts a new band at this zero if the next
							// entry has a value.
							if(area.Count == 0 && loop+1 < size) {
								PlotData next = plot[loop+1];
								if(next != null) {
									if(next.Span != 0 && ((plot.Option&PlotList.OptLeadIn) != 0 || (plot.Option&PlotList.OptZeroValid) != 0)) {
										entry = true;
									}
								}
							}
						} else {
							entry = true;
						}
						if(entry) {
							PointF base_pt,top_pt;
							float xx,yy;
							xx = range.X+(range.Width/size)*loop+(range.Width/size)*0.5f;
							// Base points are inserted at the front and top points appended, so
							// after entries 0 and 1 the list is [b1,b0,t0,t1]. The polygon runs
							// back along the base and then forward along the top.
							yy = range.Y+range.Height-range.Height*data.From;
							base_pt = new PointF(xx,yy);
							// Inserting the flat point before base_pt means the ring passes b_i
							// and then its left flat point on the way back.
							if((data.Option&PlotData.OptFlatLower) != 0) {
								float wide;
								wide = range.Width/size;
								if(loop == 0) wide = wide*0.4f;
								area.Insert(0,new PointF(xx-wide,yy));
							}
							area.Insert(0,base_pt);
							xx = range.X+(range.Width/size)*loop+(range.Width/size)*0.5f;
							yy = range.Y+range.Height-range.Height*data.To;
							top_pt = new PointF(xx,yy);
							if((data.Option&PlotData.OptFlatUpper) != 0) {
								float wide;
								wide = range.Width/size;
								if(loop == 0) wide = wide*0.4f;
								area.Add(new PointF(xx-wide,yy));
							}
							area.Add(top_pt);
							// Labels anchor at the top point and use the plot's alignment.
							if(data.Label.Length > 0) {
								ChartText text = new ChartText();
								text.Tag = data;
								text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								if(region != null) text.TheClip = region.Clone();
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;
								text.Text = data.Label;
								text.ThePoint = new PointF(top_pt.X+data.Offset.X,top_pt.Y+data.Offset.Y);
								text.XAlign = plot.XAlign;
								text.YAlign = plot.YAlign;
								text.Rank = data.To;
								labels.Add(text);
							}
						}
					} else {
						// A null entry closes the open polygon.
						if(area.Count > 0) {
							ChartPath path = new ChartPath();
							path.TheColor = plot.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							if(region != null) path.TheClip = region.Clone();
							if(area.Count < 4) {
								PointF first = (PointF)area[0];
								PointF last  = (PointF)area[area.Count-1];
								float wide;
								wide = range.Width/size*0.4f;
								area.Clear();
								area.Add(new PointF(first.X,first.Y));
								area.Add(new PointF(first.X-wide,first.Y));
								area.Add(new PointF(last.X-wide,last.Y));
								area.Add(new PointF(last.X,last.Y));
							}
							path.Path.StartFigure();
							path.Path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
							path.Path.CloseFigure();
							chart.Add(path);
							area.Clear();
						}
					}
				}
				// Closes whatever band is still open when the entries run out.
				if(area.Count > 0) {
					ChartPath path = new ChartPath();
					path.TheColor = plot.TheColor;
					path.Alpha = plot.Alpha;
					path.Gamma = plot.Gamma;
					path.Shadow = plot.Shadow;
					if(region != null) path.TheClip = region.Clone();
					if(area.Count < 4) {
						PointF first = (PointF)area[0];
						PointF last  = (PointF)area[area.Count-1];
						float wide;
						wide = range.Width/size*0.4f;
						area.Clear();
						area.Add(new PointF(first.X,first.Y));
						area.Add(new PointF(first.X-wide,first.Y));
						area.Add(new PointF(last.X-wide,last.Y));
						area.Add(new PointF(last.X,last.Y));
					}
					path.Path.StartFigure();
					path.Path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
					path.Path.CloseFigure();
					chart.Add(path);
					area.Clear();
				}
				// Labels are added after all polygons and get their measured bounds written back
				// through Tag.
				if(labels.Count > 0) {
					foreach(ChartText text in labels) {
						chart.TextIntegrity(text);
						chart.Add(text);
						((PlotData)text.Tag).Rect = text.GetRect(chart);
					}
				}
			}

			if(region != null) region.Dispose();
			return;
		}

		/// <summary>
		/// The Pie overloads default to PlotRect and no clip list.
		/// </summary>
		static public void Pie(ChartList chart,PlotList plot) {
			Pie(chart,plot,PlotRect);
			return;
		}
		static public void Pie(ChartList chart,PlotList plot,RectangleF rect) {
			Pie(chart,plot,rect,null);
			return;
		}
		/// <summary>
		/// Draws one wedge per entry with a non-zero Span, inside a circle fitted to rect, with an
		/// optional label outside the rim.
		/// </summary>
		static public void Pie(ChartList chart,PlotList plot,RectangleF rect,PlotList clip) {
			Region region = null;

			if(clip != null && clip.Count > 0) region = GetClippingRegion(clip,rect);

			int size = plot.Count;
			if(size > 0) {
				RectangleF range = RectangleF.Empty;
				// Fits a region that looks square, centred in rect: x extents are divided by
				// Ratio. With Ratio 2 and rect (0.2,0.25,0.6,0.6), 1 > 0.5, so side 0.3 gives
				// range (0.35,0.25,0.3,0.6); otherwise the width is kept and the height becomes
				// width*Ratio.
				if(rect.Width/rect.Height > 1/chart.Ratio) {
					float side;
					side = rect.Height/chart.Ratio;
					range.X      = rect.X+(rect.Width-side)/2;
					range.Y      = rect.Y;
					range.Width  = side;
					range.Height = rect.Height;
				} else {
					float side;
					side = rect.Width*chart.Ratio;
					range.X      = rect.X;
					range.Y      = rect.Y+(rect.Height-side)/2;
					range.Width  = rect.Width;
					range.Height = side;
				}
				for(int loop=0;loop<size;loop++) {
					PlotData data = plot[loop];
					if(data != null) {
						if(data.Span != 0) {
							float start,stop,sweep;
							float middle;
							ChartPath path;
							// From, To and Span are fractions of a full turn. The wedge starts at
							// 360*From and sweeps 360*Span; stop is used only for the middle
							// angle, and with y pointing down the angles run clockwise from the +x
							// axis.
							start = 360 * data.From;
							stop = 360 * data.To;
							sweep = 360 * data.Span;
							RectangleF slice = range;
							// OptBreakout shifts the slice 20% of its radii toward its middle
							// angle. For example, From 0 and To 0.25 with a 0.3 by 0.6 box give a
							// 45° middle, so dx ≈ 0.021 and dy ≈ 0.042.
							if((data.Option&PlotData.OptBreakout) != 0) {
								middle = (float)((start+stop)/2 * Math.PI/180);
								float rx = slice.Width/2  * 0.20f;
								float ry = slice.Height/2 * 0.20f;
								float dx = (float)(rx * Math.Cos(middle));
								float dy = (float)(ry * Math.Sin(middle));
								slice.X+=dx;
								slice.Y+=dy;
							}
							path = new ChartPath();
							path.TheColor = ((data.Option&PlotData.OptColorPath) == 0) ? plot.TheColor : data.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							if(region != null) path.TheClip = region.Clone();
							path.Path.StartFigure();
							// an arc closed through the center: libgdiplus's AddPie truncates the center to whole units
							path.Path.AddArc(slice.X,slice.Y,slice.Width,slice.Height,start,sweep);
							path.Path.AddLine(slice.X+slice.Width/2,slice.Y+slice.Height/2
							,slice.X+slice.Width/2,slice.Y+slice.Height/2);
							path.Path.CloseFigure();
							chart.Add(path);
							if(data.Label.Length > 0) {
								ChartText text = new ChartText();
								float xx,yy;
								float rx,ry,dx,dy;
								// The label sits at 1.25 times the radii along the middle angle,
								// just outside the rim of the (possibly shifted) slice.
								middle = (float)((start+stop)/2 * Math.PI/180);
								rx = slice.Width/2  * 1.25f;
								ry = slice.Height/2 * 1.25f;
								dx = (float)(rx * Math.Cos(middle));
								dy = (float)(ry * Math.Sin(middle));
								xx = slice.X+slice.Width/2+dx;
								yy = slice.Y+slice.Height/2+dy;
								text.Tag    = data;
								text.TheColor = ((data.Option&PlotData.OptColorLabel) == 0) ? plot.TheColor : data.TheColor;
								text.Alpha   = plot.Alpha;
								text.Gamma   = plot.Gamma;
								text.Shadow  = plot.Shadow;
								if(region != null) text.TheClip = region.Clone();
								text.FName   = plot.FName;
								text.FStyle  = plot.FStyle;
								text.FSize   = plot.FSize;
								text.Text  = data.Label;
								text.ThePoint = new PointF(xx+data.Offset.X,yy+data.Offset.Y);
								text.XAlign  = plot.XAlign;
								text.YAlign  = plot.YAlign;
								text.Rank = data.To;
								chart.TextIntegrity(text);
								chart.Add(text);
								data.Rect = text.GetRect(chart);
							}
						}
					}
				}
			}

			if(region != null) region.Dispose();
			return;
		}

		/// <summary>
		/// Adds a text entry at the_point in the_color, plus a filled square in the plot colour to
		/// its left; the text takes no alpha, gamma or alignment from plot.
		/// </summary>
		static public void Legend(ChartList chart,PlotList plot,string label,Color the_color,PointF the_point) {
			ChartText text = new ChartText();
			text.Text      = label;
			text.TheColor  = the_color;
			text.Shadow    = plot.Shadow;
			text.FName     = plot.FName;
			text.FStyle    = plot.FStyle;
			text.FSize     = plot.FSize;
			text.ThePoint  = the_point;
			chart.Add(text);
			{
				ChartPath path = new ChartPath();
				float wide,high,xx,yy;
				path.TheColor = plot.TheColor;
				path.Alpha = plot.Alpha;
				path.Gamma = plot.Gamma;
				path.Shadow = plot.Shadow;
				// The swatch is 0.85 of the font size tall, with its width divided by Ratio so it
				// looks square. It starts one font-width left of the text point, and its bottom
				// lines up with ThePoint.Y+FSize. FSize 0.04 and Ratio 2 give 0.017 by 0.034 at
				// X-0.02, Y+0.006.
				wide = text.FSize/chart.Ratio;
				high = text.FSize;
				wide = wide*0.85f;
				high = high*0.85f;
				xx = text.ThePoint.X-text.FSize/chart.Ratio;
				yy = text.ThePoint.Y+(text.FSize-high);
				path.Path.StartFigure();
				path.Path.AddRectangle(new RectangleF(xx,yy,wide,high));
				path.Path.CloseFigure();
				chart.Add(path);
			}
			return;
		}

		/// <summary>
		/// Builds the union of the band polygons that Area would draw for plot in rect, following
		/// the same run, lead-in, lead-out and single-entry rules but without colours or labels.
		/// Callers clone the returned region onto elements and dispose it.
		/// </summary>
		static private Region GetClippingRegion(PlotList plot,RectangleF rect) {
			Region region;
			region = new Region();
			// The region starts empty and only grows by Union, so a list that forms no polygon
			// yields an empty region.
			region.MakeEmpty();
			int size = plot.Count;
			if(size > 0) {
				RectangleF range = rect;
				ArrayList area = new ArrayList();
				for(int loop=0;loop<size;loop++) {
					PlotData data = plot[loop];
					if(data != null) {
						bool entry = false;
						if(data.Span == 0) {
							if(area.Count > 0) {
								PlotData prev = plot[loop-1];
								// Two zeros in a row close the open polygon, exactly as in Area.
								if(prev.Span == 0) {
									GraphicsPath path = new GraphicsPath();
									if(area.Count < 4) {
										PointF first = (PointF)area[0];
										PointF last  = (PointF)area[area.Count-1];
										float wide;
										wide = range.Width/size*0.4f;
										area.Clear();
										area.Add(new PointF(first.X,first.Y));
										area.Add(new PointF(first.X-wide,first.Y));
										area.Add(new PointF(last.X-wide,last.Y));
										area.Add(new PointF(last.X,last.Y));
									}
									path.StartFigure();
									path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
									path.CloseFigure();
									region.Union(path);
									area.Clear();
								} else {
									if((plot.Option&PlotList.OptLeadOut) != 0 || (plot.Option&PlotList.OptZeroValid) != 0) {
										entry = true;
									} else {
										GraphicsPath path = new GraphicsPath();
										if(area.Count < 4) {
											PointF first = (PointF)area[0];
											PointF last  = (PointF)area[area.Count-1];
											float wide;
											wide = range.Width/size*0.4f;
											area.Clear();
											area.Add(new PointF(first.X,first.Y));
											area.Add(new PointF(first.X-wide,first.Y));
											area.Add(new PointF(last.X-wide,last.Y));
											area.Add(new PointF(last.X,last.Y));
										}
										path.StartFigure();
										path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
										path.CloseFigure();
										region.Union(path);
										area.Clear();
									}
								}
							}
							// A zero before a value opens a band under OptLeadIn or OptZeroValid,
							// as in Area.
							if(area.Count == 0 && loop+1 < size) {
								PlotData next = plot[loop+1];
								if(next != null) {
									if(next.Span != 0 && ((plot.Option&PlotList.OptLeadIn) != 0 || (plot.Option&PlotList.OptZeroValid) != 0)) {
										entry = true;
									}
								}
							}
						} else {
							entry = true;
						}
						if(entry) {
							PointF base_pt,top_pt;
							float xx,yy;
							// Points are placed as in Area: base at the front, top at the end,
							// giving one closed ring per run.
							xx = range.X+(range.Width/size)*loop+(range.Width/size)*0.5f;
							yy = range.Y+range.Height-range.Height*data.From;
							base_pt = new PointF(xx,yy);
							if((data.Option&PlotData.OptFlatLower) != 0) {
								float wide;
								wide = range.Width/size;
								if(loop == 0) wide = wide*0.4f;
								area.Insert(0,new PointF(xx-wide,yy));
							}
							area.Insert(0,base_pt);
							xx = range.X+(range.Width/size)*loop+(range.Width/size)*0.5f;
							yy = range.Y+range.Height-range.Height*data.To;
							top_pt = new PointF(xx,yy);
							if((data.Option&PlotData.OptFlatUpper) != 0) {
								float wide;
								wide = range.Width/size;
								if(loop == 0) wide = wide*0.4f;
								area.Add(new PointF(xx-wide,yy));
							}
							area.Add(top_pt);
						}
					} else {
						// A null entry closes the open polygon.
						if(area.Count > 0) {
							GraphicsPath path = new GraphicsPath();
							if(area.Count < 4) {
								PointF first = (PointF)area[0];
								PointF last  = (PointF)area[area.Count-1];
								float wide;
								wide = range.Width/size*0.4f;
								area.Clear();
								area.Add(new PointF(first.X,first.Y));
								area.Add(new PointF(first.X-wide,first.Y));
								area.Add(new PointF(last.X-wide,last.Y));
								area.Add(new PointF(last.X,last.Y));
							}
							path.StartFigure();
							path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
							path.CloseFigure();
							region.Union(path);
							area.Clear();
						}
					}
				}
				// Adds the run that is still open when the entries run out.
				if(area.Count > 0) {
					GraphicsPath path = new GraphicsPath();
					if(area.Count < 4) {
						PointF first = (PointF)area[0];
						PointF last  = (PointF)area[area.Count-1];
						float wide;
						wide = range.Width/size*0.4f;
						area.Clear();
						area.Add(new PointF(first.X,first.Y));
						area.Add(new PointF(first.X-wide,first.Y));
						area.Add(new PointF(last.X-wide,last.Y));
						area.Add(new PointF(last.X,last.Y));
					}
					path.StartFigure();
					path.AddPolygon((PointF[])area.ToArray(typeof(PointF)));
					path.CloseFigure();
					region.Union(path);
					area.Clear();
				}
			}
			return region;
		}
	}
}
