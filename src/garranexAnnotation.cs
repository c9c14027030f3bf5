/*
 * An ArcMap toolbar button that sets up labels on every valid, visible layer whose feature class
 * has a chosen field. On click it checks the map's spatial reference and shows DlgAnno. On OK it
 * sets the reference scale from the chosen scale and swaps the map's label engine between Maplex
 * and the standard one. It then rebuilds each layer's label classes through either the Maplex or
 * the basic-engine builders. All builders clone the shared text symbol m_pDefaultSym taken from
 * the dialog. An optional vertical field splits features into four where-clause classes with
 * values 0 to 3, and an optional rotation field sets label angles. Further helpers convert labels
 * into geodatabase annotation, rename annotation classes and hide point markers.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Maplex;
using ESRI.ArcGIS.Framework;
using System.Windows.Forms;


namespace GalvaLin
{
    public class garranexAnnotation : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// The text symbol chosen in the dialog, which OnClick sets before any label class is
        /// built. Each builder clones it, so per-class changes stay on the copy. While it is null,
        /// the clone call throws inside a builder's try block, which shows the message and yields
        /// no class.
        /// </summary>
        private ITextSymbol m_pDefaultSym;

        public garranexAnnotation()
        {
        }

        #region 内部函数
        /// <summary>
        /// Builds one Maplex label class for strAnnoField. isVert picks the variant: 0 places
        /// around the point, 1 to 3 place on top of it, and 1 and 3 also turn on CJK rotation. Any
        /// other value keeps the default placement method. An empty field name returns null before
        /// anything is created, and any exception is shown in a message box and also returns null,
        /// so callers must check the result.
        /// </summary>
        private ILabelEngineLayerProperties2 LabelLayer_Maplex_HV(string strAnnoField, int isVert, string strRotationField)
        {
            if (strAnnoField.Length <= 0)
            {
                return null;
            }

            ILabelEngineLayerProperties2 pLbllyrProp = new MaplexLabelEngineLayerPropertiesClass();
            try
            {
                // The brackets make a simple field expression, so field NAME becomes [NAME].
                string pLyrFieldName = "[" + strAnnoField + "]";
                pLbllyrProp.Expression = pLyrFieldName;
                pLbllyrProp.IsExpressionSimple = true;
                pLbllyrProp.Offset = 0;

                //配置符号
                IClone pClone = (m_pDefaultSym as IClone).Clone();
                // Cloning gives this class its own symbol, so the CJK flag set below changes
                // neither m_pDefaultSym nor classes built earlier.
                ITextSymbol pSym = pClone as ITextSymbol;

                //配置Maplex引擎的标注标签属性
                IMaplexOverposterLayerProperties pMpLayerProp = new MaplexOverposterLayerPropertiesClass();
                if (isVert == 0)//横值竖排
                {
                    pMpLayerProp.PointPlacementMethod = esriMaplexPointPlacementMethod.esriAroundPoint;
                }
                else if (isVert == 1)//横值横排
                {

                    pMpLayerProp.PointPlacementMethod = esriMaplexPointPlacementMethod.esriOnTopPoint;
                    ICharacterOrientation pCharOri = pSym as ICharacterOrientation;
                    pCharOri.CJKCharactersRotation = true;
                }
                else if (isVert == 2)//竖值竖排
                {
                    pMpLayerProp.PointPlacementMethod = esriMaplexPointPlacementMethod.esriOnTopPoint;
                }
                else if (isVert == 3)//竖值横排
                {
                    pMpLayerProp.PointPlacementMethod = esriMaplexPointPlacementMethod.esriOnTopPoint;
                    ICharacterOrientation pCharOri = pSym as ICharacterOrientation;
                    // Variants 1 and 3 differ from variant 2 only by this flag on the cloned
                    // symbol.
                    pCharOri.CJKCharactersRotation = true;
                }
                // Rotation is used only when a non-empty field name arrives, and LabelLayer_Maplex
                // blanks the name when the layer lacks that field. Arithmetic angles run
                // counter-clockwise from east, and the label is aligned to the angle.
                if (strRotationField.Length > 0)
                {
                    pMpLayerProp.RotationProperties.Enable = true;
                    pMpLayerProp.RotationProperties.RotationType = esriLabelRotationType.esriLabelRotationTypeArithmetic;
                    pMpLayerProp.RotationProperties.RotationField = strRotationField;
                    pMpLayerProp.RotationProperties.AlignLabelToAngle = true;
                }

                // Offsets are zero in map units and are measured from the feature's geometry.
                // Labels may shift and are never removed, so crowded points still get their label
                // placed.
                pMpLayerProp.CanShiftPointLabel = true;//注记允许移位
                pMpLayerProp.PrimaryOffset = 0;
                pMpLayerProp.PrimaryOffsetUnit = esriMaplexUnit.esriMaplexUnitMapUnits;
                pMpLayerProp.SecondaryOffset = 0;
                pMpLayerProp.NeverRemoveLabel = true;

                IMaplexOverposterLayerProperties2 pMp2 = pMpLayerProp as IMaplexOverposterLayerProperties2;
                pMp2.IsOffsetFromFeatureGeometry = true;
                pMp2.EnableSecondaryOffset = true;
                pMp2.SecondaryOffsetMinimum = 0;
                pMp2.SecondaryOffsetMaximum = 0;

                // And, of course, finally, the stacking.
                IMaplexLabelStackingProperties MpStacking = pMpLayerProp.LabelStackingProperties;
                // Labels break at spaces into at most three lines of 3 to 24 characters each. For
                // example, a 40-character name containing spaces can wrap into two lines of up to
                // 24 characters.
                MpStacking.AddSeparator(" ", false, true, true);
                MpStacking.MaximumNumberOfLines = 3;
                MpStacking.MaximumNumberOfCharsPerLine = 24;
                MpStacking.MinimumNumberOfCharsPerLine = 3;
                pMpLayerProp.LabelStackingProperties = MpStacking;

                pLbllyrProp.Symbol = pSym;
                // The Maplex settings are attached through the label class's general overposter
                // interface.
                pLbllyrProp.OverposterLayerProperties = pMpLayerProp as IOverposterLayerProperties;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return null;
            }
            return pLbllyrProp;
        }

        /// <summary>
        /// Replaces every label class on the layer with Maplex ones. Without the vertical field,
        /// one class covers all features. With it, four classes split the features by a where
        /// clause on the field's value (0 to 3), each built with the matching variant. A layer
        /// lacking strAnnoField returns early, so its old classes are kept.
        /// </summary>
        private void LabelLayer_Maplex(IGeoFeatureLayer pGFLyr, string strAnnoField, string strFieldVert, string strRotationField)
        {
            if (pGFLyr == null)
            {
                return;
            }

            int nCheckIndex = pGFLyr.FeatureClass.FindField(strAnnoField);
            if (nCheckIndex == -1)
            {
                return;
            }

            IAnnotateLayerPropertiesCollection pAnnoProps = pGFLyr.AnnotationProperties;
            // Clearing first means a repeated run leaves the same set of classes instead of adding
            // to the old ones.
            pAnnoProps.Clear();

            int index = pGFLyr.FeatureClass.FindField(strFieldVert);
            // A rotation field the layer lacks is blanked below, so the builder skips rotation
            // instead of referring to a missing field.
            int indexRotation = pGFLyr.FeatureClass.FindField(strRotationField);
            if (index < 0)
            {
                if (indexRotation < 0)
                {
                    strRotationField = "";
                }
                // A single class with no where clause, so it labels every feature.
                ILabelEngineLayerProperties2 pLbllyrProp = LabelLayer_Maplex_HV(strAnnoField, 0, strRotationField);
                if (pLbllyrProp != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp as IAnnotateLayerProperties;
                    pAnnoProps.Add(pAnnoProp);
                }
            }
            else
            {
                if (indexRotation < 0)
                {
                    strRotationField = "";
                }
                // With strFieldVert VERT, this class gets the clause "VERT= 0" and the next ones
                // get "VERT= 1" to "VERT= 3". A row whose value is none of these, or null, matches
                // no class and gets no label.
                ILabelEngineLayerProperties2 pLbllyrProp = LabelLayer_Maplex_HV(strAnnoField, 0, strRotationField);
                if (pLbllyrProp != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 0";
                    pAnnoProp.Class = "横排";
                    pAnnoProps.Add(pAnnoProp);
                }

                ILabelEngineLayerProperties2 pLbllyrProp1 = LabelLayer_Maplex_HV(strAnnoField, 1, strRotationField);
                if (pLbllyrProp1 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp1 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 1";
                    pAnnoProp.Class = "竖排";
                    pAnnoProps.Add(pAnnoProp);
                }

                ILabelEngineLayerProperties2 pLbllyrProp2 = LabelLayer_Maplex_HV(strAnnoField, 2, strRotationField);
                if (pLbllyrProp2 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp2 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 2";
                    pAnnoProp.Class = "版面横排";
                    pAnnoProps.Add(pAnnoProp);
                }
                ILabelEngineLayerProperties2 pLbllyrProp3 = LabelLayer_Maplex_HV(strAnnoField, 3, strRotationField);
                if (pLbllyrProp3 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp3 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 3";
                    pAnnoProp.Class = "版面竖排";
                    pAnnoProps.Add(pAnnoProp);
                }
            }
        }

        private void DeleteOldAnnotationLayers(IMap pMap)
        {
            //找到已经存在的标注图层，并将其删除
            UID uid = new UIDClass();
            uid.Value = "{4AEDC069-B599-424B-A374-49602ABAD308}";
            IEnumLayer pEnumLayer = pMap.get_Layers(uid, true);
            pEnumLayer.Reset();
            ILayer pTmpLayer = null;
            while ((pTmpLayer = pEnumLayer.Next()) != null)
            {
                if (pTmpLayer is IFeatureLayer)
                {
                    IFeatureClass pClass = (pTmpLayer as IFeatureLayer).FeatureClass;
                    if (pClass.FeatureType == esriFeatureType.esriFTAnnotation)
                    {
                        // Only the first relationship class in which this annotation class is the
                        // destination is followed, and an annotation class with none is skipped.
                        IEnumRelationshipClass enumRelClass = pClass.get_RelationshipClasses(esriRelRole.esriRelRoleDestination);
                        enumRelClass.Reset();
                        IRelationshipClass relClass = enumRelClass.Next();
                        if (relClass != null)
                        {
                            IObjectClass objClass = relClass.OriginClass;
                            IDataset pDataset = objClass as IDataset;
                            pDataset.Delete();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gives each annotation layer's class the alias of the class it annotates. That class is
        /// found as the origin of the first relationship class in which the annotation is the
        /// destination. Every layer passed in needs such a relationship, because relClass is used
        /// unchecked.
        /// </summary>
        private void ChangeAnnotationLayerAliasName(IEnumLayer pAnnoLayers)
        {
            pAnnoLayers.Reset();
            ILayer pTmpLayer = null;
            while ((pTmpLayer = pAnnoLayers.Next()) != null)
            {
                if (pTmpLayer is IFeatureLayer)
                {
                    IFeatureClass pClass = (pTmpLayer as IFeatureLayer).FeatureClass;
                    IEnumRelationshipClass enumRelClass = pClass.get_RelationshipClasses(esriRelRole.esriRelRoleDestination);
                    enumRelClass.Reset();
                    IRelationshipClass relClass = enumRelClass.Next();
                    IObjectClass objClass = relClass.OriginClass;
                    IClassSchemaEdit pSchEdit = (IClassSchemaEdit)pClass;
                    pSchEdit.AlterAliasName(objClass.AliasName);
                }
            }
        }

        /// <summary>
        /// Converts the current labels of each valid, visible layer that displays annotation into
        /// one geodatabase annotation class per layer. It then renames the new annotation layers
        /// and adds them to the map. A cancel tracker and a progress dialog are shown during the
        /// work. On failure, the converter's error text is shown and the tracker is cancelled.
        /// </summary>
        private void ConvertAnnotationLayers(IMap pMap, string strAnnoField)
        {
            ITrackCancel pTrkCancel = new CancelTrackerClass();
            IProgressDialogFactory pProDialogFT = new ProgressDialogFactoryClass();
            int hWnd = ArcMap.Application.hWnd;
            IStepProgressor pStepProgress = pProDialogFT.Create(pTrkCancel, hWnd);

            pStepProgress.MinRange = Int32.MinValue;
            pStepProgress.MaxRange = Int32.MaxValue;
            pStepProgress.StepValue = 1;

            IProgressDialog2 pProgDlg = (IProgressDialog2)pStepProgress;
            pProgDlg.CancelEnabled = true;
            pProgDlg.Description = "正在将注释信息存入数据库...";
            pProgDlg.Title = "存储注释信息";
            pProgDlg.Animation = esriProgressAnimationTypes.esriProgressSpiral;

            //存储注释
            IConvertLabelsToAnnotation pConvert = new ConvertLabelsToAnnotationClass();
            // All features are converted into database annotation, and the tracker lets the
            // dialog's cancel button stop the job.
            pConvert.Initialize(pMap, esriAnnotationStorageType.esriDatabaseAnnotation, esriLabelWhichFeatures.esriAllFeatures, true, pTrkCancel, null);
            // Name suffix example: field NAME on class Roads gives RoadsNAME, and an empty field
            // name gives Roads_Anno.
            string strFieldName = strAnnoField.Length > 0 ? strAnnoField : "_Anno";
            try
            {
                UID pUID = new UIDClass();
                pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
                IEnumLayer pEnumLayer = pMap.get_Layers(pUID, true);
                pEnumLayer.Reset();
                ILayer pLayer = null;
                while ((pLayer = pEnumLayer.Next()) != null)
                {
                    IGeoFeatureLayer pGFLayer = pLayer as IGeoFeatureLayer;
                    if ((pGFLayer.Valid == true) && (pGFLayer.Visible == true))
                    {
                        if (pGFLayer.DisplayAnnotation == true)
                        {
                            IFeatureClass pFClass = pGFLayer.FeatureClass;
                            // The new class goes into the source class's own feature dataset and
                            // workspace, so each source class is expected to sit in a feature
                            // dataset. An exception here falls into the catch below.
                            IFeatureDataset pFDataset = pFClass.FeatureDataset;
                            IFeatureWorkspace pFWorkspace = pFDataset.Workspace as IFeatureWorkspace;
                            string strAnnoName = (pFClass as IDataset).Name + strFieldName;
                            pConvert.AddFeatureLayer(pGFLayer,
                                strAnnoName, //Annotation feature class name
                                pFWorkspace, //The Workspace containing source layer's feauture class
                                pFDataset, //Target feature dataset in which to put the new annotation feature class
                                true, false, false,
                                true, true, "");

                            pStepProgress.Step();
                        }
                    }
                }
                //转换注记
                pConvert.ConvertLabels();
                // Aliases are changed after ConvertLabels has created the annotation layers and
                // before those layers are added to the map.
                ChangeAnnotationLayerAliasName(pConvert.AnnoLayers);
                pMap.AddLayers(pConvert.AnnoLayers, true);
            }
            catch
            {
                MessageBox.Show(pConvert.ErrorInfo);
                pTrkCancel.Cancel();
            }
            // This cleanup runs after both success and failure. It hides the dialog and releases
            // the converter, tracker and dialog factory COM objects.
            pStepProgress = null;
            pProgDlg.HideDialog();
            pProgDlg = null;
            Marshal.ReleaseComObject(pConvert);
            Marshal.ReleaseComObject(pTrkCancel);
            Marshal.FinalReleaseComObject(pProDialogFT);

        }

        /// <summary>
        /// Gives the layer a single-symbol renderer whose marker is a size-1 character in a null
        /// colour, so the point markers don't show beside their labels.
        /// </summary>
        private void HideAnnotationSymbol(IGeoFeatureLayer pGFLyr)
        {
            IRgbColor pRGB = new RgbColorClass();
            pRGB.NullColor = true;

            stdole.IFontDisp pFontDispCharacter = new stdole.StdFontClass() as stdole.IFontDisp;
            pFontDispCharacter.Name = "ESRI Default Marker";
            pFontDispCharacter.Size = 1;

            ICharacterMarkerSymbol pChMS = new CharacterMarkerSymbolClass();
            pChMS.Angle = 0;
            pChMS.Size = 1;
            pChMS.XOffset = 0;
            pChMS.YOffset = 0;
            pChMS.CharacterIndex = 32;
            pChMS.Color = pRGB as IColor;
            pChMS.Font = pFontDispCharacter;

            ISimpleRenderer pSimpleRender = new SimpleRendererClass();
            pSimpleRender.Symbol = pChMS as ISymbol;

            pGFLyr.Renderer = pSimpleRender as IFeatureRenderer;

            IRendererPropertyPage pRndPropPage = new SingleSymbolPropertyPageClass();
            // The property page ID is set to the single-symbol page, so the layer's symbology
            // properties open on the page that matches this renderer.
            pGFLyr.RendererPropertyPageClassID = pRndPropPage.ClassID;
        }

        #endregion

        #region 引擎选择
        /// <summary>
        /// Builds one basic-engine label class for strAnnoField, with one label per shape placed
        /// around the point. Of the point positions, only AboveRight (variant 0) or BelowRight
        /// (variants 1 to 3) gets a non-zero priority. Variants 1 and 3 also turn on CJK rotation
        /// on the cloned symbol. An empty field returns null, and so does any exception, after a
        /// message box.
        /// </summary>
        private ILabelEngineLayerProperties LabelLayer_Basic_HV(string strAnnoField, int isVert)
        {
            if (strAnnoField.Length <= 0)
            {
                return null;
            }

            ILabelEngineLayerProperties pLbllyrProp = new LabelEngineLayerPropertiesClass();

            try
            {
                string pLyrFieldName = "[" + strAnnoField + "]";
                pLbllyrProp.Expression = pLyrFieldName;
                pLbllyrProp.IsExpressionSimple = true;

                //配置Basic引擎的标注标签属性
                IBasicOverposterLayerProperties4 pBsLayerProp = new BasicOverposterLayerPropertiesClass();
                pBsLayerProp.NumLabelsOption = esriBasicNumLabelsOption.esriOneLabelPerShape;
                pBsLayerProp.GenerateUnplacedLabels = true;
                pBsLayerProp.PointPlacementMethod = esriOverposterPointPlacementMethod.esriAroundPoint;
                // Every position listed here starts at 0, and the branches below then set
                // AboveRight and BelowRight, which covers all eight positions.
                IPointPlacementPriorities PriorityConfig = new PointPlacementPrioritiesClass();
                PriorityConfig.AboveLeft = 0;
                PriorityConfig.AboveCenter = 0;
                PriorityConfig.CenterLeft = 0;
                PriorityConfig.CenterRight = 0;
                PriorityConfig.BelowLeft = 0;
                PriorityConfig.BelowCenter = 0;

                IClone pClone = (m_pDefaultSym as IClone).Clone();
                ITextSymbol pSym = pClone as ITextSymbol;
                if (isVert == 0)
                {
                    PriorityConfig.AboveRight = 1;
                    PriorityConfig.BelowRight = 0;
                }
                else if (isVert == 1)
                {
                    PriorityConfig.AboveRight = 0;
                    PriorityConfig.BelowRight = 1;

                    ICharacterOrientation pCharOri = pSym as ICharacterOrientation;
                    pCharOri.CJKCharactersRotation = true;
                }
                else if (isVert == 2)
                {
                    PriorityConfig.AboveRight = 0;
                    PriorityConfig.BelowRight = 1;
                }
                else if (isVert == 3)
                {
                    PriorityConfig.AboveRight = 0;
                    PriorityConfig.BelowRight = 1;

                    ICharacterOrientation pCharOri = pSym as ICharacterOrientation;
                    pCharOri.CJKCharactersRotation = true;
                }

                pBsLayerProp.PointPlacementPriorities = PriorityConfig;
                IOverposterLayerProperties2 Op2 = pBsLayerProp as IOverposterLayerProperties2;
                Op2.TagUnplaced = false;

                pLbllyrProp.Symbol = pSym;
                pLbllyrProp.BasicOverposterLayerProperties = pBsLayerProp as IBasicOverposterLayerProperties;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return null;
            }
            return pLbllyrProp;
        }

        /// <summary>
        /// Builds a basic-engine class whose labels take their angle from strFieldRotation, read
        /// arithmetically. It returns null when either name is empty or when an exception is shown.
        /// </summary>
        private ILabelEngineLayerProperties LabelLayer_Basic_Rotation(string strAnnoField, string strFieldRotation)
        {
            if (strAnnoField.Length <= 0)
            {
                return null;
            }
            if (strFieldRotation.Length <= 0)
            {
                return null;
            }
            ILabelEngineLayerProperties pLbllyrProp = new LabelEngineLayerPropertiesClass();

            try
            {
                string pLyrFieldName = "[" + strAnnoField + "]";
                pLbllyrProp.Expression = pLyrFieldName;
                pLbllyrProp.IsExpressionSimple = true;

                //配置Basic引擎的标注标签属性
                IBasicOverposterLayerProperties4 pBsLayerProp = new BasicOverposterLayerPropertiesClass();
                pBsLayerProp.NumLabelsOption = esriBasicNumLabelsOption.esriOneLabelPerShape;
                pBsLayerProp.GenerateUnplacedLabels = true;
                pBsLayerProp.PointPlacementMethod = esriOverposterPointPlacementMethod.esriRotationField;
                pBsLayerProp.RotationType = esriLabelRotationType.esriLabelRotationTypeArithmetic;
                pBsLayerProp.RotationField = strFieldRotation;
                IOverposterLayerProperties2 Op2 = pBsLayerProp as IOverposterLayerProperties2;
                Op2.TagUnplaced = false;

                pLbllyrProp.BasicOverposterLayerProperties = pBsLayerProp as IBasicOverposterLayerProperties;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return null;
            }
            return pLbllyrProp;
        }
        /// <summary>
        /// The basic-engine counterpart of LabelLayer_Maplex, where the vertical field takes
        /// precedence. When that field exists, four where-clause classes are built as in the Maplex
        /// path and the rotation field is ignored. Only without it is a single rotation class
        /// tried. With neither field, one plain class labels every feature.
        /// </summary>
        private void LabelLayer_Basic(IGeoFeatureLayer pGFLyr, string strAnnoField, string strFieldVert,string strRotationField)
        {
            if (pGFLyr == null)
            {
                return;
            }

            int nCheckIndex=pGFLyr.FeatureClass.FindField(strAnnoField);
            if (nCheckIndex==-1)
            {
                return;
            }

            IAnnotateLayerPropertiesCollection pAnnoProps = pGFLyr.AnnotationProperties;
            pAnnoProps.Clear();

            int index = pGFLyr.FeatureClass.FindField(strFieldVert);
            int indexRotation = pGFLyr.FeatureClass.FindField(strRotationField);
            if (index >= 0)
            {
                ILabelEngineLayerProperties pLbllyrProp = LabelLayer_Basic_HV(strAnnoField, 0);
                if (pLbllyrProp != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 0";
                    pAnnoProp.Class = "横排";
                    pAnnoProps.Add(pAnnoProp);
                }

                ILabelEngineLayerProperties pLbllyrProp1 = LabelLayer_Basic_HV(strAnnoField, 1);
                if (pLbllyrProp1 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp1 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 1";
                    pAnnoProp.Class = "竖排";
                    pAnnoProps.Add(pAnnoProp);
                }

                ILabelEngineLayerProperties pLbllyrProp2 = LabelLayer_Basic_HV(strAnnoField, 2);
                if (pLbllyrProp2 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp2 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 2";
                    pAnnoProp.Class = "版面横排";
                    pAnnoProps.Add(pAnnoProp);
                }
                ILabelEngineLayerProperties pLbllyrProp3 = LabelLayer_Basic_HV(strAnnoField, 3);
                if (pLbllyrProp3 != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp3 as IAnnotateLayerProperties;
                    pAnnoProp.WhereClause = strFieldVert + "= 3";
                    pAnnoProp.Class = "版面竖排";
                    pAnnoProps.Add(pAnnoProp);
                }
            }
            else if (indexRotation >=0)
            {
                ILabelEngineLayerProperties pLbllyrProp = LabelLayer_Basic_Rotation(strAnnoField, strRotationField);
                if (pLbllyrProp != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp as IAnnotateLayerProperties;
                    pAnnoProps.Add(pAnnoProp);
                }
            }
            else
            {
                ILabelEngineLayerProperties pLbllyrProp = LabelLayer_Basic_HV(strAnnoField, 0);
                if (pLbllyrProp != null)
                {
                    IAnnotateLayerProperties pAnnoProp = pLbllyrProp as IAnnotateLayerProperties;
                    pAnnoProps.Add(pAnnoProp);
                }
            }
        }
        #endregion
        /// <summary>
        /// Labels every valid, visible layer whose class has strAnnoField. It takes the Maplex path
        /// when the engine text contains "Maplex" and the basic path otherwise, then switches
        /// labels on and counts the layer. When no layer had the field, a message box reports it
        /// and a web page is opened.
        /// </summary>
        private void AnnotationAllLayers(IMap pMap, string strLabelEngine, string strAnnoField, string strVertField, string strRotationField)
        {
            UID uid = new UIDClass();
            uid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int annotationCount = 0;
            // The second argument makes the enumeration recursive, so layers inside group layers
            // are visited too.
            IEnumLayer pEnumLayer = pMap.get_Layers(uid, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLayer.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                if ((pGFLyr.Valid == true) && (pGFLyr.Visible == true))
                {
                    IFeatureClass pFClass = pGFLyr.FeatureClass;
                    if (pFClass.FindField(strAnnoField) >= 0)
                    {
                        if (strLabelEngine.Contains("Maplex"))
                        {
                            LabelLayer_Maplex(pGFLyr, strAnnoField, strVertField, strRotationField);
                        }
                        else
                        {
                            LabelLayer_Basic(pGFLyr, strAnnoField, strVertField, strRotationField);
                        }
                        // Point symbols are hidden on every labeled point layer, whichever engine is chosen.
                        if (pFClass.ShapeType == esriGeometryType.esriGeometryPoint)
                            HideAnnotationSymbol(pGFLyr);
                        // Labels are switched on even when a builder returned no class for this
                        // layer.
                        pGFLyr.DisplayAnnotation = true;
                        annotationCount++;
                    }
                }
            }

            if (annotationCount == 0)
            {
                MessageBox.Show("所有可标注图层中均未发现待标注字段[" + strAnnoField + "]！", "智能标注", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
        }

        /// <summary>
        /// 切换Maplex注释引擎
        /// </summary>
        private void ChangeMaplexEngine(IMap pMap, string strLabelEngine)
        {
            // The current engine is read once, so both checks test the engine as it was before any
            // swap. The two checks exclude each other, so at most one swap happens. For example, a
            // map on Maplex with a choice lacking "Maplex" gets a new standard engine, while a
            // matching pair is left alone.
            IAnnotateMap aAnnoMap = pMap.AnnotationEngine;
            if ((!aAnnoMap.Name.Contains("Maplex"))&&(strLabelEngine.Contains("Maplex")))
            {
                IMaplexAnnotateMap mAnnotateMap = new MaplexAnnotateMapClass();
                pMap.AnnotationEngine = mAnnotateMap as IAnnotateMap;
            }

            if ((aAnnoMap.Name.Contains("Maplex")) && (!strLabelEngine.Contains("Maplex")))
            {
                IAnnotateMap aAnnotateMap = new AnnotateMapClass();
                pMap.AnnotationEngine = aAnnotateMap as IAnnotateMap;
            }

        }

        /// <summary>
        /// Needs a focus map with layers and a known spatial reference, then shows DlgAnno. On OK
        /// it sets the reference scale, then the engine, then the labels. The symbol from the
        /// dialog is stored first because the label builders clone it.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap ;
            if (pMap.LayerCount <= 0)
            {
                return;
            }
            //增加空间参考信息检查，因为如果参考信息为Unknown，那么设定参考比例尺会返回错误
            if (pMap.SpatialReference is UnknownCoordinateSystemClass)
            {
                MessageBox.Show("无法设定视图参考比例尺，请确保所有图层文件包含正确的空间参考信息。", "智能标注", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The name check also rejects references whose type passes the first test but whose
            // name contains "unknown" in any letter case.
            if (pMap.SpatialReference.Name.ToUpper().Contains("UNKNOWN"))
            {
                MessageBox.Show("无法设定视图参考比例尺，请确保所有图层文件包含正确的空间参考信息。", "智能标注", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return; 
            }
            DlgAnno dlg = new DlgAnno();
            // Cancel skips all changes, and the dialog is disposed after either answer.
            if (dlg.ShowOption(pMap) == System.Windows.Forms.DialogResult.OK)
            {
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置注释样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                // Drawing and events are held back while many layers change, then released below
                // before the refresh, also when a step throws.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);
                try
                {
                    // This must be set before AnnotationAllLayers, whose builders clone it.
                    m_pDefaultSym = dlg.pDefaultSym;
                    string strScale = dlg.cmbScale.Text;
                    string strScalevalue = "1";
                    // Scale text "1:5000" gives colon index 1 and value "5000". Text without a
                    // colon, or starting with one, keeps "1", which sets a reference scale of 1.
                    int posIndex = strScale.IndexOf(":");
                    if (posIndex > 0)
                    {
                        strScalevalue = strScale.Substring(posIndex + 1);
                    }
                    // A non-numeric value throws here.
                    pMap.ReferenceScale = Convert.ToDouble(strScalevalue);

                    string strLabelEngine = dlg.cmbEngine.Text;
                    // The engine is swapped before any label class is built on the layers.
                    ChangeMaplexEngine(pMap, strLabelEngine);

                    string strAnnoField = dlg.tbAnnField.Text;
                    string strVertField = dlg.tbFieldVert.Text;
                    string strRotationField = dlg.tbFieldRotate.Text;

                    AnnotationAllLayers(pMap, strLabelEngine, strAnnoField, strVertField, strRotationField);
                }
                finally
                {
                    pMap.DelayEvents(false);
                    pMap.DelayDrawing(false);
                    // The refresh comes after drawing is released, so the view redraws once with
                    // all label changes.
                    ArcMap.Document.ActiveView.Refresh();

                    pStatusBar.PlayProgressAnimation(false);
                    pStatusBar.ProgressAnimation.Hide();
                }
                // Reached only when the try block completed, since an exception skips this
                // message.
                pStatusBar.set_Message(0, "完成自动注释");
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The button is enabled only while the focus map holds at least one layer.
        /// </summary>
        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = pMap.LayerCount >0;
        }
    }


}
