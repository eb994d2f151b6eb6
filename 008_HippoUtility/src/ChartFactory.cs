/*
 * Turns a ChartKind value into a newly built chart of the matching class, passing width and height
 * unchanged to that class's constructor. Each call creates a fresh instance, and the factory keeps
 * no state between calls.
 */
using Hippo.Charts;
using Hippo.Extention;
namespace Hippo.Utility
{
	public class ChartFactory
	{
	
		public BaseChart GetChartInstance(ChartKind _chartKind,int width,int height)
		{
			BaseChart ret;
			switch (_chartKind)
			{
			
				case ChartKind.Line :
					ret =  new LineChart(width,height);					
					break;				
				case ChartKind.Pie :
					ret =  new PieChart(width,height);
					break;
				case ChartKind.Column:
					ret =  new ColumnChart(width,height);
					break;
				case ChartKind.Bar :
					ret =  new BarChart(width,height);
					break;
                case ChartKind.Circular:
					ret =  new CircularChart(width,height);
					break;
				case ChartKind.Gantt :
					ret = new GanttChart(width,height);
					break;
				case ChartKind.Star :
					ret =  new StarChart(width,height);
					break;
				case ChartKind.Pylamid :
					ret =  new PylamidChart(width,height);
					break;
				case ChartKind.Step:
					ret =  new StepChart(width,height);
					break;
				case ChartKind.Doughnut:
					ret =  new DoughnutChart(width,height); 
					break;
				case ChartKind.Scatter:
					ret =  new ScatterChart(width,height);							
					break;
				case ChartKind.Cone:
					ret =  new ConeChart(width,height);
				break;
				case ChartKind.Combination:
					ret =  new CombinationChart(width,height);
				break;		
				case ChartKind.SurfaceChart:
					ret =  new SurfaceChart(width,height);
				break;
				
				// Any ChartKind value without a case above lands here, and the method returns null
				// instead of throwing, so callers must check the result before drawing with it.
				default :
					ret = null;
					break;
			}
			return ret;
		}
	}
}
