using Hippo.Charts;
using Hippo.Extention;
namespace Hippo.Utility
{
	/// <summary>
	/// Maps a ChartKind to its chart class, sized to the given width and height.
	/// </summary>
	public class ChartFactory
	{
	
		public BaseChart GetChartInstance(ChartKind _chartKind,int width,int height)
		{
			BaseChart ret;
			switch (_chartKind)
			{
			
				case ChartKind.LineChart :
					ret =  new LineChart(width,height);					
					break;				
				case ChartKind.PieChart :
					ret =  new PieChart(width,height);
					break;
				case ChartKind.ColumnChart:
					ret =  new ColumnChart(width,height);
					break;
				case ChartKind.BarChart :
					ret =  new BarChart(width,height);
					break;
                case ChartKind.CircularChart:
					ret =  new CircularChart(width,height);
					break;
				case ChartKind.GanttChart :
					ret = new GanttChart(width,height);
					break;
				case ChartKind.StarChart :
					ret =  new StarChart(width,height);
					break;
				case ChartKind.PylamidChart :
					ret =  new PylamidChart(width,height);
					break;
				// This kind is drawn by StepChart and JGWKScatterChart by ScatterChart, so the
				// enum names and class names differ.
				case ChartKind.OhjeeStepChart:
					ret =  new StepChart(width,height);
					break;
				case ChartKind.DoughnutChart:
					ret =  new DoughnutChart(width,height); 
					break;
				case ChartKind.JGWKScatterChart:
					ret =  new ScatterChart(width,height);							
					break;
				case ChartKind.ConeChart:
					ret =  new ConeChart(width,height);
				break;
				case ChartKind.CombinationChart:
					ret =  new CombinationChart(width,height);
				break;		
				
				// Any other kind gives null instead of an error, so callers must check the result.
				default :
					ret = null;
					break;
			}
			return ret;
		}
	}
}
