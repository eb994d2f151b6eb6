using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using Hippo.Charts;
using Hippo.Extention;
namespace Hippo.Utility
{
	/// <summary>
	/// 차트 생성을 위한 Graphic Object를 리턴합니다.
	/// </summary>
	public sealed class HippoChart
	{		
		#region private field
		/// <summary>
		/// The concrete chart built by ChartFactory for the kind given at construction; Reset
		/// replaces it with a line chart and DrawDefault copies every setting here onto it before
		/// drawing.
		/// </summary>
		private BaseChart Chart;
        private ChartFactory CFac;
		private readonly ChartKind _chartKind;
		private ChartDesignType _designType;
		private Graphics _graphic;
		private Bitmap _Image;
		private int _Margin;
        private CoordinateChart _coordinative;
		private ThreeDimention _threeDemention;
		private IPalette _Palette;
		private bool _IsDisplayFigures = false;
		private bool _IsTransparent = false;
		private bool _IsGraphColorsReset = false;
		/// <summary>
		/// Readonly, yet the constructor overwrites these defaults with the caller's size, so every
		/// chart built later, including by Reset, uses that size.
		/// </summary>
		private readonly int Width = Figures.DefalutWidth;
		private readonly int Height = Figures.DefaultHeight;
		private DataTable _DataSource;
		private string _NameColumn;
		private string[] _ValueColumns;
		private ThemeKind _themeKind = ThemeKind.Default;
		private RankingChart _rankChart;
		private bool _IsAnalsysTabView = false;
		private Titles _titles;
		private ChartDesigner _desiner;
		private BalloonList  _BalloonList;
		private BrushPenSet _BrushPenSet;
		private GraphItemList _GraphItemList;
		private Logo _logo;
		private LegendBox _LegendBox;
		#endregion
		#region costructor
		/// <summary>
		/// 해당 Instance를 생성합니다.
		/// </summary>
		/// <param name="cKind">ChartKind : 생성하고자 하는 차트의 종류 </param>
		public HippoChart(ChartKind cKind,ThemeKind themeKind,int width,int height)
		{		
			CFac=new ChartFactory();
			_chartKind = cKind;
			_themeKind=themeKind;			
			Width = width;
			Height = height;
			// The chart is created before the palette exists, so it must not need a palette until
			// DrawDefault assigns one.
			Chart=CFac.GetChartInstance(this._chartKind,this.Width,this.Height);					
			PaletteFactory factory = new PaletteFactory();
			Palette = factory.GetPaletteInstance(themeKind);
			
			// Fields are still unset at this point, so each of these null checks always succeeds
			// and creates the object.
			if(this._titles == null)
				this._titles =new Titles(Palette);
			
			if(this.Desiner == null)
				this.Desiner = new ChartDesigner(Palette);

			if(this._coordinative == null)
				this._coordinative = new CoordinateChart(themeKind);

			if(this._rankChart == null)
				this._rankChart =new RankingChart();


			if(this._threeDemention == null)
				this._threeDemention =new ThreeDimention();

			if(this._BalloonList == null)
				this._BalloonList =new BalloonList();
			
			// The set is stored on the chart, not in this class's BrushPenSet property, which
			// stays null after construction.
			if(this.BrushPenSet == null)
				this.Chart.BrushPenSets = new BrushPenSet(this.Palette,this.IsTransParent,_chartKind);

			if(this.Logo == null)
				this.Logo = new Logo(Palette);

			if(this.LegendBox == null)
				this.LegendBox = new LegendBox();

			if(this.GraphItemList == null)
				this.GraphItemList = new GraphItemList(_themeKind);

		}
		#endregion	
	
		/// <summary>
		/// 차트에 대한 정보 및 객체를 기본(Default) 상태로 만들어 줍니다.
		/// </summary>
		public void Reset()
		{
			// Reset always returns to a line chart with the default theme for coordinates,
			// whatever kind and theme the constructor received; _chartKind and the palette are
			// kept.
			this.Chart = CFac.GetChartInstance(ChartKind.Line,this.Width,this.Height);
			this.Titles =new Titles(Palette);
			this.LegendBox = new LegendBox();
			this.Coordinative =new CoordinateChart(ThemeKind.Default);
			this.RankChart =new RankingChart();
			this.Desiner =new ChartDesigner(Palette);
			this.BalloonList = new BalloonList();
			this.GraphItemList = new GraphItemList();
			this.ThreeDemention = new ThreeDimention();
			this.BrushPenSet = new BrushPenSet(this.Palette,false,ChartKind.Line);
		}
		
