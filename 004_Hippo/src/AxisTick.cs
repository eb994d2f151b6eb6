/*
 * Holds the display settings for one axis tick: column index, font size, font style and text
 * colour. AxisTickList keeps ticks in ascending int key order and can pick each new key itself.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Hippo
{
    public class AxisTick
    {

        int _ColumnIndex;
        Color _ForeColor = Color.Red;
        Color _LineColor = Color.Red;
        FontStyle _Style;
        float _FontSize = 9;

        Color ItemColor;
        Color ItemColorShadow;
        Color ItemColorLine;

        public AxisTick()
        {
            Init();
        }

        /// <summary>
        /// Stores the index through the property as given, with no range check, before the shared
        /// setup runs.
        /// </summary>
        public AxisTick(int Index)
        {
            ColumnIndex = Index;
            Init();
        }

        /// <summary>
        /// Both constructors call this, so a new tick starts bold, with red text at size 9.
        /// </summary>
        private void Init()
        {
            _Style = FontStyle.Bold;
        }

        public float FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }
        public int ColumnIndex
        {
            get
            {
                return _ColumnIndex;
            }
            set
            {
                _ColumnIndex = value;
            }
        }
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
        public FontStyle Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
            }
        }
    }

    /// <summary>
    /// Keys stay in ascending order, so Keys[Count - 1] is always the largest key.
    /// </summary>
    public class AxisTickList : SortedList<int, AxisTick>
    {
        /// <summary>
        /// The key follows the last key, giving keys 0, 1, 2 while nothing is removed.
        /// </summary>
        public void Add(AxisTick AxisTick)
        {
            // Keys 0, 1, 2 give 3; after key 1 is removed, keys 0 and 2 still give 3, so no key
            // repeats. An empty list starts at 0.
            base.Add(Count == 0 ? 0 : Keys[Count - 1] + 1, AxisTick);

        }
    }
}
