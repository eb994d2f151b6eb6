using System.Runtime.CompilerServices;

// BaseChart (Hippo.Charts) calls CoordinateChart.ReadyToCoordinate.
[assembly: InternalsVisibleTo("Hippo.Charts")]