		/// <summary>
		/// 현재 설정된 각종 정보를 Chart에 부여한 후 기본 이미지를 그립니다.
		/// </summary>
		public void DrawDefault()
		{
			// Every setting is pushed onto the chart on each call, so objects replaced through the
			// properties after construction or Reset take effect here.
			this.Chart.Titles = this.Titles;
			this.Chart.Coordinative = this.Coordinative;
			this.Chart.RankingChart = this.RankChart;
			this.Chart.IsDisplayFigures = this.IsDisplayFigures;
			this.Chart.IsTransParent = this.IsTransParent;
			this.Chart.Margins = this.Margins;
			this.Chart.DesignType = this.DesignType;		
			this.Chart.Designer = this.Desiner;
			this.Chart.ThreeDemension = this.ThreeDemention;
			this.Chart.BalloonList = this.BalloonList;
			this.Chart.Logo = this.Logo;
			this.Chart.GraphItemList = this.GraphItemList;
			this.Chart.LegendBox = this.LegendBox;
			this.Chart.ThemeKind = this.ThemeKind;
			
			this.Chart.Palette =this.Palette;
			this.Chart.DataSource = this.DataSource;
			this.Chart.NameColumn = this.NameColumn;
			this.Chart.ValueColumns = this.ValueColumns;


			
			// Images are read back only after drawing, because the chart may create a new bitmap
			// and graphics while drawing.
			this.Chart.DrawDefaultImage(DesignType);
			this.Image = Chart.ChartImage;
			this.graphic = Chart.ChartGraphic ;			
		}
		
		/// <summary>
		/// 정의 된 차트와 DataSource에 의거하여 차트를 생성합니다.
		/// </summary>
		/// <param name="chartSource">차트를 표현하기 위한 Datatable</param>
		/// <param name="ValueColumns">표현할 Value Column의 String[]</param>
		/// <param name="NameColumn">이름을 표현할 Column</param>
		public void DrawChart(DataTable chartSource,string NameColumn,params string[] ValueColumns)
		{
			// Any failure is drawn onto the current image instead of being thrown, so callers get
			// no exception from this method.
			try
			{
				this.DataSource = chartSource;
				this.NameColumn = NameColumn;
				this.ValueColumns = ValueColumns;

				// A new brush set is built from the current palette and designer on every call,
				// replacing the one from the constructor; colours from GraphItemList are added
				// before drawing.
				this.Chart.BrushPenSets = new BrushPenSet(this.Palette,this.Desiner,this.IsTransParent,this._chartKind);
				this.Chart.BrushPenSets.Add(this.GraphItemList,this.IsGraphColorsReset);
				// Settings and data must reach the chart before the chart draws the series.
				this.DrawDefault();
				this.Chart.DrawChart(chartSource,NameColumn,ValueColumns);
				this.Image = this.Chart.ChartImage;
				this.graphic = this.Chart.ChartGraphic;
			}
			catch(Exception ex)
			{
				this.ReportError(ex);
			}
		}
		
		
		/// <summary>
		/// 차트 작성 중 에러가 났을 경우 처리 루틴
		/// </summary>		
		public void ReportError(Exception ex)
		{
			string sMsg="";
			StringFormat sFormat = new StringFormat();
			sFormat.Alignment = StringAlignment.Center;
			sFormat.Trimming = StringTrimming.EllipsisCharacter;
			sFormat.LineAlignment = StringAlignment.Center; 
			sFormat.FormatFlags = StringFormatFlags.DisplayFormatControl;
			
			// Nothing is reported when the chart or its graphics does not exist yet, so an early
			// failure leaves no trace on the image.
			if(this.Chart !=  null && this.Chart.ChartGraphic != null)
			{
				sMsg = sMsg +  " *차트 생성에 실패했습니다 : ";
				sMsg = sMsg + ex.Message;
				// Uses the kind given at construction, which can differ from the chart actually
				// shown after Reset.
				sMsg = sMsg +  " (" + this._chartKind.ToString();
				sMsg = sMsg + ")";
				// Text is centred in the plot area and cut with an ellipsis when it does not fit.
				using(Font font = new Font("굴림",9, FontStyle.Regular))
				using(SolidBrush brush = new SolidBrush(Color.Black))
					this.Chart.ChartGraphic.DrawString(sMsg,font,brush,this.Chart.InnerRectangle,sFormat);
			}			
			sFormat.Dispose();
		}

		/// <summary>
		/// Frees only the graphics object; it throws if no drawing has run and graphic is still
		/// null. The bitmap in Image is not disposed here.
		/// </summary>
		public void Dispose()
		{
			graphic.Dispose();		
		}
		
		/// <summary>
		/// 시스템에서 사용되는 PalleteExec
		/// </summary>
		public  IPalette  Palette
		{
			get { return _Palette;}
			set { _Palette = value;}
		}

