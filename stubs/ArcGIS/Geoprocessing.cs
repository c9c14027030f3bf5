// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Geoprocessor and CartographyTools, the parts the add-in
// uses. The geoprocessor runs DropRepresentation against the workspace's representation extension.
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geoprocessor
{
    public interface IGPProcess
    {
        string ToolName { get; }
    }

    public class Geoprocessor
    {
        /// <summary>Runs the tool; a tool that fails throws, as the real geoprocessor does.</summary>
        public object Execute(IGPProcess process, ITrackCancel trackCancel)
        {
            var drop = process as CartographyTools.DropRepresentation;
            if (drop == null)
                throw new COMException("The tool " + process.ToolName + " is not available.");
            var featureClass = drop.in_features as IFeatureClass;
            if (featureClass == null)
                throw new COMException("DropRepresentation: in_features is not a feature class.");
            ((Workspace)((IDataset)featureClass).Workspace).Representations.Drop(featureClass, drop.representation as string);
            return null;
        }
    }
}

namespace ESRI.ArcGIS.CartographyTools
{
    public class DropRepresentation : Geoprocessor.IGPProcess
    {
        public object in_features { get; set; }
        public object representation { get; set; }
        public string ToolName { get { return "DropRepresentation"; } }
    }
}
