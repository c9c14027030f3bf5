using System;
using System.Windows.Forms;

using ESRI.ArcGIS;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CartographyTools;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Desktop.AddIns;

namespace GalvaLin
{
    /// <summary>
    /// Converts the renderer of each valid, visible feature layer into a stored representation
    /// class, skipping feature classes that already have one.
    /// </summary>
    public class garranexRepDB : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Suffix added to the feature class name to name its representation class, e.g. "Roads"
        /// gives "Roads_Rep"; an empty suffix falls back to "_R".
        /// </summary>
        private string m_strFixRep = "_Rep";
        
        #region 入库代码

                
        /// <summary>
        /// A single-symbol renderer yields exactly one rule, so every feature gets the ID of the
        /// first rule. Runs in its own edit session, which is saved at the end.
        /// </summary>
        private void SetSimpleRendererRuleIDValue(IFeatureWorkspace pFeatureWorkspace, 
                IRepresentationClass pRepClass, IRepresentationRules pRepresentationRules)
        {
            IWorkspaceEdit pWorkspaceEdit = pFeatureWorkspace as IWorkspaceEdit;
            pWorkspaceEdit.StartEditing(false);
            pWorkspaceEdit.StartEditOperation();
            
            int ruleIDIndex = pRepClass.RuleIDFieldIndex;
            // A null filter visits every feature in the class.
            IFeatureCursor featureUpdateCursor = pRepClass.FeatureClass.Update(null, false);
            IFeature feature = null;
            while ((feature = featureUpdateCursor.NextFeature()) != null)
            {
                int id = 0;
                IRepresentationRule curRule = null;
                pRepresentationRules.Reset();
                pRepresentationRules.Next(out id, out curRule);
                feature.set_Value(ruleIDIndex, id);
                featureUpdateCursor.UpdateFeature(feature);
            }
            // Release the cursor before the edit session is stopped and saved.
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(featureUpdateCursor);

            pWorkspaceEdit.StopEditOperation();
            pWorkspaceEdit.StopEditing(true);
        }


