/*
 * Lays out and draws the coordinate frame of a chart onto a GDI+ Graphics, and keeps the
 * statistics and axis scale the frame is built from. ReadyToCoordinate first runs
 * AnalisysDataSource or AnalisysStackedDataSource. These fill the data extremes, sum, average,
 * variance and median and, when IsAutoSetting is on, choose a rounded axis range and step through
 * GetUnitValue. It then measures labels to size the margins, fixes graphArea, the pixels per unit,
 * Zero and the axis end points, and draws titles, tick labels, grid lines, markers, shaded areas
 * and analysis lines. The public layout values (graphArea, Zero, XAxisminus, YAxisminus,
 * xUnitPixel, yUnitPixel) only hold this render's numbers after that call, and the Graphics is
 * returned with a clip left on the plot. Vertical and Horizon share one code path by swapping
 * which axis carries the numeric scale and which carries row names.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Hippo
{
	/// <summary>
	/// State is kept between renders: ReadyToCoordinate rewrites YTextWidthGap every time, and in
	/// auto mode it may rewrite XRepstCount, YRepstCount and Y.Font, so a second render starts from
	/// those values.
	/// </summary>
	public class CoordinateChart
	{
		/// <summary>
		/// Assigned at the start of each ReadyToCoordinate call and used by every private measuring
		/// and drawing helper, so CheckXFigText, ControlyTextSize, DrawXText and DrawAxisMarker
		/// only work after that assignment.
		/// </summary>
		private Graphics chartGraphic;	//차트컨테이너의 Graphics 
	
		//그래프 그려질 영역 
		private RectangleF _graphArea;		
		private GraghFigures _GraghFigures;
		private GanttAttribute _GanttAttribute;

		#region Axis
		//좌표축 X
		private Axis _X;
		//좌표축 y
		private Axis _Y;
		#endregion

		//그래프에 사용되는 값
		private double _MaxValue;	
		private double _MinValue;
		/// <summary>
		/// MaxUnitValue, MinUnitValue and RepsntValue form the axis scale: the two range ends and
		/// one step. GetUnitValue fills them in auto mode; otherwise the caller must set them.
		/// RepsntValue is a divisor throughout layout, so it must be non-zero.
		/// </summary>
		private double _MaxUnitValue;
		private	double _MinUnitValue;
		private	double _RepsntValue;
		/// <summary>
		/// Row count of the last analysed table. In Vertical it is the number of category columns,
		/// in Horizon the number of label rows.
		/// </summary>
		private	int	_XitemCount;				//최대x갯수
		/// <summary>
		/// Pixels per scale step or per row, found by dividing the graphArea size by the step count
		/// or row count. Every later position multiplies one of these.
		/// </summary>
		private	float	_yUnitPixel;			//Y단위당	픽셀
		private	float	_xUnitPixel;			//X단위당	픽셀

		/// <summary>
		/// Population statistics filled by GetVarianceAndStandardDeviation and GetMedian; they are
		/// drawn as dashed analysis lines when matching AnalysisItem values have been added.
		/// </summary>
		private double _Variance;	//분산계산
		private double _StandardDeviation;	//표준편차계산
		private double _Median;	//중앙치 계산

		//////////////////////////////////////
		private	PointF	_Zero;					//제로포인트
		/// <summary>
		/// Frame points in pixels. Zero is where value 0 meets the category axis. _Xend and _Yend
		/// are the far axis ends, exposed as XAxis and YAxis. In Vertical, YAxisminus is the
		/// bottom-left corner and XAxisminus equals Zero; in Horizon it is the other way round.
		/// </summary>
		private	PointF	_Xend;					//x축끝
		private	PointF	_Yend;					//y축끝
		private	PointF	_YAxisminus;
		private	PointF	_XAxisminus;

		/// <summary>
		/// Markers and Areas hold value lines and value bands drawn across the plot, and Ticks
		/// restyle single category labels by ColumnIndex. The label loops iterate Markers and Ticks
		/// without a null check, so these lists are expected to stay non-null.
		/// </summary>
		private AxisMarkerList _Markers;
		private AxisTickList _Ticks;
		private AxisAreaList _Areas;
		/// <summary>
		/// Set by the analysis methods. When IsAutoSetting is off it is the number of steps from
		/// zero to MinUnitValue, otherwise 0. Example: MinUnitValue -200 with RepsntValue 100 gives
		/// -2.
		/// </summary>
		private int _MinUnitPerSpanInNotAuto = 0;		//조각갯수 계산할시 필요 
		private string _BackgroundImagePath;
		private string _YAxisUnit;			//단위 한글로 표시
		
		private double _Average = 0;				//평균
		private double _TotalCount = 0;				//총 객수
		private double _Summary = 0;				//총합계
		/// <summary>
		/// Null until AddAnalysisItems receives a non-empty list. A non-empty list widens the right
		/// margin (Vertical) or top margin (Horizon) and adds one dashed line per item.
		/// </summary>
		private AnalysisItem[] AnaysisItems;					//분석데이터

		/// <summary>
		/// Captured at the start of ReadyToCoordinate so tick restyling can fall back to the
		/// configured size and style.
		/// </summary>
		private Font tempyStyle;			//Y축 폰트 백업
		private Font tempxStyle;			//X축 폰트 백업

		//마지막으로 그린 마커의 위치
		private float mkX;
		/// <summary>
		/// Written by DrawAxisMarker: the plot-side start of the last marker line and the end of
		/// its 3D diagonal. Area drawing reads them straight after each DrawAxisMarker call; if
		/// that call fails inside its catch, they still hold the previous marker's points.
		/// </summary>
		private float mkY;
		private float mk3dX;
		private float mk3dY;

		private bool _IsBackGrid=true;		//격자선 표시여부 
		private LineType _LineType		= LineType.Default;			//직선 
		private DashType _DashType		= DashType.Default;			//일반 
		private LineArrowAndRound _LineArrowAndRounds = LineArrowAndRound.Round;		//라운드 
		private LineApears _LineApears  = LineApears.Point;			//겉에 원 표시 
		private LineWidth _Linewidth	= LineWidth.Default;		//선굴기 


		//Chart Type***************************************
		private StackType _StackType		= StackType.None;	//누적차트출력 
		private AreaType	_AreaType		= AreaType.None;		//영역차트 출력 
		private BarType		_BarType		= BarType.Default;	//막대형 출력 
		private ColumnWidthType _ColumnWidthType = ColumnWidthType.Default;		//기본 
		private ColumnDesignType _ColumnDesignType		= ColumnDesignType.Default;		//기본
		//자리수 계산 
		private int _YTextWidthGap = Figures.CoordinateYnameEmpty;
		/// <summary>
		/// Label repeat counts: when labels do not fit, only every Nth category label is written,
		/// and in Horizon only every Nth grid line is drawn. CheckXFigText and ControlyTextSize set
		/// them in auto mode; otherwise they come from the caller.
		/// </summary>
		private int _XRepstCount=1;
		private int _YRepstCount=1;
		/// <summary>
		/// On, the analysis chooses the scale and the layout may shrink fonts and thin out labels.
		/// Off, the caller's scale and repeat counts are used as given.
		/// </summary>
		private bool _IsAutoSetting=true;
		private bool _IsMoneyStyle=true;
		private bool _IsDesignFigure= false;
		//차트 생성자 
		public CoordinateChart()
		{
			InitAxis(ThemeKind.Default);
		}
		public CoordinateChart(ThemeKind themeKind)
		{
			InitAxis(themeKind);
		}

		/// <summary>
		/// Builds both axes for the theme with small regular label fonts and bold title fonts. X
		/// labels are centred and Y labels right-aligned against the Y axis, and the Y title is set
		/// vertical. It also creates empty marker, tick and area lists and fresh figure and Gantt
		/// attributes, which ReadyToCoordinate expects to find.
		/// </summary>
		private void InitAxis(ThemeKind themeKind)
		{
			X = new Axis(themeKind);
			Y = new Axis(themeKind);
	
			
			X.Name = "";
			Y.Name = "";

			X.Font = new Font("굴림", 8,FontStyle.Regular );
			Y.Font = new Font("굴림", 8, FontStyle.Regular);

			X.TitleFont = new Font("굴림", 9, FontStyle.Bold);
			Y.TitleFont = new Font("굴림", 9, FontStyle.Bold);
		
			X.FormatText = new StringFormat();
			X.FormatText.Alignment = StringAlignment.Center;
			X.FormatText.Trimming = StringTrimming.EllipsisCharacter;
			X.FormatText.LineAlignment = StringAlignment.Near;
			X.FormatText.FormatFlags = StringFormatFlags.DisplayFormatControl;

			X.FormatTitle = new StringFormat();
			X.FormatTitle.Alignment = StringAlignment.Center;
			X.FormatTitle.Trimming = StringTrimming.EllipsisCharacter;
			X.FormatTitle.LineAlignment = StringAlignment.Center;			
			X.FormatTitle.FormatFlags = StringFormatFlags.DisplayFormatControl;;

			Y.FormatText = new StringFormat();
			Y.FormatText.Alignment = StringAlignment.Far;
			Y.FormatText.Trimming = StringTrimming.EllipsisCharacter;
			Y.FormatText.LineAlignment = StringAlignment.Near;
			Y.FormatText.FormatFlags = StringFormatFlags.DisplayFormatControl;

			Y.FormatTitle = new StringFormat();
			Y.FormatTitle.Alignment = StringAlignment.Center;
			Y.FormatTitle.Trimming = StringTrimming.EllipsisCharacter;
			Y.FormatTitle.LineAlignment = StringAlignment.Center;
			Y.FormatTitle.FormatFlags = StringFormatFlags.DirectionVertical;
			
			Markers = new AxisMarkerList();
			Ticks = new AxisTickList();
			Areas = new AxisAreaList();
			this.GraghFigures = new GraghFigures();
			this.GanttAttribute = new GanttAttribute();
		}
		
		public event EventHandler PropertiesChanged;
		/// <summary>
		/// Raises PropertiesChanged with this chart as sender when at least one handler is
		/// attached.
		/// </summary>
		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (PropertiesChanged != null)
			{
				PropertiesChanged(this, e);
			}
		}


		//	***************차트 그림***************	
		// Chart 설정
		// 입력 parameter
		//    chartSource	Chart에 나타내고자 하는 정보를 갖는 테이블 
		//	  InnerRectangle Chart의 그림 영역 

		// 출력 value 
		//    Chart Visual 요소
		internal Graphics ReadyToCoordinate(ChartKind chartkind,Graphics _chartGraphic ,CoordinateType coordiType,ThemeKind themeKind,BrushPenSet	brushes, ThreeDimention threeD, RectangleF InnerRectangle, int Margins, DataTable chartSource, string NameColumn, params string[] ValueColumn)
		{
			chartGraphic=_chartGraphic;
			//분석에 필요한 각종 데이터를 가져옴 
			if(StackType == StackType.None)
			{
				// Analysis must come first: Rows, the zero position and every label value below
				// are computed from the MaxUnitValue, MinUnitValue and RepsntValue that it fills
				// in auto mode.
				AnalisysDataSource(chartSource,ValueColumn);
			}else			//누적차트일경우
			{				
				// Stacked charts are scaled to the largest row total rather than the largest
				// single cell.
				AnalisysStackedDataSource(chartSource,ValueColumn);
			}

			
			// Analysis text is written beside its lines: to the right of the plot in Vertical and
			// above it in Horizon. So that side's empty band is widened only when analysis items
			// exist.
			int	CoordinateRecRightEmpty=Figures.CoordinateRecRightEmpty;	//그래프의 오른쪽 여백 
			#region	//분석데이터 보이기에 의한 그래프영역의 가로 넓이 조절 
			if(AnaysisItems!=null && AnaysisItems.Length>0 && coordiType == CoordinateType.Vertical) //수직
			{
				CoordinateRecRightEmpty += Figures.AnalysisVerticalEmpty;
			}
			#endregion
			int	CoordinateRecTopEmpty=Figures.CoordinateRecTopEmpty;
			#region	//분석데이터 보이기에 의한 그래프영역의 세로 넓이 조절 
			if(AnaysisItems!=null && AnaysisItems.Length>0 && coordiType == CoordinateType.Horizon)	//수평 
			{
				CoordinateRecTopEmpty += Figures.AnalysisHorizonEmpty;
			}
			#endregion
			

			float xTitleStrHeight=0;

			int StrMaxSize=0;			//Y축 수치 여백
			int xStrMaxSize=0;			//X축 수치 여백

			int Rows=0;							//눈금 갯수
			int RowsY=0;						//표시할 Y 갯수
			int	YendLineStart=0;				//Y눈금 시작

			string	yText="";
			string	xText="";

			int RowsX=0;						//표시할 X 갯수
			string xTCoordinateName="";					//x축좌표의이름
			string yTCoordinateName="";					//y축좌표의이름
			int LoopEnd=0;						//Yloopend
			int LoopStartX=0;					//Xloopstart
			int LoopEndX=0;						//Xloopend
			int tmpSpan=0;

			StringFormat xTextFormat=new StringFormat();
			StringFormat yTextFormat=new StringFormat();
			StringFormat xTitleFormat=new StringFormat();
			StringFormat yTitleFormat=new StringFormat();

			
			tempyStyle=Y.Font;
			tempxStyle=X.Font;

			// Number of scale steps. Example: MinUnitValue -100, MaxUnitValue 200 and RepsntValue
			// 100 give 3.
			Rows=(int)Math.Round((MaxUnitValue-MinUnitValue)/RepsntValue,0);

			// mdata is the widest-looking scale value and is used only to measure label width. For
			// an all-positive range it is the maximum, or one step when the maximum is below 1.
			// For a mixed range the larger magnitude is taken with a minus sign so the sign is
			// measured too: Max 200 and Min -100 give -200. For an all-negative range it is the
			// minimum, or minus one step when its magnitude is below 1.
			double mdata=0;

			if(MaxUnitValue>0 && MinUnitValue>=0)
			{
				//0보다 큰값
				mdata=MaxUnitValue;
				if(MaxUnitValue<1)
				{
					mdata=RepsntValue;
				}
			}else if(MaxUnitValue>=0 && MinUnitValue<=0)
			{
				//음수가 있음
				if(MaxUnitValue>MinUnitValue*-1)
				{
					mdata=MaxUnitValue*-1;
				}else
				{
					mdata=MinUnitValue;
				}
			}else if( MaxUnitValue<=0 && MinUnitValue<0)
			{
				//0보다 작은값
				mdata=MinUnitValue;
				if(MinUnitValue*-1<1)
				{
					mdata=RepsntValue*-1;
				}
			}
			
			#region //변수 할당 
			// Vertical puts the numeric scale on Y and the row names on X. YendLineStart is the
			// step index of MinUnitValue, and the Y loop runs Rows+1 times: Min -100, Max 200 and
			// step 100 give indices -1 to 2, labelled -100 to 200.
			if(coordiType==CoordinateType.Vertical)
			{
				yText=mdata.ToString();
				// Row 0 is read here and again below, so the table must hold at least one row.
				xText=chartSource.Rows[0][NameColumn].ToString();		//첫번째X는 높이를 결정

				xStrMaxSize=10;
				RowsY=Rows;
				RowsX=XitemCount;												//표시할X값

				yTCoordinateName=Y.Name;		
				xTCoordinateName=X.Name;		

				YendLineStart=(int)(MinUnitValue/RepsntValue);		//Y축 0을 몇개순번으로 잡을것인가?
				LoopEnd=Rows + YendLineStart + 1;
				
				LoopStartX=0;				
				LoopEndX=XitemCount+1;

				tmpSpan=0;

				xTextFormat=X.FormatText;							//X축 주석데이터자리 방향형식
				yTextFormat=Y.FormatText;							//Y축 주석데이터자리 방향형식
				xTitleFormat=X.FormatTitle;							//X축 타이틀자리 방향형식
				yTitleFormat=Y.FormatTitle;							//Y축 타이틀자리 방향형식
			}else if(coordiType==CoordinateType.Horizon)
			{
				// Horizon swaps the roles: rows become the left-hand labels and the scale runs
				// along X, so the axis titles and string formats are swapped too. tmpSpan 1 moves
				// each row label up one band, so row i fills the band between i and i+1 rows above
				// the bottom.
				yText=chartSource.Rows[0][NameColumn].ToString();	//첫번째X는 폭을 결정
				xText=mdata.ToString();
				
				if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
				{
					xText += YAxisUnit.Trim();
				}
				
				StrMaxSize=10;
				RowsY=XitemCount;
				RowsX=Rows;

				yTCoordinateName=X.Name;
				xTCoordinateName=Y.Name;

				YendLineStart=0;
				LoopEnd=XitemCount;
				// The X loop covers the step indices from MinUnitValue to MaxUnitValue, Rows+1 of
				// them.
				LoopStartX=(int)(MinUnitValue/RepsntValue);
				LoopEndX=Rows + LoopStartX + 1;
				tmpSpan=1;

				xTextFormat=Y.FormatText;
				yTextFormat=X.FormatText;
				xTitleFormat=Y.FormatTitle;
				yTitleFormat=X.FormatTitle;
			}
			#endregion

			#region 	//와꾸크기 조각
			
			// Extra width for the numeric Y labels, used only in Vertical. It is 5 pixels, plus 7
			// when the data goes negative, plus 5 per three characters for separators in money
			// style, plus the measured width of YAxisUnit. Example: yText "-200" in money style
			// with negative data gives 5+7+5 = 17 plus the unit width.
			int ymWed=0;								//y축이름 넓이

			if(Y.IsDisplay)
			{
				ymWed=5;
				if(coordiType==CoordinateType.Vertical)
				{
					if(MinValue<0 )
					{
						ymWed+=7;
					}

					if(IsMoneyStyle)
					{
						ymWed+=yText.Length/3*5;							//원 3자리 점찍는공간
					}
					
					if(YAxisUnit!=string.Empty)
					{
						ymWed+=(int)chartGraphic.MeasureString(YAxisUnit,Y.Font).Width;	
					}
						
					
				}
			}else
			{
				// With the Y labels hidden nothing is measured, and only a fixed 10-pixel pad
				// remains.
				StrMaxSize=10;						//Y축 수치가안보일경우 여백을 조금 당김 
				yText="";
			}
						

			
			
			// yLabelWidth is the width of the numeric Y label column. The marker and area loops
			// below only ever widen it.
			int	yLabelWidth=(int)chartGraphic.MeasureString(yText,Y.Font).Width+ ymWed  + StrMaxSize;
			
			#region	//Y축마르크넓이에 의한 여백 조절 
			// In Vertical, marker value labels are written left of the Y axis. The label column is
			// therefore widened to fit the widest marker text, measured in the same bold Tahoma it
			// is drawn with.
			if(Markers!=null && Markers.Count>0 && coordiType==CoordinateType.Vertical)
			{
				int MTmp=0;
				foreach(AxisMarker amk in Markers.Values)
				{	
					string str = amk.Value.ToString();
					if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
					{
						str += YAxisUnit.Trim();
					}
					
					int tmpStrMaxSize=(int)chartGraphic.MeasureString(str,new Font("Tahoma", amk.FigureSize, FontStyle.Bold)).Width + ymWed  + StrMaxSize;
					if(yLabelWidth<tmpStrMaxSize)
					{
						if(MTmp<tmpStrMaxSize)
						{
							MTmp=tmpStrMaxSize;
							yLabelWidth=MTmp;
						}
					}
				}
			}
			#endregion
			#region //축영역넓이에 의한 여백 조절
			// Each area carries two marker labels; only the wider of the pair competes with the
			// current label width.
			if(Areas!=null && Areas.Count>0 && coordiType==CoordinateType.Vertical)
			{
				int MTmp=0;
				foreach(AxisArea ama in Areas.Values)
				{	
					string str = ama.StartMarker.Value.ToString();
					string str2 = ama.EndMarker.Value.ToString();
					if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
					{
						str += YAxisUnit.Trim();
						str2 += YAxisUnit.Trim();
					}
					
					int tmpStrMaxSize=(int)chartGraphic.MeasureString(str,new Font("Tahoma", ama.StartMarker.FigureSize, FontStyle.Bold)).Width + ymWed  + StrMaxSize;
					int tmpStrMaxSize2=(int)chartGraphic.MeasureString(str2,new Font("Tahoma", ama.EndMarker.FigureSize, FontStyle.Bold)).Width + ymWed  + StrMaxSize;
					if(tmpStrMaxSize>tmpStrMaxSize2)
					{
						if(tmpStrMaxSize>yLabelWidth )
						{
							if(MTmp<tmpStrMaxSize)
							{
								MTmp=tmpStrMaxSize;
								yLabelWidth=MTmp;
							}
						}
					}else
					{
						if(tmpStrMaxSize2>yLabelWidth )
						{
							if(MTmp<tmpStrMaxSize2)
							{
								MTmp=tmpStrMaxSize2;
								yLabelWidth=MTmp;
							}
						}
					}
				}
			}
			#endregion
			#region	//X축마크 넓이에 의한 여백 조절 
			// The band under the plot starts as the tallest marker label height plus xStrMaxSize,
			// in either orientation.
			if(Markers!=null && Markers.Count>0)
			{
				float MTmp=0;
				foreach(AxisMarker amk in Markers.Values)
				{	
					string str = amk.Value.ToString();
					
					float tmpStrMaxSize=chartGraphic.MeasureString(str,new Font("Tahoma", amk.FigureSize, FontStyle.Bold)).Height  + xStrMaxSize;
					if(xTitleStrHeight < tmpStrMaxSize)
					{
						if(MTmp<tmpStrMaxSize)
						{
							MTmp=tmpStrMaxSize;
						}
					}
				}
				xTitleStrHeight=MTmp;
			}
			#endregion
			#region	//축영역넓이에 의한 여백 조절
			// Area marker labels can only raise the band height found from the markers.
			if(Areas!=null && Areas.Count>0)
			{
				float MTmp=0;
				foreach(AxisArea ama in Areas.Values)
				{	
					string str = ama.StartMarker.Value.ToString();
					string str2 = ama.EndMarker.Value.ToString();
					
					float tmpStrMaxSize=chartGraphic.MeasureString(str,new Font("Tahoma", ama.StartMarker.FigureSize, FontStyle.Bold)).Height  + xStrMaxSize;
					float tmpStrMaxSize2=chartGraphic.MeasureString(str2,new Font("Tahoma", ama.EndMarker.FigureSize, FontStyle.Bold)).Height  + xStrMaxSize;
					if(tmpStrMaxSize>tmpStrMaxSize2)
					{
						if(tmpStrMaxSize>xTitleStrHeight )
						{
							if(MTmp<tmpStrMaxSize)
							{
								MTmp=tmpStrMaxSize;
							}
						}
					}else
					{
						if(tmpStrMaxSize2>xTitleStrHeight )
						{
							if(MTmp<tmpStrMaxSize2)
							{
								MTmp=tmpStrMaxSize2;
							}
						}
					}
				}
				if(xTitleStrHeight<MTmp)
				{
					xTitleStrHeight=MTmp;
				}
			}
			#endregion

			// Both orientations measure the first row's name for the bottom band height; with X
			// hidden the text is empty and only the padding counts.
			if(X.IsDisplay)
			{
				{
					xText=chartSource.Rows[0][NameColumn].ToString();	//첫번째x의 데이터를 긁어옴 
				}
			}else
			{
				xText="";
			}
			

			//x여백의 사이즈 
			float xWedth	=chartGraphic.MeasureString(xText,X.Font).Height	+ xStrMaxSize;

			// When the name label is taller than the marker labels, its height is added rather
			// than substituted, so the band holds both. Example: markers of 20 pixels and a label
			// of 24 give 44, while a label of 18 leaves 20.
			if(xWedth>xTitleStrHeight)
			{
				xTitleStrHeight += xWedth;		//문자열알라이먼트에 의한 조절 
			}

			
			// When X labels are shown, the band height is clamped between the two Figures limits.
			if(X.IsDisplay)
			{
				if(xTitleStrHeight<Figures.CoordinateXtextLimitEmpty)		//x축의 제한한도 
				{
					xTitleStrHeight=Figures.CoordinateXtextLimitEmpty;
				}

				if(xTitleStrHeight>Figures.CoordinateXtextMaxEmpty)		//x축의 제한한도 
				{
					xTitleStrHeight=Figures.CoordinateXtextMaxEmpty;
				}
			}
			#endregion
			

			
			// 3D depth in pixels: one DivisionWidth per value column, or a single DivisionWidth
			// for stacked and Gantt charts. Example: 3 columns with DivisionWidth 5 give 15.
			int AddTHreeDivn=0;
			if(threeD.Is3D)
			{
				AddTHreeDivn=threeD.DivisionWidth*ValueColumn.Length;
				if(StackType!=StackType.None || chartkind== ChartKind.Gantt)
				{
					AddTHreeDivn=threeD.DivisionWidth;
				}
			}
			else
				AddTHreeDivn=0;

			// Room below the band for the X title, reserved only when X.Name has text.
			int xTextEmpty=0;

			if(X.Name!=null && X.Name.Trim().Length>0)
			{
				xTextEmpty=Figures.xTitlebHeight;		//제목부의 위치조정
			}

			//Y축 Gap이 정해지지 않았을 경우 
			if(Y.Name==null || Y.Name.Length == 0 || Y.Name.Trim().Length == 0)
			{
				YTextWidthGap = Figures.CoordinateYnameMinEmpty;
			}else 
			{
				YTextWidthGap = Figures.CoordinateYnameEmpty;
			}
		


			//정해준 영역을 토대로 그래프가 그려질 중심영역을 표시 
			graphArea = new RectangleF(	
						InnerRectangle.Left+Margins+YTextWidthGap+yLabelWidth+AddTHreeDivn,		//기본적으로 %단위로 넘어오는 Left와 더하고 y축 수치의 넓이에 따라서 더해줌 
						InnerRectangle.Top+Margins+CoordinateRecTopEmpty,	
						InnerRectangle.Width-(2*Margins)-(YTextWidthGap+yLabelWidth+CoordinateRecRightEmpty+AddTHreeDivn),		//가장큰x축넓이주석과 Y축넓이를 제외한 중심의 넓이를 계산 
						InnerRectangle.Height-(2*Margins)-xTitleStrHeight-CoordinateRecTopEmpty-xTextEmpty-AddTHreeDivn);		//가장 큰 y축 높이 주석과 x축의 높이를 뺌 
			
			//배경이미지가 없을경우 
			if(	BackgroundImagePath==null 
				|| BackgroundImagePath.Trim().Length<=0 )
			{
					chartGraphic.FillRectangle(brushes.BrushGraphBackColor,graphArea);
			}
			else						//배경이미지가 있을시 
			{
				// A path that fails to load as a bitmap is ignored and the plot is left unfilled.
				// The bitmap is disposed right after drawing.
				try
				{
					using(Bitmap bgImage=new Bitmap(BackgroundImagePath))
						chartGraphic.DrawImage(bgImage, graphArea.Left, graphArea.Top, graphArea.Width, graphArea.Height);
				}catch
				{
					
				}
			}			
				

			// graphArea, fixed just above, removes these from InnerRectangle: the margins; on the
			// left the Y title gap, Y label column and 3D depth; the right and top empty bands;
			// and at the bottom the label band, X title and depth. Depth goes left and down
			// because 3D faces are drawn down-left. Each category or step then gets an equal
			// share: a width of 400 over 8 rows gives 50 pixels.
			xUnitPixel =graphArea.Width/RowsX;	//X의 x픽셀
			yUnitPixel =graphArea.Height/RowsY;	//Y의 y픽셀	
			

			//시작점은 제로포인트가 잡혀있다.
			if(coordiType==CoordinateType.Vertical)
			{
				// Vertical raises Zero above the bottom edge by the number of negative steps.
				// Example: MinUnitValue -100, step 100 and yUnitPixel 40 put Zero 40 pixels up.
				// XAxis is the right end of that zero line.
				YAxisminus= new PointF(graphArea.Left,graphArea.Top+graphArea.Height);		//기본은 1시작
				Zero=new PointF(YAxisminus.X,YAxisminus.Y+(float)(yUnitPixel*(MinUnitValue/RepsntValue)));		//기본제로포인터잡기
				XAxisminus=new PointF(Zero.X,Zero.Y);
				XAxis=new PointF(Zero.X+graphArea.Width,Zero.Y);		//Zero축을 기준으로 x갯수만큼의 width를 가진다.
			}else if(coordiType==CoordinateType.Horizon)
			{
				// Horizon moves Zero right of the left edge by the negative steps. XAxis is the
				// bottom-right corner here, not a point on the zero line.
				XAxisminus	=	new	PointF(graphArea.Left,graphArea.Top+graphArea.Height);		//default1
				Zero	=	new	PointF((XAxisminus.X-xUnitPixel*(float)(MinUnitValue/RepsntValue)),XAxisminus.Y);
				YAxisminus	=	new	PointF(Zero.X,Zero.Y);			//기본위치는 y축의 x값은 제로와 같다. 
				XAxis	=	new	PointF(XAxisminus.X+graphArea.Width,XAxisminus.Y);
			}

			// In both layouts the value axis ends at the plot top, at Zero's X.
			YAxis	=	new	PointF(Zero.X,	graphArea.Top);

			// Vertical puts the Y title in the left strip and the X title in the band under the X
			// labels. Horizon swaps the two rectangles to match the swapped names.
			RectangleF Yrec =new RectangleF( new PointF(InnerRectangle.Left+1+Margins,graphArea.Top), 
				new SizeF(YTextWidthGap, graphArea.Height+ AddTHreeDivn));
			if(coordiType==CoordinateType.Horizon)
				Yrec =new RectangleF( 
					new PointF(graphArea.Left,InnerRectangle.Bottom-xTextEmpty-Margins), 
					new SizeF(graphArea.Width, xTextEmpty));	

			chartGraphic.DrawString(yTCoordinateName,Y.TitleFont,brushes.BrushPenColor,Yrec,yTitleFormat);	//왼쪽끝의 x,y를입력			.

			RectangleF xrec =new RectangleF( new PointF(graphArea.Left,InnerRectangle.Bottom-xTextEmpty-Margins), new SizeF( graphArea.Width,xTextEmpty));	
			if(coordiType==CoordinateType.Horizon)
				xrec =new RectangleF( 
					new PointF(InnerRectangle.Left+1+Margins,graphArea.Top), 
					new SizeF(YTextWidthGap, graphArea.Height+ AddTHreeDivn));

			chartGraphic.DrawString(xTCoordinateName,X.TitleFont,brushes.BrushPenColor,xrec,xTitleFormat);	//왼쪽끝의 x,y를입력			.
			

			//척도에 보일 숫자 찍기
			float	ydisPos	=Zero.X;
			// ydisPos is where Y ticks start, and xdisPos gives 2D ticks a 5-pixel stub into the
			// plot.
			float	xdisPos	=Zero.X+5;
			
			// Reset on each render because tick styling below replaces this brush.
			brushes.BrushYTextColor	= new SolidBrush(Y.ForeColor);
			int textFits=1;


			#region 	//Y축 텍스트부
			// One pass per scale step (Vertical) or per row (Horizon), writing the label, the tick
			// and the horizontal grid line. Only the first label goes through ControlyTextSize.
			// Its result applies to every row, and in auto mode it may shrink Y.Font and set
			// YRepstCount first.
			for(int i=YendLineStart; i<LoopEnd; i++)
			{
				if(coordiType==CoordinateType.Vertical)	//coordityp가 수직일경우 => Y축에쓰이는 숫자표시용 
				{					
					if(Y.IsDisplay)
					{
						// Example: i -1 with step 100 gives "-100", with separators when
						// IsMoneyStyle is on.
						xText = GetMoneyText(Convert.ToString(i*RepsntValue));		//2,000,000(점찍음)
						if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
						{
							xText += YAxisUnit.Trim();
						}
					}else
					{
						xText ="";
					}
					#region	마커가 있는 수치는 표시하지 않는다.

					// A value equal to a marker value is left blank, since DrawAxisMarker prints
					// that value itself. The two are compared as strings.
					foreach(AxisMarker amk in Markers.Values)
					{
						if(amk.Value.ToString() == Convert.ToString(i*RepsntValue))
						{
							xText="";
							break;
						}
					}
					#endregion
				}else if(coordiType==CoordinateType.Horizon)	//coordityp가 가로막대 그 외의 X축에 쓰이는 표시 1,2,3,4.
				{
					if(X.IsDisplay)
					{
						xText = chartSource.Rows[i][NameColumn].ToString();	
					}else
					{
						xText = "";
					}
					#region	TICKS 에 의한 폰트 칼라변경 
					// A tick whose ColumnIndex matches the row sets its font and colour and ends
					// the search. Every non-matching tick before it resets the backup style, so
					// rows without a tick get the default.
					foreach(AxisTick AT in Ticks.Values)
					{
						if(AT.ColumnIndex==i)
						{
							Y.Font=new Font(Y.Font.FontFamily ,AT.FontSize, AT.Style);
							brushes.BrushYTextColor=new SolidBrush(AT.ForeColor);
							break;
						}else
						{
							//이전 스타일로 백업 
							Y.Font=new Font(Y.Font.FontFamily ,tempyStyle.Size, tempyStyle.Style);
							brushes.BrushYTextColor=brushes.BrushPenColor;
						}
					}
					#endregion
				}
				

				//Y축 폰트 오토폰트제어
				if(i==YendLineStart )
					textFits=ControlyTextSize(xText,yLabelWidth-3,yUnitPixel);
				
				
				// When labels do not fit, or auto mode is off, each label cell spans YRepstCount
				// steps. In Horizon only rows with (i+1) divisible by YRepstCount are written:
				// with 3, rows 2, 5 and 8. Vertical writes every step.
				if((IsAutoSetting && textFits==0) || !IsAutoSetting)
				{
					RectangleF tmp =new RectangleF(
						InnerRectangle.Left+YTextWidthGap+Margins+2,	
						XAxisminus.Y-yUnitPixel*(i+tmpSpan)+AddTHreeDivn,
						yLabelWidth-3,
						yUnitPixel*YRepstCount);
					if((i+1)%YRepstCount==0 || coordiType==CoordinateType.Vertical)
					{
						chartGraphic.DrawString(xText,Y.Font,brushes.BrushYTextColor,tmp,yTextFormat);
					}
				}else if(textFits==1)
				{
					// When labels fit, each row gets a cell one step high. Zero.Y equals
					// XAxisminus.Y in both layouts, so both branches start from the same line.
					RectangleF tmp =new RectangleF(
						InnerRectangle.Left+YTextWidthGap+Margins+2,	
						Zero.Y-yUnitPixel*(i+tmpSpan)+AddTHreeDivn,
						yLabelWidth-3,
						yUnitPixel);
					
					chartGraphic.DrawString(xText,Y.Font,brushes.BrushYTextColor,tmp,yTextFormat);

				}

				#region	Y축눈금긋기
				// Tick positions are measured from the bottom edge. Subtracting YendLineStart puts
				// the lowest index on the bottom line, so with YendLineStart -1, index -1 lands on
				// the bottom and index 0 one step up. In 3D the tick is a diagonal running back by
				// the depth, and in Horizon it starts at the left edge rather than at Zero.
				if(threeD.Is3D)
				{
					
					if(coordiType==CoordinateType.Horizon)
					{
						ydisPos=XAxisminus.X;
					}
					if((i+1)%YRepstCount==0 || coordiType==CoordinateType.Vertical)
					{
						//눈금그려질 밑의 라인
						chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,						
							new PointF(ydisPos,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
							new PointF(ydisPos-AddTHreeDivn,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)+AddTHreeDivn));
					}

					//눈금그려질 위쪽라인
					chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,						
						new PointF(ydisPos,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
						new PointF(ydisPos-AddTHreeDivn,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)+AddTHreeDivn));
				}
				else
				{
					//2D
					chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,						//Y축 보조선
						new PointF(ydisPos,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
						new PointF(xdisPos,YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)));
				}
				#endregion

				#region 	//X축라인눈금긋기
				//x축에 해당하는 선을 그어준다.
				if(IsBackGrid)
				{
					// Grid lines span the whole plot, and when labels are thinned in Horizon the
					// lines are thinned the same way. The last index always gets a line, which
					// closes the top border.
					if(
						(IsAutoSetting && textFits==0) 
						|| !IsAutoSetting)
					{
						if((i+1)%YRepstCount==0 || coordiType==CoordinateType.Vertical)
							chartGraphic.DrawLine(brushes.PenCoodinate,	
								new PointF(XAxisminus.X,	
									YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
								new PointF((graphArea.Left+graphArea.Width),		
									YAxisminus.Y-yUnitPixel*(i +tmpSpan-YendLineStart)));
					}
					else
						chartGraphic.DrawLine(brushes.PenCoodinate,	
							new PointF(XAxisminus.X,	
								YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
							new PointF((graphArea.Left+graphArea.Width),		
								YAxisminus.Y-yUnitPixel*(i +tmpSpan-YendLineStart)));

					if(i==LoopEnd-1)
						chartGraphic.DrawLine(brushes.PenCoodinate,
							new PointF(XAxisminus.X,	
								YAxisminus.Y-yUnitPixel*(i +tmpSpan-YendLineStart)),	
							new PointF((graphArea.Left+graphArea.Width),		
								YAxisminus.Y-yUnitPixel*(i + tmpSpan-YendLineStart)));
					
				}else		//수평선 격자선 그려지지 않을 경우 마지막 선은 그려준다.
				{
					// Without the grid, 3D charts still get the top line.
					if(threeD.Is3D)
					{
						if(i==LoopEnd-1)
						chartGraphic.DrawLine(brushes.PenCoodinate,
							new PointF(XAxisminus.X,	
								YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)),	
							new PointF((graphArea.Left+graphArea.Width),		
								YAxisminus.Y-yUnitPixel*(i+tmpSpan-YendLineStart)));
					}

				}
				#endregion
			}
			// Horizon puts back the Y font object captured at entry after tick restyling.
			if(coordiType==CoordinateType.Horizon && Ticks.Count>0)
				Y.Font=tempyStyle;
			#endregion
			// In Vertical, figxPos is half a column, so X ticks and labels sit at each category's
			// centre. th3dyPos stays 0.
			float figxPos=0;		//주석표시 조각노드 위치 
			float figyPos=YAxisminus.Y;		
			float th3dyPos=0;

			brushes.BrushXTextColor	= new SolidBrush(X.ForeColor);

			PointF	src	=new PointF();
			PointF	dest=new PointF();
			#region 	//X축 텍스트 찍기
			textFits=1;
			// Measured once over all rows; in auto mode, names that overflow the plot set
			// XRepstCount.
			textFits=CheckXFigText(chartSource,NameColumn);
			
			if(coordiType==CoordinateType.Vertical)
			{
				figxPos=xUnitPixel/2;			//수직쪽에서는 막대그래프의 중심에서 텍스트값이 위치해야하므로 
			}
			
			// Vertical runs i from 0 to XitemCount and labels row i-1, skipping i 0. Horizon walks
			// the scale steps from LoopStartX.
			for(int i=LoopStartX;i<LoopEndX;i++)
			{
				if(coordiType==CoordinateType.Vertical)	//수직형식일때
				{
					if(i!=0)
					{
						if(X.IsDisplay)
						{
							xText	= chartSource.Rows[i-1][NameColumn].ToString();
						}else
						{
							xText ="";
						}

						#region 	//X축이벤트 칼라 
						foreach(AxisTick AT in Ticks.Values)
						{
							if(AT.ColumnIndex==i-1)
							{
								X.Font=new Font(X.Font.FontFamily ,AT.FontSize, AT.Style);
								brushes.BrushXTextColor=new SolidBrush(AT.ForeColor);
								break;
							}else
							{
								//이전 스타일로 백업 
								X.Font=new Font(X.Font.FontFamily ,tempxStyle.Size, tempxStyle.Style);
								brushes.BrushXTextColor=brushes.BrushPenColor;
							}
						}
						#endregion
					}
				}else if(coordiType==CoordinateType.Horizon)	//그외 의 곳 
				{
					if(Y.IsDisplay)
					{
						xText = GetMoneyText(Convert.ToString(i*RepsntValue));		//2,000,000(점찍음)
						if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
						{
							xText += YAxisUnit.Trim();
						}
					}else
					{
						xText ="";
					}

					#region	//마커가 있는 수치는 표시하지 않음
					foreach(AxisMarker amk in Markers.Values)
					{
						if(amk.Value.ToString() == Convert.ToString(i*RepsntValue))
						{
							xText="";
							break;
						}
					}
					#endregion
				}

				#region 	//대략적인 그려질 위치 시킴
				// The X tick runs from the bottom edge down by the 3D depth; in 2D src and dest
				// coincide.
				float srcYPos=figyPos-th3dyPos;
				float destYPos=figyPos+AddTHreeDivn-th3dyPos;
				#endregion

				src=new PointF(XAxisminus.X+xUnitPixel*(i-LoopStartX)-figxPos,srcYPos);
				dest=new PointF(XAxisminus.X+xUnitPixel*(i-LoopStartX)-figxPos-AddTHreeDivn,destYPos);

				// The label cell is one unit wide and ends half a column past the tick in
				// Vertical, so it is centred on the tick. In Horizon it ends at the tick, and the
				// far alignment of Y.FormatText puts the number against it. Its height is whatever
				// remains under the plot above the title.
				RectangleF tstrec=new RectangleF(new PointF(dest.X-xUnitPixel+figxPos,dest.Y+2 ),
					new SizeF(xUnitPixel,InnerRectangle.Height-(CoordinateRecTopEmpty+AddTHreeDivn+graphArea.Height+Margins*2)-xTextEmpty));
				
				if((IsAutoSetting && textFits==0) || !IsAutoSetting)
				{
					// Thinned labels get a cell XRepstCount units wide, still centred in Vertical:
					// with XRepstCount 3 and 20-pixel units, it reaches 30 pixels to either side
					// of the tick.
					tstrec=new RectangleF(new PointF(dest.X-xUnitPixel*XRepstCount+figxPos*XRepstCount,dest.Y+2 ),
						new SizeF(xUnitPixel*XRepstCount,InnerRectangle.Height-(CoordinateRecTopEmpty+AddTHreeDivn+graphArea.Height+Margins*2)-xTextEmpty));
				}

				if(i!=0 || coordiType==CoordinateType.Horizon)
				{
					if((IsAutoSetting && textFits==0) || !IsAutoSetting)
					{
						// Only indices divisible by XRepstCount get a tick and a label; Horizon
						// always draws.
						if((i)%XRepstCount==0 || coordiType==CoordinateType.Horizon)
						{
							chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,src,dest);
							DrawXText(xText,brushes.BrushXTextColor,threeD, tstrec,AddTHreeDivn,xTextFormat);
						}
					}else
					{
						
						// Ticks are drawn only when a unit is wider than 2 pixels, but labels are
						// always written.
						if(xUnitPixel>2)
						{
							chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,src,dest);
						}
						DrawXText(xText,brushes.BrushXTextColor,threeD, tstrec,AddTHreeDivn,xTextFormat);
					}

					//X축을 따라가는선(중심에서)
					if(IsBackGrid)
					{
						// Vertical grid lines sit at Zero.X plus i units. In Horizon, Zero.X
						// equals XAxisminus.X minus LoopStartX units, so these match the tick
						// positions. The last index gets an extra line without the half-column
						// offset, closing the right border.
						if((IsAutoSetting && textFits==0) || !IsAutoSetting)
						{
							if((i)%XRepstCount==0 || coordiType==CoordinateType.Horizon)
							chartGraphic.DrawLine(brushes.PenCoodinate,	
								new PointF(Zero.X+xUnitPixel*i-figxPos,YAxisminus.Y),
								new PointF(Zero.X+xUnitPixel*i-figxPos,graphArea.Top));
						}else
						{
							chartGraphic.DrawLine(brushes.PenCoodinate,	
								new PointF(Zero.X+xUnitPixel*i-figxPos,YAxisminus.Y),
								new PointF(Zero.X+xUnitPixel*i-figxPos,graphArea.Top));
						}

						if(i==LoopEndX-1)
						{
							chartGraphic.DrawLine(brushes.PenCoodinate,	
								new PointF((Zero.X+xUnitPixel*i),YAxisminus.Y),
								new PointF((Zero.X+xUnitPixel*i),graphArea.Top));
						}

					}else		//격자선 보이지 않을경우 마지막 선은 그려줌
					{
						if(threeD.Is3D)
						{
							if(i==LoopEndX-1)
							{
								chartGraphic.DrawLine(brushes.PenCoodinate,	
									new PointF((Zero.X+xUnitPixel*i),YAxisminus.Y),
									new PointF((Zero.X+xUnitPixel*i),graphArea.Top));
							}
						}
					}
				}
			}			
			// A tick on the last row leaves its font behind; the next render would back it up.
			X.Font=tempxStyle;
			#endregion

			#region Mark선 그리기
			// Markers are drawn before any clip is set, so their value labels outside the plot
			// stay visible.
			if(Markers!=null && Markers.Count>0 )
			{
				foreach(System.Collections.Generic.KeyValuePair<int, AxisMarker> amk in Markers)
				{
					DrawAxisMarker(amk.Value,amk.Key,coordiType,AddTHreeDivn,LoopStartX,threeD,tmpSpan);
				}
			}
			#endregion
			#region Axis영역 그리기
			// Each area draws its start and end markers, then fills the band between their lines.
			// area3d takes start front, start back, end back and end front, which gives the side
			// face in 3D.
			PointF[] area3d = new PointF[4];
			if(Areas!=null && Areas.Count>0 )
			{
				foreach(System.Collections.Generic.KeyValuePair<int, AxisArea> amk in Areas)
				{
					DrawAxisMarker(amk.Value.StartMarker,amk.Key,coordiType,AddTHreeDivn,LoopStartX,threeD,tmpSpan);
					float StartX=mkX;
					float StartY=mkY;
					if(coordiType == CoordinateType.Vertical)
					{
						area3d.SetValue(new PointF(mkX,mkY),0);
						area3d.SetValue(new PointF(mk3dX,mk3dY),1);
					}else if(coordiType == CoordinateType.Horizon)
					{
						area3d.SetValue(new PointF(mkX,mkY),0);
						area3d.SetValue(new PointF(mk3dX,mk3dY),1);
					}
					DrawAxisMarker(amk.Value.EndMarker,amk.Key,coordiType,AddTHreeDivn,LoopStartX,threeD,tmpSpan);
					float EndX=mkX;
					float EndY=mkY;
					if(coordiType == CoordinateType.Vertical)
					{
						area3d.SetValue(new PointF(mk3dX,mk3dY),2);
						area3d.SetValue(new PointF(mkX,mkY),3);
					}else if(coordiType == CoordinateType.Horizon)
					{
						area3d.SetValue(new PointF(mk3dX,mk3dY),2);
						area3d.SetValue(new PointF(mkX,mkY),3);
					}
					// In Vertical the band spans the plot width from the end line down to the
					// start line, and its height is positive when the end value exceeds the start
					// value. In Horizon it spans the plot height from StartX to EndX.
					RectangleF strRec =new RectangleF();
					if(coordiType == CoordinateType.Vertical)
					{
						strRec.Width = graphArea.Width;
						strRec.Height = (StartY - EndY);
						strRec.X = StartX;
						strRec.Y = EndY;
					}else if(coordiType == CoordinateType.Horizon)
					{
						strRec.Width = (EndX - StartX);
						strRec.Height = graphArea.Height;
						strRec.X = StartX;
						strRec.Y = StartY- graphArea.Height;
					}
					chartGraphic.FillRectangle(new SolidBrush( amk.Value.BackColor),strRec);
					
					if(threeD.Is3D)
					{
						chartGraphic.FillPolygon(new SolidBrush( amk.Value.BackColor),area3d,FillMode.Alternate);
					}
					chartGraphic.DrawString(amk.Value.Text,amk.Value.Font,new SolidBrush(amk.Value.ForeColor),strRec,amk.Value.TextFormat);
				}
			}
			#endregion
			#region Clip 부분 설정
			// The first clip covers the plot, the 3D depth to its left and below it, and the strip
			// where analysis text is written.
			float analysisW=0;
			float analysisH				= 0;
			if(coordiType==CoordinateType.Vertical)	//수직형식일때
			{
				analysisW=Figures.AnalysisVerticalEmpty;	//분석 텍스트가 그려질 오른쪽 여백
			}
			if(coordiType==CoordinateType.Horizon)	//수평형식일때
			{
				analysisH=Figures.AnalysisHorizonEmpty;	//분석 텍스트가 그려질 위쪽 여백
			}
			RectangleF crec=new RectangleF( graphArea.X-AddTHreeDivn, 
				graphArea.Y-analysisH, 
				graphArea.Width+AddTHreeDivn+analysisW,
				graphArea.Height+AddTHreeDivn+analysisH);

			chartGraphic.SetClip(crec); //그래픽 중앙부 영역 잡기

			#endregion

			#region	Analysis 영역에 그리기 

			

			float posY=0;				//현재 선을 그을 위치 
			RectangleF tarec=new RectangleF();
			PointF lineStart=new PointF();
			PointF lineEnd=new PointF();
			PointF line3dEnd=new PointF();
			double anzNum=0;				
			string anzStr="";
			Font anzFont = new Font("굴림",8,FontStyle.Regular);
			string DisplayStr="";
			StringFormat anzFormat = new StringFormat();
			anzFormat.LineAlignment= StringAlignment.Near;
			anzFormat.Alignment	= StringAlignment.Near;
			anzFormat.Trimming		= StringTrimming.EllipsisCharacter;
			anzFormat.FormatFlags = StringFormatFlags.DisplayFormatControl;

			// Analysis lines use a dashed pen at alpha 50, and their text is drawn at alpha 140.
			Pen anPen=new Pen(Color.FromArgb(50,Color.Black));
			anPen.DashStyle=DashStyle.Dash;
			if(AnaysisItems!=null && AnaysisItems.Length>0)
			{
				// Each item picks one statistic rounded to 2 places, plus a short tag. A value
				// matching no case keeps the previous item's number and tag.
				foreach(AnalysisItem ANA in AnaysisItems)
				{
					switch(ANA)
					{
						case AnalysisItem.Average:
							anzNum = CommonUtil.GetRound(this.Average,2);
							anzStr = "Avg";
							break;			
						case AnalysisItem.Max:
							anzNum = CommonUtil.GetRound(this.MaxValue,2);
							anzStr = "Max";
							break;
						case AnalysisItem.Min:
							anzNum = CommonUtil.GetRound(this.MinValue,2);
							anzStr = "Min";
							break;
						case AnalysisItem.Sum:
							anzNum = CommonUtil.GetRound(this.Summary,2);
							anzStr = "Sum";
							break;
						case AnalysisItem.Variance:
							anzNum = CommonUtil.GetRound(this.Variance,2);
							anzStr = "Var";
							break;
						case AnalysisItem.StandardDeviation:
							anzNum = CommonUtil.GetRound(this.StandardDeviation ,2);
							anzStr = "StD";
							break;
						case AnalysisItem.Median:
							anzNum = CommonUtil.GetRound(this.Median ,2);
							anzStr = "Med";
							break;
					}
					

					// "##.00" drops a zero integer part before money formatting: 0.5 becomes ".50"
					// and 1234.5 becomes "1234.50".
					DisplayStr = anzStr + " : " + GetMoneyText(anzNum.ToString("##.00"));

					SizeF anzStrSize=chartGraphic.MeasureString(DisplayStr,anzFont);
		
					// The line sits where the value falls on the scale: 150 with step 100 and
					// yUnitPixel 40 is 60 pixels above Zero. Its text box starts at the line's
					// right end, inside the widened right band, and is two text lines tall.
					if(coordiType==CoordinateType.Vertical)
					{
						posY=Zero.Y-yUnitPixel*(float)(anzNum /RepsntValue+tmpSpan);
						lineStart=new PointF(XAxisminus.X,posY);
						lineEnd=new PointF(XAxis.X,posY);
						line3dEnd=new PointF(XAxisminus.X-AddTHreeDivn,posY+AddTHreeDivn);

						//텍스트그려질 위치
						tarec=new RectangleF(lineEnd,new SizeF(Figures.AnalysisVerticalEmpty,anzStrSize.Height*2));
				
					}else if(coordiType==CoordinateType.Horizon)
					{
						// Horizon maps the value along X from the left edge, offset by LoopStartX
						// steps. The text goes above the plot top in the widened band, with a box
						// 0.6 of its measured width.
						posY=XAxisminus.X+xUnitPixel*(float)(anzNum/RepsntValue-LoopStartX);
						lineStart=new PointF(posY,YAxisminus.Y);
						lineEnd=new PointF(posY,YAxis.Y);
						line3dEnd=new PointF(posY-AddTHreeDivn,YAxisminus.Y+AddTHreeDivn);
						tarec=new RectangleF(
							new PointF(lineEnd.X,lineEnd.Y - Figures.AnalysisHorizonEmpty),
							new SizeF(anzStrSize.Width*0.6f,Figures.AnalysisHorizonEmpty));

					}

					//라인을 기록 
					chartGraphic.DrawLine(anPen,lineStart,lineEnd);
					if(threeD.Is3D)
						chartGraphic.DrawLine(anPen,lineStart,line3dEnd);

					//글쓰기 
					chartGraphic.DrawString(DisplayStr,anzFont,
						new SolidBrush(Color.FromArgb(140, Color.Black)),
						tarec,anzFormat);

				}
			}
			// The clip is narrowed to the plot plus depth, with 1 to 2 pixels of slack, and is
			// still set on return. Any drawing done afterwards on this Graphics stays inside the
			// plot.
			RectangleF crec2=new RectangleF( graphArea.X-AddTHreeDivn, 
				graphArea.Y, 
				graphArea.Width+AddTHreeDivn+1,
				graphArea.Height+AddTHreeDivn+2);

			chartGraphic.SetClip(crec2); //중앙부 Clipping 영역변경



			#region 	//Edge별도표시
			if(threeD.Is3D)				//3D 이라면 외각선 테두리를 그린다.
			{
				// Steps across the depth one pixel at a time, shifting each line left and down by
				// i. Edges at the first and last step are fully opaque, and the lighter lines
				// between them shade the faces. With negative data, a zero baseline is shaded as
				// well.
				for(int i=0;i<AddTHreeDivn;i++)	
				{
					if(i == 0 || i ==AddTHreeDivn-1)
					{
						chartGraphic.DrawLine(new Pen(Color.FromArgb(255,brushes.PenCoodinate.Color)),							
							new PointF(XAxisminus.X-i,YAxis.Y+i),
							new PointF(XAxisminus.X-i,YAxisminus.Y+i));

						if(coordiType == CoordinateType.Horizon)
						{
							chartGraphic.DrawLine(new Pen(Color.FromArgb(255,brushes.PenCoodinate.Color)),							
								new PointF(XAxisminus.X-i,XAxisminus.Y+i),
								new PointF(XAxis.X-i,XAxis.Y+i));
						}
					}
					
					chartGraphic.DrawLine(new Pen(Color.FromArgb(130,brushes.PenCoodinate.Color)),							//아랫라인
						new PointF(XAxisminus.X-i,YAxisminus.Y+i),
						new PointF(XAxisminus.X-i,YAxis.Y+i));						

					

					//제로기준을 그어준다.
					if(MinUnitValue<0)
					{
						if(coordiType == CoordinateType.Vertical)
							chartGraphic.DrawLine(new Pen(Color.FromArgb(140,brushes.PenCoodinate.Color)),							//제로밑의 제로기준선
								new PointF(Zero.X-i,Zero.Y+i),										 
								new PointF(XAxis.X-i,XAxis.Y+i));									
						else 	if(coordiType == CoordinateType.Horizon)
						chartGraphic.DrawLine(new Pen(Color.FromArgb(140,brushes.PenCoodinate.Color)),							//제로밑의 제로기준선
							new PointF(Zero.X-i,Zero.Y+i),										 
							new PointF(YAxis.X-i,YAxis.Y+i));									
					}


					if(coordiType==CoordinateType.Vertical)
					{
						//수직막대형 그래프 오른쪽
						if(i%AddTHreeDivn==0 || i == AddTHreeDivn-1)
						{
							// Within this loop, i % AddTHreeDivn is 0 only for i 0, so the opaque
							// bottom edge is drawn at the front and the back only.
							chartGraphic.DrawLine(new Pen(Color.FromArgb(255,brushes.PenCoodinate.Color)),
								new PointF(YAxisminus.X-i,YAxisminus.Y+i),         //y축기본 
								new PointF(YAxisminus.X+graphArea.Width-i,YAxisminus.Y+i));

						}
					}


					chartGraphic.DrawLine(new Pen(Color.FromArgb(130,brushes.PenCoodinate.Color)),
						new PointF(XAxisminus.X-i,YAxisminus.Y+i),         //y축기본 
						new PointF(XAxisminus.X+graphArea.Width-i,YAxisminus.Y+i));
				}
			}//End of 3d
			else
			{
				// In 2D, the zero line and the value axis are drawn from Zero. So is the part of
				// the value axis below or left of Zero that carries negative values.
				chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,							//제로밑의 제로기준선
					Zero,										
					XAxis);

				chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,							//제로밑의 제로기준선
					Zero,										
					YAxis);

				if(coordiType == CoordinateType.Vertical)
				chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,							//제로밑의 제로기준선
					Zero,										
					YAxisminus);
				else 	if(coordiType == CoordinateType.Horizon)
					chartGraphic.DrawLine(brushes.PenYrepresentCoodinate,							//제로밑의 제로기준선
						Zero,										
						XAxisminus);
			}
			#endregion
	

			#endregion
			return chartGraphic;
		}


		/// <summary>
		/// For inclined 3D, the label becomes a path and is warped from xStrRec onto a
		/// parallelogram whose lower edge is shifted left by a fifth of the depth: a depth of 15
		/// shifts it 3 pixels. Warp expects upper-left, upper-right, lower-left, lower-right order,
		/// and ps follows it. In every other case the text is drawn flat.
		/// </summary>
		private void DrawXText(string xUnitText,SolidBrush Sol,ThreeDimention threeD,RectangleF xStrRec,float AddTHreeDivn,StringFormat Xformat)
		{
			if(threeD.Is3D && threeD.IsIncline)
			{
				PointF[] ps = new PointF[4];

				//사각형의 4점을 지정해준다.
				float tstrX=xStrRec.X;
				float tstrY=xStrRec.Y;
				float tstrW=xStrRec.Width;
				float tstrH=xStrRec.Height;

				float tempValX=AddTHreeDivn*1/5;
				float tempValY=0;

				
				ps.SetValue(new PointF(tstrX,tstrY),0);
				ps.SetValue(new PointF(tstrX+tstrW,tstrY),1);
				ps.SetValue(new PointF(tstrX-tempValX ,tstrY+tstrH-tempValY),2);	//높이에서 약간 빼서
				ps.SetValue(new PointF(tstrX+tstrW-tempValX ,tstrY+tstrH-tempValY ),3);

				//템프영역에 글씨를 쓴다
				GraphicsPath TmpGp    = new GraphicsPath(ps,new byte[]{(byte)PathPointType.Line,(byte)PathPointType.Line,(byte)PathPointType.Line,(byte)PathPointType.CloseSubpath});
				TmpGp.FillMode=FillMode.Winding;

				// The path text is one point larger than X.Font.
				TmpGp.AddString(xUnitText,X.Font.FontFamily,(int)(X.Font.Style),X.Font.Size+1,xStrRec,Xformat);
				//임시 GraphicsPath를 만들며 문자열을 입력한다.
			
				TmpGp.Warp(ps,xStrRec); 
				//워핑함수로서 rect영역의 임시문자열를 원하는 곳에 감쌉니다. 
			
				chartGraphic.FillPath(Sol,TmpGp);
				//완성된 TmpGp를 출력물에 뿌립니다. 
			}else
			{
				chartGraphic.DrawString(xUnitText,X.Font,Sol,xStrRec,Xformat);
			}
		}

		/// <summary>
		/// Sums the widths of all row names. If they exceed the plot width in auto mode,
		/// XRepstCount becomes the row count divided by how many average-width labels fit,
		/// truncated, and 0 is returned. Example: 20 names totalling 800 pixels on a 400-pixel plot
		/// average 40, so 10 fit and every 2nd is drawn; 15 names totalling 450 give 1. Otherwise 1
		/// is returned and XRepstCount is untouched. It reads graphArea, so it must run after
		/// layout.
		/// </summary>
		private int CheckXFigText(DataTable chartSource ,string NameColumn)
		{
			int textFits=1;
			float xAllTextLength	= 0;
			float xTextHeight			=0;		//하나의 주석 평균 길이를 측정한다.
			foreach(DataRow dr in chartSource.Rows)
			{
				xAllTextLength+=chartGraphic.MeasureString(dr[NameColumn].ToString(),X.Font).Width;
			}

			if(xAllTextLength>graphArea.Width && IsAutoSetting)
			{
				xTextHeight=xAllTextLength/XitemCount;
				XRepstCount=(int)(XitemCount/(graphArea.Width/xTextHeight));
				textFits=0;
			}
			return textFits;
		}

		/// <summary>
		/// Places one marker by its value: a horizontal line in Vertical, a vertical line along X
		/// in Horizon. It draws the line, the marker text in a 20-pixel band along it, and the
		/// value plus YAxisUnit outside the axis. It then records the line start and 3D end in the
		/// mk fields. Any exception is caught and drops the rest of the marker.
		/// </summary>
		private void DrawAxisMarker(AxisMarker marker,int key,CoordinateType coordiType,
						float	AddTHreeDivn,
						float LoopStartX,
						ThreeDimention threeD,
			int tmpSpan
			)
		{
			float mkspanX=0;
			RectangleF tarec=new RectangleF();
			PointF lineStart=new PointF();
			PointF lineEnd=new PointF();
			PointF line3dEnd=new PointF();
			
			float AddSpan =20;
			
			float retTxtXPos=0;
			float retTxtYPos=0;

			try
			{
				System.Drawing.Pen anPen=new Pen(marker.LineColor,marker.LineWidth);
				anPen.DashStyle=marker.DashStyle;
				Font anzFont = new Font("Tahoma",marker.FigureSize ,FontStyle.Bold);
				string DisplayStr=marker.Value.ToString();
				if(YAxisUnit!=null && YAxisUnit.Trim().Length>0)
				{
					DisplayStr += YAxisUnit.Trim();
				}
				
				SizeF StrSize=chartGraphic.MeasureString(DisplayStr,anzFont);

				if(coordiType==CoordinateType.Vertical)
				{
					mkspanX=Zero.Y-yUnitPixel*(float)(marker.Value /RepsntValue+tmpSpan);
					
					//기본그리기 위치
					lineStart=new PointF(XAxisminus.X,mkspanX);
					lineEnd=new PointF(XAxis.X,mkspanX);
					line3dEnd=new PointF(XAxisminus.X-AddTHreeDivn,mkspanX+AddTHreeDivn);

					//텍스트그려질 위치
					tarec=new RectangleF(lineStart,new SizeF(XAxis.X-XAxisminus.X,AddSpan));


					//문자표시위치
					retTxtXPos=lineStart.X-StrSize.Width-AddTHreeDivn-5;
					// The value label ends 5 pixels left of the axis, beyond the depth, and is
					// vertically centred on the line, shifted down by the depth.
					retTxtYPos=lineStart.Y-StrSize.Height/2+AddTHreeDivn;
			
				}else if(coordiType==CoordinateType.Horizon)
				{
					mkspanX=XAxisminus.X+xUnitPixel*(float)(marker.Value/RepsntValue-LoopStartX);
					
					
					//기본그리기 위치
					lineStart=new PointF(mkspanX,YAxisminus.Y);
					lineEnd=new PointF(mkspanX,YAxis.Y);
					line3dEnd=new PointF(mkspanX-AddTHreeDivn	,YAxisminus.Y+AddTHreeDivn);

					//텍스트그려질 위치
					tarec=new RectangleF(lineEnd,new SizeF(AddSpan,YAxisminus.Y-YAxis.Y));


					//문자표시위치
					retTxtXPos=lineStart.X-(StrSize.Width/2) -AddTHreeDivn;
					// Horizon centres the value label under the line, 2 pixels below the axis and
					// past the depth.
					retTxtYPos=lineStart.Y+2+AddTHreeDivn;

				}

				chartGraphic.DrawLine(anPen,lineStart,lineEnd);

				chartGraphic.DrawString(marker.Text,marker.Font,
					new SolidBrush(marker.ForeColor),
					tarec,marker.TextFormat);

				//문자표시
				RectangleF StrPos=new RectangleF( retTxtXPos, retTxtYPos,StrSize.Width+5,StrSize.Height+5);

				chartGraphic.DrawString(DisplayStr,new Font("Tahoma",marker.FigureSize ,FontStyle.Bold),
					new SolidBrush(marker.ForeColor),StrPos,marker.TextFormat);

				mkX=lineStart.X;
				mkY=lineStart.Y;
				mk3dX=line3dEnd.X;
				mk3dY=line3dEnd.Y;

				if(threeD.Is3D)
					chartGraphic.DrawLine(anPen,lineStart,line3dEnd);

			}catch		//일반에러 
			{
				
			}
		}
		/// <summary>
		/// With IsMoneyStyle on, the text goes through CommonUtil.GetMoneyStyle; otherwise it is
		/// returned unchanged.
		/// </summary>
		private string GetMoneyText(string figures)
		{
			if(IsMoneyStyle)
			{
				return CommonUtil.GetMoneyStyle(figures);
			}else
			{
				return figures;
			}
		}

		/// <summary>
		/// With FullStacked, returns a copy in which each row's values are percentages of the row
		/// total, rounded to 2 places. The last column takes 100 minus the rounded others, so every
		/// row sums to 100: 1, 1 and 1 give 33.33, 33.33 and 33.34. Any other StackType returns the
		/// given table itself, not a copy.
		/// </summary>
		public DataTable GetFullStackedDataSource(DataTable source,params string[] ValueColumns)
		{
			DataTable retSource = source.Copy();

			float totValue = 0;
			double anzValue=0;

			if (StackType == StackType.FullStacked) 
			{
				for (int i=0; i<source.Rows.Count;i++)
				{
					totValue	= 0;
					anzValue=0;

					//각 행별로 토탈 계산 

					for(int k=0;k<ValueColumns.Length;k++)
					{
						totValue	+= float.Parse(CommonUtil.CheckDataValidation(source.Rows[i][ValueColumns[k]].ToString()));
					}
					
					for( int k=0;k<ValueColumns.Length;k++)
						{
							
							//구한 합계에 따라서 백분율을 차트에 적용시킴	
							//마지막 항목은 100에서 나머지를 빼서 합계가 100이 되도록 함

							if(k==ValueColumns.Length-1)
							{
								retSource.Rows[i][ValueColumns[k]] = CommonUtil.GetRound(100 - anzValue,2) ;
							}else
							{
								double tmp=CommonUtil.GetRound(double.Parse(CommonUtil.CheckDataValidation(source.Rows[i][ValueColumns[k]].ToString()))*100 / totValue,2);
								anzValue= anzValue + tmp;
								retSource.Rows[i][ValueColumns[k]] = tmp;
							}
						
					}

				}

			}else
			{
				retSource = source;
			}
			return retSource;
		}

		/// <summary>
		/// Finds the maximum and sum in a first pass and the minimum in a second, then averages
		/// over rows times value columns. With no rows that is 0/0, so the average is NaN. In auto
		/// mode GetUnitValue then picks the scale. Otherwise the caller's MinUnitValue and
		/// RepsntValue must already be set, since MinUnitPerSpanInNotAuto is derived from them.
		/// </summary>
		public void AnalisysDataSource(DataTable source,params string[] ValueColumns)
		{
			XitemCount=source.Rows.Count;
			double iMaxValue=double.MinValue;
			double iMinValue=double.MaxValue;

			string tFigure="0";

			//평균구함 
			_Summary=0;
			foreach(DataRow dr in source.Rows)
			{
				for(int i=0;i<ValueColumns.Length;i++)
				{
					tFigure = CommonUtil.CheckDataValidation(dr[ValueColumns[i]].ToString());
					if(iMaxValue<double.Parse(tFigure)) 
						iMaxValue = double.Parse(tFigure);

					_Summary += double.Parse(tFigure);
				}
			}

			//합계와 전체 갯수 
			_TotalCount = source.Rows.Count * ValueColumns.Length;
			//평균 
			_Average = _Summary / _TotalCount;

			foreach(DataRow dr in source.Rows)
			{
				for(int i=0;i<ValueColumns.Length;i++)
				{
					tFigure = CommonUtil.CheckDataValidation(dr[ValueColumns[i]].ToString());
					if(iMinValue>double.Parse(tFigure)) 
						iMinValue=double.Parse(tFigure);
				}
			}


			GetVarianceAndStandardDeviation(source,_Average,ValueColumns);
			GetMedian(source,ValueColumns);
			
			MaxValue=iMaxValue;
			MinValue=iMinValue;

			if(!IsAutoSetting)
			{
				this.MinUnitPerSpanInNotAuto = (int)(MinUnitValue/RepsntValue);
			}else
			{
				MinUnitPerSpanInNotAuto = 0;
				GetUnitValue();
			}
		}

		/// <summary>
		/// Scales stacked data. Cells containing a minus sign count as 0, the largest row total
		/// becomes MaxValue, and MinValue is fixed at 0: rows (10, 20) and (5, 30) give MaxValue
		/// 35. FullStacked data is converted to percentages first. In auto mode its scale is fixed
		/// at 0 to 100 in steps of 50, without calling GetUnitValue.
		/// </summary>
		public void AnalisysStackedDataSource(DataTable source,params string[] ValueColumns)
		{
			DataTable cloneSource = source;
			XitemCount			= source.Rows.Count;

			double iMaxValue			=double.MinValue;
			double iMinValue			=double.MaxValue;


			string tFigure="0";
			double tmpSummary=0;

			
			// 누적 스택형일 경우 모든데이터를 더해서 계산함 
			_Summary=0;
			cloneSource = GetFullStackedDataSource(source,ValueColumns);
			foreach(DataRow dr in cloneSource.Rows)
			{
				tmpSummary=0;
				for(int i=0;i<ValueColumns.Length;i++)
				{
					tFigure = CommonUtil.CheckDataValidation(dr[ValueColumns[i]].ToString());
					if(tFigure.IndexOf("-")>-1)
					{
						tFigure = "0";
					}
					tmpSummary += double.Parse(tFigure);
					_Summary += double.Parse(tFigure);
				}
				if(iMaxValue<tmpSummary) 
					iMaxValue = tmpSummary;
			}
			
			iMinValue=0;
			
			//합계와 전체 갯수 
			_TotalCount = cloneSource.Rows.Count * ValueColumns.Length;
			//평균 
			_Average = _Summary / _TotalCount;
			GetVarianceAndStandardDeviation(cloneSource,_Average,ValueColumns);
			GetMedian(cloneSource,ValueColumns);

			MaxValue=iMaxValue;
			MinValue=iMinValue;

			if(!IsAutoSetting)
			{
				this.MinUnitPerSpanInNotAuto = (int)(MinUnitValue/RepsntValue);
			}else
			{
				MinUnitPerSpanInNotAuto = 0;
				//누적일경우 
				if(StackType == StackType.FullStacked)
				{
					MinUnitValue=0;
					MaxUnitValue=100;
					RepsntValue=50;
				}else
				{
					GetUnitValue();
				}
			}
		}

		//Variance 분산 
		//StandardDeviation 표준편차 

		//평균(average value) M = (B1 + B2 + B3 + … + Bn)/n
		//분산(Variance) Σ(Bi-M)²/n = { (B1-M)² + (B2-M)² + ,,,  + (Bn-M)² } / n
		//표준편차(Standard Deviation) Sqrt( Σ(Bi-M)²/n )
		private void GetVarianceAndStandardDeviation(DataTable source,double average,params string[] ValueColumns)
		{
			double sum = 0.0;
			int cnt = source.Rows.Count ;
			if(source != null && cnt > 0)
			{
				for(int i=0;i< ValueColumns.Length;i++)
				{
					for(int row=0;row < cnt;row++)
					{
						try
						{
							sum += Math.Pow((double.Parse(source.Rows[row][ValueColumns[i]].ToString())) - average,2);
						}catch
						{
							sum += 0.0;
						}
					}
				}
			}
			this.Variance = sum / (cnt * ValueColumns.Length);
			this.StandardDeviation = Math.Sqrt(this.Variance);
		}

		//중앙값(median value) = Bm (n이 짝수 일때는 (Bn/2 + Bn/2+1)/2 이다.)
		private void GetMedian(DataTable source,params string[] ValueColumns)
		{
			int srcCount = source.Rows.Count;
			int preCount = source.Rows.Count * ValueColumns.Length;
			DataTable pre = new DataTable();
			pre.Columns.Add("name");
			pre.Columns.Add("values",typeof(double));
			if(source!=null && srcCount > 0)
			{
				for(int i= 0;i <ValueColumns.Length;i++)
				{
					for(int idx = 0;idx < srcCount;idx++)
					{
						DataRow row = pre.NewRow();
						row["name"] = i.ToString() + idx.ToString();
						try
						{
							row["values"] = double.Parse(source.Rows[idx][ValueColumns[i]].ToString());
						}catch
						{
							row["values"] = 0;
						}
						pre.Rows.Add(row);
					}
				}
			}
			pre.AcceptChanges();
			DataRow[] dr = pre.Select("","values asc");	//오름차순 정렬
			int cnt = dr.Length;
			try
			{
				if(dr.Length % 2 == 0)
				{
					this.Median = (double.Parse(dr[(cnt / 2) - 1].ItemArray[1].ToString()) + double.Parse(dr[((cnt + 2) / 2) - 1].ItemArray[1].ToString())) / 2;
				}else
				{
					this.Median = double.Parse(dr[((cnt + 1) / 2) - 1].ItemArray[1].ToString());
				}
			}catch
			{
				
			}
		}

		/// <summary>
		/// Rounds the data range outward to a scale whose step has a leading 1. It takes the larger
		/// magnitude of MaxValue and MinValue, keeps its leading digit, zeroes the rest, then adds
		/// tenths of the target unit until it reaches a multiple of that unit. That multiple
		/// becomes the far end. The step is that end with its first digit replaced by 1, or half
		/// the end when it already starts with 1. The other end is then stepped out from 0 in whole
		/// steps.
		/// </summary>
		private void GetUnitValue()
		{
			double mxV = MaxValue;			
			double mnV = MinValue;			

			double lstV		= 0;			//절대값이 큰 값
			double tmpV		= 0;			//절대값이 작은 값
			
			bool IsPoint	= false;		//실수표시여부
			bool boolMinV		=false;		//마이너스 값이 더 큰지 체크
			string	Xtmp		="";		//기본
			int clcLenth	= 0;			//자리수
			string Rt		="1";			//단위
			int decLenth	=0;

			// Only magnitudes are compared here. The sign is restored later through boolMinV and
			// tmpSign.
			if(mxV<0)
				mxV *=-1;
			if(mnV<0)
				mnV *=-1;

			//큰놈으로
			if(mxV >= mnV)
			{
				lstV=mxV;
				tmpV=mnV;
			}else
			{
				lstV=mnV;
				tmpV=mxV;
				boolMinV=true;
			}
			

			// The digit count comes from the double written out in full, never in exponent form.
			Xtmp = lstV.ToString("0.###############");
			if(Xtmp.IndexOf('.')>-1)
			{
				IsPoint=true;
			}
			
			if(IsPoint)
			{
				if(Xtmp.Split('.')[0]=="0")
				{
					clcLenth=0;
				}else
				{
					clcLenth = Xtmp.Split('.')[0].Length;
				}

				decLenth = Xtmp.Split('.')[1].Length;

				// Decimals are scaled to an integer, and clcLenth counts every digit after the
				// first: 2.35 gives 1+2-1 = 2 and lstV 235.
				clcLenth +=decLenth-1;
				// A single decimal below 1, such as 0.5, still gets Rt "10", so the loop below
				// steps by whole units.
				if(clcLenth==0)
					clcLenth=1;

				lstV	=lstV * Math.Pow(10,decLenth);
			}else
			{
				//Decimal 없을 경우 
				clcLenth = Xtmp.Length-1;

				if(lstV<10)
				{
					clcLenth=1;
				}
			}

			// Rt is 1 followed by clcLenth zeros, and restlV is a tenth of it: clcLenth 2 gives
			// 100 and 10, for example from 237.
			for(int i=0;i<clcLenth;i++)
			{
				Rt+= "0";
			}

			double restlV=double.Parse(Rt)/10;

			// Characters past the first Length-clcLenth+1 become zeros, so 237 becomes 230 and the
			// loop starts just under the value.
			string bkpString = lstV.ToString("0.###############");
			string tStrAg="";
			for(int i=0;i<bkpString.Length;i++)
			{
				if(bkpString.Length - clcLenth<i)
				{
					tStrAg+="0";
				}else
				{
					tStrAg+=bkpString[i].ToString();
				}
			}
			lstV = double.Parse(tStrAg);

			// Because the add comes before the test, an exact multiple still grows by one unit.
			// 237 climbs through 240, 250 and so on up to 300, while 300 itself would end at 400.
			while(true)
			{
				lstV+=restlV;

				if(lstV % double.Parse(Rt) ==0)
				{
					//루프탈출지점 
					if(boolMinV)
					{
						MinUnitValue=lstV * -1;
					}else
					{
						MaxUnitValue=lstV;
					}

					// Step from the leading digit: an end of 300 gives 100, and an end of 100
					// (reached from 95) gives 50.
					if(lstV.ToString().Substring(0,1)!="1")
					{
						RepsntValue = double.Parse(lstV.ToString().Replace(lstV.ToString().Substring(0,1),"1"));
					}else
					{
						RepsntValue = lstV / 2;
					}

					//display unit 

					if(IsPoint)
					{
						// Decimal data is divided back by the same power of ten: the 300 and 100
						// reached from 2.35 become 3 and 1.
						if(boolMinV)
						{
							MinUnitValue /= Math.Pow(10,decLenth);
						}else
						{
							MaxUnitValue /= Math.Pow(10,decLenth);
						}
						RepsntValue /=Math.Pow(10,decLenth);
					}
				break;
				}
			}

			double t=0;
			int tmpSign=1;

			for(int i=0;true;i++)
			{
				// When the minimum has the larger magnitude, MaxUnitValue becomes the first step
				// strictly above MaxValue: MaxValue 50 with MinValue -237 gives a scale of -300 to
				// 100. A negative MaxValue flips tmpV below zero, which yields 0 at once.
				if(boolMinV)
				{
					if(MaxValue<0)
					tmpSign=-1;
					if(tmpV*tmpSign < t)
					{
						//Displayed Unit
						MaxUnitValue=t;
						break;
					}else
					{
						t += RepsntValue;
					}
				}else
				{
					// With a negative minimum, tmpSign flips tmpV back to its sign so t can step
					// below zero. For min -30 and step 100 this gives MinUnitValue -100. For a
					// non-negative minimum the result is 0.
					if(MinValue<0)
						tmpSign=-1;
					if(tmpV*tmpSign >=  t)
					{
						//Displayed Unit
						MinUnitValue=t;
						break;
					}else
					{
						t -=RepsntValue;
					}
				}
			}
		}

		/// <summary>
		/// Measures the label with the current Y.Font. If it is too wide or too tall and auto mode
		/// is on, the font drops one point, from 8 down to 5. YRepstCount becomes 30 pixels' worth
		/// of steps, at least 1: yUnitPixel 12 gives 2. Returns 1 as soon as the text fits, and 0
		/// if the fourth check still fails. With auto mode off the font never changes, so the
		/// result only says whether the text fits now.
		/// </summary>
		private int ControlyTextSize(string xText,float xStrRecWidth ,float xStrRecHeight)
		{
			
			int textFits=1;
			for(int i=8;i>=5;i--)
			{
				if((int)chartGraphic.MeasureString(xText,Y.Font).Width>xStrRecWidth 
					|| (int)chartGraphic.MeasureString(xText,Y.Font).Height>xStrRecHeight)
				{
			
					if(i==5)
					{
						textFits=0;
					}else
					{
						if(IsAutoSetting)
						{
							Y.Font=new Font("굴림" ,i-1 , FontStyle.Regular);
							
							YRepstCount=(int)(30/yUnitPixel);
							
							if(YRepstCount==0) YRepstCount=1;
						}
					}

				}
				else
				{
					break;
				}
			}
			return textFits;
		}

		/// <summary>
		/// Writes a value label at a point. In Vertical it goes above the point, or below it when
		/// the text contains a minus sign, in a box 5 pixels wider and 2 taller than the text; in
		/// Horizon the box starts at the point. With IsDesignFigure on, the box gets a translucent
		/// backing, yellow for a single value column and BackColor otherwise, plus a faint border.
		/// The box is sized from the raw text, but the drawn text is money-formatted.
		/// </summary>
		public Graphics DrawFiguresRectangles(Graphics chartGraphic,string Figure , IPalette palette,PointF points,Color BackColor,int ColumnCount,CoordinateType coordityp)
		{
			SizeF  strCir=chartGraphic.MeasureString(Figure,GraghFigures.Font);
			int movDir=1;

			if(Figure.IndexOf('-')>-1)
			{
				movDir=-1;
			}
			RectangleF strRec=new RectangleF(new PointF(),new SizeF()); 
			if(coordityp==CoordinateType.Horizon)
			{
				strRec=new RectangleF(
					new PointF(
								points.X
								,points.Y
						), 
					new SizeF(strCir.Width ,strCir.Height)
					);
			}else if(coordityp==CoordinateType.Vertical)
			{
				strRec=new RectangleF(
					new PointF(
						points.X
						,points.Y-strCir.Height*movDir
						), 
					new SizeF(strCir.Width+5 ,strCir.Height+2)
					);
			}
			
			//글자가 배경을 가림 
			if(IsDesignFigure)
			{
				if(ColumnCount==1)
				chartGraphic.FillRectangle(new SolidBrush(Color.FromArgb(100 , Color.Yellow)),strRec);
				else
				chartGraphic.FillRectangle(new SolidBrush(Color.FromArgb(100 , BackColor)),strRec);

				chartGraphic.DrawRectangle(new Pen(Color.FromArgb(50,Color.Black),1) ,strRec.X , strRec.Y ,strRec.Width , strRec.Height);
			}

			chartGraphic.DrawString(GetMoneyText(Figure),GraghFigures.Font,new SolidBrush(GraghFigures.ForeColor),strRec,GraghFigures.StringFormat);
		
			return chartGraphic;
		}
		/// <summary>
		/// Same drawing as DrawFiguresRectangles, but into a box the caller has already placed, so
		/// nothing is shifted for negative values.
		/// </summary>
		public Graphics DrawFiguresRectangles2(Graphics chartGraphic,string Figure , IPalette palette,RectangleF strRec,Color BackColor,int ColumnCount,CoordinateType coordityp)
		{
			SizeF  strCir=chartGraphic.MeasureString(Figure,GraghFigures.Font);

			if(IsDesignFigure)
			{
				if(ColumnCount==1)
				chartGraphic.FillRectangle(new SolidBrush(Color.FromArgb(100 , Color.Yellow)),strRec);
				else
				chartGraphic.FillRectangle(new SolidBrush(Color.FromArgb(100 , BackColor)),strRec);

				chartGraphic.DrawRectangle(new Pen(Color.FromArgb(50,Color.Black),1) ,strRec.X , strRec.Y ,strRec.Width , strRec.Height);
			}

			chartGraphic.DrawString(GetMoneyText(Figure),GraghFigures.Font,new SolidBrush(GraghFigures.ForeColor),strRec,GraghFigures.StringFormat);
		
			return chartGraphic;
		}

		/// <summary>
		/// A null or empty list leaves the current selection in place, so this call cannot clear
		/// it.
		/// </summary>
		public void AddAnalysisItems(params AnalysisItem[] analysisitem)
		{
			if(analysisitem!=null && analysisitem.Length>0)
			{
				this.AnaysisItems=analysisitem;
			}
		}
		/// <summary>
		/// Returns the stored array itself, or null when none has been set.
		/// </summary>
		public AnalysisItem[] GetAnalysisItems()
		{
			return AnaysisItems;
		}
		#region public function propertye

		public GanttAttribute GanttAttribute
		{
			get{return _GanttAttribute;}
			set{_GanttAttribute = value;}
		}

		/// <summary>
		/// 중앙값
		/// </summary>
		public double Median
		{
			get{return _Median;}
			set{_Median = value;}
		}

		/// <summary>
		/// 분산
		/// </summary>
		public double Variance
		{
			get{return _Variance;}
			set{_Variance = value;}
		}
		/// <summary>
		/// 표준편차
		/// </summary>
		public double StandardDeviation
		{
			get{return _StandardDeviation;}
			set{_StandardDeviation = value;}
		}

		/// <summary>
		/// 막대형 챠트의 width를 조정한다. 
		/// </summary>
		public ColumnWidthType ColumnWidthType
		{
			get{return _ColumnWidthType;}
			set{_ColumnWidthType = value;}
		}

		public ColumnDesignType ColumnDesignType
		{
			get{return _ColumnDesignType;}
			set{_ColumnDesignType = value;}
		}

		/// <summary>
		/// X 좌표축
		/// </summary>
		public Axis X
		{
			get{return _X;}
			set{_X = value;}
		}

		/// <summary>
		/// Y 좌표축
		/// </summary>
		public Axis Y
		{
			get{return _Y;}
			set{_Y = value;}
		}

		public bool IsMoneyStyle
		{
			get { return _IsMoneyStyle; }
			set { _IsMoneyStyle = value; }
		}
		/// <summary>
		/// Y축 단위 표시
		/// </summary>
		public string YAxisUnit
		{
			get { return _YAxisUnit; }
			set { _YAxisUnit = value; }
		}

		public GraghFigures GraghFigures
		{
			get { return _GraghFigures; }
			set { _GraghFigures = value; }
		}

		/// <summary>
		/// 평균치 가져옴 
		/// </summary>
		public double Average
		{
			// Sum divided by cell count from the last analysis; after a FullStacked analysis it is
			// an average of percentages.
			get { return _Average; }
		}


		/// <summary>
		/// 총계 가져옴 
		/// </summary>
		public double Summary
		{
			// After a stacked analysis, cells containing a minus sign were counted as 0.
			get { return _Summary; }
		}

		/// <summary>
		/// 객체 개수 만큼 가져옴 
		/// </summary>
		public double TotalCount
		{
			// Rows times value columns, whether or not each cell parsed.
			get { return _TotalCount; }
		}

		public string BackgroundImagePath
		{
			get { return _BackgroundImagePath; }
			set { _BackgroundImagePath = value; }
		}

		
		public AxisTickList Ticks
		{
			get { return _Ticks; }
			set { _Ticks = value; }
		}
		public AxisMarkerList Markers
		{
			get { return _Markers; }
			set { _Markers = value; }
		}

		public AxisAreaList Areas
		{
			get { return _Areas; }
			set { _Areas = value; }
		}

		/// <summary>
		/// 오토 조정이 false일때 단위를 기본 셋팅한다. 디폴트 0
		/// </summary>
		public int MinUnitPerSpanInNotAuto
		{
			get { return _MinUnitPerSpanInNotAuto; }
			set { _MinUnitPerSpanInNotAuto = value; }
		}
		/// <summary>
		/// 차트도형이 그려질 영역
		/// </summary>
		public RectangleF graphArea
		{
			// Set by ReadyToCoordinate; CheckXFigText and both pixel-per-unit values are derived
			// from it.
			get { return _graphArea; }
			set { _graphArea = value; }
		}
		


		public bool IsDesignFigure
		{
			get { return _IsDesignFigure; }
			set{_IsDesignFigure = value;}
		}

		/// <summary>
		/// 수평쪽에서 사용하는 수치명들의 표시 간격.
		/// </summary>
		public int XRepstCount
		{
			// Overwritten by CheckXFigText when X labels overflow in auto mode.
			get { return _XRepstCount; }
			set { _XRepstCount = value; }
		}

		/// <summary>
		/// 수직쪽에서 사용하는 수치명들의 표시 간격.
		/// </summary>
		public int YRepstCount
		{
			// Overwritten by ControlyTextSize whenever it shrinks the Y font in auto mode.
			get { return _YRepstCount; }
			set { _YRepstCount = value; }
		}

		/// <summary>
		/// 축 단위와 글자 크기를 자동으로 조정한다.
		/// </summary>
		public bool IsAutoSetting
		{
			get { return _IsAutoSetting; }
			set { _IsAutoSetting = value; }
		}

		public BarType BarType
		{
			get { return _BarType; }
			set { _BarType = value; }
		}

		public AreaType AreaType
		{
			get { return _AreaType; }
			set { _AreaType = value; }
		}

		/// <summary>
		/// 누적 차트 방식을 결정한다.
		/// </summary>
		public StackType StackType
		{
			get { return _StackType; }
			set { _StackType = value; }
		}
		/// <summary>
		/// 라인차트에 선 넓이를 결정한다.
		/// </summary>
		public LineWidth Linewidth
		{
			get { return _Linewidth; }
			set { _Linewidth = value; }
		}
		/// <summary>
		/// 라인차트에서 쓰이는 라인위에 어떤 표시를 그릴지 결정
		/// </summary>
		public LineApears LineApears
		{
			get { return _LineApears; }
			set { _LineApears = value; }
		}
		/// <summary>
		/// 라인차트에 선 마디마디 끝에 어떤 도형으로 끝낼지 결정한다.
		/// </summary>
		public LineArrowAndRound LineArrowAndRounds
		{
			get { return _LineArrowAndRounds; }
			set { _LineArrowAndRounds = value; }
		}

		/// <summary>
		/// 그려질 차트 X축의 시작점
		/// </summary>
		public PointF XAxisminus
		{
			get { return _XAxisminus; }
			set { _XAxisminus = value; }
		}
		/// <summary>
		/// 그려질 차트 Y축의 시작점
		/// </summary>
		public PointF YAxisminus
		{
			get { return _YAxisminus; }
			set { _YAxisminus = value; }
		}
		/// <summary>
		/// 좌표에서 표시될 최소 수치
		/// </summary>
		public double MinUnitValue
		{
			// Filled by GetUnitValue in auto mode or by the caller otherwise. With negative data
			// it is a whole number of steps below zero.
			get { return _MinUnitValue; }
			set { _MinUnitValue = value; }
		}
		/// <summary>
		/// 차트에 나타내려는 Data의 Minimum 값
		/// </summary>
		public double MinValue
		{
			get { return _MinValue; }
			set { _MinValue = value; }
		}
		/// <summary>
		/// 차트에서 격자선 표시여부
		/// </summary>
		public bool IsBackGrid
		{
			get { return _IsBackGrid; }
			set { _IsBackGrid = value; }
		}
		/// <summary>
		/// Y축 제목 영역의 넓이
		/// </summary>
		public int YTextWidthGap
		{
			// ReadyToCoordinate replaces this on every render with a minimum or normal gap,
			// depending on whether Y.Name has text.
			get { return _YTextWidthGap; }
			set { _YTextWidthGap = value; }
		}
		/// <summary>
		/// 선테두리와 색상의 전체적인 표현
		/// </summary>
		public LineType LineType
		{
			get { return _LineType; }
			set { _LineType = value; }
		}
		public DashType DashTypes
		{
			get { return _DashType; }
			set { _DashType = value; }
		}
		/// <summary>
		/// 차트에 나타내려는 Data의 Maximum 값
		/// </summary>
		public double MaxValue
		{
			get { return _MaxValue; }
			set { _MaxValue = value; }
		}
		/// <summary>
		/// 좌표에서 표시될 최대 수치
		/// </summary>
		public double MaxUnitValue
		{
			// One rounded step or more above the data maximum in auto mode, or 100 for
			// FullStacked.
			get { return _MaxUnitValue; }
			set { _MaxUnitValue = value; }
		}
		/// <summary>
		/// 눈금 한칸의 단위 값
		/// </summary>
		public double RepsntValue
		{
			get { return _RepsntValue; }
			set { _RepsntValue = value; }
		}
		/// <summary>
		/// 최대 X갯수
		/// </summary>
		public int XitemCount
		{
			get { return _XitemCount; }
			set { _XitemCount = value; }
		}
		/// <summary>
		/// Y단위당	픽셀
		/// </summary>
		public float yUnitPixel
		{
			get { return _yUnitPixel; }
			set { _yUnitPixel = value; }
		}
		/// <summary>
		/// X단위당	픽셀
		/// </summary>
		public float xUnitPixel
		{
			get { return _xUnitPixel; }
			set { _xUnitPixel = value; }
		}
		/// <summary>
		/// 제로포인트
		/// </summary>
		public PointF Zero
		{
			get { return _Zero; }
			set { _Zero = value; }
		}
		/// <summary>
		/// X축의 끝
		/// </summary>
		public PointF XAxis
		{
			// Stored in _Xend: the right end of the zero line in Vertical, the bottom-right plot
			// corner in Horizon.
			get { return _Xend; }
			set { _Xend = value; }
		}
		/// <summary>
		/// Y축의 끝
		/// </summary>
		public PointF YAxis
		{
			// Top of the value axis, at Zero's X.
			get { return _Yend; }
			set { _Yend = value; }
		}
		#endregion
	}
}
