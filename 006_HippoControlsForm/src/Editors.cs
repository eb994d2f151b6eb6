/*
 * Each type here adds nothing to its base class. The UITypeEditor subclasses keep the base
 * behaviour, which offers no drop-down or dialog editing. GraphItemCollectionEditor passes the
 * collection type straight to CollectionEditor, and ThemeDesigner acts as a plain ControlDesigner.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Hippo.Controls.Form
{
    // Design-time only: the forms designer's editors for hHippoChart's properties.
    public class TitleEditor : UITypeEditor { }
    public class LegendBoxEditor : UITypeEditor { }
    public class ExpantionRateEditor : UITypeEditor { }
    public class PathEditor : UITypeEditor { }
    public class ChartEditor : UITypeEditor { }
    public class MarginEditor : UITypeEditor { }
    public class ThreeDimentionEditor : UITypeEditor { }
    public class CoordinativeEditor : UITypeEditor { }
    public class RankingChartEditor : UITypeEditor { }

    public class GraphItemCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// CollectionEditor works out the item type from the collection type passed in here.
        /// </summary>
        public GraphItemCollectionEditor(Type type) : base(type)
        {
        }
    }

    public class ThemeDesigner : ControlDesigner { }
}