        /// <summary>
        /// Rule names hold the break values as text, added in break order. Each feature gets the
        /// first rule whose break is at or above its field value. With breaks 10, 20 and 50, a
        /// value of 15 gets the rule named "20". A value above the last break, e.g. 60, keeps its
        /// rule ID unchanged.
        /// </summary>
        private void SetClassBreakRendererRuleIDValue(IFeatureWorkspace pFeatureWorkspace,
            IRepresentationClass pRepClass, IRepresentationRules pRepresentationRules, string classBreakFieldName)
        {
            IWorkspaceEdit pWorkspaceEdit = pFeatureWorkspace as IWorkspaceEdit;
            pWorkspaceEdit.StartEditing(false);
            pWorkspaceEdit.StartEditOperation();

            int ruleIDIndex = pRepClass.RuleIDFieldIndex;
            IFeatureCursor featureUpdateCursor = pRepClass.FeatureClass.Update(null, false);
            IFeature feature = null;
            // A value that is not a number throws; the cursor and the edit session are still ended.
            try
            {
                while ((feature = featureUpdateCursor.NextFeature()) != null)
                {
                    int id = 0;
                    IRepresentationRule curRule = null;
                    pRepresentationRules.Reset();
                    pRepresentationRules.Next(out id, out curRule);

                    while (curRule != null)
                    {
                        double curRuleValue = Convert.ToDouble(pRepresentationRules.get_Name(id));
                        if (curRuleValue >= Convert.ToDouble(feature.get_Value(feature.Fields.FindField(classBreakFieldName)).ToString()))
                        {
                            feature.set_Value(ruleIDIndex, id);
                            break;
                        }
                        pRepresentationRules.Next(out id, out curRule);
                    }
                    featureUpdateCursor.UpdateFeature(feature);
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(featureUpdateCursor);

                pWorkspaceEdit.StopEditOperation();
                pWorkspaceEdit.StopEditing(true);
            }
        }

        /// <summary>
        /// Each feature gets the rule whose name equals its field value as text, compared exactly
        /// and case-sensitively. An int 3 matches a rule named "3". If no rule matches, the rule ID
        /// is left unchanged.
        /// </summary>
        private void SetUniqueRendererRuleIDValue(IFeatureWorkspace pFeatureWorkspace,
           IRepresentationClass pRepClass, IRepresentationRules pRepresentationRules, string uniqueFieldName)
        {
            IWorkspaceEdit pWorkspaceEdit = pFeatureWorkspace as IWorkspaceEdit;
            pWorkspaceEdit.StartEditing(false);
            pWorkspaceEdit.StartEditOperation();

            int ruleIDIndex = pRepClass.RuleIDFieldIndex;
            IFeatureCursor featureUpdateCursor = pRepClass.FeatureClass.Update(null, false);
            IFeature feature = null;
            while ((feature = featureUpdateCursor.NextFeature()) != null)
            {
                int id = 0;
                IRepresentationRule curRule = null;
                pRepresentationRules.Reset();
                pRepresentationRules.Next(out id, out curRule);

                while (curRule != null)
                {
                    string curRuleValue = pRepresentationRules.get_Name(id);
                    if (curRuleValue == feature.get_Value(feature.Fields.FindField(uniqueFieldName)).ToString())
                    {
                        feature.set_Value(ruleIDIndex, id);
                        break;
                    }
                    pRepresentationRules.Next(out id, out curRule);
                }
                featureUpdateCursor.UpdateFeature(feature);
            }
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(featureUpdateCursor);

            pWorkspaceEdit.StopEditOperation();
            pWorkspaceEdit.StopEditing(true);
        }

        // Convert a particular renderer to a represnetation renderer. 
        private IRepresentationRenderer Rerder2RepresentationRenderer(IFeatureWorkspace pFeatureWorkspace,
           IGeoFeatureLayer pGeoFeatureLayer, IRepresentationWorkspaceExtension pRepWksExt)
        {
            IRepresentationRenderer pRepRender = new RepresentationRendererClass();
            IRepresentationRules pRepRules = (IRepresentationRules)new RepresentationRulesClass();
            IRepresentationRule pRepRule = null;
            IRepresentationRuleInit pRepRuleInit = null;
            IRepresentationClass pRepClass=null;

            try
            {
                // Create a new representation rule and store the representation class.
                string m_strFix=this.m_strFixRep.Length>0? this.m_strFixRep : "_R";
                
                // A layer with no renderer, or with a renderer of another type, keeps its renderer.
                if (pGeoFeatureLayer.Renderer != null)
                {
                    if (pGeoFeatureLayer.Renderer is ISimpleRenderer)
                    {
                        ISimpleRenderer pSimpleRenderer = pGeoFeatureLayer.Renderer as ISimpleRenderer;
                        pRepRule = new RepresentationRuleClass();
                        pRepRuleInit = (IRepresentationRuleInit)pRepRule;

                        //initialize the representation rule
                        pRepRuleInit.InitWithSymbol((ESRI.ArcGIS.Display.ISymbol)pSimpleRenderer.Symbol);

                        //add the representation rule to the rule table
                        int m_id = pRepRules.Add(pRepRule);
                        //set a name for the rule on the rule table
                        pRepRules.set_Name(m_id, pSimpleRenderer.Label);

                        //create a seperate representation extended feature class that will stand as a 
                        //container for all the representation rules (only F table, based on the original Feature Class)
                        IFeatureClass pFClass = pGeoFeatureLayer.FeatureClass;
                        // Each renderer type uses its own rule and override field names, so these
                        // names identify the type of renderer that was converted.
                        pRepClass = pRepWksExt.CreateRepresentationClass(pFClass,
                           string.Concat(((IDataset)pFClass).Name, m_strFix), "RuleId_SingleRenderer",
                           "OverrideId_SingleRenderer", false,
                           pRepRules, null);

                        // Set the ruleID value for each feature in the newly created representation class
                        //   so that the rule is used in the rendering process.
                        SetSimpleRendererRuleIDValue(pFeatureWorkspace, pRepClass, pRepRules);

                        pRepRender.RepresentationClass = pRepClass;

                    }
                    else if (pGeoFeatureLayer.Renderer is IUniqueValueRenderer)
                    {
                        IUniqueValueRenderer pUniqueRender = pGeoFeatureLayer.Renderer as IUniqueValueRenderer;
                        // Only the first field is used, so a multi-field renderer matches on field
                        // 0 alone.
                        string uniqueFieldName = pUniqueRender.get_Field(0);
                        int i = 0, j;
                        // enumerate the renderer rules 
                        for (i = 0; i < pUniqueRender.ValueCount; i++)
                        {
                            // create IRepresentationRule  with ISymbol
                            pRepRule = new RepresentationRuleClass();
                            pRepRuleInit = (IRepresentationRuleInit)pRepRule;
                            // Each symbol is looked up by its value, and the same value string
                            // becomes the rule name that SetUniqueRendererRuleIDValue matches on.
                            pRepRuleInit.InitWithSymbol((ESRI.ArcGIS.Display.ISymbol)
                                pUniqueRender.get_Symbol(pUniqueRender.get_Value(i)));
                            //add the representation rule to the rule table
                            j = pRepRules.Add(pRepRule);
                            //set a name for the rule on the rule table
                            pRepRules.set_Name(j, pUniqueRender.get_Value(i));
                        }

                        //create a seperate representation extended feature class that will stand as a 
                        //container for all the representation rules (only F table, based on the original Feature Class)
                        IFeatureClass pFClass = pGeoFeatureLayer.FeatureClass;
                        pRepClass = pRepWksExt.CreateRepresentationClass(pFClass,
                             string.Concat(((IDataset)pFClass).Name, m_strFix), "RuleId_UniqueRender",
                             "OverrideId_UniqueRender", false, pRepRules, null);

                        // Set the ruleID value for each feature in the newly created representation class
                        //   so that the rule is used in the rendering process.
                        SetUniqueRendererRuleIDValue(pFeatureWorkspace, pRepClass, pRepRules, uniqueFieldName);

                        pRepRender.RepresentationClass = pRepClass;
                    }
                    else if (pGeoFeatureLayer.Renderer is IClassBreaksRenderer)
                    {
                        IClassBreaksRenderer pClassBreaksRenderer = pGeoFeatureLayer.Renderer as IClassBreaksRenderer;
                        string breakFieldName = pClassBreaksRenderer.Field;
                        int i = 0, j;
                        // enumerate the renderer rules 
                        for (i = 0; i < pClassBreaksRenderer.BreakCount; i++)
                        {
                            // create IRepresentationRule  with ISymbol
                            pRepRule = new RepresentationRuleClass();
                            pRepRuleInit = (IRepresentationRuleInit)pRepRule;
                            pRepRuleInit.InitWithSymbol(((ESRI.ArcGIS.Display.ISymbol)pClassBreaksRenderer.get_Symbol(i)));

                            //add the representation rule to the rule table
                            j = pRepRules.Add(pRepRule);
                            //set a name for the rule on the rule table
                            pRepRules.set_Name(j, pClassBreaksRenderer.get_Break(i).ToString());
                        }


                        //create a seperate representation extended feature class that will stand as a 
                        //container for all the representation rules (only F table, based on the original Feature Class)
                        IFeatureClass pFClass = pGeoFeatureLayer.FeatureClass;
                        pRepClass = pRepWksExt.CreateRepresentationClass(pFClass,
                           string.Concat(((IDataset)pFClass).Name, m_strFix),
                             "RuleId_ClassBreaks", "OverrideId_ClassBreaks", false,
                           pRepRules, null);


                        // Set the ruleID value for each feature in the newly created representation class
                        //   so that the rule is used in the rendering process.
                        SetClassBreakRendererRuleIDValue(pFeatureWorkspace, pRepClass, pRepRules, breakFieldName);

                        pRepRender.RepresentationClass = pRepClass;
                    }
                }
            }
            catch (Exception ex)
            { System.Windows.Forms.MessageBox.Show(ex.Message); }
            
            // Null, so that the layer keeps its renderer, when no representation class was stored.
            return pRepRender.RepresentationClass != null ? pRepRender : null;
        }

        private void ConvertRenderLayers(IMap pMap)
        {
            IProgressDialogFactory pProgFact = new ProgressDialogFactoryClass();
            int intHwnd = ArcMap.Application.hWnd;

            IStepProgressor pStepProgressor = pProgFact.Create(null, intHwnd);
            
            // The range covers all of int while each layer steps by 1, so the dialog shows
            // activity rather than a fraction done.
            pStepProgressor.MinRange = Int32.MinValue;
            pStepProgressor.MaxRange = Int32.MaxValue;
            pStepProgressor.StepValue = 1;

            IProgressDialog2 pProgDialog = (IProgressDialog2)pStepProgressor;
            pProgDialog.Description = "正在将制图表达信息存入数据库...";
            pProgDialog.Title = "保存制图表达信息";
            pProgDialog.Animation = esriProgressAnimationTypes.esriProgressSpiral;

            try
            {
                // enumerate the layers
                // Create a new UID specifying that we want only FeatureLayers to be provided
                UID uid = new UIDClass();
                uid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";

                // true makes the search recurse, so layers inside group layers are included.
                IEnumLayer pEnumLayer = pMap.get_Layers(uid, true);
                pEnumLayer.Reset();
                ILayer pLayer = null;
                while ((pLayer = pEnumLayer.Next()) != null)
                {
                    IGeoFeatureLayer pGeoFeatureLayer = pLayer as IGeoFeatureLayer;
                    // Invalid or hidden layers are skipped and do not advance the progressor.
                    if (pGeoFeatureLayer.Valid && pGeoFeatureLayer.Visible)
                    {
                        IFeatureClass pFeatureClass = pGeoFeatureLayer.FeatureClass;
                        IFeatureWorkspace pFeatureWorkspace = ((IDataset)pFeatureClass).Workspace as IFeatureWorkspace;
                        IWorkspaceExtensionManager pWkspExtMgr = pFeatureWorkspace as IWorkspaceExtensionManager;

                        UID m_RepExtClsid = new UIDClass();
                        m_RepExtClsid.Value = "{FD05270A-8E0B-4823-9DEE-F149347C32B6}";
                        IRepresentationWorkspaceExtension pRepWksExt = pWkspExtMgr.FindExtension(m_RepExtClsid) 
                            as IRepresentationWorkspaceExtension;

                        // Classes that already have representations are left alone, so running the
                        // button twice adds no duplicate classes. A workspace without the extension,
                        // such as a shapefile folder, holds none and is skipped.
                        if (pRepWksExt != null && !pRepWksExt.get_FeatureClassHasRepresentations(pFeatureClass))
                        {
                            // call the represnetation function
                            IRepresentationRenderer pRepRender = 
                                Rerder2RepresentationRenderer(pFeatureWorkspace, pGeoFeatureLayer, pRepWksExt);
                            if (pRepRender != null) { pGeoFeatureLayer.Renderer = (IFeatureRenderer)pRepRender; }
                        }

                        pStepProgressor.Step();
                    }
                }
            }
            finally
            {
                pStepProgressor = null;
                pProgDialog.HideDialog();
                pProgDialog = null;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(pProgFact);
            }
        }

        #endregion

        public garranexRepDB()
        {
        }

        /// <summary>
        /// Drawing and events stay delayed while layers are converted, then they are released in
        /// reverse order, also when the conversion throws, and the table of contents and view are
        /// refreshed once.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            pMap.DelayDrawing(true);
            pMap.DelayEvents(true);
            try
            {
                ConvertRenderLayers(pMap);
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
            // Enabled only while the focus map has at least one layer.
            Enabled = (pMap.LayerCount > 0);

        }
    }
}
