// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Geometry, the parts the add-in uses. Nothing here draws,
// so a geometry holds only its type.
namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint,
        esriGeometryMultipoint,
        esriGeometryPolyline,
        esriGeometryPolygon
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
    }

    /// <summary>A feature's shape: POINT, MULTIPOINT, POLYLINE or POLYGON, without coordinates.</summary>
    public class Shape : IGeometry
    {
        public Shape(string type)
        {
            GeometryType = (esriGeometryType)System.Enum.Parse(typeof(esriGeometryType), "esriGeometry" + type, true);
        }

        public esriGeometryType GeometryType { get; private set; }

        public override string ToString() { return GeometryType.ToString().Substring(12).ToUpperInvariant(); }
    }

    public interface ISpatialReference
    {
        string Name { get; }
    }

    public class UnknownCoordinateSystemClass : ISpatialReference
    {
        public string Name { get { return "Unknown"; } }
    }

    public class ProjectedCoordinateSystemClass : ISpatialReference
    {
        public string Name { get; set; }
    }

    public class GeographicCoordinateSystemClass : ISpatialReference
    {
        public string Name { get; set; }
    }
}
