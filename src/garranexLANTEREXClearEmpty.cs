using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;

namespace GalvaLin
{
    /// <summary>
    /// Removes every feature layer in the focus map whose feature class holds no features, then
    /// reports the count.
    /// </summary>
    public class garranexLANTEREXClearEmpty : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public garranexLANTEREXClearEmpty()
        {
        }

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // A null UID with recursive true walks all layers, including those nested in group
            // layers.
            IEnumLayer pEnumLayer = pMap.get_Layers(null, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;
            int nCount = 0;
            while ((pLayer = pEnumLayer.Next()) != null)
            {
                if (pLayer is IGeoFeatureLayer)
                {
                    IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                    IFeatureClass pFC = pGFLyr.FeatureClass;
                    // Counts with a null filter, so a layer with only filtered-out rows is still
                    // kept unless its class is truly empty. A layer whose data source is broken
                    // has no feature class and is kept.
                    if (pFC != null && pFC.FeatureCount(null) <= 0)
                    {
                        // Deleting during enumeration relies on the enumerator tolerating removal
                        // of the current layer.
                        pMap.DeleteLayer(pLayer);
                        nCount++;
                    }
                }
            }
            ArcMap.Document.ActiveView.Refresh();
            MessageBox.Show("共清理[" + nCount + "]个空图层！", "清理空图层", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }
        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // Disabled on an empty map so the click never runs with nothing to scan.
            this.Enabled = pMap.LayerCount > 0;
        }
    }

}
