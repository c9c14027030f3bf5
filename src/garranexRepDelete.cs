/*
 * An ArcMap button that removes representations through the geoprocessing DropRepresentation tool.
 * OnClick delays map drawing and events, then calls DropLayersRepresetation, which walks the
 * feature layers with a status bar animation and hands each class to RemoveRepresentation.
 * RemoveRepresentation looks up the representation workspace extension and drops the class's
 * representations by name, one at a time. OnUpdate enables the button while the focus map holds
 * any layer.
 */
using ESRI.ArcGIS;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CartographyTools;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.esriSystem;

namespace GalvaLin
{
    /// <summary>
    /// Drops every representation of each valid, visible feature layer's class. It uses the same
    /// layer filter as garranexRepDB.
    /// </summary>
    public class garranexRepDelete : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        #region 删除代码

        /// <summary>
        /// Returns true when the workspace lacks the extension, when the class has no
        /// representations, or when every drop succeeded. It returns false at the first drop that
        /// throws, and any names after that one are left in place.
        /// </summary>
        public bool RemoveRepresentation(IFeatureClass pFeatureClass)
        {
            IFeatureWorkspace pFeatureWorkspace = ((IDataset)pFeatureClass).Workspace as IFeatureWorkspace;
            // Unlike the as-cast above, this direct cast throws if the workspace object does not
            // implement IWorkspaceExtensionManager.
            IWorkspaceExtensionManager pWkspExtMgr = (IWorkspaceExtensionManager)pFeatureWorkspace;

            // Retrieve the Representation Workspace Extension
            UID m_RepExtClsid = new UIDClass();
            m_RepExtClsid.Value = "{FD05270A-8E0B-4823-9DEE-F149347C32B6}";
            IRepresentationWorkspaceExtension pRepWksExt = pWkspExtMgr.FindExtension(m_RepExtClsid) as
                IRepresentationWorkspaceExtension;

            // A workspace without the extension, such as a shapefile folder, holds no representations.
            if (pRepWksExt != null && pRepWksExt.get_FeatureClassHasRepresentations(pFeatureClass))
            {
                IEnumDatasetName pEnumRepNames = pRepWksExt.get_FeatureClassRepresentationNames(pFeatureClass);
                pEnumRepNames.Reset();
                IDatasetName repName = pEnumRepNames.Next();

                // One Geoprocessor is created per class and reused for every drop of that class.
                Geoprocessor gp = new Geoprocessor();
                while (repName != null)
                {
                    try
                    {
                        // Drop the representation
                        DropRepresentation drop_rep = new DropRepresentation();
                        drop_rep.representation = repName.Name;
                        drop_rep.in_features = pFeatureClass;
                        // Any exception from Execute is caught just below and ends the method with
                        // false.
                        gp.Execute(drop_rep, null);

                    }
                    catch
                    { return false; }

                    repName = pEnumRepNames.Next();
                }
            }
            return true;
        }


        /// <summary>
        /// Shows progress on the status bar while layers are processed. The finally stops and hides
        /// the animation even if a layer throws, but the closing message is set only when the loop
        /// completes.
        /// </summary>
        private void DropLayersRepresetation(IMap pMap)
        {
            IStatusBar pStatusBar = ArcMap.Application.StatusBar;
            pStatusBar.set_Message(0, "存储图示表达信息...");
            IAnimationProgressor pAnimationProgressor = pStatusBar.ProgressAnimation;
            pAnimationProgressor.Show();
            pAnimationProgressor.Play(0, -1, -1);

            // create a new UID specifying that we want only FeatureLayers to be provided
            UID uid = new UIDClass();
            uid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";

            // The true argument makes the enumeration recursive, so feature layers inside group
            // layers are included.
            IEnumLayer pEnumLayer = pMap.get_Layers(uid, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;
            try
            {
                while ((pLayer = pEnumLayer.Next()) != null)
                {
                    IGeoFeatureLayer pGeoFeatureLayer = pLayer as IGeoFeatureLayer;
                    if (pGeoFeatureLayer.Valid && pGeoFeatureLayer.Visible)
                    {
                        // The result is ignored, so a failed drop on one layer does not stop the
                        // remaining layers; the status bar then shows that layer's name.
                        RemoveRepresentation(pGeoFeatureLayer.FeatureClass);
                        pStatusBar.set_Message(0, pGeoFeatureLayer.Name);
                    }
                }
            }
            finally
            {
                pAnimationProgressor.Stop();
                pAnimationProgressor.Hide();
            }
            pStatusBar.set_Message(0, "图示表达信息存储完毕！");
        }

        #endregion

        public garranexRepDelete()
        {
        }

        /// <summary>
        /// Drawing and events stay delayed during the drops, then they are released, also when a
        /// drop throws, and the view is refreshed once.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            pMap.DelayDrawing(true);
            pMap.DelayEvents(true);
            try
            {
                DropLayersRepresetation(pMap);
            }
            finally
            {
                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);
            }

            ArcMap.Document.UpdateContents();
            ArcMap.Document.ActiveView.Refresh();
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // A map holding only non-feature layers still enables the button; the click then finds
            // no layers to process.
            Enabled = (pMap.LayerCount > 0);
        }
    }
}
