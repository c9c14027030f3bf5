// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Geodatabase, the parts the add-in uses. A workspace and
// its feature classes live in memory; the representation extension records representation classes
// and their rules, and adds and drops their fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFeatureType
    {
        /// <summary>
        /// Only the annotation member is defined here. ArcGIS's esriFeatureType also lists simple,
        /// dimension and other feature types.
        /// </summary>
        esriFTAnnotation
    }

    public enum esriRelRole
    {
        esriRelRoleDestination
    }

    public interface IQueryFilter
    {
    }

    public interface IFields
    {
        int FindField(string name);
    }

    public interface IFeature
    {
        object get_Value(int index);
        void set_Value(int index, object value);
        IFields Fields { get; }
        IGeometry Shape { get; }
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        void UpdateFeature(IFeature feature);
    }

    public interface IObjectClass
    {
        string AliasName { get; }
    }

    public interface IClassSchemaEdit
    {
        void AlterAliasName(string name);
    }

    public interface IRelationshipClass
    {
        IObjectClass OriginClass { get; }
    }

    public interface IEnumRelationshipClass
    {
        void Reset();
        IRelationshipClass Next();
    }

    public interface IWorkspace
    {
    }

    public interface IDataset
    {
        string Name { get; }
        IWorkspace Workspace { get; }
        void Delete();
    }

    public interface IDatasetName
    {
        string Name { get; }
    }

    public interface IEnumDatasetName
    {
        void Reset();
        IDatasetName Next();
    }

    public interface IFeatureDataset
    {
        IWorkspace Workspace { get; }
    }

    public interface IFeatureClass
    {
        int FindField(string name);
        int FeatureCount(IQueryFilter filter);
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IFeatureCursor Update(IQueryFilter filter, bool recycling);
        esriGeometryType ShapeType { get; }
        esriFeatureType FeatureType { get; }
        IFeatureDataset FeatureDataset { get; }
        IEnumRelationshipClass get_RelationshipClasses(esriRelRole role);
    }

    public interface IFeatureWorkspace
    {
    }

    public interface IWorkspaceEdit
    {
        void StartEditing(bool withUndoRedo);
        void StartEditOperation();
        void StopEditOperation();
        void StopEditing(bool saveEdits);
    }

    public interface IWorkspaceExtensionManager
    {
        object FindExtension(UID extensionClsid);
    }

    /// <summary>
    /// A workspace in memory: its feature classes' rows, edit sessions and, for a geodatabase, the
    /// representation extension (a shapefile folder has none).
    /// </summary>
    public class Workspace : IWorkspace, IFeatureWorkspace, IWorkspaceEdit, IWorkspaceExtensionManager
    {
        const string RepresentationExtension = "{FD05270A-8E0B-4823-9DEE-F149347C32B6}";

        public Workspace(bool geodatabase)
        {
            Representations = geodatabase ? new RepresentationWorkspaceExtension() : null;
        }

        internal bool IsBeingEdited { get; private set; }

        internal RepresentationWorkspaceExtension Representations { get; }

        public void StartEditing(bool withUndoRedo)
        {
            if (IsBeingEdited)
                throw new COMException("The workspace is already being edited.");
            IsBeingEdited = true;
        }

        /// <summary>
        /// Both edit-operation calls do nothing here, so edits are not grouped and nothing can be
        /// undone. In ArcGIS they open and close an undoable operation inside the edit session.
        /// </summary>
        public void StartEditOperation() { }

        public void StopEditOperation() { }

        /// <summary>
        /// saveEdits is ignored here, so rows written through UpdateFeature stay changed even when
        /// it is false. In ArcGIS, false discards the session's edits.
        /// </summary>
        public void StopEditing(bool saveEdits) { IsBeingEdited = false; }

        public object FindExtension(UID extensionClsid)
        {
            return string.Equals(extensionClsid.Value as string, RepresentationExtension, StringComparison.OrdinalIgnoreCase) ? Representations : null;
        }
    }

    /// <summary>
    /// A feature class in memory. Field 0 is OBJECTID, numbered from 1; a field SHAPE holds each
    /// feature's geometry, and the class's shape type is its first feature's (POINT when it has none).
    /// </summary>
    public class FeatureClass : IFeatureClass, IDataset, IFields
    {
        readonly List<string> fields = new List<string> { "OBJECTID" };
        readonly List<object[]> rows = new List<object[]>();
        readonly Workspace workspace;

        public FeatureClass(string name, IEnumerable<string> fieldNames, IEnumerable<string[]> values, Workspace workspace)
        {
            Name = name;
            this.workspace = workspace;
            fields.AddRange(fieldNames);
            int shape = FindField("SHAPE");
            foreach (string[] row in values)
            {
                object[] r = new object[fields.Count];
                r[0] = rows.Count + 1;
                Array.Copy(row, 0, r, 1, Math.Min(row.Length, r.Length - 1));
                if (shape > 0)
                    r[shape] = new Shape((string)r[shape]);
                rows.Add(r);
            }
            ShapeType = shape > 0 && rows.Count > 0 ? ((IGeometry)rows[0][shape]).GeometryType : esriGeometryType.esriGeometryPoint;
        }

        public string Name { get; private set; }
        public IWorkspace Workspace { get { return workspace; } }
        public esriGeometryType ShapeType { get; private set; }

        public int FindField(string name)
        {
            return fields.FindIndex(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The filter is ignored and every row is counted. ArcGIS counts only the rows the query
        /// filter selects, and counts all rows only for a null filter.
        /// </summary>
        public int FeatureCount(IQueryFilter filter) { return rows.Count; }

        /// <summary>
        /// Both cursors here ignore the filter and visit every row. They also ignore recycling, so
        /// each NextFeature returns a new Feature over a copy of the row. With recycling true,
        /// ArcGIS reuses one feature object and applies the filter.
        /// </summary>
        public IFeatureCursor Search(IQueryFilter filter, bool recycling) { return new FeatureCursor(this, false); }

        public IFeatureCursor Update(IQueryFilter filter, bool recycling)
        {
            if (!workspace.IsBeingEdited)
                throw new COMException("Objects in this class cannot be updated outside an edit session [" + Name + "]");
            return new FeatureCursor(this, true);
        }

        internal int RowCount { get { return rows.Count; } }

        internal Feature Read(int row) { return new Feature(this, row, (object[])rows[row].Clone()); }

        internal void Write(Feature feature) { rows[feature.Row] = (object[])feature.Values.Clone(); }

        internal void AddField(string name)
        {
            fields.Add(name);
            for (int i = 0; i < rows.Count; i++)
            {
                object[] r = rows[i];
                Array.Resize(ref r, fields.Count);
                rows[i] = r;
            }
        }

        internal void DeleteField(string name)
        {
            int index = FindField(name);
            fields.RemoveAt(index);
            for (int i = 0; i < rows.Count; i++)
                rows[i] = rows[i].Where((v, j) => j != index).ToArray();
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (object[] row in rows)
                text.AppendLine("    " + string.Join(", ", fields.Select((f, i) => f + "=" + Convert.ToString(row[i] ?? "<null>", CultureInfo.InvariantCulture))));
            return text.ToString();
        }

        /// <summary>
        /// FeatureType, get_RelationshipClasses and Delete throw NotSupportedException here. ArcGIS
        /// instead returns the class's feature type, returns its relationship classes for the role,
        /// and deletes the dataset.
        /// </summary>
        public esriFeatureType FeatureType { get { throw new NotSupportedException(); } }
        public IFeatureDataset FeatureDataset { get { return null; } }
        public IEnumRelationshipClass get_RelationshipClasses(esriRelRole role) { throw new NotSupportedException(); }
        public void Delete() { throw new NotSupportedException(); }
    }

    public class Feature : IFeature
    {
        readonly FeatureClass featureClass;

        internal Feature(FeatureClass featureClass, int row, object[] values)
        {
            this.featureClass = featureClass;
            Row = row;
            Values = values;
        }

        internal int Row { get; private set; }
        internal object[] Values { get; private set; }

        public object get_Value(int index) { return Values[index]; }

        public void set_Value(int index, object value) { Values[index] = value; }

        public IFields Fields { get { return featureClass; } }

        public IGeometry Shape
        {
            get
            {
                int shape = featureClass.FindField("SHAPE");
                return shape > 0 ? (IGeometry)Values[shape] : new Shape(featureClass.ShapeType.ToString().Substring(12));
            }
        }
    }

    /// <summary>Walks a class's features; an update cursor writes a feature back with UpdateFeature.</summary>
    public class FeatureCursor : ComObject, IFeatureCursor
    {
        static FeatureCursor() { ComRegistration.Register(); }

        readonly FeatureClass featureClass;
        readonly bool update;
        int next;

        public FeatureCursor(FeatureClass featureClass, bool update)
        {
            this.featureClass = featureClass;
            this.update = update;
        }

        public IFeature NextFeature()
        {
            return next < featureClass.RowCount ? featureClass.Read(next++) : null;
        }

        public void UpdateFeature(IFeature feature)
        {
            if (!update)
                throw new COMException("A search cursor cannot update features.");
            featureClass.Write((Feature)feature);
        }
    }

    public interface IRepresentationRules
    {
        int Add(IRepresentationRule rule);
        void set_Name(int ruleID, string name);
        string get_Name(int ruleID);
        void Reset();
        void Next(out int ruleID, out IRepresentationRule rule);
    }

    /// <summary>Rules numbered from 1 in the order added; Next ends with a null rule.</summary>
    public class RepresentationRulesClass : IRepresentationRules
    {
        readonly List<IRepresentationRule> rules = new List<IRepresentationRule>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        int next;

        public int Add(IRepresentationRule rule)
        {
            rules.Add(rule);
            return rules.Count;
        }

        public void set_Name(int ruleID, string name) { names[ruleID] = name; }

        public string get_Name(int ruleID)
        {
            string name;
            return names.TryGetValue(ruleID, out name) ? name : "";
        }

        public void Reset() { next = 0; }

        public void Next(out int ruleID, out IRepresentationRule rule)
        {
            ruleID = next < rules.Count ? next + 1 : -1;
            rule = next < rules.Count ? rules[next++] : null;
        }

        public override string ToString()
        {
            return string.Concat(rules.Select((r, i) => "\n      rule " + (i + 1) + " '" + get_Name(i + 1) + "': " + r));
        }
    }

    public interface IRepresentationClass
    {
        int RuleIDFieldIndex { get; }
        IFeatureClass FeatureClass { get; }
    }

    public class RepresentationClass : IRepresentationClass, IDatasetName
    {
        readonly FeatureClass featureClass;

        internal RepresentationClass(FeatureClass featureClass, string name, string ruleIDField, string overrideField, IRepresentationRules rules)
        {
            this.featureClass = featureClass;
            Name = name;
            RuleIDField = ruleIDField;
            OverrideField = overrideField;
            Rules = rules;
        }

        public string Name { get; private set; }
        internal string RuleIDField { get; private set; }
        internal string OverrideField { get; private set; }
        internal IRepresentationRules Rules { get; private set; }
        public IFeatureClass FeatureClass { get { return featureClass; } }
        public int RuleIDFieldIndex { get { return featureClass.FindField(RuleIDField); } }

        public override string ToString()
        {
            return Name + " (rule field " + RuleIDField + ", override field " + OverrideField + ")" + Rules;
        }
    }

    public interface IRepresentationWorkspaceExtension
    {
        bool get_FeatureClassHasRepresentations(IFeatureClass featureClass);
        IRepresentationClass CreateRepresentationClass(IFeatureClass featureClass, string name, string ruleIDFieldName,
            string overrideFieldName, bool requireShapeOverride, IRepresentationRules rules, object additionalProperties);
        IEnumDatasetName get_FeatureClassRepresentationNames(IFeatureClass featureClass);
    }

    public class RepresentationWorkspaceExtension : IRepresentationWorkspaceExtension
    {
        readonly List<RepresentationClass> classes = new List<RepresentationClass>();

        public bool get_FeatureClassHasRepresentations(IFeatureClass featureClass)
        {
            return classes.Any(c => c.FeatureClass == featureClass);
        }

        public IRepresentationClass CreateRepresentationClass(IFeatureClass featureClass, string name, string ruleIDFieldName,
            string overrideFieldName, bool requireShapeOverride, IRepresentationRules rules, object additionalProperties)
        {
            // requireShapeOverride and additionalProperties are ignored here, and the rules are
            // only stored for listing. ArcGIS applies these settings to the representation class
            // it creates.
            if (classes.Any(c => c.Name == name))
                throw new COMException("The representation class already exists [" + name + "]");
            var owner = (FeatureClass)featureClass;
            owner.AddField(ruleIDFieldName);
            owner.AddField(overrideFieldName);
            var representation = new RepresentationClass(owner, name, ruleIDFieldName, overrideFieldName, rules);
            classes.Add(representation);
            return representation;
        }

        public IEnumDatasetName get_FeatureClassRepresentationNames(IFeatureClass featureClass)
        {
            return new EnumDatasetName(classes.Where(c => c.FeatureClass == featureClass).ToList());
        }

        /// <summary>Drops a representation class with its rule and override fields.</summary>
        internal void Drop(IFeatureClass featureClass, string name)
        {
            RepresentationClass representation = classes.FirstOrDefault(c => c.FeatureClass == featureClass && c.Name == name);
            if (representation == null)
                throw new COMException("Representation " + name + " does not exist on " + ((IDataset)featureClass).Name);
            var owner = (FeatureClass)featureClass;
            owner.DeleteField(representation.RuleIDField);
            owner.DeleteField(representation.OverrideField);
            classes.Remove(representation);
        }
    }

    public class EnumDatasetName : IEnumDatasetName
    {
        readonly IList<RepresentationClass> names;
        int next;

        internal EnumDatasetName(IList<RepresentationClass> names) { this.names = names; }

        public void Reset() { next = 0; }

        public IDatasetName Next() { return next < names.Count ? names[next++] : null; }
    }
}
