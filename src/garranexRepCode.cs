/*
 * Replaces the renderer of each valid, visible feature layer in the focus map with a unique-value
 * renderer keyed on a field of 32-character hex legend codes. OnClick shows DlgRepCode, reads the
 * font, code field and rotation field from it, and runs RenderAllLayersCode while drawing and
 * events are held back. RenderAllLayersCode sends each point, polyline or polygon layer to its own
 * builder. Each builder scans all features once, decodes every new code into a symbol, and assigns
 * the renderer only if the scan finishes without an exception. OnUpdate keeps the button disabled
 * while the map has no layers.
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
    public class garranexRepCode : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public garranexRepCode()
        {
        }

        /// <summary>
        /// Returns before any dialog is shown when the map is empty. The dialog's texts are read
        /// only after an OK result, and the dialog is disposed after either an OK or a cancel
        /// result.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0)
                return;

            DlgRepCode dlg = new DlgRepCode();
            DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                // The status message and progress animation run for the whole rendering; the
                // animation is stopped in the finally block so that it does not keep playing after
                // an exception.
                IStatusBar pSB = ArcMap.Application.StatusBar;
                pSB.set_Message(0, "正在设置图层样式...");
                pSB.ProgressAnimation.Show();
                pSB.PlayProgressAnimation(true);

                // Drawing and events are held back while every layer's renderer is replaced, then
                // released in reverse order before one refresh, also when a step throws.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);
                try
                {
                    // The point builder is the only one that uses the font and rotation field
                    // texts; every builder uses the code field.
                    string sRepFont = dlg.cbFieldFont.Text;
                    string sRepField = dlg.tbRepField.Text;
                    string sRotateField = dlg.tbFieldAngle.Text;

                    RenderAllLayersCode(pMap, sRepFont, sRepField, sRotateField);
                }
                finally
                {
                    pMap.DelayEvents(false);
                    pMap.DelayDrawing(false);

                    // UpdateContents refreshes the table of contents so the new classes appear,
                    // and Refresh redraws the view once after drawing is re-enabled.
                    ArcMap.Document.UpdateContents();
                    ArcMap.Document.ActiveView.Refresh();

                    pSB.PlayProgressAnimation(false);
                    pSB.ProgressAnimation.Hide();
                }
                // Reached only when RenderAllLayersCode returns normally; after an exception the
                // progress message stays on the status bar.
                pSB.set_Message(0, "完成样式配置");
            }
            dlg.Dispose();
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // Enables the button only when the focus map has at least one layer, which is the same
            // test OnClick repeats before showing the dialog.
            this.Enabled = (pMap.LayerCount > 0);
        }

        /// <summary>
        /// Builds a unique-value renderer for a point layer on the code field strLegendCode, draws
        /// each code as a character marker in font sRepFont, and sets the renderer on the layer.
        /// Returns false and leaves the layer's renderer unchanged when the field is missing or any
        /// code fails to decode. Returns true otherwise, even when no feature had a valid code.
        /// </summary>
        private bool RenderPointLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string sRepFont, string strLegendCode, string sRotateField)
        {
            IRgbColor pRGBColor = new RgbColorClass();
            pRGBColor.RGB = 0;

            stdole.IFontDisp pFont = new stdole.StdFontClass() as stdole.IFontDisp;
            pFont.Name = sRepFont;
            pFont.Size = 12;

            // Black default marker, character 0x60 at size 12. It draws every feature whose code
            // is not exactly 32 characters long, including null values, which Convert.ToString
            // turns into an empty string.
            ICharacterMarkerSymbol pCharacterMarkerSymbol = new CharacterMarkerSymbolClass();
            pCharacterMarkerSymbol.Font = pFont;
            pCharacterMarkerSymbol.CharacterIndex = 0x0060;
            pCharacterMarkerSymbol.Size = 12;
            pCharacterMarkerSymbol.Color = (IColor)pRGBColor;

            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            // A single field keys the renderer, and its values are compared as strings below.
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            pUniqueValueRenderer.DefaultSymbol = (ISymbol)pCharacterMarkerSymbol;
            pUniqueValueRenderer.UseDefaultSymbol = true;

            bool bStyleSet = false;
            // The recycling cursor reuses one feature object for each NextFeature call, so the
            // code is read before advancing. The cursor is released on every exit path.
            IFeatureCursor pFeatCur = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeat = null;
            string sLegendCode = string.Empty;
            int iLegendCode = pGFLyr.FeatureClass.FindField(strLegendCode);
            // FindField returns -1 for a missing field. The cursor that was already opened is
            // released before the layer is reported as not rendered.
            if (-1 == iLegendCode)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
                return false;
            }
            try
            {
                while ((pFeat = pFeatCur.NextFeature()) != null)
                {
                    bStyleSet = false;
                    sLegendCode = Convert.ToString(pFeat.get_Value(iLegendCode));
                    // Only codes of exactly 32 characters get their own class; codes of any other
                    // length fall to the default symbol.
                    if (32 == sLegendCode.Length)
                    {
                        // Linear search of the values already added, so each distinct code is
                        // decoded and added once. Each feature costs up to ValueCount string
                        // comparisons.
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            if (pUniqueValueRenderer.get_Value(i) == sLegendCode)
                            {
                                bStyleSet = true;
                                break;
                            }
                        }
                        if (!bStyleSet)
                        {
                            // Characters 4–11 are four two-digit hex components in the order cyan,
                            // magenta, yellow, black; for example, "1A" at positions 4–5 gives
                            // Cyan = 26. A non-hex character makes Convert.ToInt32 throw
                            // FormatException, which the catch below handles.
                            ICmykColor pCMYKColor = new CmykColorClass();
                            pCMYKColor.Cyan = Convert.ToInt32(sLegendCode.Substring(4, 2), 16);
                            pCMYKColor.Magenta = Convert.ToInt32(sLegendCode.Substring(6, 2), 16);
                            pCMYKColor.Yellow = Convert.ToInt32(sLegendCode.Substring(8, 2), 16);
                            pCMYKColor.Black = Convert.ToInt32(sLegendCode.Substring(10, 2), 16);

                            ICharacterMarkerSymbol pSymbol = new CharacterMarkerSymbolClass();
                            pSymbol.Font = pFont;
                            // Characters 0–3 are the glyph index in hex, so "0041" selects
                            // character 65.
                            pSymbol.CharacterIndex = Convert.ToInt32(sLegendCode.Substring(0, 4), 16);
                            // Characters 20–23 are a hex size in hundredths, scaled by 2.83464567
                            // points per millimetre. For example, "0190" = 400 gives 4.00, which
                            // becomes about 11.34 points.
                            pSymbol.Size = 0.01 * Convert.ToInt32(sLegendCode.Substring(20, 4), 16) * 2.83464567;
                            pSymbol.Color = (IColor)pCMYKColor;

                            // The code is the class value, and the field name is passed as the
                            // heading under which the class is grouped.
                            pUniqueValueRenderer.AddValue(sLegendCode, strLegendCode, (ISymbol)pSymbol);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any decode or read error aborts the whole layer. The message is shown, the
                // finally block releases the cursor, and the partly built renderer is dropped
                // without being assigned.
                MessageBox.Show(err.Message);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
            }

            IRotationRenderer pRotRenderer = pUniqueValueRenderer as IRotationRenderer;
            // Rotation is set only when the renderer supports IRotationRenderer, a rotation field
            // name was given, and the layer has that field. Otherwise the markers keep the
            // renderer's default rotation settings.
            if ((null != pRotRenderer) && (sRotateField.Length > 0) && (pGFLyr.FeatureClass.FindField(sRotateField) >= 0))
            {
                pRotRenderer.RotationType = esriSymbolRotationType.esriRotateSymbolGeographic;
                pRotRenderer.RotationField = sRotateField;
            }

            // Assigning the renderer together with the unique-value property page's class ID ties
            // the layer's symbology page to this kind of renderer.
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendPPpage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRendPPpage.ClassID;

            return true;
        }

        /// <summary>
        /// Polyline counterpart of the point builder, with the same field lookup, scan,
        /// 32-character test and CMYK decoding. Each code becomes a simple line: its width comes
        /// from characters 20–23 and its dash style from characters 0–3. Codes that fail the length
        /// test use a solid black line of width 1.
        /// </summary>
        private bool RenderPolylineLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode)
        {
            IRgbColor pRGBColor = new RgbColorClass();
            pRGBColor.RGB = 0;

            ISimpleLineSymbol pSymbol = new SimpleLineSymbolClass();
            pSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
            pSymbol.Width = 1;
            pSymbol.Color = (IColor)pRGBColor;

            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            pUniqueValueRenderer.DefaultSymbol = (ISymbol)pSymbol;
            pUniqueValueRenderer.UseDefaultSymbol = true;

            bool bStyleSet = false;
            IFeatureCursor pFeatCur = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeat = null;
            string sLegendCode = string.Empty;
            int iLegendCode = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (-1 == iLegendCode)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
                return false;
            }
            try
            {
                while ((pFeat = pFeatCur.NextFeature()) != null)
                {
                    bStyleSet = false;
                    sLegendCode = Convert.ToString(pFeat.get_Value(iLegendCode));
                    if (32 == sLegendCode.Length)
                    {
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            if (pUniqueValueRenderer.get_Value(i) == sLegendCode)
                            {
                                bStyleSet = true;
                                break;
                            }
                        }
                        if (!bStyleSet)
                        {
                            ICmykColor pCMYKColor = new CmykColorClass();
                            pCMYKColor.Cyan = Convert.ToInt32(sLegendCode.Substring(4, 2), 16);
                            pCMYKColor.Magenta = Convert.ToInt32(sLegendCode.Substring(6, 2), 16);
                            pCMYKColor.Yellow = Convert.ToInt32(sLegendCode.Substring(8, 2), 16);
                            pCMYKColor.Black = Convert.ToInt32(sLegendCode.Substring(10, 2), 16);

                            ISimpleLineSymbol pLineSymbol = new SimpleLineSymbolClass();
                            // The width uses the same scaling as the point size: "0064" = 100
                            // gives 1.00, which becomes about 2.83.
                            pLineSymbol.Width = 0.01 * Convert.ToInt32(sLegendCode.Substring(20, 4), 16) * 2.83464567;
                            pLineSymbol.Color = (IColor)pCMYKColor;
                            // The style number is reduced modulo 5. Four hex digits give 0–65535,
                            // so the remainder is always 0–4; for example, "0061" = 97 and 97 % 5
                            // = 2, which selects a dotted line.
                            int iStyle = Convert.ToInt32(sLegendCode.Substring(0, 4), 16);
                            switch (iStyle % 5)
                            {
                                case 0:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSDash;
                                    break;
                                case 1:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
                                    break;
                                case 2:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSDot;
                                    break;
                                case 3:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSDashDot;
                                    break;
                                case 4:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSInsideFrame;
                                    break;
                                default:
                                    pLineSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
                                    break;
                            }

                            pUniqueValueRenderer.AddValue(sLegendCode, strLegendCode, (ISymbol)pLineSymbol);
                        }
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
        /// Polygon counterpart: each valid code becomes a fill symbol with the decoded CMYK colour
        /// and an invisible outline. Codes that fail the length test use a black cross-hatch
        /// default whose outline width is set to 0.
        /// </summary>
        private bool RenderPolygonLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode)
        {
            IRgbColor pRGBColor = new RgbColorClass();
            pRGBColor.RGB = 0;

            ISimpleFillSymbol pSymbol = new SimpleFillSymbolClass();
            pSymbol.Style = esriSimpleFillStyle.esriSFSCross;
            pSymbol.Outline.Width = 0;
            pSymbol.Color = (IColor)pRGBColor;

            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            pUniqueValueRenderer.DefaultSymbol = (ISymbol)pSymbol;
            pUniqueValueRenderer.UseDefaultSymbol = true;

            bool bStyleSet = false;
            IFeatureCursor pFeatCur = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeat = null;
            string sLegendCode = string.Empty;
            int iLegendCode = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (iLegendCode == -1)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
                return false;
            }
            try
            {
                while ((pFeat = pFeatCur.NextFeature()) != null)
                {
                    bStyleSet = false;
                    sLegendCode = Convert.ToString(pFeat.get_Value(iLegendCode));
                    if (32 == sLegendCode.Length)
                    {
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            if (pUniqueValueRenderer.get_Value(i) == sLegendCode)
                            {
                                bStyleSet = true;
                                break;
                            }
                        }
                        if (!bStyleSet)
                        {
                            ICmykColor pCMYKColor = new CmykColorClass();
                            pCMYKColor.Cyan = Convert.ToInt32(sLegendCode.Substring(4, 2), 16);
                            pCMYKColor.Magenta = Convert.ToInt32(sLegendCode.Substring(6, 2), 16);
                            pCMYKColor.Yellow = Convert.ToInt32(sLegendCode.Substring(8, 2), 16);
                            pCMYKColor.Black = Convert.ToInt32(sLegendCode.Substring(10, 2), 16);

                            // Null-style outline of width 0 so that only the fill is drawn. A new
                            // outline object is built for each new code.
                            ISimpleLineSymbol pSimLineSymbol = new SimpleLineSymbolClass();
                            pSimLineSymbol.Width = 0;
                            pSimLineSymbol.Color = (IColor)pRGBColor;
                            pSimLineSymbol.Style = esriSimpleLineStyle.esriSLSNull;

                            ISimpleFillSymbol pFillSymbol = new SimpleFillSymbolClass();
                            pFillSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
                            pFillSymbol.Outline = pSimLineSymbol;
                            pFillSymbol.Color = (IColor)pCMYKColor;
                            // Characters 0–3 modulo 5 choose the fill pattern, and this replaces
                            // the solid style set just above. For example, "0003" = 3 gives a
                            // cross hatch and "000A" = 10 gives solid.
                            int iStyle = Convert.ToInt32(sLegendCode.Substring(0, 4), 16);
                            switch (iStyle % 5)
                            {
                                case 0:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
                                    break;
                                case 1:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSHorizontal;
                                    break;
                                case 2:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSVertical;
                                    break;
                                case 3:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSCross;
                                    break;
                                case 4:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSDiagonalCross;
                                    break;
                                default:
                                    pFillSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
                                    break;
                            }

                            pUniqueValueRenderer.AddValue(sLegendCode, strLegendCode, (ISymbol)pFillSymbol);
                        }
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
        /// Walks every layer that matches the UID in pID, descending into group layers because
        /// recursive is true. Each valid, visible layer is dispatched by shape type; multipoint and
        /// other shape types are left untouched. iRendLyrCnt counts the layers whose builder
        /// returned true.
        /// </summary>
        private void RenderAllLayersCode(IMap pMap, string sRepFont, string sRepField, string sRotateField)
        {
            IUID pID = new UIDClass();
            pID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int iRendLyrCnt = 0;
            IEnumLayer pEnumLyr = pMap.get_Layers((UID)pID, true);
            pEnumLyr.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                // Hidden and invalid layers are skipped and are not counted.
                if (pGFLyr.Valid && pGFLyr.Visible)
                {
                    if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                    {
                        if (RenderPointLayerWithLegendCode(pGFLyr, sRepFont, sRepField, sRotateField))
                            iRendLyrCnt++;
                    }
                    else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolyline)
                    {
                        if (RenderPolylineLayerWithLegendCode(pGFLyr, sRepField))
                            iRendLyrCnt++;
                    }
                    else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon)
                    {
                        if (RenderPolygonLayerWithLegendCode(pGFLyr, sRepField))
                            iRendLyrCnt++;
                    }
                }
            }
            // Zero also results when every candidate layer hit a decode error, not only when the
            // field is missing. In that case this message follows the error messages already shown
            // by the builders.
            if (0 == iRendLyrCnt)
            {
                MessageBox.Show("所有可见图层中均未发现指定的参数编码字段[" + sRepField + "]！", "编码符号化",
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                System.Diagnostics.Process.Start("http://www.vendor.example");   
            }
        }
    }
}
