/*
 * Draws a vertical column chart from a DataTable, either flat or in 3D, where 3D columns are
 * cylinders with elliptical caps. DrawGraph paints the columns and DrawFigures writes the value
 * labels. Both read the same full-stacked copy of the data and scale each value into pixels by
 * yUnitPixel / RepsntValue. Both also repeat the same X placement, so a change to column geometry
 * in one method needs the same change in the other. The outer loop walks the series j and the
 * inner loop walks the categories i; in stacked modes a running per-category height makes each
 * series start where the previous one ended.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using HelpClasses = Hippo;
namespace Hippo.Charts
{
	public class CircularChart: BaseChart
	{
		/// <summary>
		/// Created at the start of DrawGraph and disposed at its end, so between calls it holds a
		/// disposed brush.
		/// </summary>
		protected SolidBrush Sol;
		protected int ThreeDwidth = 0; //记录3D图片的宽度
		
		/// <summary>
		/// Sets a vertical coordinate type so the axes are laid out for upright columns.
		/// </summary>
		public CircularChart(int width, int height)
			: base(ChartKind.Circular, width, height)
		{
			this.CoordinateType = HelpClasses.CoordinateType.Vertical;
		}		
		public override void DrawGraph(DataTable chartSource,string NameColumn, params string[] ValueColumns)
		{	
			DataTable FullStackedDataTable = this.Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);	//设置全叠加状态				

			Sol = new SolidBrush(this.Palette.DefaultPenColor);			
			// One rectangle per category. Only the flat branch fills it, and each series
			// overwrites it, so it holds the current series' rectangles.
			RectangleF[] rs = new RectangleF[this.Coordinative.XitemCount];
			//记录当前列总和高度
			float[] CurrentHeights = new float[this.Coordinative.XitemCount];
			// X is the left edge of the column. In 3D, DFY and CurrentFromY are the top Y of the
			// bottom cap and of the top cap.
			float X = 0.0f, DFY = 0.0f, CurrentFromY = 0.0f;
			RectangleF DFPosition = new RectangleF();
			RectangleF CPPosition = new RectangleF();

			float varWidth = this.GetVarWidth(ValueColumns.Length);
			for (int j = 0; j < ValueColumns.Length; j++)
			{
				// In 3D each series gets its own depth offset ThreeLocationWidth = j *
				// DivisionWidth, so DivisionWidth 8 gives 0, 8 and 16 for three series. The
				// cap-height limit ThreeDemetionLoopCount is DivisionWidth, clipped to one
				// category width.
				if (this.ThreeDemension.Is3D)
				{
					ThreeDemetionLoopCount = this.ThreeDemension.DivisionWidth;
					ThreeLocationWidth = j * this.ThreeDemension.DivisionWidth;
					if (this.ThreeDemension.DivisionWidth > this.Coordinative.xUnitPixel)
					{
						ThreeDemetionLoopCount = (int)this.Coordinative.xUnitPixel;
					}
				}
				// i runs from 1 to XitemCount, so i - 1 indexes the data row and the per-category
				// arrays.
				for (int i = 1; i < this.Coordinative.XitemCount + 1; i++)
				{
					// Cell text that float.Parse still cannot read after CheckDataValidation
					// throws a FormatException on the next step.
					string value = CommonUtil.CheckDataValidation(FullStackedDataTable.Rows[i - 1][ValueColumns[j]].ToString());

					//计算柱和到原点的垂直距离  数据值*（y轴距离除以总值）
					float columnHeight = float.Parse(value) * (float)(this.Coordinative.yUnitPixel / this.Coordinative.RepsntValue);
					// Example: value 50 with yUnitPixel 40 and RepsntValue 10 gives 50 * 4 = 200
					// px. YSignal keeps the sign, so the rectangle size can stay positive while
					// placement still knows whether the column grows up or down.
					int YSignal = 1;
					if (columnHeight < 0)
					{
						YSignal = -1;
					}
					//创建宽度=列宽   高度=当前Y值的大小  的矩形
					SizeF szf = new SizeF(varWidth, columnHeight * YSignal);

					PointF DFF = new PointF();
					PointF CPF = new PointF();
					PointF FromPoint = new PointF();
					PointF FromShadow = new PointF();

					if (this.ThreeDemension.Is3D)
					{
						//因为柱状图是水平的，所以只需要求出再Ｘ轴上的偏移量即可
						float offsetX = 0;
						// Tight columns start at the left edge of the slot; otherwise the column
						// is centred, e.g. xUnitPixel 60 and varWidth 20 give offsetX 20.
						if (this.Coordinative.ColumnWidthType == HelpClasses.ColumnWidthType.Tight)
						{
						}
						else
						{
							offsetX = this.Coordinative.xUnitPixel / 2 - varWidth / 2;
						}
						// 3/5=椭圆的短轴与长轴的比例
						float capHeight = szf.Width * 3 / 5;
						// The cap is 3/5 of the column width, so width 20 gives 12. It is then
						// clipped to the depth limit, giving 10 when DivisionWidth is 10.
						if (capHeight > ThreeDemetionLoopCount)
						{
							capHeight = ThreeDemetionLoopCount;
						}

						// Unstacked series are shifted left and down by their depth offset.
						// Stacked series share one X and start from the height already stacked in
						// this category.
						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * (i - 1) + offsetX - ThreeLocationWidth;
							DFY = this.Coordinative.Zero.Y + ThreeLocationWidth;
							CurrentFromY = this.Coordinative.Zero.Y - columnHeight + ThreeLocationWidth;
						}
						else
						{
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * (i - 1) + offsetX;
							DFY = this.Coordinative.Zero.Y - CurrentHeights[i - 1];
							CurrentFromY = this.Coordinative.Zero.Y - columnHeight - CurrentHeights[i - 1];
						}

						//底部椭圆大小、位置
						DFPosition = new RectangleF(new PointF(X, DFY), new SizeF(szf.Width, capHeight));
						//顶端椭圆大小、位置
						//偏移量为1的目的是让顶部和底部相互融合，看着比较自然
						CPPosition = new RectangleF(new PointF(X, CurrentFromY + 1), new SizeF(szf.Width, capHeight));

						// DFF and CPF mark the left side of the cylinder at the vertical centres
						// of the bottom and top caps; FromPoint and FromShadow mark the same on
						// the right side. These points bound the side outlines and set the
						// gradient axis.
						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							//前中间点
							DFF = new PointF(X, this.Coordinative.Zero.Y + ThreeLocationWidth + DFPosition.Height / 2 - YSignal);
							//前下面点
							CPF = new PointF(X, this.Coordinative.Zero.Y - columnHeight + DFPosition.Height + ThreeLocationWidth - DFPosition.Height / 2 + 2 * YSignal);
						}
						else
						{
							//前中间点
							DFF = new PointF(X, this.Coordinative.Zero.Y - CurrentHeights[i - 1] + DFPosition.Height / 2);
							//前下面点
							CPF = new PointF(X, this.Coordinative.Zero.Y - columnHeight - CurrentHeights[i - 1] + DFPosition.Height - DFPosition.Height / 2);
						}

						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							//后中间点
							FromPoint = new PointF(X + CPPosition.Width, this.Coordinative.Zero.Y + ThreeLocationWidth + CPPosition.Height / 2 - YSignal);
							//后下面点
							FromShadow = new PointF(X + CPPosition.Width, this.Coordinative.Zero.Y - columnHeight + CPPosition.Height + ThreeLocationWidth - CPPosition.Height / 2 + 2 * YSignal);
						}
						else
						{
							//后中间点
							FromPoint = new PointF(X + CPPosition.Width, this.Coordinative.Zero.Y - CurrentHeights[i - 1] + CPPosition.Height / 2);
							//后下面点
							FromShadow = new PointF(X + CPPosition.Width, this.Coordinative.Zero.Y - columnHeight - CurrentHeights[i - 1] + CPPosition.Height - CPPosition.Height / 2);
						}

						// The body gradient runs horizontally across the cylinder, from white on
						// the left to the series colour, with the Blend shaping the highlight.
						Blend bd = new Blend();
						float[] factors ={ 0.8f, 0.4f, 0.7f, 0.8f, 0.9f, 1 };
						float[] pos ={ 0.0f, 0.4f, 0.6f, 0.7f, 0.8f, 1 };
						bd.Factors = factors;
						bd.Positions = pos;
						LinearGradientBrush lgb = new LinearGradientBrush(new PointF(CPF.X, (DFF.Y + CPF.Y) / 2), new PointF(FromShadow.X, (FromPoint.Y + FromShadow.Y) / 2), Color.White, this.BrushPenSets.BrushSetDefalut[j].Color);
						lgb.Blend = bd;
						// Order matters: the bottom cap is drawn first, then the body over it,
						// then the top cap and the side lines over the body. Zero-height columns
						// skip the caps and lines.
						if (columnHeight != 0)
						{
							//绘制顶部、侧面以及底部
							this.ChartGraphic.FillEllipse(this.BrushPenSets.BrushSetDefalut[j], DFPosition);
							this.ChartGraphic.DrawEllipse(this.BrushPenSets.PenOutline[j], DFPosition);
						}
						// A negative unstacked body starts at the bottom-cap centre and grows
						// down; a positive one starts at the top-cap centre. Stacked bodies start
						// at whichever of the two Y values is higher on screen.
						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							if (columnHeight < 0)
							{
								this.ChartGraphic.FillRectangle(lgb, DFF.X, DFF.Y, DFPosition.Width, columnHeight * YSignal);
							}
							else
							{
								this.ChartGraphic.FillRectangle(lgb, DFF.X, CPF.Y, DFPosition.Width, columnHeight);
							}
						}
						else
						{
							this.ChartGraphic.FillRectangle(lgb, DFF.X, Math.Min(DFF.Y, CPF.Y), DFPosition.Width, columnHeight * YSignal);
						}
						lgb.Dispose();
						if (columnHeight != 0)
						{
							this.ChartGraphic.FillEllipse(this.BrushPenSets.BrushSetDefalut[j], CPPosition);
							this.ChartGraphic.DrawEllipse(this.BrushPenSets.PenOutline[j], CPPosition);
							this.ChartGraphic.DrawLine(this.BrushPenSets.PenOutline[j], DFF, CPF);
							this.ChartGraphic.DrawLine(this.BrushPenSets.PenOutline[j], FromPoint, FromShadow);
						}

						// Only stacked modes accumulate, so the next series in this category
						// starts where this one ended.
						if (this.Coordinative.StackType != HelpClasses.StackType.None)
						{
							CurrentHeights[i - 1] += columnHeight;
						}
					}
					else
					{
						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							// Centres the group of all series in the slot. With Zero.X 50,
							// xUnitPixel 60, i 1, varWidth 10 and three series, the group spans
							// 65..95 and series j 1 starts at X 75.
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * i - (this.Coordinative.xUnitPixel / 2 + varWidth * ValueColumns.Length / 2) + j * varWidth;
							// Negative columns hang down from the zero line; positive ones end at
							// it.
							if (columnHeight < 0)
							{
								rs[i - 1] = new RectangleF(new PointF(X, this.Coordinative.Zero.Y), szf);
							}
							else
							{
								rs[i - 1] = new RectangleF(new PointF(X, this.Coordinative.Zero.Y - columnHeight), szf);
							}
						}
						else
						{
							// Stacked mode draws one centred bar per category. With 100 px already
							// stacked and a 50 px value, the top is at Zero.Y - 150 and the bar
							// ends at Zero.Y - 100. A negative value starts at Zero.Y minus the
							// stacked height and extends down by its magnitude.
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * i - (this.Coordinative.xUnitPixel / 2 + varWidth / 2);
							rs[i - 1] = new RectangleF(new PointF(X, this.Coordinative.Zero.Y - (Math.Max(columnHeight, 0) + CurrentHeights[i - 1])), szf);
							CurrentHeights[i - 1] += columnHeight;
							
						}

						//当前所画的矩形
						RectangleF columnRect = rs[i - 1];
						//设置背景的的渐变位置
						Blend bd = new Blend();
						float[] factors ={ 0.8f, 0.2f, 0.7f, 0.8f, 0.9f, 1 };
						float[] pos ={ 0.0f, 0.2f, 0.4f, 0.6f, 0.8f, 1 };
						bd.Factors = factors;
						bd.Positions = pos;
						// Same horizontal white-to-series-colour gradient as the 3D body, across
						// the flat rectangle at its mid-height.
						LinearGradientBrush lgb = new LinearGradientBrush(new PointF(columnRect.Left, columnRect.Top + columnRect.Height / 2), new PointF(columnRect.Left + columnRect.Width, columnRect.Top + columnRect.Height / 2), Color.White, this.BrushPenSets.BrushSetDefalut[j].Color);
						lgb.Blend = bd;

						// Fill first, then outline, so the PenSet outline stays visible; flat
						// columns use PenSet where 3D uses PenOutline.
						this.ChartGraphic.FillRectangle(lgb, rs[i - 1]);
						lgb.Dispose();
						this.ChartGraphic.DrawRectangle(this.BrushPenSets.PenSet[j], rs[i - 1].X, rs[i - 1].Y, rs[i - 1].Width, rs[i - 1].Height);
					}
				}
			}
			Sol.Dispose();
		}
		/// <summary>
		/// Repeats DrawGraph's geometry to place value labels. Each label goes through
		/// Coordinative.DrawFiguresRectangles, whose returned Graphics is assigned back to
		/// ChartGraphic.
		/// </summary>
		public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
		{
			DataTable FullStackedDataTable = this.Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);
			float X = 0, DFY = 0;
			float varWidth = this.GetVarWidth(ValueColumns.Length);
			RectangleF columnRect = new RectangleF();
			RectangleF[] rs = new RectangleF[this.Coordinative.XitemCount];
			// This running height is separate from DrawGraph's and has to accumulate the same way
			// for labels to line up with the columns.
			float[] CurrentHeights = new float[this.Coordinative.XitemCount];
			for (int j = 0; j < ValueColumns.Length; j++)
			{
				if (this.ThreeDemension.Is3D)
				{
					ThreeDemetionLoopCount = this.ThreeDemension.DivisionWidth;
					ThreeLocationWidth = j * this.ThreeDemension.DivisionWidth;
					if (this.ThreeDemension.DivisionWidth > this.Coordinative.xUnitPixel)
					{
						ThreeDemetionLoopCount = (int)this.Coordinative.xUnitPixel;
					}
				}
				for (int i = 1; i < this.Coordinative.XitemCount + 1; i++)
				{
					string value = CommonUtil.CheckDataValidation(FullStackedDataTable.Rows[i - 1][ValueColumns[j]].ToString());

					//计算柱和到原点的垂直距离  数据值*（y轴距离除以总值）
					float columnHeight = float.Parse(value) * (float)(this.Coordinative.yUnitPixel / this.Coordinative.RepsntValue);
					int YSignal = 1;
					if (columnHeight < 0)
					{
						YSignal = -1;
					}
					//创建宽度=列宽   高度=当前Y值的大小  的矩形
					SizeF szf = new SizeF(varWidth, columnHeight * YSignal);

					PointF positOfString = new PointF();
					if (this.ThreeDemension.Is3D)
					{
						// Labels appear only on every XRepstCount-th category; XRepstCount 2
						// labels categories 2, 4 and 6.
						if ((i % this.Coordinative.XRepstCount == 0))
						{
							if (this.Coordinative.StackType == HelpClasses.StackType.None)
							{
								// The label X sits 3/11 of a category into the slot, shifted by
								// the series depth offset like the 3D columns.
								X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * (i - 1) + this.Coordinative.xUnitPixel * 3 / 11 - ThreeLocationWidth;
								// In 3D mode columnRect is never assigned and stays an empty rectangle,
								// so its terms add nothing here. The label sits just above the
								// column top.
								positOfString = new PointF(X, this.Coordinative.Zero.Y - columnHeight + columnRect.Height + ThreeLocationWidth - columnRect.Height / 2 + 2 * YSignal);

								this.ChartGraphic = this.Coordinative.DrawFiguresRectangles(this.ChartGraphic, FullStackedDataTable.Rows[i - 1][ValueColumns[j]].ToString(), this.Palette, new PointF(X + columnRect.Width / 2, positOfString.Y - 5), this.BrushPenSets.BrushSetDefalut[j].Color, ValueColumns.Length, HelpClasses.CoordinateType.Vertical);
							}
							else
							{
								// Stacked 3D labels sit at the base of the current segment. The
								// running height grows only for labelled categories; the condition
								// depends on i alone, so unlabelled categories never read it.
								X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * (i - 1) + this.Coordinative.xUnitPixel * 3 / 11;
								positOfString = new PointF(X, this.Coordinative.Zero.Y - CurrentHeights[i - 1] + columnRect.Height - columnRect.Height / 2);

								this.ChartGraphic = this.Coordinative.DrawFiguresRectangles(this.ChartGraphic, FullStackedDataTable.Rows[i - 1][ValueColumns[j]].ToString(), this.Palette, new PointF(X, positOfString.Y), this.BrushPenSets.BrushSetDefalut[j].Color, ValueColumns.Length, HelpClasses.CoordinateType.Vertical);
								CurrentHeights[i - 1] += columnHeight;
							}
						}
					}
					else
					{
						// Rebuilds the same flat rectangle DrawGraph drew, so the label can be
						// placed against it.
						if (this.Coordinative.StackType == HelpClasses.StackType.None)
						{
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * i - (this.Coordinative.xUnitPixel / 2 + varWidth * ValueColumns.Length / 2) + j * varWidth;
							if (columnHeight < 0)
							{
								columnRect = new RectangleF(new PointF(X, this.Coordinative.Zero.Y), szf);
							}
							else
							{
								columnRect = new RectangleF(new PointF(X, this.Coordinative.Zero.Y - columnHeight), szf);
							}
							rs.SetValue(columnRect, i - 1);
						}
						else
						{
							X = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * i - (this.Coordinative.xUnitPixel / 2 + varWidth / 2);
							columnRect = new RectangleF(new PointF(X, this.Coordinative.Zero.Y - (Math.Max(columnHeight, 0) + CurrentHeights[i - 1])), szf);
							rs.SetValue(columnRect, i - 1);
							CurrentHeights[i - 1] += columnHeight;
						}
						positOfString = new PointF(X, this.Coordinative.Zero.Y - columnHeight + columnRect.Height + ThreeLocationWidth - columnRect.Height / 2 + 2 * YSignal);
						string currentFigures = FullStackedDataTable.Rows[i - 1][ValueColumns[j]].ToString();
						// The sign test uses the raw cell text. Text containing '-' puts the label
						// at the bottom edge of a downward column (rect Y is the zero line, plus
						// the height); otherwise the label goes 5 px above the column top.
						float HeightCoefficient = 0;
						if (currentFigures.IndexOf('-') > -1)
						{
							HeightCoefficient = szf.Height;
						}
						else
						{
							HeightCoefficient = -5;
						}
						if ((i % this.Coordinative.XRepstCount == 0))
						{

							// Stacked labels are anchored at the bottom edge of their segment.
							if (this.Coordinative.StackType != HelpClasses.StackType.None)
							{
								this.ChartGraphic = this.Coordinative.DrawFiguresRectangles(this.ChartGraphic, currentFigures, this.Palette, new PointF(rs[i - 1].X, rs[i - 1].Bottom), this.BrushPenSets.BrushSetDefalut[j].Color, ValueColumns.Length, HelpClasses.CoordinateType.Vertical);
							}
							else
							{
								this.ChartGraphic = this.Coordinative.DrawFiguresRectangles(this.ChartGraphic, currentFigures, this.Palette, new PointF(rs[i - 1].X, rs[i - 1].Y + HeightCoefficient), this.BrushPenSets.BrushSetDefalut[j].Color, ValueColumns.Length, HelpClasses.CoordinateType.Vertical);
							}
						}
					}
				}
			}
		}
	}
}
