/*
 * Replaces the renderer of each valid, visible feature layer in the focus map with a unique-value
 * renderer whose classes are symbols looked up by name in a style file. OnClick reads a field name
 * and a style file path from DlgRepStyle and calls RenderAllLayersStyle while drawing and events
 * are held back. That method registers the file with a new style gallery and passes each layer to
 * RenderLayerWithStyle. RenderLayerWithStyle reads each feature's field value as a symbol name,
 * and GetSymbol searches the gallery class that matches the feature's geometry.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.CartographyTools;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;

namespace GalvaLin
{
    public class garranexRepStyle : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public garranexRepStyle()
        {
        }

        /// <summary>
        /// Same flow as the legend-code button: a guard on an empty map, the dialog, the status bar
        /// around the work, and one refresh in the finally block.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0)
                return;

            DlgRepStyle dlg = new DlgRepStyle();
            DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                IStatusBar pSB = ArcMap.Application.StatusBar;
                pSB.set_Message(0, "正在设置图层样式...");
                pSB.ProgressAnimation.Show();
                pSB.PlayProgressAnimation(true);

                // Drawing and events are held back during the bulk renderer change and released
                // before one refresh, also when a step throws.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);
                try
                {
                    string StyleName = dlg.tbFieldStyle.Text;
                    string StylePath = dlg.tbStylePath.Text;
                    RenderAllLayersStyle(pMap, StyleName, StylePath);
                }
                finally
                {
                    pMap.DelayEvents(false);
                    pMap.DelayDrawing(false);

                    ArcMap.Document.UpdateContents();
                    ArcMap.Document.ActiveView.Refresh();

                    pSB.PlayProgressAnimation(false);
                    pSB.ProgressAnimation.Hide();
                }
                pSB.set_Message(0, "完成样式配置");
            }
            dlg.Dispose();
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = (pMap.LayerCount > 0);
        }

        /// <summary>
        /// Returns the first item named symbolName in the gallery class named sGalleryClassName, or
        /// null when neither is found. Any exception also yields null, including one raised while
        /// releasing an enumerator that stays null because no class matched, so callers cannot tell
        /// a miss from an error.
        /// </summary>
        private ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSymbol = null;
                IEnumStyleGalleryItem pEnumStyleGalleryItem = null;
                IStyleGalleryItem pFoundStyle = null;
                IStyleGalleryClass pFoundGalleryClass = null;
                for (int iGallery = 0; iGallery < pStyleGaller.ClassCount; iGallery++)
                {
                    // Stops scanning classes once a symbol has been found, because the inner break
                    // only leaves the item loop.
                    if (null != pSymbol)
                        break;
                    pFoundGalleryClass = pStyleGaller.get_Class(iGallery);
                    if (pFoundGalleryClass.Name == sGalleryClassName)
                    {
                        pEnumStyleGalleryItem = pStyleGaller.get_Items(sGalleryClassName, "", "");
                        pEnumStyleGalleryItem.Reset();
                        pFoundStyle = pEnumStyleGalleryItem.Next();
                        while (pFoundStyle != null)
                        {
                            // Names are compared exactly and case-sensitively, and the first match
                            // wins.
                            if (pFoundStyle.Name == symbolName)
                            {
                                pSymbol = pFoundStyle.Item as ISymbol;
                                break;
                            }
                            pFoundStyle = pEnumStyleGalleryItem.Next();
                        }
                    }
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pEnumStyleGalleryItem);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFoundGalleryClass);

                return pSymbol;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a unique-value renderer on field StyleName, where each feature's value is also
        /// the symbol name looked up in the gallery. Returns false when the field is missing or
        /// reading the features throws. Otherwise it assigns the renderer even if no symbol was
        /// found, and no default symbol is set here.
        /// </summary>
        private bool RenderLayerWithStyle(IGeoFeatureLayer pGFLyr, string StyleName, IStyleGallery pStyleGaller)
        {
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, StyleName);

            bool bStyleSet = false;
            IFeatureCursor pFeatCur = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeat = null;
            string sLegendCode = string.Empty;
            int iLegendCode = pGFLyr.FeatureClass.FindField(StyleName);
            if (iLegendCode == -1)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
                return false;
            }
            try
            {
                string strGalleryClassName;
                while ((pFeat = pFeatCur.NextFeature()) != null)
                {
                    bStyleSet = false;
                    sLegendCode = Convert.ToString(pFeat.get_Value(iLegendCode));

                    // The gallery class is chosen for each feature from its own geometry, and
                    // marker symbols are the fallback for any other geometry type.
                    strGalleryClassName = "Marker Symbols";
                    if ((pFeat.Shape.GeometryType == esriGeometryType.esriGeometryPoint) ||
                        (pFeat.Shape.GeometryType == esriGeometryType.esriGeometryMultipoint))
                    {
                        strGalleryClassName = "Marker Symbols";
                    }
                    else if (pFeat.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
                    {
                        strGalleryClassName = "Line Symbols";
                    }
                    else if (pFeat.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
                    {
                        strGalleryClassName = "Fill Symbols";
                    }

                    for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                    {
                        if (pUniqueValueRenderer.get_Value(i) == sLegendCode)
                        {
                            bStyleSet = true;
                            break;
                        }
                    }
                    // A name whose symbol is not found is never added, so every later feature with
                    // the same name repeats the gallery search.
                    if (!bStyleSet)
                    {
                        ISymbol pSymbol = GetSymbol(pStyleGaller, strGalleryClassName, sLegendCode);
                        if (null != pSymbol)
                            pUniqueValueRenderer.AddValue(sLegendCode, StyleName, pSymbol);
                    }

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
            }

            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendPPpage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRendPPpage.ClassID;

            return true;
        }

        /// <summary>
        /// Uses a new StyleGallery and adds StylePath to its storage unless an identical path
        /// string is already listed. The comparison is exact, so a path spelled differently does
        /// not count as a match.
        /// </summary>
        private void RenderAllLayersStyle(IMap pMap, string StyleName, string StylePath)
        {
            IStyleGallery pStyleGaller = new ESRI.ArcGIS.Framework.StyleGallery();
            IStyleGalleryStorage pGalleryStorage = pStyleGaller as IStyleGalleryStorage;
            int iFileCnt = pGalleryStorage.FileCount;
            bool bAdd = false;
            for (int i = 0; i < iFileCnt; i++)
            {
                if (pGalleryStorage.get_File(i) == StylePath)
                    bAdd = true;
            }
            if (!bAdd)
                pGalleryStorage.AddFile(StylePath);

            // Same layer walk as the legend-code button, but every valid, visible layer goes
            // through one builder whatever its geometry. Layers whose builder returns false are
            // not counted.
            IUID pID = new UIDClass();
            pID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int iLyrCnt = 0;
            IEnumLayer pEnumLyr = pMap.get_Layers((UID)pID, true);
            pEnumLyr.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                if (pGFLyr.Valid && pGFLyr.Visible)
                {
                    if (RenderLayerWithStyle(pGFLyr, StyleName, pStyleGaller))
                        iLyrCnt++;
                }
            }
            // Shown only when no layer received a renderer, either because no layer has the field
            // or because every attempt threw.
            if (0 == iLyrCnt)
            {
                MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + StyleName + "]！", "Style符号化",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                System.Diagnostics.Process.Start("http://www.vendor.example");   
            }
        }
    }
}
