// Stand-in for ArcGIS Desktop: the Maplex label engine's parts that the add-in uses
// (ESRI.ArcGIS.Maplex and the Maplex types of ESRI.ArcGIS.Carto). They keep what is set.
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.Carto;

namespace ESRI.ArcGIS.Maplex
{
    public interface IMaplexAnnotateMap
    {
    }

    public class MaplexAnnotateMapClass : IMaplexAnnotateMap, IAnnotateMap
    {
        public string Name { get { return "Maplex Label Engine"; } }
    }

    public class MaplexLabelEngineLayerPropertiesClass : LabelEngineLayerPropertiesClass
    {
    }

    public enum esriMaplexPointPlacementMethod
    {
        esriAroundPoint,
        esriOnTopPoint
    }

    public enum esriMaplexUnit
    {
        /// <summary>
        /// Only the map-units member is defined here. ArcGIS's esriMaplexUnit also lists page units
        /// such as millimetres, inches and points.
        /// </summary>
        esriMaplexUnitMapUnits
    }

    public interface IMaplexRotationProperties
    {
        bool Enable { get; set; }
        esriLabelRotationType RotationType { get; set; }
        string RotationField { get; set; }
        bool AlignLabelToAngle { get; set; }
    }

    public class MaplexRotationProperties : IMaplexRotationProperties
    {
        public bool Enable { get; set; }
        public esriLabelRotationType RotationType { get; set; }
        public string RotationField { get; set; }
        public bool AlignLabelToAngle { get; set; }

        public override string ToString()
        {
            return Enable ? "rotation " + RotationField + " " + RotationType + (AlignLabelToAngle ? " aligned" : "") : "no rotation";
        }
    }

    public interface IMaplexLabelStackingProperties
    {
        void AddSeparator(string separator, bool visible, bool forcedSplit, bool splitAfter);
        int MaximumNumberOfLines { get; set; }
        int MaximumNumberOfCharsPerLine { get; set; }
        int MinimumNumberOfCharsPerLine { get; set; }
    }

    public class MaplexLabelStackingProperties : IMaplexLabelStackingProperties
    {
        readonly List<string> separators = new List<string>();

        public void AddSeparator(string separator, bool visible, bool forcedSplit, bool splitAfter)
        {
            separators.Add("'" + separator + "'" + (visible ? " visible" : "") + (forcedSplit ? " forced" : "") + (splitAfter ? " after" : " before"));
        }

        public int MaximumNumberOfLines { get; set; }
        public int MaximumNumberOfCharsPerLine { get; set; }
        public int MinimumNumberOfCharsPerLine { get; set; }

        public override string ToString()
        {
            return string.Format("stacking at {0}, {1} lines, {2}-{3} characters a line",
                string.Join(" ", separators), MaximumNumberOfLines, MinimumNumberOfCharsPerLine, MaximumNumberOfCharsPerLine);
        }
    }

    public interface IMaplexOverposterLayerProperties
    {
        esriMaplexPointPlacementMethod PointPlacementMethod { get; set; }
        IMaplexRotationProperties RotationProperties { get; set; }
        bool CanShiftPointLabel { get; set; }
        double PrimaryOffset { get; set; }
        esriMaplexUnit PrimaryOffsetUnit { get; set; }
        double SecondaryOffset { get; set; }
        bool NeverRemoveLabel { get; set; }
        IMaplexLabelStackingProperties LabelStackingProperties { get; set; }
    }

    public interface IMaplexOverposterLayerProperties2
    {
        bool IsOffsetFromFeatureGeometry { get; set; }
        bool EnableSecondaryOffset { get; set; }
        double SecondaryOffsetMinimum { get; set; }
        double SecondaryOffsetMaximum { get; set; }
    }

    public class MaplexOverposterLayerPropertiesClass : IMaplexOverposterLayerProperties, IMaplexOverposterLayerProperties2, IOverposterLayerProperties
    {
        public MaplexOverposterLayerPropertiesClass()
        {
            RotationProperties = new MaplexRotationProperties();
            LabelStackingProperties = new MaplexLabelStackingProperties();
        }

        public esriMaplexPointPlacementMethod PointPlacementMethod { get; set; }
        public IMaplexRotationProperties RotationProperties { get; set; }
        public bool CanShiftPointLabel { get; set; }
        public double PrimaryOffset { get; set; }
        public esriMaplexUnit PrimaryOffsetUnit { get; set; }
        public double SecondaryOffset { get; set; }
        public bool NeverRemoveLabel { get; set; }
        public IMaplexLabelStackingProperties LabelStackingProperties { get; set; }
        public bool IsOffsetFromFeatureGeometry { get; set; }
        public bool EnableSecondaryOffset { get; set; }
        public double SecondaryOffsetMinimum { get; set; }
        public double SecondaryOffsetMaximum { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "Maplex: {0}, {1}, offset {2} {3} from geometry {4}, secondary {5} ({6}, {7}-{8}), shift {9}, never remove {10}, {11}",
                PointPlacementMethod, RotationProperties, PrimaryOffset, PrimaryOffsetUnit, IsOffsetFromFeatureGeometry, SecondaryOffset,
                EnableSecondaryOffset ? "on" : "off", SecondaryOffsetMinimum, SecondaryOffsetMaximum, CanShiftPointLabel, NeverRemoveLabel, LabelStackingProperties);
        }
    }
}
