/*
 * A Windows Forms user control that draws a chart into panel1's background image by handing all of
 * its settings to a HippoChart object. Most property setters store the new value, set CurrentMode
 * to DesignTime and call DrawDefault. DrawDefault throws away the old chart, builds a new one at
 * panel1's size, copies every setting into it and shows its image; in DesignTime mode it then
 * draws sample data on top. DrawChart with a DataTable first runs DrawDefault in Runtime mode and
 * then draws the real data. It also stores the image for copying, saving and printing. A
 * right-click menu and three small overlay panels (margins, column selection, zoom) change
 * settings and redraw with the stored DataSource, NameColumn and ValueColumns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data;
using Hippo.Utility;
using Hippo.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Hippo;
using Hippo.Controls.Form;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;
namespace Hippo.Controls.Form
{
    /// <summary>
    /// DefaultEvent makes ChartSizeChanged the event the Visual Studio designer wires up when the
    /// control is double-clicked. The control keeps one HippoChart in chart and replaces it each
    /// time DrawDefault runs.
    /// </summary>
    [ToolboxBitmap(typeof(hHippoChart), "hippoicon1")]
	[DefaultEvent("ChartSizeChanged")]
    [ToolboxItem(true)]
    [System.ComponentModel.Designer(typeof(ThemeDesigner))]
    public class hHippoChart : UserControl 
    {        
        #region 차트의 공통 프러퍼디(설정)

        /// <summary>
        /// The current drawing object. It stays null until the first DrawDefault call during
        /// construction. After that it is replaced on every redraw and disposed in Dispose(bool).
        /// Several menu handlers test it for null before doing anything.
        /// </summary>
        private HippoChart chart = null;

        #endregion

        #region 인스턴스화가 필요없는 프라퍼디

        /// <summary>
        /// Passed to every theme-aware part that Init, Reset and DrawDefault build. This class
        /// reads it but never assigns it.
        /// </summary>
        internal ThemeKind _themeKind = ThemeKind.Default;

        /// <summary>
        /// Starts at the enum's zero value. Property setters set it to DesignTime and DrawChart
        /// sets it to Runtime. DrawDefault checks it to decide whether to draw sample data, and
        /// panel1_SizeChanged checks it to decide whether to raise ChartSizeChanged.
        /// </summary>
        internal DebuggingMode CurrentMode;
       
        #endregion
               
        
        #region 차트의 공통 프라퍼디(설정) 백킹스토어

        /// <summary>
        /// Backing fields for the designer properties below. Each public setter writes one of these
        /// and then redraws through DrawDefault.
        /// </summary>
        private ChartKind _ChartKind;
        private ChartDesignType _designType;        
        private bool _IsDisplayFigures = false;
        private bool _IsTransparent = false;
        private int _Margin = 0;
        private ChartDesigner _designer;
        #endregion

        #region 차트의 공통 프라퍼디(비지니스 로직 ,즉 메소드) 백킹스토어

        #region 반드시 백킹스토어에 초기화 구문을 넣어줘야 한다.

        /// <summary>
        /// These start with explicit values. Where a DefaultValue attribute exists, as on
        /// ExpantionRate and IsDoubleClicklUse, the initial value matches it, so the designer does
        /// not serialize them unless they change.
        /// </summary>
        private bool _IsDrawSample = true;
        private bool _IsContextMenuVisible = true;
        private string _ImagePath;        
        /// <summary>
        /// Zoom multiplier applied to TempWidth and TempHeight by the trackbar and by double-click.
        /// The trackbar only produces 1 to 3.
        /// </summary>
        private int _ExpantionRate = 2;
        private bool _IsDoubleClicklUse = false;
        private bool _IsColorsReset = false;

        #endregion

        #region 반드시 백킹스토어에 초기화 구문을 넣을 필요가 없다.

        /// <summary>
        /// These have no initializer. Init creates the object-valued parts only when they are still
        /// null, and the data fields stay null until a caller sets them.
        /// </summary>
        private System.Drawing.Bitmap _Image;
        private System.Drawing.Graphics _graphic;
        private Titles _titles;
        private CoordinateChart _coordinative;
        private ThreeDimention _threedemention;
        private BrushPenSet _BrushPenSet;
        private RankingChart _rankingChart;
        private BalloonList _BalloonList;
        private GraphItemList _GraphItemList;
        private Logo _logo;
        private LegendBox _LegendBox;
        private string _FileName;
        private System.Data.DataTable _DataSource;
        private string _NameColumn;
        private string[] _ValueColumns;
        /// <summary>
        /// Only the values are read, by RemoveContextMenu, to hide menu items. The int keys just
        /// give the list its order. The same menu type may appear under two keys, and hiding an
        /// item twice has no further effect.
        /// </summary>
        private SortedList<int, ContextMenuType> _ContextMenuRemovedList;

        #endregion

        #endregion

        #region 컨트롤러 생성자

        /// <summary>
        /// InitializeComponent must come first, because Init reads printDocument1 and DrawDefault
        /// reads panel1's size. Init assigns ChartDesigner, Logo and LegendBox through their
        /// properties, and each setter redraws. So the chart is drawn several times during
        /// construction, with parts not yet created still null on the earlier passes. Those setters
        /// also leave CurrentMode at DesignTime. As a result, the final DrawDefault here draws the
        /// sample chart whenever IsDrawSample is true.
        /// </summary>
        public hHippoChart()
        {
            InitializeComponent();
            Init();
            DrawDefault();
        }

        /// <summary>
        /// Opens InitForm as a modal dialog and passes it this control. Because the method is
        /// internal, only code in the same assembly can call it.
        /// </summary>
        internal void InitTheme()
        {
            InitForm frm = new InitForm(this);
            DialogResult result = frm.ShowDialog();
            if (result == DialogResult.OK)
            {
               
            }
                
        }
        #endregion

        #region 초기화(재설정)

        /// <summary>
        /// Creates each part only when it is still null, so calling it again keeps parts that are
        /// already configured. ChartDesigner, Logo and LegendBox go through property setters and
        /// trigger a redraw. The other parts are written to fields directly or through properties
        /// that do not redraw.
        /// </summary>
        private void Init()
        {
            if (ChartDesigner == null)
            {
                this.ChartDesigner = new ChartDesigner(_themeKind);
            }
            
            if (_titles == null)
            {
                _titles = new Titles(_themeKind);
            }
            if (_coordinative == null)
            {
                _coordinative = new CoordinateChart(_themeKind);
            }
            if (Logo == null)
            {
                Logo = new Logo(_themeKind);
            }
            
            if (_rankingChart == null)
            {
                _rankingChart = new RankingChart();
            }
            if (_threedemention == null)
            {
                _threedemention = new ThreeDimention();
            }
            if (_BalloonList == null)
            {
                _BalloonList = new BalloonList();
            }
            if (_GraphItemList == null)
            {
                _GraphItemList = new GraphItemList(_themeKind);
            }
            if (LegendBox == null)
            {
                LegendBox = new LegendBox();
            }
            if (BrushPenSet == null)
            {
                // BrushPenSet has no setter, so the field is written directly. It captures the
                // transparency, chart kind and theme in effect at this moment. Later changes to
                // those properties do not rebuild it; only Reset does.
                _BrushPenSet = new BrushPenSet(IsTransParent,_ChartKind,_themeKind);
            }
            if (_ContextMenuRemovedList == null)
            {
                _ContextMenuRemovedList = new SortedList<int, ContextMenuType>();
            }
            if (PrintInfo == null) 
            {
                PrintInfo = new PrintInfo();
            }
            if (PageSetting == null)
            {
                // The new PageSettings is replaced right away by whatever
                // printDocument1.DefaultPageSettings returns. Print later assigns PageSetting back
                // onto printDocument1.
                PageSetting = new System.Drawing.Printing.PageSettings();
                PageSetting = printDocument1.DefaultPageSettings;
            }
            if (PrinterSetting == null)
            {
                // As with PageSetting, the new object is replaced by printDocument1's own
                // PrinterSettings, which Print copies back before printing.
                PrinterSetting = new System.Drawing.Printing.PrinterSettings();
                PrinterSetting = printDocument1.PrinterSettings;
            }

        }

        /// <summary>
        /// Rebuilds the chart, titles, legend, coordinates, ranking, designer, balloons, graph
        /// items and 3D settings with fresh defaults. It then clears figures, transparency and
        /// margins. Each property assignment triggers its own DrawDefault, and the final call draws
        /// with everything at default values. ChartKind, DesignType, Logo, PrintInfo, the data
        /// source fields and ContextMenuRemovedList are kept as they were.
        /// </summary>
        public void Reset()
        {            
            chart = new HippoChart(this.ChartKind, _themeKind, panel1.Width, panel1.Height);
            
            this.Titles = new Titles(_themeKind);
            this.LegendBox = new LegendBox();
            Coordinative = new CoordinateChart(_themeKind);
            this.RankingChart = new RankingChart();
            this.ChartDesigner = new ChartDesigner(_themeKind);            
            this.BalloonList = new BalloonList();
            // Unlike Init, this builds GraphItemList without passing _themeKind.
            this.GraphItemList = new GraphItemList();
            Threedemention = new ThreeDimention();
                       
            // Rebuilt with transparency false, to match the IsTransParent = false assignment that
            // follows.
            _BrushPenSet = new BrushPenSet(false,this.ChartKind,_themeKind);
            IsDisplayFigures = false;
            IsTransParent = false;
            Margins = 0;
            DrawDefault();
            
        }
        /// <summary>
        /// Brings the menu check marks in line with property values that the designer or host code
        /// set before the control loaded. For DesignType, only the matching item is checked; the
        /// other items keep their designer default of unchecked.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Threedemention.Is3D) 
            {
                is3dToolStripMenuItem.Checked = true;
            }
            else 
            {
                is3dToolStripMenuItem.Checked = false;
            }
            if (IsTransParent)
            {
                transToolStripMenuItem1.Checked = true;
            }
            else 
            {
                transToolStripMenuItem1.Checked = false;
            }

            if (IsDisplayFigures)
            {
                isfigureToolStripMenuItem.Checked = true;
            }
            else 
            {
                isfigureToolStripMenuItem.Checked = false;
            }
            // The text box has MaxLength 2, so the user can only type margins from 0 to 99.
            txtMaginsVal.Text = Margins.ToString();

            if (this.ChartDesigner.IsDisplayLegendBox) 
            {
                legendToolStripMenuItem.Checked = true;
            }
            else 
            {
                legendToolStripMenuItem.Checked = false;
            }
            // Checks exactly one legend-location item to match LegendBox.LegendLocation.
            ChangeLegendBoxloc();
            if (DesignType == ChartDesignType.Designable) 
            {
                desinableToolStripMenuItem.Checked = true;
            }
            else if (DesignType == ChartDesignType.Default)
            {
                defaultToolStripMenuItem.Checked = true;
            }
            else if (DesignType == ChartDesignType.Classic)
            {
                classicToolStripMenuItem.Checked = true;
            }
            else if (DesignType == ChartDesignType.Folder)
            {
                folderToolStripMenuItem.Checked = true;
            }
          
            // Checks the chart-kind menu item that matches ChartKind.
            ChangeChartKindConMenu();
        }

        /// <summary>
        /// Nothing is drawn here. The chart appears as panel1's stretched background image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        #endregion   
        #region 컨트롤러 속성
        /// <summary>
        /// Read-only. It is only built in Init and Reset.
        /// </summary>
        [Browsable(false)]
        public BrushPenSet BrushPenSet 
        {
            get
            {
                return _BrushPenSet;
            }
        }
        /// <summary>
        /// Like the other designer properties, assigning a new object redraws, but changing members
        /// of the existing Titles object does not. Those changes only show on the next DrawDefault
        /// or DrawChart.
        /// </summary>
        [Description("차트 제목입니다.")]
        [Browsable(true)]
        [Category("HippoChart Design")]
        [Editor(typeof(TitleEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Hippo.Controls.Form.Titles Titles
        {
            get
            {
                return _titles;
            }
            set
            {
                _titles = value;
               
                // This runs even when the property is set at runtime. In that case DrawDefault
                // draws the sample chart if IsDrawSample is true, and the host must call DrawChart
                // to show real data and return to Runtime mode.
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// Raised by panel1_SizeChanged, but only when CurrentMode is not DesignTime.
        /// </summary>
        [Category("HippoChart Event")]
        [Browsable(true)]
        [Description("차트 사이즈가 변경될때 발생합니다.")]
        public event EventHandler ChartSizeChanged;

        

        /// <summary>
        /// DrawChart and SetThisFormEnabled read this when attaching contextMenuStrip1. Setting it
        /// to false does not detach a menu that is already attached.
        /// </summary>
        [Browsable(true)]
        [Description("차트 실행 후 마우스 오른쪽 버튼 기능의 사용 여부")]
        [Category("HippoChart Option")]
        public bool IsContextMenuVisible
        {
            get
            {
                return _IsContextMenuVisible;
            }
            set
            {
                _IsContextMenuVisible = value;
                
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// The legend-location menu handlers change LegendLocation on this object in place and then
        /// redraw.
        /// </summary>
        [Category("HippoChart Design")]
        [Browsable(true)]
        [Description("범례를 설정합니다.")]
        [Editor(typeof(LegendBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public LegendBox LegendBox
        {
            get
            {
                return _LegendBox;
            }
            set
            {
                _LegendBox = value;
               
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// Hidden from the property grid but still copied into each new chart by DrawDefault.
        /// </summary>
        [Category("HippoChart Design")]
        [Description("로고 - 차트 하단 텍스트 설정")]
        [Browsable(false)]
        public Logo Logo
        {
            get
            {
                return _logo;
            }
            set
            {                
                _logo = value;               
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        
        /// <summary>
        /// Only matters in DesignTime mode. DrawDefault skips the sample when CurrentMode is
        /// Runtime.
        /// </summary>
        [Browsable(true)]
        [Category("HippoChart Option")]
        [Description("샘플 데이터를 그릴 것인가 여부(배포시 false)")]
        public bool IsDrawSample
        {
            get
            {
                return _IsDrawSample;
            }
            set
            {
                _IsDrawSample = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// panel1_DoubleClick checks this. When it is false, double-clicking the chart does
        /// nothing.
        /// </summary>
        [Browsable(true)]
        [Description("더블클릭 확대 기능을 사용할 것인가 여부")]
        [DefaultValue(false)]
        [Category("HippoChart Option")]
        public bool IsDoubleClicklUse
        {
            get
            {
                return _IsDoubleClicklUse;
            }
            set
            {
                _IsDoubleClicklUse = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// Panel size while zoomed is TempWidth and TempHeight times this value. For example, a
        /// base of 400x270 at rate 3 gives 1200x810. Code may set values outside the trackbar's 1
        /// to 3 range.
        /// </summary>
        [Browsable(true)]
        [Category("HippoChart Setup")]
        [Description("확대 배율을 설정합니다.")]
        [DefaultValue(2)]
        [Editor(typeof(ExpantionRateEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int ExpantionRate
        {
            get
            {
                return _ExpantionRate;
            }
            set
            {
                _ExpantionRate = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        /// <summary>
        /// SaveImage() puts this directly in front of the file name without adding a separator, so
        /// it needs a trailing path separator. The field starts null, and then the name is
        /// relative. The setter does not redraw.
        /// </summary>
        [Category("HippoChart Design")]
        [Description("차트 이미지를 저장할 경로입니다.")]
        [DefaultValue(@"C:\")]
        [Editor(typeof(PathEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public string ImagePath
        {
            get
            {
                return _ImagePath;
            }
            set
            {
                _ImagePath = value;
            }
        }

        /// <summary>
        /// The legend toggle flips IsDisplayLegendBox on this same object, which DrawDefault also
        /// hands to the chart as Desiner.
        /// </summary>
        [Category("HippoChart Design")]
        [Description("차트의 기본 바탕 디자인을 설정합니다.")]        
        [Editor(typeof(ChartEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public ChartDesigner ChartDesigner
        {
            get
            {
                return _designer;
            }
            set
            {
                _designer = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        /// <summary>
        /// The field starts at the enum's zero value. DefaultValue only affects designer
        /// serialization and Reset in the property grid. The design-type menu handlers change this
        /// property and then redraw.
        /// </summary>
        [Description("차트의 디자인 형태를 설정합니다.")]
        [DefaultValue(ChartDesignType.Designable)]
        [Category("HippoChart Design")]
        [Browsable(true)]
        public ChartDesignType DesignType
        {
            get
            {
                return _designType;
            }
            set
            {
                _designType = value;
                
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        /// <summary>
        /// Changing the kind rebuilds the chart through DrawDefault but leaves BrushPenSet as it
        /// was.
        /// </summary>
        [Category("HippoChart Design")]
        [Browsable(true)]
        [Description("차트의 종류를 결정합니다.")]
        public ChartKind ChartKind
        {
            get
            {
                return _ChartKind;
            }
            set
            {
                _ChartKind = value;
             
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        /// <summary>
        /// Copied into chart.Margins on each DrawDefault. The margins overlay sets it by parsing
        /// txtMaginsVal.
        /// </summary>
        [Editor(typeof(MarginEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Description("그래프가 그려질 영역의 여백입니다.")]
        [Category("HippoChart Design")]
        [Browsable(true)]
        public int Margins
        {
            get
            {
                return _Margin;
            }
            set
            {
                _Margin = value;
               
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        /// <summary>
        /// Also set by the transparency menu toggle, which then redraws a second time through
        /// DrawChart.
        /// </summary>
        [DefaultValue(false)]
        [Description("투명도 설정 여부")]
        [Category("HippoChart Design")]
        [Browsable(true)]
        public bool IsTransParent
        {
            get
            {
                return _IsTransparent;
            }
            set
            {
                _IsTransparent = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }
        
        /// <summary>
        /// The 3D menu toggle changes Is3D on this object without going through the setter, so only
        /// the following DrawChart redraws.
        /// </summary>
        [Description("3D 효과 설정")]
        [Browsable(true)]
        [Category("HippoChart Design")]
        [DefaultValue(true)]
        [Editor(typeof(ThreeDimentionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ThreeDimention Threedemention
        {
            get 
            {
                return _threedemention;
            }
            set 
            {
                _threedemention = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }        
        }   

        /// <summary>
        /// Passed to the chart as is on every DrawDefault. Changing its members needs a redraw
        /// before they show.
        /// </summary>
        [Category("HippoChart Setup")]
        [Editor(typeof(CoordinativeEditor), typeof(System.Drawing.Design.UITypeEditor))]       
        [Browsable(true)]
        [Description("좌표설정 - 일부차트 설정필요없음")]
        [DefaultValue(true)]
        public CoordinateChart Coordinative 
        {
            get
            {
                return _coordinative;
            }
            set
            {
                _coordinative = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }        

        /// <summary>
        /// Copied into chart.RankChart on each DrawDefault.
        /// </summary>
        [Category("HippoChart Setup")]        
        [Description("랭킹차트 설정 - 일부차트 설정필요없음")]
        [DefaultValue(true)]
        [Editor(typeof(RankingChartEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public RankingChart RankingChart 
        {
            get 
            {
                return _rankingChart;
            }
            set 
            {
                _rankingChart = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        /// <summary>
        /// Also set by the figures menu toggle, which compares against the chart's copy of the
        /// value.
        /// </summary>
        [Description("수치 표시 여부")]
        [DefaultValue(false)]
        [Category("HippoChart Design")]
        [Browsable(true)]
        public bool IsDisplayFigures 
        {
            get
            {
                return _IsDisplayFigures;
            }
            set 
            {
                _IsDisplayFigures = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }    
        /// <summary>
        /// Copied into chart.GraphItemList on each DrawDefault.
        /// </summary>
        [Category("HippoChart Design")]
        [Editor(typeof(GraphItemCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]        
        [Description("차트의 색상 리스트")]
        [Browsable(true)]
        public GraphItemList GraphItemList
        {
            get
            {
                return _GraphItemList;
            }
            set
            {
                _GraphItemList = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }       

        
        /// <summary>
        /// Copied into chart.IsGraphColorsReset on each DrawDefault.
        /// </summary>
        [Category("HippoChart Option")]
        [Browsable(true)]
        [Description("그래프 색상을 재설정(초기화)할 것인가 여부")]
        [DefaultValue(false)]
        public bool IsGraphColorsReset
        {
            get
            {
                return _IsColorsReset;
            }
            set
            {
                _IsColorsReset = value;
                CurrentMode = DebuggingMode.DesignTime;
                DrawDefault();
            }
        }

        #endregion

        #region 콘트롤러 속성 (DesignTime 동안만 출현)

        /// <summary>
        /// Read by Print. When true, Print shows only the preview dialog. When false, it goes
        /// through PrintFrm, the print dialog and then the preview.
        /// </summary>
        private bool _IsDirectPrint = false;

        /// <summary>
        /// The setter stores the value without redrawing, since it only affects printing.
        /// </summary>
        [DefaultValue(false)]
        [Category("HippoChart Option")]
        [Browsable(true)]
        [Description("프린트를 설정 없이 바로 출력할것인지 여부")]
        public bool IsDirectPrint 
        {
            get {
                return _IsDirectPrint;
            }
            set {
                _IsDirectPrint = value;
            }
        }
        #endregion
#region test 프라퍼디

        /// <summary>
        /// 테스트용(차트 이미지)
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Bitmap Image 
        {
            // Updated after every draw to the chart's current image. CopyToClipboard and
            // panel1_DoubleClick read it.
            get 
            {
                return _Image;
            }
            set 
            {
                _Image = value;
            }
        }
        /// <summary>
        /// test용
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Graphics graphic 
        {
            // Updated alongside Image after every draw to the chart's graphic.
            get 
            {
                return _graphic;
            }
            set 
            {
                _graphic = value;
            }
        }

        /// <summary>
        /// The setter does not redraw. The new list reaches the chart on the next DrawDefault.
        /// </summary>
        [Browsable(false)]
        public BalloonList BalloonList 
        {
            get
            {
                return _BalloonList;
            }
            set 
            {
                _BalloonList = value;
            }
        }
        /// <summary>
        /// Read-only. Both SaveImage overloads set it before they try to save, so it holds the
        /// attempted name even when the save fails.
        /// </summary>
        [Browsable(false)]
        public string FileName 
        {
            get
            {
                return _FileName;
            }
        }
        /// <summary>
        /// The setter does not redraw. DrawChart() and every menu handler redraw from this stored
        /// table.
        /// </summary>
        [Browsable(false)]
        public System.Data.DataTable DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;

            }





        }
        /// <summary>
        /// Name column used by the parameterless DrawChart and by the menu handlers.
        /// </summary>
        [Browsable(false)]
        public string NameColumn
        {
            get
            {
                return _NameColumn;

            }
            set
            {
                _NameColumn = value;
            }
        }
        /// <summary>
        /// DrawSeletedData replaces this with the checked subset when the column-selection panel
        /// closes.
        /// </summary>
        [Browsable(false)]
        public string[] ValueColumns
        {
            get
            {
                return _ValueColumns;
            }
            set
            {
                _ValueColumns = value;
            }
        }

        /// <summary>
        /// Applied on every DrawChart call through RemoveContextMenu. Taking an entry out later
        /// does not make its menu item visible again.
        /// </summary>
        [Browsable(false)]
        public SortedList<int, ContextMenuType> ContextMenuRemovedList
        {
            get
            {
                return _ContextMenuRemovedList;
            }
            set
            {
                _ContextMenuRemovedList = value;
            }
        }
        #endregion
        #region 프린트를 위한 PrintInformation PrintDocument을 설정하기 위한 프라퍼디
        /// <summary>
        /// DrawChart sets its Image. printDocument1_PrintPage reads its title, memo, fonts, colors
        /// and image.
        /// </summary>
        private PrintInfo _PrintInfo;        
        [Browsable(false)]
        public PrintInfo PrintInfo
        {
            get
            {
                return _PrintInfo;
            }
            set
            {
                _PrintInfo = value; 
            }
        }

        /// <summary>
        /// Copied onto printDocument1.DefaultPageSettings at the start of each Print.
        /// </summary>
        private PageSettings _PageSetting;

        [Browsable(false)]
        public PageSettings PageSetting
        {
            get
            {
                return _PageSetting;
            }
            set
            {
                _PageSetting = value;
            }
        }
        /// <summary>
        /// Copied onto printDocument1.PrinterSettings at the start of each Print.
        /// </summary>
        private System.Drawing.Printing.PrinterSettings _PrinterSetting;
        [Browsable(false)]
        public PrinterSettings PrinterSetting
        {
            get
            {
                return _PrinterSetting;
            }
            set
            {
                _PrinterSetting = value;
            }
        }
        #endregion
        #region 메소드

        /// <summary>
        /// Snapshot of ValueColumns taken the first time the column-selection panel opens. Later
        /// openings reuse the check boxes built from it.
        /// </summary>
        string[] SelectableColumns=null;
        /// <summary>
        /// Counts openings of the column-selection panel. Only the first opening builds its check
        /// boxes.
        /// </summary>
        int ClickCount = 0;
        /// <summary>
        /// Base panel width, captured at the first DrawChart. Until then it is 0, so zooming before
        /// any DrawChart sizes the panel to 0.
        /// </summary>
        int TempWidth = 0;
        int TempHeight = 0;
        /// <summary>
        /// Counts DrawChart calls. Only the first call records TempWidth and TempHeight, so
        /// resizing the control later does not change the zoom base.
        /// </summary>
        int DrawChartCount = 0;
        #region 차트 그리기

        /// <summary>
        /// Raises ChartSizeChanged if any handler is attached. Derived controls can override this
        /// to react before or instead of raising it.
        /// </summary>
        protected virtual void OnChartSizeChanged(EventArgs e)
        {
            if (ChartSizeChanged != null)
            {
                ChartSizeChanged(this, e);
            }
        }

        /// <summary>
        /// Disposes the old chart only when its graphic is non-null. It then builds a chart at
        /// panel1's current size and copies every setting and the data fields into it. It draws the
        /// default frame and shows the result. In DesignTime mode with IsDrawSample true, it also
        /// draws the sample series on the same chart.
        /// </summary>
        public void DrawDefault()
        {
            if (chart != null && chart.graphic != null)
            {
                chart.Dispose();
            }
            chart = new HippoChart(this.ChartKind, _themeKind, panel1.Width, panel1.Height);
            chart.ThreeDemention = Threedemention;
            chart.RankChart = this.RankingChart;
            chart.IsDisplayFigures = IsDisplayFigures;
            chart.IsTransParent = IsTransParent;
            chart.Margins = Margins;
            chart.DesignType = DesignType;
            chart.BalloonList = this.BalloonList;
            chart.GraphItemList = this.GraphItemList;
            chart.LegendBox = this.LegendBox;
            chart.IsGraphColorsReset = IsGraphColorsReset;
            chart.Coordinative = Coordinative;
            chart.Titles = this.Titles;
            chart.Desiner = this.ChartDesigner;
            chart.Logo = this.Logo;
            chart.DataSource = DataSource;
            chart.NameColumn = NameColumn;
            chart.ValueColumns = ValueColumns;          
            chart.DrawDefault();
            // panel1 stretches its background image, and the image is built at panel1's size, so
            // it fills the panel exactly.
            panel1.BackgroundImage = chart.Image;            
            // Refresh repaints right away rather than waiting for the next paint message.
            this.Refresh();
            Image = chart.Image;
            graphic = chart.graphic;
            // Every setter switches to DesignTime, so a property change made at runtime also shows
            // sample data here until DrawChart runs again.
            if (CurrentMode == DebuggingMode.DesignTime && IsDrawSample)
            {
                DrawSampleChart();
            }

        }

        /// <summary>
        /// Redraws from the stored DataSource, NameColumn and ValueColumns. The zoom trackbar and
        /// double-click zoom use this after resizing the panel.
        /// </summary>
        public void DrawChart()
        {
            DrawChart(DataSource, NameColumn, ValueColumns);
        }
        /// <summary>
        /// Reads the table through excel.GetExcelData. The params array lets callers list value
        /// columns as separate arguments.
        /// </summary>
        public void DrawChart(Excel excel, string NameColumn, params string[] ValueColumns)
        {
            DrawChart(excel.GetExcelData(), NameColumn, ValueColumns);
        }
        /// <summary>
        /// Reads the table through access.GetData and draws it like the DataTable overload.
        /// </summary>
        public void DrawChart(Access access, string NameColumn, params string[] ValueColumns)
        {
            DrawChart(access.GetData(), NameColumn, ValueColumns);
        }

        /// <summary>
        /// Hides removed menu items, then stores the source and columns so menu redraws can reuse
        /// them. It then switches to Runtime mode so DrawDefault skips the sample, and draws the
        /// data on the fresh chart. Finally it publishes the image to the panel, Image, graphic and
        /// PrintInfo.
        /// </summary>
        public void DrawChart(DataTable ChartSource, string nameColumn, params string[] valueColumns)
        {
            RemoveContextMenu();
            DataSource = ChartSource;
            NameColumn = nameColumn;
            ValueColumns = valueColumns;
            CurrentMode = DebuggingMode.Runtime;
            DrawDefault();               
            // This draws on the chart DrawDefault just built. Calling it without that step would
            // draw over the previous image.
            chart.DrawChart(ChartSource, nameColumn, valueColumns);
            panel1.BackgroundImage = chart.Image;            
            this.Refresh();
            Image = chart.Image;
            graphic = chart.graphic;
            // Printing reads PrintInfo.Image for the size and position of the chart, so it must be
            // set before Print runs.
            this.PrintInfo.Image = chart.Image;//프린트용 이미지 설정
            if (IsContextMenuVisible) 
            {
                // The menu is attached only after the first successful draw, so it is not
                // available before data is drawn.
                panel1.ContextMenuStrip = contextMenuStrip1;
            }
            // On the first call the panel size becomes the zoom base. For example, a 400x270 panel
            // at ExpantionRate 2 zooms to 800x540.
            DrawChartCount++;
            if (DrawChartCount == 1) 
            {
                TempWidth = panel1.Width;
                TempHeight = panel1.Height;
                
            }
        }
        
        #endregion        

        
        #endregion

        #region 이벤트
        
                
        /// <summary>
        /// Suggests a default name of "hippoChart", a 12-digit timestamp of year, month, day, hour,
        /// minute and second, and ".Png". If the user confirms, it saves panel1's background as
        /// PNG. Any exception during the save is swallowed, so a failed save shows nothing.
        /// </summary>
        private void imageToolStripMenuItem_Click(object sender, EventArgs e)
        {

            saveFileDialog1.FileName = "hippoChart" + System.DateTime.Now.ToString("yyMMddHHmmss") + ".Png";
            saveFileDialog1.Filter = "image files (*.png)|*.png";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.InitialDirectory = @"C:\Documents and Settings\chartuser\My Documents\My Pictures";
            saveFileDialog1.Title = "히포차트 저장";
           Bitmap b;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {   
                    // The cast relies on the background being the Bitmap that chart.Image
                    // supplied.
                    b = (Bitmap)panel1.BackgroundImage;
                    b.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                }
                catch
                {
                    
                }
            }
            

        }      

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }       

        /// <summary>
        /// Every resize of panel1, including zoom and Dock changes, rebuilds the chart at the new
        /// size through DrawDefault. This handler does not call DrawChart itself. In Runtime mode
        /// it raises ChartSizeChanged so the host is told about the new size.
        /// </summary>
        private void panel1_SizeChanged(object sender, EventArgs e)
        {
            
            DrawDefault();
            if (CurrentMode == DebuggingMode.DesignTime)
            {


            }
            else 
            {
                OnChartSizeChanged(new EventArgs());
            
            }
        }

        private void hHippoChart_Paint(object sender, PaintEventArgs e)
        {
           
        }

        #endregion
        #region 컨텍스트 메뉴의 테그할당

        /// <summary>
        /// Maps each ContextMenuType value to one top-level menu item and hides it. Tools hides
        /// both zoom and print, and Columns hides column selection. Items are only ever hidden
        /// here, never shown again.
        /// </summary>
        private void RemoveContextMenu() 
        {
            foreach (var item in ContextMenuRemovedList)
            {
                if (item.Value == ContextMenuType.ChartKind)
                {
                    chartsToolStripMenuItem.Visible = false;
                }
                else if (item.Value == ContextMenuType.Columns)
                {
                    selectToolStripMenuItem.Visible = false;
                }
                else if (item.Value == ContextMenuType.Copy)
                {
                    copyToolStripMenuItem1.Visible = false;
                }
                else if (item.Value == ContextMenuType.DesingType)
                {
                    designTypeToolStripMenuItem.Visible = false;
                }
                else if (item.Value == ContextMenuType.Effect)
                {
                    effectToolStripMenuItem.Visible = false;

                }
                else if (item.Value == ContextMenuType.LegendBox)
                {
                    legendToolStripMenuItem.Visible = false;

                }
                else if (item.Value == ContextMenuType.Margins)
                {
                    marginsToolStripMenuItem.Visible = false;

                }
                else if (item.Value == ContextMenuType.Save)
                {
                    imageToolStripMenuItem.Visible = false;
                }
                else if (item.Value == ContextMenuType.Tools)
                {
                    toolToolStripMenuItem.Visible = false;
                }
            }
        }

        #endregion
        #region 컨트롤러 내부적으로 사용하는 기능

        /// <summary>
        /// Draws the GetSampleData table on the current chart, with X as the name column and Sample
        /// as the value column. It updates Image and graphic but leaves PrintInfo.Image unchanged.
        /// </summary>
        private void DrawSampleChart()
        {
            chart.DrawChart(GetSampleData(), "X", "Sample");
            panel1.BackgroundImage = chart.Image;
            
            this.Refresh(); 
            Image = chart.Image;
            graphic = chart.graphic;
        }

        /// <summary>
        /// Builds ImagePath + "hippoChart" + a 12-digit timestamp + ".Png" and saves panel1's
        /// background in that file as PNG. It returns false on any exception, including a missing
        /// image or an unwritable path.
        /// </summary>
        public bool SaveImage()
        {
            try
            {
                _FileName = ImagePath + "hippoChart" + System.DateTime.Now.ToString("yyMMddHHmmss") + ".Png";
                Bitmap b;
                b = (Bitmap)panel1.BackgroundImage;
                b.Save(FileName, System.Drawing.Imaging.ImageFormat.Png);
                return true;
            }
            catch
            {
                return false;
            }        
        }
        /// <summary>
        /// Saves panel1's background to the given full path in the given format. FileName records
        /// the path before the attempt, and the method returns false on any exception.
        /// </summary>
        public bool SaveImage(string FullFileName,System.Drawing.Imaging.ImageFormat Extention)
        {
            try
            {
                _FileName = FullFileName;
                Bitmap b;
                b = (Bitmap)panel1.BackgroundImage;
                b.Save(FullFileName, Extention);
                return true;
            }
            catch
            {
                return false;
            }        
        }

        #region 샘플 데이터 보여주기.

        /// <summary>
        /// Builds five rows named S1 to S5. The value is 10*(i+1) minus i on even i and plus i on
        /// odd i. Traced through i = 0 to 4, this gives 10, 21, 28, 43 and 46, stored as strings in
        /// untyped (string) columns. AcceptChanges marks the rows unchanged before the table is
        /// returned.
        /// </summary>
        protected DataTable GetSampleData()
        {
            DataTable d = new DataTable();
            d.Columns.Add("X");
            d.Columns.Add("Sample");
            int sign = 0;
            for (int i = 0; i < 5; i++)
            {
                DataRow r = d.NewRow();
                r["X"] = "S" + Convert.ToString(i + 1);
                if (i % 2 == 0)
                {
                    sign = 1;
                }
                else
                {
                    sign = -1;
                }
                r["Sample"] = Convert.ToString(10 * (i + 1) - sign * i);
                d.Rows.Add(r);
            }
            d.AcceptChanges();
            return d;
        }        
        #endregion


        #endregion       
        
        #region 자동으로 생성된 이벤트

        /// <summary>
        /// Does nothing until a chart exists. Setting ChartKind redraws in DesignTime mode. The
        /// menu checks are updated, and DrawChart then redraws the stored data in Runtime mode.
        /// This call has no try/catch, so an exception from DrawChart, for example with no
        /// DataSource, reaches the click handler.
        /// </summary>
        private void ChangeChart(ChartKind kind)
        {
            if (this.chart != null) 
            {
                this.ChartKind = kind;
                ChangeChartKindConMenu();
                DrawChart(DataSource, NameColumn, ValueColumns);
            }            
        }
        /// <summary>
        /// Builds one checkbox row per column in SelectableColumns. panItem1 is reused as row 0
        /// and moved into panDataSeleted.
        /// </summary>
        private void AddColumnsInSelectPanel(string[] ValueColums)
        {
            // Clearing removes the earlier rows. Adding panItem1 here moves it out of panel1,
            // where the designer placed it.
            panDataSeleted.Controls.Clear();            
            panItem1.Visible = true;
            panItem1.Left = 6;
            panItem1.Top = 3;
            panDataSeleted.Controls.Add(panItem1);
            // index is the row position. Row 0 reuses the designer's panItem1 and chkItem1, and
            // later rows copy their size and position.
            int index = 0;
            if (SelectableColumns != null && SelectableColumns.Length > 0)
            {
                // Each row adds 26 pixels below the panel's top padding of 20. Three columns give
                // 3*26+20 = 98.
                panSelect.Height = SelectableColumns.Length * 26 + panSelect.Padding.Top;
                foreach (string str in SelectableColumns)
                {
                    if (index == 0)
                    {
                        // The first column is always checked, whether or not it is in
                        // ValueColumns.
                        chkItem1.Text = str;
                        chkItem1.Checked = true;
                    }
                    else
                    {
                        Panel item = new Panel();
                        item.Tag = index.ToString();
                        item.Width = panItem1.Width;
                        item.Height = panItem1.Height;
                        item.Left = panItem1.Left;
                        // Rows are spaced by the template height plus 2. With panItem1 at Top 3
                        // and height 22, row 2 sits at 3 + 2*24 = 51.
                        item.Top = panItem1.Top + index * (panItem1.Height + 2);

                        CheckBox chk = new CheckBox();
                        chk.Tag = index.ToString();
                        chk.Text = str;
                        chk.Left = chkItem1.Left;
                        chk.Top = chkItem1.Top;
                        chk.Height = chkItem1.Height;
                        chk.Width = chkItem1.Width;
                        // Later rows start checked only if their column is among the currently
                        // drawn ValueColumns.
                        foreach (string col in ValueColumns)
                        {
                            if (col == str)
                            {
                                chk.Checked = true;
                                break;
                            }
                        }
                        item.Controls.Add(chk);
                        panDataSeleted.Controls.Add(item);
                    }
                    index++;
                }
            }

        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
           
        }
        private void chkItem1_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// First counts the checked boxes, then fills an array of exactly that size in control
        /// order. That order matches the order of SelectableColumns. Children that are not a Panel
        /// holding a CheckBox first are skipped by the empty catch. If nothing is checked, no
        /// redraw happens and the chart keeps its previous columns.
        /// </summary>
        private void DrawSeletedData()
        {
            string[] values = null;
            int count = 0;
            foreach (Control cont in panDataSeleted.Controls)
            {
                try
                {
                    Panel panitem = (Panel)cont;
                    CheckBox chk = (CheckBox)panitem.Controls[0];
                    if (chk.Checked)
                        count++;
                }
                catch
                {
                }
            }
            values = new string[count];
            count = 0;
            foreach (Control col in panDataSeleted.Controls)
            {
                try
                {
                    Panel panitem = (Panel)col;
                    CheckBox chk = (CheckBox)panitem.Controls[0];
                    if (chk.Checked)
                    {
                        values.SetValue(chk.Text, count);
                        count++;
                    }
                }
                catch 
                {
                    
                }
            }
            if (values != null && values.Length > 0)
            {
                // This replaces ValueColumns with the checked subset. SelectableColumns keeps the
                // full original list for later openings.
                DrawChart(DataSource, NameColumn, values);
            }
        }
        /// <summary>
        /// Each chart-kind item passes one ChartKind to ChangeChart.
        /// </summary>
        private void lineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Line);
        }

        private void columnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Column);
        }

        private void pieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Pie);
        }
        private void starToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Star);
        }
        private void circularToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Circular);
        }
        /// <summary>
        /// This item, labelled as a horizontal column chart, maps to ChartKind.Bar.
        /// </summary>
        private void ganttToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Bar);
        }

        private void pylamidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Pylamid);
        }
        private void stepToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Step);
        }
        private void scatterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Scatter);
        }
        private void doughnutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Doughnut);
        }
        /// <summary>
        /// This item maps to ChartKind.Gantt. The designer hides it, as it does the Star item.
        /// </summary>
        private void ganttToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Gantt);
        }
        private void coneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeChart(ChartKind.Cone);
        }

        /// <summary>
        /// Checks an item when its Name contains the lowercase ChartKind name, and unchecks it
        /// otherwise. For example, Line becomes "line", which is found in "lineToolStripMenuItem".
        /// Items that are not ToolStripMenuItem fail the cast and are skipped.
        /// </summary>
        private void ChangeChartKindConMenu()
        {
            foreach (var item in chartsToolStripMenuItem.DropDownItems)
            {
                try
                {
                    ToolStripMenuItem i = (ToolStripMenuItem)item;

                    if (i.Name.IndexOf(ChartKind.ToString().ToLower()) > -1)
                    {
                        i.Checked = true;
                    }
                    else
                    {
                        i.Checked = false;
                    }
                }
                catch
                {
                }
            }

        }

        #endregion
    #region 컨텍스트 메뉴에서 사용하는 오버라이드 속성

        /// <summary>
        /// Checks exactly one of the three location items for Default, Bottom or Top. Any other
        /// location value leaves the checks unchanged.
        /// </summary>
        private void ChangeLegendBoxloc() 
        {
            if (LegendBox.LegendLocation == LegendLocation.Default) 
            {
                defaultToolStripMenuItem1.Checked = true;
                bottomToolStripMenuItem.Checked = false;
                topToolStripMenuItem.Checked = false;
            }
            else if (LegendBox.LegendLocation == LegendLocation.Bottom)
            {
                defaultToolStripMenuItem1.Checked = false;
                bottomToolStripMenuItem.Checked = true;
                topToolStripMenuItem.Checked = false;
            }
            else if (LegendBox.LegendLocation == LegendLocation.Top)
            {
                defaultToolStripMenuItem1.Checked = false;
                bottomToolStripMenuItem.Checked = false;
                topToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Closes the margins overlay. It re-attaches the menu, then parses txtMaginsVal; text that
        /// is not a whole number keeps the old Margins. If the text is "15", for example, Margins
        /// becomes 15 and the setter redraws, after which DrawChart redraws the data. Errors from
        /// either step are swallowed.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            SetThisFormEnabled(true);
            if (chart != null) 
            {

                try
                {
                    Margins = int.Parse(txtMaginsVal.Text.Trim());
                }
                catch 
                {
                    
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }
                
            }
            panMargins.Visible = false;

        }

        private void dToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        private void transToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void figureToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void legendToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Compares against the design type the chart was last built with. It updates the property
        /// and the check marks only when the type changes, but always redraws and swallows any
        /// error.
        /// </summary>
        private void desinableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart != null) 
            {
                if (chart.DesignType != ChartDesignType.Designable) 
                {
                    DesignType = ChartDesignType.Designable;
                    desinableToolStripMenuItem.Checked = true;
                    defaultToolStripMenuItem.Checked = false;
                    classicToolStripMenuItem.Checked = false;
                    folderToolStripMenuItem.Checked = false;
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }
            }

        }

        /// <summary>
        /// Same pattern as the Designable item, for ChartDesignType.Default.
        /// </summary>
        private void defaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart.DesignType != ChartDesignType.Default) 
            {
                DesignType = ChartDesignType.Default;
                desinableToolStripMenuItem.Checked = false;
                defaultToolStripMenuItem.Checked = true;
                classicToolStripMenuItem.Checked = false;
                folderToolStripMenuItem.Checked = false;
            }
            try
            {
                DrawChart(DataSource, NameColumn, ValueColumns);
            }
            catch 
            {
                
            }
        }

        /// <summary>
        /// Same pattern, for ChartDesignType.Classic.
        /// </summary>
        private void classicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart.DesignType != ChartDesignType.Classic) 
            {
                DesignType = ChartDesignType.Classic;
                desinableToolStripMenuItem.Checked = false;
                defaultToolStripMenuItem.Checked = false;
                classicToolStripMenuItem.Checked = true;
                folderToolStripMenuItem.Checked = false;
            }
            try
            {
                DrawChart(DataSource, NameColumn, ValueColumns);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Same pattern, for ChartDesignType.Folder.
        /// </summary>
        private void folderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart.DesignType != ChartDesignType.Folder) 
            {
                DesignType = ChartDesignType.Folder;
                desinableToolStripMenuItem.Checked = false;
                defaultToolStripMenuItem.Checked = false;
                classicToolStripMenuItem.Checked = false;
                folderToolStripMenuItem.Checked = true;
            }
            try
            {
                DrawChart(DataSource, NameColumn, ValueColumns);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Detaches the menu while the overlay is open, shows the current margin, and centres the
        /// overlay on panel1 using integer division. With a 400x270 panel and a 105x55 overlay, the
        /// overlay lands at 200-52 = 148 and 135-27 = 108.
        /// </summary>
        private void marginsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetThisFormEnabled(false);
              txtMaginsVal.Text =Margins.ToString();
            panMargins.Left = panel1.Width / 2 - panMargins.Width / 2;
            panMargins.Top = panel1.Height / 2 - panMargins.Height / 2;
            panMargins.Visible = true;
        }

        /// <summary>
        /// Column selection is ignored for Pie, Doughnut, Gantt and Pylamid. Only the first opening
        /// builds the check boxes from the ValueColumns in use at that moment. The panel is centred
        /// the same way as the margins overlay.
        /// </summary>
        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ChartKind !=ChartKind.Pie && this.ChartKind !=ChartKind.Doughnut && this.ChartKind !=ChartKind.Gantt && this.ChartKind != ChartKind.Pylamid) 
            {
                SetThisFormEnabled(false);
                ClickCount++;
                if (ClickCount == 1)
                {
                    SelectableColumns = ValueColumns;
                    AddColumnsInSelectPanel(SelectableColumns);
                }
                panSelect.Left = panel1.Width / 2 - panSelect.Width / 2;
                panSelect.Top = panel1.Height / 2 - panSelect.Height / 2;

                panSelect.Visible = true;
            }
        }

        /// <summary>
        /// Closes column selection, re-attaches the menu and redraws with the checked columns.
        /// </summary>
        private void picClose2_Click(object sender, EventArgs e)
        {
            SetThisFormEnabled(true);
            DrawSeletedData();
            panSelect.Visible = false;
        }

        /// <summary>
        /// Overlays call this with false to detach the context menu, so no other menu action can
        /// run while an overlay is open. With true, the menu is re-attached only if
        /// IsContextMenuVisible is set.
        /// </summary>
        private void SetThisFormEnabled(bool enabled) 
        {
            if (enabled)
            {
                if (IsContextMenuVisible) 
                {
                    panel1.ContextMenuStrip = contextMenuStrip1;
                }
            }
            else 
            {
                panel1.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// chart.Desiner is the same ChartDesigner object this control holds, so the flag is
        /// flipped in place without a setter redraw. DrawChart then shows the change.
        /// </summary>
        private void legendViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart != null) 
            {
                if (chart.Desiner.IsDisplayLegendBox) 
                {
                    this.ChartDesigner.IsDisplayLegendBox = false;
                    legendToolStripMenuItem.Checked = false;
                }
                else 
                {
                    this.ChartDesigner.IsDisplayLegendBox = true;
                    legendToolStripMenuItem.Checked = true;
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }
            }
        }

        /// <summary>
        /// Each location item sets LegendLocation on the shared LegendBox and then syncs the checks
        /// and redraws.
        /// </summary>
        private void defaultToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.LegendBox.LegendLocation = LegendLocation.Default;
            SetLegendBaxLocation();
        }

        private void topToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LegendBox.LegendLocation = LegendLocation.Top;
            SetLegendBaxLocation();
        }

        private void bottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LegendBox.LegendLocation = LegendLocation.Bottom;
            SetLegendBaxLocation();
        }
        /// <summary>
        /// Updates the three check marks first, then redraws the stored data and swallows any
        /// error.
        /// </summary>
        private void SetLegendBaxLocation() 
        {
            ChangeLegendBoxloc();
            try
            {
                DrawChart(DataSource, NameColumn, ValueColumns);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Copies the stored page and printer settings onto printDocument1. With IsDirectPrint set,
        /// it shows only the preview. Otherwise it runs PrintFrm, which returns the edited
        /// PrintInfo, then the print dialog and then the preview, and each step must return OK. The
        /// inner empty catch swallows exceptions from all of these steps.
        /// </summary>
        private void Print()
        {
            try
            {
                try
                {
                    printDocument1.DefaultPageSettings = PageSetting;
                    printDocument1.PrinterSettings = PrinterSetting;
                    if (IsDirectPrint) 
                    {
                        DialogResult result = printPreviewDialog1.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            // InitializeComponent already subscribes this handler. Removing it and
                            // adding it back keeps exactly one subscription, so each page is drawn
                            // once however often Print runs.
                            printDocument1.PrintPage -= new PrintPageEventHandler(printDocument1_PrintPage);
                            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
                            printDocument1.Print();
                        }
                    }
                    else 
                    {
                        
                        PrintFrm frm = new PrintFrm(this.PrintInfo);
                        DialogResult result = frm.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            this.PrintInfo = frm.Pritinfo;
                            // printDialog1's Document is printDocument1, so the printer chosen
                            // here goes straight into printDocument1.PrinterSettings.
                            result = printDialog1.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                result = printPreviewDialog1.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    printDocument1.PrintPage -= new PrintPageEventHandler(printDocument1_PrintPage);
                                    printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
                                    printDocument1.Print();
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }            
        }

        /// <summary>
        /// The caller's object replaces the one DrawChart filled in. Its Image must therefore
        /// already hold the chart, since PrintPage reads its size.
        /// </summary>
        public void Print(PrintInfo information)
        {
            this.PrintInfo = information;
            Print();
        }
        /// <summary>
        /// The menu's print item uses the stored PrintInfo.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print();
        }

        /// <summary>
        /// Lays out one page inside MarginBounds: a border, a centred title, the chart image
        /// centred below it, and the memo text underneath. For example, with bounds at 100,100
        /// sized 650x900, a 20-high title and a 400x270 image, the title is at top 110 and the
        /// image at 225,140. The memo then starts at 440 with a height of 900-440+100 = 560, which
        /// ends at the bottom margin.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            System.IO.MemoryStream title = new System.IO.MemoryStream();
            System.IO.MemoryStream memo = new System.IO.MemoryStream();            
            SolidBrush tcolor = new SolidBrush(this.PrintInfo.TitleColor);
            SolidBrush mcolor = new SolidBrush(this.PrintInfo.MemoColor);
            float left = e.MarginBounds.Left;
            float top = e.MarginBounds.Top;
            float titleLeft = 0f;
            float titleTop = 0f;
            try
            {
                // Title and memo are encoded as UTF-8 and read back through StreamReader before
                // drawing. A null TitleText or Memo makes GetBytes throw, and the catch below then
                // reports the failure.
                byte[] bTitle = encoding.GetBytes(this.PrintInfo.TitleText);
                byte[] bMemo = encoding.GetBytes(this.PrintInfo.Memo);
                title = new System.IO.MemoryStream(bTitle);
                memo = new System.IO.MemoryStream(bMemo);
                string text = null;
                Rectangle printbles = e.MarginBounds;
                // Clipping to the margin bounds keeps an oversized image or long text off the
                // unprintable edge.
                e.Graphics.SetClip(printbles);                
                // Shrinking by 1 on each side keeps the border's right and bottom lines inside the
                // clip.
                printbles.Inflate(-1, -1);                
                e.Graphics.DrawRectangle(new Pen(Brushes.Black), printbles);
                titleLeft = left + e.MarginBounds.Width / 2 - e.Graphics.MeasureString(this.PrintInfo.TitleText, this.PrintInfo.TitleFont).Width / (2);
                titleTop = titleTop + top+10;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(title))
                {
                    text = sr.ReadToEnd();
                    e.Graphics.DrawString(text, this.PrintInfo.TitleFont, tcolor,
                    titleLeft, titleTop, new StringFormat());
                }
                titleLeft = left + e.MarginBounds.Width / 2 - this.PrintInfo.Image.Width / (2);
                titleTop = titleTop +10+ e.Graphics.MeasureString(this.PrintInfo.TitleText, this.PrintInfo.TitleFont).Height;                
                e.Graphics.DrawImage(this.PrintInfo.Image, new PointF(titleLeft, titleTop));
                titleLeft = left+5;
                titleTop = titleTop +30+ this.PrintInfo.Image.Height;                
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.LineAlignment = StringAlignment.Near;
                sf.FormatFlags = StringFormatFlags.DisplayFormatControl;
                // The memo box runs from its top to the bottom margin, and text that does not fit
                // is cut off with an ellipsis.
                RectangleF rc = new RectangleF(titleLeft, titleTop, e.MarginBounds.Width, e.MarginBounds.Height - titleTop+top);
                using (System.IO.StreamReader sr = new System.IO.StreamReader(memo))
                {
                    text = sr.ReadToEnd();
                    e.Graphics.DrawString(text, this.PrintInfo.MemoFont, mcolor,
                    rc, sf);
                }
                // The layout always fits on one page, so printing stops after this page.
                e.HasMorePages = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("인쇄에 실패했습니다. : " + ex.Message);
            }
            finally 
            {
                // Runs after either path and closes both streams, including the empty ones created
                // before the try.
                title.Close();
                memo.Close();
            }

        }

        /// <summary>
        /// Shows the zoom trackbar near panel1's top-left corner and detaches the menu until
        /// picClose3 closes the overlay.
        /// </summary>
        private void expentionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetThisFormEnabled(false);
            tracExpatin.Enabled = true;
            panExpantion.Left = panel1.Left + 20;
            panExpantion.Top = panel1.Top + 50;  
            panExpantion.Visible = true;
        }

        /// <summary>
        /// Undocks panel1 so its size can be set. Setting Width and then Height raises SizeChanged
        /// twice, and each time DrawDefault runs. DrawChart then draws the data at the new size.
        /// The control's AutoScroll lets the user scroll over the enlarged panel.
        /// </summary>
        private void tracExpatin_Scroll(object sender, EventArgs e)
        {
            panel1.Dock = DockStyle.None;
            ExpantionRate = tracExpatin.Value;
            panel1.Width = TempWidth * ExpantionRate;
            panel1.Height = TempHeight * ExpantionRate;
            DrawChart();
        }

        /// <summary>
        /// Hides the zoom overlay and re-attaches the menu. The panel keeps its zoomed size and
        /// stays undocked.
        /// </summary>
        private void picClose3_Click(object sender, EventArgs e)
        {
            panExpantion.Visible = false;
            tracExpatin.Enabled = false;
            SetThisFormEnabled(true);
        }
        #endregion
        #region Copy,Dispose,is3d,transparent,figure 구현

        /// <summary>
        /// Copies the last drawn image. Clipboard.SetImage throws if Image is null or if the
        /// calling thread is not STA.
        /// </summary>
        public void CopyToClipboard() 
        {
            Clipboard.SetImage(this.Image);
        }

        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        /// <summary>
        /// Declared with new, so this runs only when called through an hHippoChart reference; it
        /// takes the same path as Control and IDisposable, through Dispose(bool) below.
        /// </summary>
        public new void Dispose() 
        {
            base.Dispose();
        }
        /// <summary>
        /// chart.ThreeDemention is the same object as Threedemention, so flipping Is3D changes
        /// both. The setter is not involved, so only DrawChart redraws.
        /// </summary>
        private void is3dToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart != null) 
            {
                if (chart.ThreeDemention.Is3D) 
                {
                    Threedemention.Is3D = false;
                    is3dToolStripMenuItem.Checked = false;
                }
                else 
                {
                    Threedemention.Is3D = true;
                    is3dToolStripMenuItem.Checked = true; 
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }

            }
        }

        /// <summary>
        /// Goes through the IsTransParent setter, so DrawDefault runs once and DrawChart runs again
        /// with the data.
        /// </summary>
        private void transToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (chart != null) 
            {
                if (chart.IsTransParent) 
                {
                    IsTransParent = false;
                    transToolStripMenuItem1.Checked = false;
                }
                else 
                {
                    IsTransParent = true;
                    transToolStripMenuItem1.Checked = true;
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }
            }
        }

        /// <summary>
        /// Same toggle pattern for data figures. It compares against the chart's copy of
        /// IsDisplayFigures.
        /// </summary>
        private void isfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (chart != null) 
            {
                if (chart.IsDisplayFigures) 
                {
                    IsDisplayFigures = false;
                    isfigureToolStripMenuItem.Checked = false;
                }
                else 
                {
                    IsDisplayFigures = true;
                    isfigureToolStripMenuItem.Checked = true;
                }
                try
                {
                    DrawChart(DataSource, NameColumn, ValueColumns);
                }
                catch 
                {
                    
                }
            }
        }

        #endregion

        private void hHippoChart_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Renders an enlarged copy of the chart and shows it in ExpantionForm, then puts the panel
        /// back to its base size and redraws. A rate of 1 is raised to 2 first. For example, a
        /// 400x270 base gives an 800x540 bitmap. On OK the trackbar returns to 1; setting Value in
        /// code does not raise its Scroll event.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            if (IsDoubleClicklUse) 
            {
                if (ExpantionRate == 1) 
                {
                    ExpantionRate = 2;
                }
                panel1.Dock = DockStyle.None;
                panel1.Width = TempWidth * ExpantionRate;
                panel1.Height = TempHeight * ExpantionRate;
                DrawChart();
                // The enlarged bitmap is captured before the second DrawChart replaces Image with
                // the normal-size chart.
                Bitmap b = this.Image;
                panel1.Dock = DockStyle.Fill;
                panel1.Width = TempWidth;
                panel1.Height = TempHeight;
                DrawChart();                
                ExpantionForm frm = new ExpantionForm(TempWidth * ExpantionRate, TempHeight * ExpantionRate,b);
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK) 
                {
                    tracExpatin.Value = 1;
                }
            }
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// Holds contextMenuStrip1, which is created with this container and disposed with it in
        /// Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem imageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem starToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Panel panMargins;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMaginsVal;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem circularToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ganttToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem marginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expentionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pylamidToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scatterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doughnutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ganttToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem designTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desinableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem classicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem coneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legendViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legendLocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem topToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bottomToolStripMenuItem;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folderToolStripMenuItem;
        private System.Windows.Forms.Panel panSelect;
        private System.Windows.Forms.PictureBox picClose2;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.Panel panDataSeleted;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panItem1;
        private System.Windows.Forms.CheckBox chkItem1;
        private System.Windows.Forms.ToolStripMenuItem effectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem is3dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem isfigureToolStripMenuItem;
        private System.Windows.Forms.Panel panExpantion;
        private System.Windows.Forms.TrackBar tracExpatin;
        private System.Windows.Forms.PictureBox picClose3;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;

        /// <summary>
        /// When disposing, the component container is released first, then the current chart, and
        /// then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && chart != null)
            {
                chart.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires their events. panel1 fills the control and stretches
        /// its background image. The three overlays start hidden, the trackbar runs from 1 to 3,
        /// and the margin box accepts two characters. printDialog1 and printPreviewDialog1 both
        /// work on printDocument1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hHippoChart));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panExpantion = new System.Windows.Forms.Panel();
            this.picClose3 = new System.Windows.Forms.PictureBox();
            this.tracExpatin = new System.Windows.Forms.TrackBar();
            this.panItem1 = new System.Windows.Forms.Panel();
            this.chkItem1 = new System.Windows.Forms.CheckBox();
            this.panSelect = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panDataSeleted = new System.Windows.Forms.Panel();
            this.picClose2 = new System.Windows.Forms.PictureBox();
            this.panMargins = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMaginsVal = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ganttToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.starToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pylamidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scatterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doughnutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ganttToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.coneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.designTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desinableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.classicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.effectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.is3dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.isfigureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expentionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.marginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.panel1.SuspendLayout();
            this.panExpantion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tracExpatin)).BeginInit();
            this.panItem1.SuspendLayout();
            this.panSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose2)).BeginInit();
            this.panMargins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.panExpantion);
            this.panel1.Controls.Add(this.panItem1);
            this.panel1.Controls.Add(this.panSelect);
            this.panel1.Controls.Add(this.panMargins);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 270);
            this.panel1.TabIndex = 0;
            this.panel1.DoubleClick += new System.EventHandler(this.panel1_DoubleClick);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            // 
            // panExpantion
            // 
            this.panExpantion.BackColor = System.Drawing.Color.FromArgb(113, 171, 220);
            this.panExpantion.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panExpantion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panExpantion.Controls.Add(this.picClose3);
            this.panExpantion.Controls.Add(this.tracExpatin);
            this.panExpantion.Location = new System.Drawing.Point(272, 135);
            this.panExpantion.Name = "panExpantion";
            this.panExpantion.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.panExpantion.Size = new System.Drawing.Size(115, 29);
            this.panExpantion.TabIndex = 3;
            this.panExpantion.Visible = false;
            // 
            // picClose3
            // 
            this.picClose3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.picClose3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose3.Image = ((System.Drawing.Image)(resources.GetObject("picClose3.Image")));
            this.picClose3.InitialImage = null;
            this.picClose3.Location = new System.Drawing.Point(98, 2);
            this.picClose3.Name = "picClose3";
            this.picClose3.Size = new System.Drawing.Size(13, 12);
            this.picClose3.TabIndex = 3;
            this.picClose3.TabStop = false;
            this.picClose3.Click += new System.EventHandler(this.picClose3_Click);
            // 
            // tracExpatin
            // 
            this.tracExpatin.AutoSize = false;
            this.tracExpatin.BackColor = System.Drawing.Color.FromArgb(113, 171, 220);
            this.tracExpatin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tracExpatin.LargeChange = 1;
            this.tracExpatin.Location = new System.Drawing.Point(0, 0);
            this.tracExpatin.Maximum = 3;
            this.tracExpatin.Minimum = 1;
            this.tracExpatin.Name = "tracExpatin";
            this.tracExpatin.Size = new System.Drawing.Size(98, 27);
            this.tracExpatin.TabIndex = 4;
            this.tracExpatin.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tracExpatin.Value = 1;
            this.tracExpatin.Scroll += new System.EventHandler(this.tracExpatin_Scroll);
            // 
            // panItem1
            // 
            this.panItem1.Controls.Add(this.chkItem1);
            this.panItem1.Location = new System.Drawing.Point(3, 142);
            this.panItem1.Name = "panItem1";
            this.panItem1.Size = new System.Drawing.Size(108, 22);
            this.panItem1.TabIndex = 2;
            this.panItem1.Tag = "0";
            this.panItem1.Visible = false;
            // 
            // chkItem1
            // 
            this.chkItem1.AutoSize = true;
            this.chkItem1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkItem1.Location = new System.Drawing.Point(0, 0);
            this.chkItem1.Name = "chkItem1";
            this.chkItem1.Size = new System.Drawing.Size(108, 22);
            this.chkItem1.TabIndex = 2;
            this.chkItem1.Tag = "0";
            this.chkItem1.Text = "sample";
            this.chkItem1.UseVisualStyleBackColor = true;
            this.chkItem1.CheckedChanged += new System.EventHandler(this.chkItem1_CheckedChanged);
            // 
            // panSelect
            // 
            this.panSelect.BackColor = System.Drawing.Color.White;
            this.panSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panSelect.BackgroundImage")));
            this.panSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panSelect.Controls.Add(this.label2);
            this.panSelect.Controls.Add(this.panDataSeleted);
            this.panSelect.Controls.Add(this.picClose2);
            this.panSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panSelect.Location = new System.Drawing.Point(3, 170);
            this.panSelect.Name = "panSelect";
            this.panSelect.Padding = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.panSelect.Size = new System.Drawing.Size(145, 90);
            this.panSelect.TabIndex = 1;
            this.panSelect.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(6, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "데이터 컬럼 선택";
            // 
            // panDataSeleted
            // 
            this.panDataSeleted.AutoScroll = true;
            this.panDataSeleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataSeleted.Location = new System.Drawing.Point(3, 20);
            this.panDataSeleted.Name = "panDataSeleted";
            this.panDataSeleted.Size = new System.Drawing.Size(137, 65);
            this.panDataSeleted.TabIndex = 2;
            // 
            // picClose2
            // 
            this.picClose2.BackColor = System.Drawing.Color.Transparent;
            this.picClose2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose2.Image = ((System.Drawing.Image)(resources.GetObject("picClose2.Image")));
            this.picClose2.InitialImage = null;
            this.picClose2.Location = new System.Drawing.Point(128, 2);
            this.picClose2.Name = "picClose2";
            this.picClose2.Size = new System.Drawing.Size(13, 13);
            this.picClose2.TabIndex = 3;
            this.picClose2.TabStop = false;
            this.picClose2.Click += new System.EventHandler(this.picClose2_Click);
            // 
            // panMargins
            // 
            this.panMargins.BackColor = System.Drawing.Color.Transparent;
            this.panMargins.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panMargins.BackgroundImage")));
            this.panMargins.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panMargins.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panMargins.Controls.Add(this.pictureBox1);
            this.panMargins.Controls.Add(this.label1);
            this.panMargins.Controls.Add(this.txtMaginsVal);
            this.panMargins.Location = new System.Drawing.Point(282, 189);
            this.panMargins.Name = "panMargins";
            this.panMargins.Size = new System.Drawing.Size(105, 55);
            this.panMargins.TabIndex = 0;
            this.panMargins.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(89, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(13, 12);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(11, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "마진 조절";
            // 
            // txtMaginsVal
            // 
            this.txtMaginsVal.Location = new System.Drawing.Point(11, 24);
            this.txtMaginsVal.MaxLength = 2;
            this.txtMaginsVal.Name = "txtMaginsVal";
            this.txtMaginsVal.Size = new System.Drawing.Size(81, 21);
            this.txtMaginsVal.TabIndex = 0;
            this.txtMaginsVal.Text = "0";
            this.txtMaginsVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageToolStripMenuItem,
            this.chartsToolStripMenuItem,
            this.designTypeToolStripMenuItem,
            this.legendToolStripMenuItem,
            this.effectToolStripMenuItem,
            this.toolToolStripMenuItem,
            this.selectToolStripMenuItem,
            this.marginsToolStripMenuItem,
            this.copyToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(141, 202);
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("imageToolStripMenuItem.Image")));
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.imageToolStripMenuItem.Text = "이미지 저장";
            this.imageToolStripMenuItem.Click += new System.EventHandler(this.imageToolStripMenuItem_Click);
            // 
            // chartsToolStripMenuItem
            // 
            this.chartsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineToolStripMenuItem,
            this.columnToolStripMenuItem,
            this.ganttToolStripMenuItem,
            this.circularToolStripMenuItem,
            this.pieToolStripMenuItem,
            this.starToolStripMenuItem,
            this.pylamidToolStripMenuItem,
            this.stepToolStripMenuItem,
            this.scatterToolStripMenuItem,
            this.doughnutToolStripMenuItem,
            this.ganttToolStripMenuItem1,
            this.coneToolStripMenuItem});
            this.chartsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("chartsToolStripMenuItem.Image")));
            this.chartsToolStripMenuItem.Name = "chartsToolStripMenuItem";
            this.chartsToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.chartsToolStripMenuItem.Text = "차트 종류";
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.lineToolStripMenuItem.Text = "라인";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.lineToolStripMenuItem_Click);
            // 
            // columnToolStripMenuItem
            // 
            this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
            this.columnToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.columnToolStripMenuItem.Text = "컬럼";
            this.columnToolStripMenuItem.Click += new System.EventHandler(this.columnToolStripMenuItem_Click);
            // 
            // ganttToolStripMenuItem
            // 
            this.ganttToolStripMenuItem.Name = "ganttToolStripMenuItem";
            this.ganttToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ganttToolStripMenuItem.Text = "가로컬럼";
            this.ganttToolStripMenuItem.Click += new System.EventHandler(this.ganttToolStripMenuItem_Click);
            // 
            // circularToolStripMenuItem
            // 
            this.circularToolStripMenuItem.Name = "circularToolStripMenuItem";
            this.circularToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.circularToolStripMenuItem.Text = "원기둥";
            this.circularToolStripMenuItem.Click += new System.EventHandler(this.circularToolStripMenuItem_Click);
            // 
            // pieToolStripMenuItem
            // 
            this.pieToolStripMenuItem.Name = "pieToolStripMenuItem";
            this.pieToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.pieToolStripMenuItem.Text = "파이";
            this.pieToolStripMenuItem.Click += new System.EventHandler(this.pieToolStripMenuItem_Click);
            // 
            // starToolStripMenuItem
            // 
            this.starToolStripMenuItem.Name = "starToolStripMenuItem";
            this.starToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.starToolStripMenuItem.Text = "방사형";
            this.starToolStripMenuItem.Visible = false;
            this.starToolStripMenuItem.Click += new System.EventHandler(this.starToolStripMenuItem_Click);
            // 
            // pylamidToolStripMenuItem
            // 
            this.pylamidToolStripMenuItem.Name = "pylamidToolStripMenuItem";
            this.pylamidToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.pylamidToolStripMenuItem.Text = "피라미드";
            this.pylamidToolStripMenuItem.Click += new System.EventHandler(this.pylamidToolStripMenuItem_Click);
            // 
            // stepToolStripMenuItem
            // 
            this.stepToolStripMenuItem.Name = "stepToolStripMenuItem";
            this.stepToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.stepToolStripMenuItem.Text = "Step";
            this.stepToolStripMenuItem.Click += new System.EventHandler(this.stepToolStripMenuItem_Click);
            // 
            // scatterToolStripMenuItem
            // 
            this.scatterToolStripMenuItem.Name = "scatterToolStripMenuItem";
            this.scatterToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.scatterToolStripMenuItem.Text = "Scatter";
            this.scatterToolStripMenuItem.Click += new System.EventHandler(this.scatterToolStripMenuItem_Click);
            // 
            // doughnutToolStripMenuItem
            // 
            this.doughnutToolStripMenuItem.Name = "doughnutToolStripMenuItem";
            this.doughnutToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.doughnutToolStripMenuItem.Text = "도우넛";
            this.doughnutToolStripMenuItem.Click += new System.EventHandler(this.doughnutToolStripMenuItem_Click);
            // 
            // ganttToolStripMenuItem1
            // 
            this.ganttToolStripMenuItem1.Name = "ganttToolStripMenuItem1";
            this.ganttToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.ganttToolStripMenuItem1.Text = "Gantt";
            this.ganttToolStripMenuItem1.Visible = false;
            this.ganttToolStripMenuItem1.Click += new System.EventHandler(this.ganttToolStripMenuItem1_Click);
            // 
            // coneToolStripMenuItem
            // 
            this.coneToolStripMenuItem.Name = "coneToolStripMenuItem";
            this.coneToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.coneToolStripMenuItem.Text = "Cone";
            this.coneToolStripMenuItem.Click += new System.EventHandler(this.coneToolStripMenuItem_Click);
            // 
            // designTypeToolStripMenuItem
            // 
            this.designTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.desinableToolStripMenuItem,
            this.defaultToolStripMenuItem,
            this.classicToolStripMenuItem,
            this.folderToolStripMenuItem});
            this.designTypeToolStripMenuItem.Name = "designTypeToolStripMenuItem";
            this.designTypeToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.designTypeToolStripMenuItem.Text = "디자인타입";
            // 
            // desinableToolStripMenuItem
            // 
            this.desinableToolStripMenuItem.Name = "desinableToolStripMenuItem";
            this.desinableToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.desinableToolStripMenuItem.Text = "Desinable";
            this.desinableToolStripMenuItem.Click += new System.EventHandler(this.desinableToolStripMenuItem_Click);
            // 
            // defaultToolStripMenuItem
            // 
            this.defaultToolStripMenuItem.Name = "defaultToolStripMenuItem";
            this.defaultToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.defaultToolStripMenuItem.Text = "Default";
            this.defaultToolStripMenuItem.Click += new System.EventHandler(this.defaultToolStripMenuItem_Click);
            // 
            // classicToolStripMenuItem
            // 
            this.classicToolStripMenuItem.Name = "classicToolStripMenuItem";
            this.classicToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.classicToolStripMenuItem.Text = "Classic";
            this.classicToolStripMenuItem.Click += new System.EventHandler(this.classicToolStripMenuItem_Click);
            // 
            // folderToolStripMenuItem
            // 
            this.folderToolStripMenuItem.Name = "folderToolStripMenuItem";
            this.folderToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.folderToolStripMenuItem.Text = "Folder";
            this.folderToolStripMenuItem.Click += new System.EventHandler(this.folderToolStripMenuItem_Click);
            // 
            // legendToolStripMenuItem
            // 
            this.legendToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.legendViewToolStripMenuItem,
            this.legendLocationToolStripMenuItem});
            this.legendToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("legendToolStripMenuItem.Image")));
            this.legendToolStripMenuItem.Name = "legendToolStripMenuItem";
            this.legendToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.legendToolStripMenuItem.Text = "범례 표시";
            this.legendToolStripMenuItem.Click += new System.EventHandler(this.legendToolStripMenuItem_Click);
            // 
            // legendViewToolStripMenuItem
            // 
            this.legendViewToolStripMenuItem.Name = "legendViewToolStripMenuItem";
            this.legendViewToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.legendViewToolStripMenuItem.Text = "범례 표시";
            this.legendViewToolStripMenuItem.Click += new System.EventHandler(this.legendViewToolStripMenuItem_Click);
            // 
            // legendLocationToolStripMenuItem
            // 
            this.legendLocationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultToolStripMenuItem1,
            this.topToolStripMenuItem,
            this.bottomToolStripMenuItem});
            this.legendLocationToolStripMenuItem.Name = "legendLocationToolStripMenuItem";
            this.legendLocationToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.legendLocationToolStripMenuItem.Text = "범례 위치";
            // 
            // defaultToolStripMenuItem1
            // 
            this.defaultToolStripMenuItem1.Name = "defaultToolStripMenuItem1";
            this.defaultToolStripMenuItem1.Size = new System.Drawing.Size(115, 22);
            this.defaultToolStripMenuItem1.Text = "Default";
            this.defaultToolStripMenuItem1.Click += new System.EventHandler(this.defaultToolStripMenuItem1_Click);
            // 
            // topToolStripMenuItem
            // 
            this.topToolStripMenuItem.Name = "topToolStripMenuItem";
            this.topToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.topToolStripMenuItem.Text = "Top";
            this.topToolStripMenuItem.Click += new System.EventHandler(this.topToolStripMenuItem_Click);
            // 
            // bottomToolStripMenuItem
            // 
            this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
            this.bottomToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.bottomToolStripMenuItem.Text = "Bottom";
            this.bottomToolStripMenuItem.Click += new System.EventHandler(this.bottomToolStripMenuItem_Click);
            // 
            // effectToolStripMenuItem
            // 
            this.effectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.is3dToolStripMenuItem,
            this.transToolStripMenuItem1,
            this.isfigureToolStripMenuItem});
            this.effectToolStripMenuItem.Name = "effectToolStripMenuItem";
            this.effectToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.effectToolStripMenuItem.Text = "효과";
            // 
            // is3dToolStripMenuItem
            // 
            this.is3dToolStripMenuItem.Name = "is3dToolStripMenuItem";
            this.is3dToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.is3dToolStripMenuItem.Text = "3D입체";
            this.is3dToolStripMenuItem.Click += new System.EventHandler(this.is3dToolStripMenuItem_Click);
            // 
            // transToolStripMenuItem1
            // 
            this.transToolStripMenuItem1.Name = "transToolStripMenuItem1";
            this.transToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.transToolStripMenuItem1.Text = "투명하게";
            this.transToolStripMenuItem1.Click += new System.EventHandler(this.transToolStripMenuItem1_Click);
            // 
            // isfigureToolStripMenuItem
            // 
            this.isfigureToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("isfigureToolStripMenuItem.Image")));
            this.isfigureToolStripMenuItem.Name = "isfigureToolStripMenuItem";
            this.isfigureToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.isfigureToolStripMenuItem.Text = "데이터수치";
            this.isfigureToolStripMenuItem.Click += new System.EventHandler(this.isfigureToolStripMenuItem_Click);
            // 
            // toolToolStripMenuItem
            // 
            this.toolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expentionToolStripMenuItem,
            this.printToolStripMenuItem});
            this.toolToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("toolToolStripMenuItem.Image")));
            this.toolToolStripMenuItem.Name = "toolToolStripMenuItem";
            this.toolToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.toolToolStripMenuItem.Text = "도구";
            // 
            // expentionToolStripMenuItem
            // 
            this.expentionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("expentionToolStripMenuItem.Image")));
            this.expentionToolStripMenuItem.Name = "expentionToolStripMenuItem";
            this.expentionToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.expentionToolStripMenuItem.Text = "돋보기";
            this.expentionToolStripMenuItem.Click += new System.EventHandler(this.expentionToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.printToolStripMenuItem.Text = "인쇄";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("selectToolStripMenuItem.Image")));
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.selectToolStripMenuItem.Text = "데이터 선택";
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // marginsToolStripMenuItem
            // 
            this.marginsToolStripMenuItem.Name = "marginsToolStripMenuItem";
            this.marginsToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.marginsToolStripMenuItem.Text = "마진 조절";
            this.marginsToolStripMenuItem.Click += new System.EventHandler(this.marginsToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(140, 22);
            this.copyToolStripMenuItem1.Text = "복사";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // printDialog1
            // 
            this.printDialog1.AllowPrintToFile = false;
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // printDocument1
            // 
            this.printDocument1.DocumentName = "HippoChart Series";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // hHippoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "hHippoChart";
            this.Size = new System.Drawing.Size(400, 270);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hHippoChart_Scroll);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.hHippoChart_Paint);
            this.panel1.ResumeLayout(false);
            this.panExpantion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picClose3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tracExpatin)).EndInit();
            this.panItem1.ResumeLayout(false);
            this.panItem1.PerformLayout();
            this.panSelect.ResumeLayout(false);
            this.panSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose2)).EndInit();
            this.panMargins.ResumeLayout(false);
            this.panMargins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