		/// <summary>
		/// 시스템에서 사용되는 DataSource
		/// </summary>
		public System.Data.DataTable DataSource
		{
			get {return this._DataSource;}
			set {this._DataSource=value;}
		}

		/// <summary>
		/// 시스템에서 작업할 대상 ColumnName
		/// </summary>
		public string NameColumn
		{
			get {return this._NameColumn;}
			set {this._NameColumn=value;}
		}

		/// <summary>
		/// 시스템에서 작업할 대상 ColumnName 집합
		/// </summary>
		public string[] ValueColumns
		{
			get {return this._ValueColumns;}
			set {this._ValueColumns=value;}
		}
		/// <summary>
		/// 그래프의 고유 색상을 Reseting 할 것인지에 대한 Property
		/// 이는 BrushPenSets에 영향을 줍니다.
		/// </summary>
		public bool IsGraphColorsReset
		{
			get {return this._IsGraphColorsReset;}
			set {this._IsGraphColorsReset=value;}
		}

		/// <summary>
		/// 차트의 LegendBox
		/// </summary>
		public LegendBox LegendBox
		{
			get {return this._LegendBox;}
			set {this._LegendBox=value;}
		}

		/// <summary>
		/// 차트의 Logo
		/// </summary>
		public Logo Logo
		{
			get {return this._logo;}
			set {this._logo =  value;}
		}
		/// <summary>
		/// 차트의 색깔 리스트
		/// </summary>
		public GraphItemList GraphItemList
		{
			get {return this._GraphItemList;}
			set {this._GraphItemList = value;}
		}

		/// <summary>
		/// 개체를 그리기 위한 Brush, Pen 모음
		/// </summary>
		public BrushPenSet BrushPenSet 
		{
			get {return this._BrushPenSet;}
			set {this._BrushPenSet =value;}
		}

		/// <summary>
		/// 풍선도움말 리스트
		/// </summary>
		public BalloonList BalloonList
		{
			get {return this._BalloonList;}
			set {this._BalloonList =  value;}
		}
		/// <summary>
		/// 차트의 색상 디자인 컨트롤
		/// </summary>
		public ChartDesigner Desiner 
		{
			get {return this._desiner;}
			set {this._desiner =value;}
		}

		/// <summary>
		/// 차트의 제목
		/// </summary>
		public Titles Titles 
		{
			get {return this._titles;}
			set {this._titles =value;}
		}
		/// <summary>
		/// 차트의 3D 표시 설정
		/// </summary>
		public ThreeDimention ThreeDemention
		{
			get {return this._threeDemention;}
			set {this._threeDemention =value;}
		}

		/// <summary>
		/// 차트의 좌표설정
		/// </summary>
		public CoordinateChart Coordinative
		{
			get {return this._coordinative;}
			set {this._coordinative =value;}
		}

		/// <summary>
		/// 차트 디자인 종류 (Default,Tablet)
		/// </summary>
		public ChartDesignType DesignType
		{
			get {return this._designType;}
			set {this._designType=value;}
		}

		/// <summary>
		/// 차트의 전체적인 색상 Theme 처리시 사용됩니다.
		/// </summary>
		public ThemeKind ThemeKind
		{
			get {return this._themeKind;}
			set {this._themeKind=value;}
		}

		/// <summary>
		/// 차트의 SPACE 단위 (왼쪽 ,아래쪽 마진 입니다.)
		/// </summary>
		public int Margins
		{
			get {return this._Margin;}
			set { this._Margin=value;}
		}



        /// <summary>
		/// 차트의 배경 환경 설정
		/// </summary>
		public bool IsTransParent
		{
			get {return this._IsTransparent;}
			set {this._IsTransparent = value;}
		}

		/// <summary>
		/// 차트의 Ranking  환경 설정
		/// </summary>
		public RankingChart RankChart
		{
			get {return this._rankChart;}
			set {this._rankChart =value;}
		}

		/// <summary>
		/// 차트의 수치 표시 설정
		/// </summary>
		public bool IsDisplayFigures
		{
			get {return this._IsDisplayFigures;}
			set {this._IsDisplayFigures = value;}
		}

		/// <summary>
		/// 차트 결과에 대한  Image
		/// </summary>
		public Bitmap  Image
		{
			get {return this._Image;}
			set {this._Image = value;}
		}
	
	
		/// <summary>
		/// 차트 결과에 대한 Graphic Object
		/// </summary>
		public Graphics  graphic
		{
			get {return this._graphic;}
			set {this._graphic = value;}
		}


		/// <summary>
		/// 분석기 Graph Tab 처리 환경
		/// </summary>
		public bool IsAnalsysTabView
		{
			get {return this._IsAnalsysTabView;}
			set {this._IsAnalsysTabView = value;}
		}	
	}
}
