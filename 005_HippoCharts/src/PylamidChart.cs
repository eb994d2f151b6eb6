/*
 * Draws a pyramid chart. The first value column becomes percentages, and each percentage becomes a
 * horizontal band whose height is that share of the triangle's height; the bands are stacked in
 * Percentages key order from the base up to the apex. DrawGraph turns the percentages into
 * cumulative start offsets, and GetBandPoints converts those offsets into points on the two sloped
 * edges, adding control points in 3D. The drawing loop then walks the points by key and builds one
 * set of polygons per band. GetDynamicRectangle fixes the triangle's bounding box from
 * RecommendedHeight, so that size must be set first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using HelpClasses = Hippo;

namespace Hippo.Charts
{
	public class PylamidChart:BaseChart
	{
		/// <summary>
		/// No coordinate axes are drawn for this chart.
		/// </summary>
		public PylamidChart(int width, int height)
			: base(ChartKind.Pylamid, width, height)
		{
			this.CoordinateType = HelpClasses.CoordinateType.None; 
		}		
		public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
		{
			this.ChartGraphic.FillRectangle(new SolidBrush(this.Palette.DefaultGraphBackColor), graphArea);   //绘制图表区域背景
			this.ChartGraphic = this.RankingChart.SetClipping(this.InnerRectangle, this.ChartGraphic);

			// Shrinks the recommended size by PylamidEmptyArea before any geometry is computed,
			// because GetDynamicRectangle reads RecommendedHeight.
			this.RankingChart.SetRecommendSize(this.InnerRectangle);
			//设置所绘制圆心区域大小（为特效绘制预留空间）
			this.RankingChart.RecommendedWidth = this.RankingChart.RecommendedWidth - Figures.PylamidEmptyArea;
			this.RankingChart.RecommendedHeight = this.RankingChart.RecommendedHeight - Figures.PylamidEmptyArea;
			// Only the first value column feeds the percentages.
			this.RankingChart.AnalisysDataSource(chartSource, NameColumn, ValueColumns[0], this.BrushPenSets);

			DataRow[] sortedDataTable = chartSource.Select("", ValueColumns[0] + " desc"); //根据某一列排序，返回排序结果
			int colorCountDefalut = this.BrushPenSets.BrushSetDefalut.Count;

			RectangleF rectCyc = GetDynamicRectangle(0, 0);
			PointF topCenterPoint = new PointF(rectCyc.Left + rectCyc.Width / 2, rectCyc.Top);
			PointF bottomLeftPoint = new PointF(rectCyc.Left, rectCyc.Bottom);
			PointF bottomRightPoint = new PointF(rectCyc.Right, rectCyc.Bottom);

			float[] currHeight = new float[this.RankingChart.Percentages.Count];
			float[] currentVal = new float[this.RankingChart.Percentages.Count];
			float insetSum = 0;

			SortedList<int, PointF> mypoList = new SortedList<int, PointF>();
			// Each percentage becomes an inset along half the base: base width 200 and 25% give
			// 100 * 25 / 100 = 25 px. The key is used as an array index, so keys must run from 0
			// to Count - 1.
			foreach (KeyValuePair<int, float> kvp in this.RankingChart.Percentages)
			{ 
				float inset =(rectCyc.Width/2)*kvp.Value/100;
				currentVal.SetValue(inset, kvp.Key);
			}

			// currHeight[i] is the sum of the insets before band i, i.e. where band i starts;
			// insets 50, 30 and 20 give 0, 50 and 80. The last inset is never summed because the
			// last band ends at the apex.
			for (int i = 0; i < currentVal.Length; i++)
			{ 
				if (i==0)
				{
					currHeight.SetValue(0, i);
					continue;
				}
				insetSum += currentVal[i - 1];
				currHeight.SetValue(insetSum, i);
			}
			mypoList = GetBandPoints(currHeight);

			int sortRank = 0;
			// The apex is appended twice after the band points, so the last band's upper edge
			// collapses to the apex.
			mypoList.Add(mypoList.Count, topCenterPoint);
			mypoList.Add(mypoList.Count, topCenterPoint);
			foreach (KeyValuePair<int, PointF> kvp in mypoList)
			{
				int indexNum = kvp.Key;
				if (this.ThreeDemension.Is3D)
				{
					// In 3D each band start holds four consecutive keys: left point, left control,
					// right point, right control. Only multiples of 4 begin a band, and p5..p7
					// come from the next start.
					if (indexNum % 4 == 0)
					{
						sortRank = indexNum / 4;
						try
						{
							PointF p1 = mypoList[indexNum];
							PointF p2 = mypoList[indexNum + 1];
							PointF p3 = mypoList[indexNum + 2];
							PointF p4 = mypoList[indexNum + 3];

							PointF p5 = mypoList[indexNum + 4];
							PointF p6 = mypoList[indexNum + 5];
							PointF p7 = mypoList[indexNum + 6];

							// pwoo is the front-left face, pwoo1 the right face filled with the
							// shadow brush, and pwoo2 the quadrilateral through the band's own
							// four start points.
							PointF[] pwoo = new PointF[] { p1, p2, p6, p5 };
							PointF[] pwoo1 = new PointF[] { p2, p3, p7, p6 };
							PointF[] pwoo2 = new PointF[] { p1, p2, p3, p4 };

							this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo2);
							this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo2);

							this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo);
							this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo);

							this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetShadow[sortRank], pwoo1);
							this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo1);
							// Percent text with a decimal point is rounded to two places, e.g.
							// 33.33333 becomes 33.33.
							string Percentages = this.RankingChart.Percentages[sortRank].ToString();
							if (Percentages.IndexOf('.') > -1)
							{
								double roundedPercent = CommonUtil.GetRound(float.Parse(this.RankingChart.Percentages[sortRank].ToString()), 2);
								Percentages = roundedPercent.ToString();
							}
							DrawText(Percentages + "%", p3);
						}
						catch
						{
							try
							{
								PointF p1 = mypoList[indexNum];
								PointF p2 = mypoList[indexNum + 1];
								PointF p3 = mypoList[indexNum + 2];
								PointF p4 = mypoList[indexNum + 3];

								PointF p5 = mypoList[indexNum + 4];

								PointF[] pwoo = new PointF[] { p1, p2, p3, p4 };
								PointF[] pwoo1 = new PointF[] { p1, p2, p5 };
								PointF[] pwoo2 = new PointF[] { p2, p3, p5 };

								this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo);
								this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo);

								this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo1);
								this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo1);

								this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo2);
								this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo2);
								string Percentages = this.RankingChart.Percentages[sortRank].ToString();
								if (Percentages.IndexOf('.') > -1)
								{
									double roundedPercent = CommonUtil.GetRound(float.Parse(this.RankingChart.Percentages[sortRank].ToString()), 2);
									Percentages = roundedPercent.ToString();
								}
								DrawText(Percentages + "%", p3);
							}
							catch
							{
							}
						}
						sortRank++;
					}
				}
				else
				{
					try
					{
						// In 2D each band start is a left/right pair, so even keys begin a band
						// and p3, p4 are the next start. A key past the end throws
						// KeyNotFoundException, which the empty catch absorbs at the apex key.
						if (indexNum % 2 == 0)
						{
							PointF p1 = mypoList[indexNum];
							PointF p2 = mypoList[indexNum + 1];
							PointF p3 = mypoList[indexNum + 2];
							PointF p4 = mypoList[indexNum + 3];
							PointF[] pwoo = new PointF[] { p1, p2, p4, p3 };
							sortRank = indexNum / 2;

							// A wide white outline goes first, then the coloured outline, then the
							// fill.
							this.ChartGraphic.DrawPolygon(new Pen(Color.White, 4), pwoo); //绘制白线以保证每个色块的分界
							this.ChartGraphic.DrawPolygon(this.BrushPenSets.PenOutline[sortRank], pwoo);
							this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[sortRank], pwoo);
							string Percentages = this.RankingChart.Percentages[sortRank].ToString();
							if (Percentages.IndexOf('.') > -1)
							{
								double roundedPercent = CommonUtil.GetRound(float.Parse(Percentages), 2);
								Percentages = roundedPercent.ToString();
							}
							StringFormat strF = new StringFormat();
							strF.Alignment = StringAlignment.Center;
							strF.Trimming = StringTrimming.EllipsisCharacter;
							strF.LineAlignment = StringAlignment.Far; //文本始终显示最下部的位置
							strF.FormatFlags = StringFormatFlags.DisplayFormatControl;
							if (this.IsDisplayFigures && float.Parse(Percentages) > 0)
							{
								// cryR starts at the band's upper-left corner, as wide as its
								// upper edge and as tall as the band.
								RectangleF cryR = new RectangleF(pwoo[3], new SizeF(pwoo[2].X - pwoo[3].X, pwoo[0].Y - pwoo[3].Y));
								// Bands too short or too narrow for text that are also below
								// PylamidMinPercent get an outside label with leader lines. Even
								// ranks go left and odd ranks go right, so small neighbouring
								// bands alternate sides.
								if (cryR.Height < Figures.PylamidMinTextHeight && float.Parse(Percentages) < Figures.PylamidMinPercent
									|| cryR.Width < Figures.PylamidMinTextwidth && float.Parse(Percentages) < Figures.PylamidMinPercent)
								{
									// The 40x20 label box is centred one quarter of the triangle
									// width outside the band's edge at mid-height.
									int space = (int)rectCyc.Width / 4;

									PointF rP;
									PointF midPoint;
									RectangleF cryR1;
									PointF rP1;
									if (sortRank % 2 == 0)
									{
										rP = new PointF(p3.X + 3, p3.Y + cryR.Height / 2 + 3);
										midPoint = new PointF(p3.X, p3.Y + cryR.Height / 2);
										cryR1 = new RectangleF(midPoint.X - space - 20, midPoint.Y - 10, 40, 20);
										rP1 = new PointF(cryR1.Right, cryR.Top + cryR.Height / 2);
									}
									else
									{
										rP = new PointF(p4.X - 3, p4.Y + cryR.Height / 2 + 3);
										midPoint = new PointF(p4.X, p4.Y + cryR.Height / 2);
										cryR1 = new RectangleF(midPoint.X + space - 20, midPoint.Y - 10, 40, 20);
										rP1 = new PointF(cryR1.Left, cryR.Top + cryR.Height / 2);
									}

									this.ChartGraphic.DrawString(Percentages + "%", this.RankingChart.Font, new SolidBrush(Color.Black), cryR1, strF);
									this.ChartGraphic.DrawLine(new Pen(Color.Black, 0.2F), midPoint, rP);
									this.ChartGraphic.DrawLine(new Pen(Color.Black, 0.2F), midPoint, rP1);
								}
								else
								{
									this.ChartGraphic.DrawString(Percentages + "%", this.RankingChart.Font, new SolidBrush(Color.Black), cryR, strF);
								}
							}
						}
					}
					catch 
					{ }
				}
			}
		}		

		/// <summary>
		/// Labels for this chart are drawn inside DrawGraph, so this override does nothing.
		/// </summary>
		public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
		{
		}

		/// <summary>
		/// Writes the text 5 px right of and 10 px above the point, only when figures are enabled.
		/// </summary>
		private void DrawText(string Figurestr, PointF strPosition)
		{
			if (this.IsDisplayFigures)
			{
				PointF positOfString = new PointF(strPosition.X + 5, strPosition.Y - 10);
				this.ChartGraphic.DrawString(Figurestr, this.RankingChart.Font, new SolidBrush(Color.Black), positOfString);
			}
		}

		/// <summary>
		/// For each start offset v, PyP lies on the left edge and PyM on the right edge at the same
		/// height, because GetFunctionValP(v) and GetFunctionValM(W - v) both give 2Hv/W. With W
		/// 200 and H 100, v 50 gives points at Left + 50 and Right - 50, 50 px above the base.
		/// </summary>
		private SortedList<int, PointF> GetBandPoints(float[] values)
		{
			RectangleF rectCyc = GetDynamicRectangle(0, 0);
			PointF bottomLeftPoint = new PointF(rectCyc.Left, rectCyc.Bottom);
			PointF bottomRightPoint = new PointF(rectCyc.Right, rectCyc.Bottom);

			SortedList<int, PointF> sortList = new SortedList<int, PointF>();
			int valueCount = values.Length;
			int j = 0;
			float midControl = 0;
			float medVal = 30;
			PointF PyP=new PointF();
			PointF PyM=new PointF();
 
			for (int i = 0; i < valueCount; i++)
			{ 
				PyP = new PointF(rectCyc.Left+values[i], rectCyc.Bottom - (float)GetFunctionValP(values[i]));
				PyM = new PointF(rectCyc.Right - values[i], rectCyc.Bottom - (float)GetFunctionValM(rectCyc.Width - values[i]));
				// In 3D two control points are added per start: one a quarter of the way in from
				// the left point and medVal px lower, the other a quarter in from the right point
				// and medVal px higher.
				midControl = (PyM.X - PyP.X) / 4;

				// medVal falls through 30, 20 and 10, then stays at 1 for later bands.
				medVal = 30 - i * 10;
				if (medVal <= 0)
				{
					medVal = 1.0f;
				}
				// Keys run sequentially from j, giving the drawing loop its layout: two keys per
				// start in 2D and four in 3D.
				sortList.Add(j, PyP); j++;

				if (this.ThreeDemension.Is3D)
				{
					PointF PyMid1 = new PointF(PyP.X + midControl, PyP.Y + medVal);
					sortList.Add(j, PyMid1); j++;
				}

				sortList.Add(j, PyM); j++;
				if (this.ThreeDemension.Is3D)
				{
					PointF PyMid2 = new PointF(PyM.X - midControl, PyM.Y - medVal);
					sortList.Add(j, PyMid2); j++;
				}
			}
			return sortList;
		}

		/// <summary>
		/// Height above the base on the left edge, which rises from 0 at x = 0 to H at x = W / 2.
		/// </summary>
		private double GetFunctionValP(float xVal)
		{
			RectangleF rectCyc = GetDynamicRectangle(0, 0);
			double yVal = (xVal * (2 * rectCyc.Height)) / rectCyc.Width;
			return yVal;
		}

		/// <summary>
		/// Height above the base on the right edge, measured from the left: H at x = W / 2 and 0 at
		/// x = W.
		/// </summary>
		private double GetFunctionValM(float xVal)
		{
			RectangleF rectCyc = GetDynamicRectangle(0, 0);
			double yVal = (-1 * xVal * (2 * rectCyc.Height)) / rectCyc.Width + 2 * rectCyc.Height;
			return yVal;
		}

		private double GetFunctionVal3DMiddle(float xVal)
		{
			RectangleF rectCyc = GetDynamicRectangle(0, 0);
			PointF topCenterPoint = new PointF(rectCyc.Width / 2, rectCyc.Top);
			PointF medLeftPoint = new PointF(rectCyc.Left + rectCyc.Width / 4, rectCyc.Y + 40);
			float k = (topCenterPoint.Y - medLeftPoint.Y) / (topCenterPoint.X - medLeftPoint.X);
			float b = (topCenterPoint.X * topCenterPoint.Y + topCenterPoint.Y * medLeftPoint.X);
			double yVal = xVal * k + b;
			return yVal;
		}

		/// <summary>
		/// A square of side RecommendedHeight - 2 * Margins, centred in InnerRectangle. With left
		/// 0, width 400, RecommendedHeight 300 and Margins 10, the left edge is 200 - 150 + 10 = 60
		/// and the square spans 60..340. In 3D the top stays and the height is 30 px less.
		/// </summary>
		protected RectangleF GetDynamicRectangle(int depth, float SumAngle)
		{
			RectangleF CircyRect = new RectangleF(this.InnerRectangle.Left + this.InnerRectangle.Width / 2 - this.RankingChart.RecommendedHeight / 2 + this.Margins
				, this.InnerRectangle.Top + this.InnerRectangle.Height / 2 - this.RankingChart.RecommendedHeight / 2 + this.Margins, this.RankingChart.RecommendedHeight - this.Margins * 2, this.RankingChart.RecommendedHeight - this.Margins * 2);
			if (this.ThreeDemension.Is3D)
			{
				CircyRect = new RectangleF(this.InnerRectangle.Left + this.InnerRectangle.Width / 2 - this.RankingChart.RecommendedHeight / 2 + this.Margins
				, this.InnerRectangle.Top + this.InnerRectangle.Height / 2 - this.RankingChart.RecommendedHeight / 2 + this.Margins, this.RankingChart.RecommendedHeight - this.Margins * 2, this.RankingChart.RecommendedHeight - this.Margins * 2 - 30);

			}
			return CircyRect;
		}

	}
}
