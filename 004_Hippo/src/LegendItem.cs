/*
 * Describes one legend entry: its text, percentage and figures as strings, its text and back
 * colours, a kind, and the dash style and width of its line sample. Two plain sorted lists map int
 * keys to legend texts and to colours.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hippo
{
    public class LegendItem
    {
        Color _BackColor;
        /// <summary>
        /// Only ForeColor has a set default; BackColor stays Color.Empty, LineWidth 0 and Dashstyle
        /// Solid, the zero value of DashStyle.
        /// </summary>
        Color _ForeColor = Color.Black;
        string _ItemText;
        /// <summary>
        /// Percent and Figures are stored as strings, so the class neither parses nor formats
        /// numbers; whoever sets them decides the text.
        /// </summary>
        string _Percent;
        string _Figures;
        LegendKind _LegendKind;
        DashStyle _Dashstyle;
        float _LineWidth;

        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
            }
        }
        public DashStyle Dashstyle
        {
            get
            {
                return _Dashstyle;
            }
            set
            {
                _Dashstyle = value;
            }
        }
        public float LineWidth
        {
            get
            {
                return _LineWidth;
            }
            set
            {
                _LineWidth = value;
            }
        }
        public LegendKind LegendKind
        {
            get
            {
                return _LegendKind;
            }
            set
            {
                _LegendKind = value;
            }
        }
        public string Percent {
            get
            {
                return _Percent;
            }
            set
            {
                _Percent = value;
            }
        }
        public string Figures {
            get
            {
                return _Figures;
            }
            set
            {
                _Figures = value;
            }
        }
        public Color BackColor {
            get
            {
                return _BackColor;
            }
            set
            {
                _BackColor = value;
            }
        }
        public string ItemText
        {
            get
            {
                return _ItemText;
            }
            set
            {
                _ItemText = value;
            }
        }
 
    }
    /// <summary>
    /// Unlike AxisTickList, no Add overload picks keys here: callers give each int key, and
    /// SortedList throws ArgumentException on a duplicate key.
    /// </summary>
    public class LegendTextList : SortedList<int, string>
    { }
    /// <summary>
    /// Colours are kept in ascending key order, and the same duplicate-key rule as the text list
    /// applies.
    /// </summary>
    public class LegendColorList : SortedList<int, Color>
    {}
}
