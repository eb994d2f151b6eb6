using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// Define an axis in the TimeChart object.
    /// </summary>
    public class Axis
    {
        #region Field area
        /// <summary>
        /// Only the name, fonts and visibility flag have no constructor default. Name and both
        /// fonts stay null until a caller assigns them.
        /// </summary>
        string _Name;
        StringFormat _FormatText;
        StringFormat _FormatTitle;
        Font _Font;
        Font _TitleFont;
        Color _ForeColor;
        /// <summary>
        /// Labels are shown unless a caller turns them off.
        /// </summary>
        bool _IsDisplay = true;
        #endregion
        #region constructor area
        /// <summary>
        /// Initializes a new instance of the Axis class using the specified Theme.
        /// </summary>
        /// <param name="themeKind">The Theme to apply to this axis.</param>
        public Axis(ThemeKind themeKind)
        {
            // A new factory and palette are built per axis, and only the palette's default pen
            // colour is kept from them.
            PaletteFactory palFactory = new PaletteFactory();
            IPalette pal = palFactory.GetPaletteInstance(themeKind);
            // Color is a struct, so the axis keeps its own copy of the palette colour.
            ForeColor = pal.DefaultPenColor;
            // Each axis gets its own StringFormat objects. The setters store whatever reference is
            // passed, so a format given to two axes is shared.
            _FormatText = new StringFormat();
            _FormatTitle = new StringFormat();
        }

        /// <summary>
        /// Initializes a new instance of the Axis class using the specified Palette.
        /// </summary>
        /// <param name="p">An instance of Palette object.</param>
        public Axis(IPalette p)
        {
            // A null palette makes this line throw.
            ForeColor = p.DefaultPenColor;
            _FormatText = new StringFormat();
            _FormatTitle = new StringFormat();
        }
        #endregion

        #region property area
        /// <summary>
        /// Gets or sets the name of this axis.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Text format for item label of y-axis or date/time label of times axis.
        /// </summary>
        public StringFormat FormatText
        {
            get { return _FormatText; }
            set { _FormatText = value; }
        }

        /// <summary>
        /// Text format for the title of this axis.
        /// </summary>
        public StringFormat FormatTitle
        {
            get { return _FormatTitle; }
            set { _FormatTitle = value; }
        }

        /// <summary>
        /// A font to use for the text.
        /// </summary>
        public Font Font
        {
            get { return _Font; }
            set { _Font = value; }
        }

        /// <summary>
        /// A font to use for the title.
        /// </summary>
        public Font TitleFont
        {
            get { return _TitleFont; }
            set { _TitleFont = value; }
        }

        /// <summary>
        /// Whether to display labels for item label of y-axis or date/time 
        /// label of times axis.
        /// </summary>
        public bool IsDisplay
        {
            get { return _IsDisplay; }
            set { _IsDisplay = value; }
        }

        /// <summary>
        /// A color for its axis drawing and labels.
        /// </summary>
        public Color ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }
        #endregion

    }
}
